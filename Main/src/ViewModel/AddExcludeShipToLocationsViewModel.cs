/*
 * Edits which ship-to locations a shipping profile excludes, with three mutually exclusive modes:
 * no exclusion, the account's My eBay defaults, or a chosen set of locations. SetSite loads the
 * location tree for a site from the database. Initialize then reads an existing profile row and
 * checks the matching tree nodes, while AddProfile only loads the tree and selects no exclusion.
 * PopulateShippingProfile writes the chosen mode back into a ShippingPolicyInfo, turning checked
 * nodes into location ids. The tree must be loaded by SetSite before either of these methods walks
 * it.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.SellerProfilesManagementService;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using System;
using System.Data;
using System.Linq;

namespace Main.ViewModel {
    public class AddExcludeShipToLocationsViewModel:BaseViewModel{
        #region Private Fields

        /// <summary>
        /// Only one of these three flags is meant to be true. Each setter clears the other two when
        /// set to true, but setting a flag to false leaves the others unchanged.
        /// </summary>
        private bool _noExclusion;
        private bool _asPerMyeBaySettings;
        private bool _asSpecified;
        /// <summary>
        /// Location tree for the current site. Top-level entries hold nested Children, and
        /// IsChecked marks a node as excluded.
        /// </summary>
        private MyObservableCollection<ExcludeShipToLocationDO> _availableListOfExcludedLocations;
        private SiteCodeType _siteCode;

        #endregion

        #region Presentation Methods

        public bool NoExclusion {
            get {
                return _noExclusion;
            }
            set {
                // The sibling fields are cleared directly, so only this property raises a change
                // notification.
                if (_noExclusion!=value) {
                    _noExclusion = value;
                    if (value) {
                        _asPerMyeBaySettings = !value;
                        _asSpecified = !value;
                    }
                    OnPropertyChanged("NoExclusion");
                }
            }
        }

        public bool AsPerMyeBaySettings {
            get {
                return _asPerMyeBaySettings;
            }
            set {
                if (_asPerMyeBaySettings!=value) {
                    _asPerMyeBaySettings = value;
                    if (value) {
                        _noExclusion = !value;
                        _asSpecified = !value;
                    }
                    OnPropertyChanged("AsPerMyeBaySettings");
                }
            }
        }

        public bool AsSpecified {
            get {
                return _asSpecified;
            }
            set {
                if (_asSpecified!=value) {
                    _asSpecified = value;
                    if (value) {
                        _noExclusion = !value;
                        _asPerMyeBaySettings = !value;
                    }
                    OnPropertyChanged("AsSpecified");
                }
            }
        }

        public MyObservableCollection<ExcludeShipToLocationDO> AvailableListOfExcludedLocations {
            get {
                return _availableListOfExcludedLocations;
            }
            set {
                _availableListOfExcludedLocations = value;
                OnPropertyChanged("AvailableListOfExcludedLocations");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts in no-exclusion mode. No location tree is loaded until SetSite runs.
        /// </summary>
        public AddExcludeShipToLocationsViewModel(BaseViewModel owner) : base(owner) {
            Header = "Exclude Ship-to-Locations Editor";
            NoExclusion = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null row is ignored. SiteID must name a SiteCodeType member, since Enum.Parse is
        /// applied to it. A blank CSV selects account defaults. Otherwise the comma-split ids go to
        /// SelectExcludedLocations, with empty pieces dropped, so "A,,B" gives A and B.
        /// </summary>
        internal void Initialize(DataRowView drShippingProfile) {
            #region Validate

            if (drShippingProfile==null)
                return;

            #endregion

            _siteCode = (SiteCodeType) Enum.Parse(typeof (SiteCodeType),drShippingProfile["SiteID"] as string);
            // Reloads the tree for the profile's site before any nodes are checked, because
            // checking walks this tree.
            SetSite(_siteCode);

            string strExcludeShipToLocationsAsCSV = drShippingProfile["ExcludeShipToLocationsAsCSV"] as string;
            if (String.IsNullOrWhiteSpace(strExcludeShipToLocationsAsCSV)) {
                AsPerMyeBaySettings = true;
            }
            else {
                String[] strExcludeShipToLocations = strExcludeShipToLocationsAsCSV.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                SelectExcludedLocations(strExcludeShipToLocations);
            }
        }

        /// <summary>
        /// eBayUserID is not used here.
        /// </summary>
        internal void AddProfile(SiteCodeType siteCode, string eBayUserID) {
            SetSite(siteCode);
            NoExclusion = true; // Default = no exclusion.
        }

        internal void PopulateShippingProfile(ShippingPolicyInfo shippingPolicyInfo) {
            // No exclusion writes a lone "NONE" entry and account defaults write null, so the two
            // modes stay apart on reload.
            if (NoExclusion) {
                shippingPolicyInfo.excludeShipToLocation = new string[] { "NONE" };
            }
            else if (AsPerMyeBaySettings) {
                shippingPolicyInfo.excludeShipToLocation = null;
            }
            else {
                MyObservableCollection<string> excludedLocations = new MyObservableCollection<string>();
                // ProcessLocation stops at the first checked node on each branch. So a checked
                // parent whose children are also checked yields only the parent's id.
                foreach (ExcludeShipToLocationDO excludeShipToLocationDO in _availableListOfExcludedLocations) {
                    ProcessLocation(excludeShipToLocationDO, excludedLocations);
                }
                shippingPolicyInfo.excludeShipToLocation = excludedLocations.ToArray();
            }
        }

        /// <summary>
        /// Replacing the collection discards any checked state held by the previous tree.
        /// </summary>
        public void SetSite(SiteCodeType siteCode) {
            _siteCode = siteCode;
            AvailableListOfExcludedLocations = DbManager.GetExcludeShippingLocationDetails(siteCode);
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Checks the listed locations, searching the levels from top-down.
        /// </summary>
        /// <param name="excludeShipToLocations">The location ids to exclude.</param>
        private void SelectExcludedLocations(string[] excludeShipToLocations) {
            #region Validate

            if (excludeShipToLocations==null)
                return;
            // A lone NONE, in any case, is the marker written for no exclusion. It restores that
            // mode instead of being matched as a location id.
            if (excludeShipToLocations.Length==1 && excludeShipToLocations[0].Equals("NONE", StringComparison.CurrentCultureIgnoreCase)) {
                    NoExclusion = true;
                    return;
            }

            #endregion

            bool isFound;
            // For each id, the top-level nodes are tried in order. A top-level match checks that
            // node and ends the scan for that id. Otherwise the node's descendants are searched
            // before moving on. For example, for id JP with tops [Africa, Asia], Africa's subtree
            // is searched first, then Asia is compared.
            foreach (string excludeShipToLocation in excludeShipToLocations) {
                foreach (ExcludeShipToLocationDO excludeShipToLocationDO in _availableListOfExcludedLocations) {
                    isFound = false;
                    if (excludeShipToLocationDO.Id.Equals(excludeShipToLocation)) { // Found in Top
                        isFound = true;
                        excludeShipToLocationDO.IsChecked = true; // Select the item
                        break;
                    }
                    if (!isFound) {
                        ProcessChildren(excludeShipToLocationDO, excludeShipToLocation);
                    }
                }
            }
            // Raised by hand because the IsChecked flags were changed in place rather than by
            // replacing the collection.
            OnPropertyChanged("AvailableListOfExcludedLocations");
            AsSpecified = true;
        }

        /// <summary>
        /// Depth-first search of the parent's descendants. A direct child with the id is checked
        /// and ends this level; any other child is searched recursively. The return value reports a
        /// match among direct children only.
        /// </summary>
        private bool ProcessChildren(ExcludeShipToLocationDO excludeShipToLocationDOAsParent, string excludeShipToLocation) {
            bool isFound = false;
            foreach (ExcludeShipToLocationDO excludeShipToLocationDO in excludeShipToLocationDOAsParent.Children) {
                if (excludeShipToLocationDO.Id.Equals(excludeShipToLocation)) {
                    excludeShipToLocationDO.IsChecked = true;
                    isFound = true;
                    break;
                }
                if (!isFound) {
                    ProcessChildren(excludeShipToLocationDO, excludeShipToLocation);
                }
            }
            return isFound;
        }

        /// <summary>
        /// A checked node stands for its whole subtree, so its id is added and its children are not
        /// visited. An unchecked node passes the search down to its children.
        /// </summary>
        private void ProcessLocation(ExcludeShipToLocationDO excludeShipToLocationDO, MyObservableCollection<string> excludedLocations) {
            if (excludeShipToLocationDO.IsChecked) {
                excludedLocations.Add(excludeShipToLocationDO.Id);
            }
            else {
                foreach (ExcludeShipToLocationDO excludeShipToLocationChildDO in excludeShipToLocationDO.Children) {
                    ProcessLocation(excludeShipToLocationChildDO, excludedLocations);
                }
            }
        }

        #endregion
    }
}
