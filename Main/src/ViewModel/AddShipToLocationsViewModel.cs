/*
 * Edits where a shipping profile may ship to: nowhere, worldwide, or a chosen set of locations.
 * The editor loads the site's available locations, and a profile row's comma-separated location
 * list (or "None"/"Worldwide") picks one of the three modes and the matching rows.
 * PopulateShippingProfile writes the choice back as location codes. Every mode change is broadcast
 * on the event bus, so the owning profile editor can hide sections that don't apply when nothing
 * ships.
 */
using System;
using System.Data;
using Common;
using eBayAPIManager.SellerProfilesManagementService;
using eBayAPIManager.ebaySvc;
using eBayAPIManager;
using Main.Helper;

namespace Main.ViewModel
{
    public class AddShipToLocationsViewModel : BaseViewModel
    {
        #region Private members
        private Boolean _willNotShip;
        private Boolean _willShipWorldwide;
        private Boolean _willShipToSelectedLocations;
        private Boolean _canSelectExclusions;
        private DataView _availableShipToLocations;
        private MyObservableCollection<DataRowView> _selectedShipToLocations;
        private SiteCodeType _siteCode;
        #endregion

        #region Public properties
        /// <summary>
        /// Turning this on clears the other two modes through their backing fields, so their
        /// setters and events don't run. Turning it off only re-enables exclusions and leaves the
        /// other flags as they were. Either way one ShippingDestinationChanged message is sent.
        /// </summary>
        public Boolean WillNotShip { get { return _willNotShip; } set { if (_willNotShip != value) { _willNotShip = value; if (value) { _willShipWorldwide = !value; _willShipToSelectedLocations = !value; } CanSelectExclusions = !value; OnPropertyChanged("WillNotShip"); FireEventShippingDestinationChanged(); } } }
        /// <summary>
        /// Choosing worldwide clears the two sibling flags directly and allows exclusions. Clearing
        /// it leaves the siblings untouched.
        /// </summary>
        public Boolean WillShipWorldwide { get { return _willShipWorldwide; } set { if (_willShipWorldwide != value) { _willShipWorldwide = value; if (value) { _willNotShip = !value; _willShipToSelectedLocations = !value; CanSelectExclusions = true; } OnPropertyChanged("WillShipWorldwide"); FireEventShippingDestinationChanged(); } } }
        public Boolean WillShipToSelectedLocations { get { return _willShipToSelectedLocations; } set { if (_willShipToSelectedLocations != value) { _willShipToSelectedLocations = value; if (value) { _willNotShip = !value; _willShipWorldwide = !value; CanSelectExclusions = true; } OnPropertyChanged("WillShipToSelectedLocations"); FireEventShippingDestinationChanged(); } } }
        public Boolean CanSelectExclusions { get { return _canSelectExclusions; } private set { if (_canSelectExclusions != value) { _canSelectExclusions = value; OnPropertyChanged("CanSelectExclusions"); } } }
        /// <summary>
        /// Assigning a new view also resets the selection to worldwide, through
        /// SelectShipToLocations with no argument. Any caller that needs a specific selection must
        /// apply it after the view is set.
        /// </summary>
        public DataView AvailableShipToLocations { get { return _availableShipToLocations; } set { if (_availableShipToLocations != value) { _availableShipToLocations = value; OnPropertyChanged("AvailableShipToLocations"); SelectShipToLocations(); } } }
        public MyObservableCollection<DataRowView> SelectedShipToLocations { get { return _selectedShipToLocations; } set { if (_selectedShipToLocations != value) { _selectedShipToLocations = value; OnPropertyChanged("SelectedShipToLocations"); } } }
        #endregion

        #region Ctor
        public AddShipToLocationsViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Ship-to-Locations Editor";
        }
        #endregion

        #region Logic
        /// <summary>
        /// SetSite replaces the view and so resets the mode to worldwide. The profile's own list is
        /// applied only afterwards. For example, "US,CA" is split into two codes and matched
        /// against the view, while an empty or whitespace value keeps worldwide.
        /// </summary>
        internal void Initialize(DataRowView drShippingProfile)
        {
            _siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drShippingProfile["SiteID"] as String);
            SetSite(_siteCode);
            String shipToLocationsAsCSV = drShippingProfile["ShipToLocationsAsCSV"] as String;
            String[] shipToLocations = null;
            if (!String.IsNullOrWhiteSpace(shipToLocationsAsCSV))
            {
                shipToLocations = shipToLocationsAsCSV.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            }

