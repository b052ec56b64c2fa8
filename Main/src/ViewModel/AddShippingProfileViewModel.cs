/*
 * Edits one shipping policy profile, either an existing database row or a new one for a given site
 * and seller account. Four child editors (ship-to locations, exclusions, domestic, international)
 * are created with this editor as their owner. Initialize or AddProfile fans out to each of them.
 * The ship-to editor's mode reaches this class through the event bus, and a will-not-ship choice
 * collapses the other three sections and leaves them out of the saved profile. Saving builds a
 * ShippingPolicyProfile from all children and sends it to the eBay API as an update or an add. The
 * stored profile is then fetched back, saved to the local database, and announced as a
 * ShippingProfilesChanged message.
 */
using System;
using System.Data;
using System.Windows;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using eBayAPIManager.SellerProfilesManagementService;
using Main.DatabaseManager;
using Main.Helper;

namespace Main.ViewModel
{
    public class AddShippingProfileViewModel : BaseViewModel
    {
        #region Private members
        private RelayCommand _saveChangesCommand;
        private MyObservableCollection<String> _availableCurrencies;
        private String _selectedCurrency;
        private AddShipToLocationsViewModel _addShipToLocationsViewModelObj;
        private AddExcludeShipToLocationsViewModel _addExcludeShipToLocationsViewModelObj;
        private AddDomesticShippingProfileViewModel _addDomesticShippingProfileViewModelObj;
        private AddInternationalShippingProfileViewModel _addInternationalShippingProfileViewModelObj;
        private String _profileName;
        private String _profileDesc;
        private DataRowView _selectedShippingProfile;
        private SiteCodeType _siteCode;
        private String _eBayUserID;
        /// <summary>
        /// Mirror of the ship-to editor's will-not-ship flag. It is set only by
        /// OnShippingDestinationChangedEvent and drives both the visibility strings and
        /// PopulateShippingProfile.
        /// </summary>
        private Boolean _willNotShip;
        #endregion

        #region Public properties
        public RelayCommand SaveChangesCommand { get { return _saveChangesCommand ?? (_saveChangesCommand = new RelayCommand(p => SaveChanges(), p => CanSaveChanges())); } }
        public MyObservableCollection<String> AvailableCurrencies { get { return _availableCurrencies; } private set { _availableCurrencies = value; OnPropertyChanged("AvailableCurrencies"); } }
        public String SelectedCurrency { get { return _selectedCurrency; } set { if (_selectedCurrency != value) { _selectedCurrency = value; OnPropertyChanged("SelectedCurrency"); } } }
        public AddShipToLocationsViewModel AddShipToLocationsViewModelObj { get { return _addShipToLocationsViewModelObj; } private set { if (_addShipToLocationsViewModelObj != value) { _addShipToLocationsViewModelObj = value; OnPropertyChanged("AddShipToLocationsViewModelObj"); } } }
        public AddExcludeShipToLocationsViewModel AddExcludeShipToLocationsViewModelObj { get { return _addExcludeShipToLocationsViewModelObj; } private set { if (_addExcludeShipToLocationsViewModelObj != value) { _addExcludeShipToLocationsViewModelObj = value; OnPropertyChanged("AddExcludeShipToLocationsViewModelObj"); } } }
        /// <summary>
        /// The three visibility properties return the enum name as a string, "Collapsed" when
        /// nothing ships and "Visible" otherwise.
        /// </summary>
        public String AddExcludeShipToLocationsVisibility { get { return _willNotShip ? Visibility.Collapsed.ToString() : Visibility.Visible.ToString(); } }
        public String AddDomesticShippingProfileVisibility { get { return _willNotShip ? Visibility.Collapsed.ToString() : Visibility.Visible.ToString(); } }
        public String AddInternationalShippingProfileVisibility { get { return _willNotShip ? Visibility.Collapsed.ToString() : Visibility.Visible.ToString(); } }
        public AddDomesticShippingProfileViewModel AddDomesticShippingProfileViewModelObj { get { return _addDomesticShippingProfileViewModelObj; } private set { if (_addDomesticShippingProfileViewModelObj != value) { _addDomesticShippingProfileViewModelObj = value; OnPropertyChanged("AddDomesticShippingProfileViewModelObj"); } } }
        public AddInternationalShippingProfileViewModel AddInternationalShippingProfileViewModelObj { get { return _addInternationalShippingProfileViewModelObj; } private set { if (_addInternationalShippingProfileViewModelObj != value) { _addInternationalShippingProfileViewModelObj = value; OnPropertyChanged("AddInternationalShippingProfileViewModel"); } } }
        public String ProfileName { get { return _profileName; } set { if (_profileName != value) { _profileName = value; OnPropertyChanged("ProfileName"); } } }
        public String ProfileDesc { get { return _profileDesc; } set { if (_profileDesc != value) { _profileDesc = value; OnPropertyChanged("ProfileDesc"); } } }
        #endregion