            SelectShipToLocations(shipToLocations);
        }

        internal void AddProfile(eBayAPIManager.ebaySvc.SiteCodeType siteCode, String eBayUserID)
        {
            SetSite(siteCode);
            // SetSite normally selects worldwide already through the AvailableShipToLocations
            // setter. This line keeps worldwide as the default if that setter saw an unchanged
            // view.
            WillShipWorldwide = true;
        }

        /// <summary>
        /// "None" and "Worldwide" are written as single-element arrays. Otherwise each selected
        /// row's ExtraInfo column supplies one code, in selection order.
        /// </summary>
        internal void PopulateShippingProfile(ShippingPolicyInfo shippingPolicyInfo)
        {
            if (WillNotShip)
            {
                shippingPolicyInfo.shipToLocations = new String[] { "None" }; 
            }
            else if (WillShipWorldwide)
            {
                shippingPolicyInfo.shipToLocations = new String[] { "Worldwide" };
            }
            else
            {
                String[] shipToLocations = new String[SelectedShipToLocations.Count];
                Int32 i = 0;

                foreach (DataRowView drvShipToLocation in SelectedShipToLocations)
                {
                    shipToLocations[i++] = drvShipToLocation["ExtraInfo"] as String;
                }
                shippingPolicyInfo.shipToLocations = shipToLocations;
            }
        }

        private void SetSite(SiteCodeType siteCode)
        {
            _siteCode = siteCode;
            AvailableShipToLocations = DbManager.GetAvailableShipToLocations(siteCode).AsDataView();
            // Rows described as Worldwide or None are hidden, because those choices are made with
            // the mode flags rather than by selecting locations.
            AvailableShipToLocations.RowFilter = "Description <> 'Worldwide' AND Description <> 'None'";
        }

        /// <summary>
        /// Always starts from an empty selection. A null list means worldwide. A single "none" or
        /// "worldwide" entry, compared case-insensitively, picks that mode. Anything else means
        /// selected locations, and each code is looked up among the filtered rows.
        /// </summary>
        private void SelectShipToLocations(String[] shipToLocations = null)
        {
            SelectedShipToLocations = new MyObservableCollection<DataRowView>();
            if (shipToLocations == null)
            {
                WillShipWorldwide = true;
            }
            else if ((shipToLocations.Length == 1) && (shipToLocations[0].Equals("none", StringComparison.CurrentCultureIgnoreCase)))
            {
                WillNotShip = true;
            }
            else if ((shipToLocations.Length == 1) && (shipToLocations[0].Equals("worldwide", StringComparison.CurrentCultureIgnoreCase)))
            {
                WillShipWorldwide = true;
            }
            else
            {
                WillShipToSelectedLocations = true;

                foreach (String csvShipToLocation in shipToLocations)
                {
                    foreach (DataRowView availShipToLoc in AvailableShipToLocations)
                    {
                        // The match is an exact, case-sensitive comparison with ExtraInfo. A code
                        // with no matching row is dropped silently, and the break stops at the
                        // first match, so each code adds at most one row.
                        if ((availShipToLoc["ExtraInfo"] as String).Equals(csvShipToLocation))
                        {
                            SelectedShipToLocations.Add(availShipToLoc);
                            break;
                        }
                    }
                }
                OnPropertyChanged("SelectedShipToLocations");
            }
        }

        private void FireEventShippingDestinationChanged()
        {
            // Only the will-not-ship flag travels with the message. Listeners infer everything
            // else from it.
            ShippingDestinationChangedEventObj shippingDestinationChangedEventObj = new ShippingDestinationChangedEventObj(_willNotShip);
            EventBus<ShippingDestinationChangedEventObj>.Instance.SendMessage(this, shippingDestinationChangedEventObj);
        }
        #endregion
    }
}