        #region Ctor
        public AddShippingProfileViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Shipping Profile Editor";
            _addShipToLocationsViewModelObj = new AddShipToLocationsViewModel(this);
            _addExcludeShipToLocationsViewModelObj = new AddExcludeShipToLocationsViewModel(this);
            _addDomesticShippingProfileViewModelObj = new AddDomesticShippingProfileViewModel(this);
            _addInternationalShippingProfileViewModelObj = new AddInternationalShippingProfileViewModel(this);

            // The event bus is shared by every editor instance, so this subscription must be
            // removed in Cleanup, and the handler filters by owner.
            EventBus<ShippingDestinationChangedEventObj>.Instance.MessageHandler += OnShippingDestinationChangedEvent;
        }
        #endregion

        #region Logic
        public override void Cleanup()
        {
            base.Cleanup();

            // Unsubscribes first, then lets each child clean up.
            EventBus<ShippingDestinationChangedEventObj>.Instance.MessageHandler -= OnShippingDestinationChangedEvent;

            if (_addShipToLocationsViewModelObj != null)
            {
                _addShipToLocationsViewModelObj.Cleanup();
            }
            if (_addExcludeShipToLocationsViewModelObj != null)
            {
                _addExcludeShipToLocationsViewModelObj.Cleanup();
            }
            if (_addDomesticShippingProfileViewModelObj != null)
            {
                _addDomesticShippingProfileViewModelObj.Cleanup();
            }
            if (_addInternationalShippingProfileViewModelObj != null)
            {
                _addInternationalShippingProfileViewModelObj.Cleanup();
            }
        }

        void OnShippingDestinationChangedEvent(object sender, EventBusEventArgs<ShippingDestinationChangedEventObj> arg)
        {
            // Only messages from this editor's own child are handled, which is recognized by the
            // sender's Owner. Other open profile editors send on the same bus.
            if ((sender as BaseViewModel).Owner != this) return;
            _willNotShip = arg.Message.WillNotShip;
            OnPropertyChanged("AddDomesticShippingProfileVisibility");
            OnPropertyChanged("AddInternationalShippingProfileVisibility");
            OnPropertyChanged("AddExcludeShipToLocationsVisibility");
        }

        /// <summary>
        /// A null row leaves the editor as it was, apart from clearing the message and the stored
        /// row. With no stored row, CanSaveChanges allows saving and SaveChanges treats it as an
        /// add.
        /// </summary>
        internal void Initialize(DataRowView selectedShippingProfile)
        {
            Message = null;
            _selectedShippingProfile = selectedShippingProfile;
            if (selectedShippingProfile == null)
                return;
            _siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), selectedShippingProfile["SiteID"] as String);
            _eBayUserID = selectedShippingProfile["eBayUserID"] as String;
            // SetCurrency first loads the site's currencies and picks a valid default. The
            // profile's stored currency then replaces that default on the next line.
            SetCurrency();
            SelectedCurrency = selectedShippingProfile["CurrencyID"] as String;
            _addShipToLocationsViewModelObj.Initialize(selectedShippingProfile);
            _addExcludeShipToLocationsViewModelObj.Initialize(selectedShippingProfile);
            _addDomesticShippingProfileViewModelObj.Initialize(selectedShippingProfile);
            _addInternationalShippingProfileViewModelObj.Initialize(selectedShippingProfile);
            ProfileName = selectedShippingProfile["ProfileName"] as String;
            ProfileDesc = selectedShippingProfile["ProfileDesc"] as String;
        }
        /// <summary>
        /// Clearing _selectedShippingProfile makes the next save an add, with no profile ID sent.
        /// </summary>
        internal void AddProfile(eBayAPIManager.ebaySvc.SiteCodeType selectedSite, String eBayUserID)
        {
            Message = null;
            _siteCode = selectedSite;
            _eBayUserID = eBayUserID;
            SetCurrency();
            _selectedShippingProfile = null;
            _addShipToLocationsViewModelObj.AddProfile(selectedSite, eBayUserID);
            _addExcludeShipToLocationsViewModelObj.AddProfile(selectedSite, eBayUserID);
            _addDomesticShippingProfileViewModelObj.AddProfile(selectedSite, eBayUserID);
            _addInternationalShippingProfileViewModelObj.AddProfile(selectedSite, eBayUserID);
            ProfileName = String.Empty;
            ProfileDesc = String.Empty;
        }

        /// <summary>
        /// Picks a currency that belongs to the site's list. A single-currency site forces that
        /// currency. With several, a blank selection or one missing from the new list falls back to
        /// the first entry, for example when switching from a site that used a different currency.
        /// A still-valid previous choice is kept. The final notification fires even if the value
        /// did not change.
        /// </summary>
        private void SetCurrency()
        {
            AvailableCurrencies = eBayAPIManagerType.GetSupportedCurrenciesForSite(_siteCode);
            if (AvailableCurrencies.Count == 1)
            {
                SelectedCurrency = AvailableCurrencies[0];
            }
            else
            {
                if (String.IsNullOrWhiteSpace(SelectedCurrency))
                {
                    SelectedCurrency = AvailableCurrencies[0];
                }
                else
                {
                    // Make sure previous currency is in new list of currencies
                    if (!IsSelectedCurrencyInList())
                    {
                        SelectedCurrency = AvailableCurrencies[0];
                    }
                }
            }
            OnPropertyChanged("SelectedCurrency");
        }

        /// <summary>
        /// Case-sensitive exact match against each available currency.
        /// </summary>
        private Boolean IsSelectedCurrencyInList()
        {
            Boolean currencyFound = false;

            foreach (String currency in AvailableCurrencies)
            {
                if (currency.Equals(SelectedCurrency))
                {
                    currencyFound = true;
                    break;
                }
            }
            return currencyFound;
        }

        /// <summary>
        /// New profiles can always be saved. An existing one can be saved only while its
        /// DeletedDate column is DBNull, so a row marked deleted is read-only.
        /// </summary>
        private Boolean CanSaveChanges()
        {
            if (_selectedShippingProfile == null)
                return true;
            return _selectedShippingProfile["DeletedDate"] == DBNull.Value;
        }

        /// <summary>
        /// Returns true only when the API call, the read-back and the database save all succeed.
        /// The result is shown as an info or error message either way.
        /// </summary>
        private Boolean SaveChanges()
        {
            Boolean success;
            long[] IDs = null;

            ShippingPolicyProfile shipProf = PopulateShippingProfile();
            DataTable dtSellerAccounts = DbManager.GetAllSellerAccounts();
            // The auth token comes from the seller account row for this editor's eBay user ID.
            String authToken = DbManager.GetSellerAccountDataRow(dtSellerAccounts, _eBayUserID)["eBayAuthToken"] as String;
            eBayAPIManagerType eBayAPIManager = ApiManager.CreateInstanceWithAuthToken(authToken, _eBayUserID);

            MySellerProfilesManagementServiceResponseType response;
            Boolean createProfile = false;
            if (_selectedShippingProfile != null)
            {
                response = eBayAPIManager.SetSellerProfile(_siteCode, null, null, shipProf);
            }
            else
            {
                response = eBayAPIManager.AddSellerProfile(_siteCode, null, null, shipProf);
                createProfile = true;
            }
            if (response.IsSuccessful())
            {
                long newProfileID = -1;
                if (createProfile)
                {
                    // An add returns its new ID in AddSellerProfileResponse, and an update returns
                    // the existing ID in SetSellerProfileResponse. Both cases feed the read-back
                    // below.
                    newProfileID = ((response.ApiResponse as AddSellerProfileResponse).shippingPolicyProfile as SellerProfile).profileId;
                }
                else
                {
                    newProfileID = ((response.ApiResponse as SetSellerProfileResponse).shippingPolicyProfile as SellerProfile).profileId;
                }

                // The saved profile is re-read from the API by its ID, so the database stores the
                // server's version rather than the locally built one.
                response = eBayAPIManager.GetSellerProfiles(_siteCode, new long[] { newProfileID });
                if (response.IsSuccessful())
                {
                    ShippingPolicyProfile[] arrShippingPolicyProfiles = (response.ApiResponse as GetSellerProfilesResponse).shippingPolicyProfile;
                    MySqlResponseType dbResponse;
                    success = DbManager.SaveShippingProfiles(out dbResponse, _siteCode, _eBayUserID, arrShippingPolicyProfiles, null, null);
                    // Database errors are merged into the API response, so the error branch below
                    // can report the first error from either source.
                    response.MergeResponse(dbResponse);
                    IDs = new long[] { newProfileID };
                }
                else
                {
                    success = false;
                }
            }
            else
            {
                success = false;
            }

            if (success)
            {
                Message = createProfile ? new InfoMessageType("Profile successfully added") : new InfoMessageType("Profile successfully updated");
                // The ID goes in the first slot for an added profile and the second for an updated
                // one. The third slot is always null.
                ShippingProfilesChangedEventObj shippingProfileChangedEventObj = new ShippingProfilesChangedEventObj(createProfile ? IDs : null, createProfile ? null : IDs, null);
                EventBus<ShippingProfilesChangedEventObj>.Instance.SendMessage(this, shippingProfileChangedEventObj);
            }
            else
            {
                Message = new ErrorMessageType(response.GetFirstErrorMessage);
            }

            return success;
        }

        /// <summary>
        /// The profile ID is set only when editing. The currency name is parsed into
        /// IsoCurrencyCode, and Enum.Parse throws for a name that is not a member of that enum.
        /// </summary>
        private ShippingPolicyProfile PopulateShippingProfile()
        {
            ShippingPolicyProfile shipProf = new ShippingPolicyProfile();
            if (_selectedShippingProfile != null)
            {
                shipProf.profileId = Convert.ToInt64(_selectedShippingProfile["ProfileID"]);
                shipProf.profileIdSpecified = true;
            }
            shipProf.profileType = ProfileType.SHIPPING;
            shipProf.profileTypeSpecified = true;
            shipProf.siteId = Convert.ToInt32(eBayAPIManagerType.GetNumericSiteId(_siteCode));
            shipProf.siteIdSpecified = true;
            shipProf.profileName = ProfileName;
            shipProf.profileDesc = ProfileDesc;
            shipProf.shippingPolicyInfo = new ShippingPolicyInfo();
            shipProf.shippingPolicyInfo.shippingPolicyCurrency = (IsoCurrencyCode)Enum.Parse(typeof(IsoCurrencyCode), SelectedCurrency);
            // The ship-to locations are always written, including "None".
            _addShipToLocationsViewModelObj.PopulateShippingProfile(shipProf.shippingPolicyInfo);

            if (!_willNotShip)
            {
                _addExcludeShipToLocationsViewModelObj.PopulateShippingProfile(shipProf.shippingPolicyInfo);
                _addDomesticShippingProfileViewModelObj.PopulateShippingProfile(shipProf.shippingPolicyInfo, SelectedCurrency);
                _addInternationalShippingProfileViewModelObj.PopulateShippingProfile(shipProf.shippingPolicyInfo, SelectedCurrency);
            }
            else
            {
                // With nothing shipping, exclusions and both service sections are skipped, and the
                // domestic shipping type is written as NotSpecified.
                shipProf.shippingPolicyInfo.domesticShippingType = ShippingTypeCodeType.NotSpecified.ToString();
            }

            return shipProf;
        }
        #endregion
    }
}
