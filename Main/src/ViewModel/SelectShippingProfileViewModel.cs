/*
 * Lets the user pick a seller shipping profile for a listing and writes the chosen profile ID into
 * an ItemType. Profiles are read from the local database for the current site, user and currency.
 * RefreshProfiles first asks a use-case handler to fetch them from eBay and then rereads the
 * database. The selected row is handed to two child view models that show its domestic and
 * international parts. Initialize or SetSiteAndCategory must run before the other calls, because
 * they set the site, user and currency that every later query uses. Any message on the
 * shipping-profiles event bus triggers a refresh.
 */
using System;
using System.Data;
using System.Windows;

using Common;

using eBayAPIManager.ebaySvc;

using Main.Helper;
using Main.UseCaseHandlers;

namespace Main.ViewModel
{
    public class SelectShippingProfileViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _refreshProfilesCommand;
        private RelayCommand _manageProfilesCommand;

        private DataView _availableShippingProfiles;
        /// <summary>
        /// Holds the row shown as selected. RefreshProfiles and ShippingProfileDetailsVisibility
        /// read it directly, but only the SelectedShippingProfile setter also passes the row to the
        /// child view models.
        /// </summary>
        public DataRowView _selectedShippingProfile;

        private SelectDomesticShippingProfileViewModel _selectDomesticShippingProfileViewModelObj;
        private SelectInternationalShippingProfileViewModel _selectInternationalShippingProfileViewModelObj;

        private SiteCodeType _siteCode;
        private string _categoryID;
        private string _eBayUserID;
        private string _currency;

        /// <summary>
        /// Zero when the listing row has no profile ID. UpdateItem compares it with the current
        /// selection to skip a revision whose profile did not change.
        /// </summary>
        private long _originalProfileID;//This is to store the original profile id for revise case
        #endregion

        #region Public Properties

        public RelayCommand RefreshProfilesCommand
        {
            get
            {
                if (_refreshProfilesCommand == null)
                    _refreshProfilesCommand = new RelayCommand((p) => RefreshProfiles());
                return _refreshProfilesCommand;
            }
        }

        public RelayCommand ManageProfilesCommand
        {
            get
            {
                if (_manageProfilesCommand == null)
                    _manageProfilesCommand = new RelayCommand(param => ManageProfiles());
                return _manageProfilesCommand;
            }
        }

        public DataView AvailableShippingProfiles
        {
            get { return _availableShippingProfiles; }
            set
            {
                if (_availableShippingProfiles != value)
                {
                    _availableShippingProfiles = value;
                    // A row from the old view no longer belongs to the list, so the selection is
                    // cleared. Callers that want to keep it save its ProfileID before assigning
                    // and restore it through SetProfileID.
                    SelectedShippingProfile = null;
                    OnPropertyChanged("AvailableShippingProfiles");
                }
            }
        }

        public DataRowView SelectedShippingProfile
        {
            get { return _selectedShippingProfile; }
            set
            {
                if (_selectedShippingProfile != value)
                {
                    _selectedShippingProfile = value;
                    OnPropertyChanged("SelectedShippingProfile");
                    // The details panel's visibility depends on whether a row is selected, so it
                    // is announced again on every change.
                    OnPropertyChanged("ShippingProfileDetailsVisibility");
                    // Clearing the selection leaves the child view models holding the last row
                    // they were given; only the visibility hides them.
                    if (_selectedShippingProfile != null)
                    {
                        _selectDomesticShippingProfileViewModelObj.Initialize(_selectedShippingProfile);
                        _selectInternationalShippingProfileViewModelObj.Initialize(_selectedShippingProfile);
                    }
                }
            }
        }

        /// <summary>
        /// Visibility of Component View
        /// </summary>
        public string ShippingProfileDetailsVisibility
        {
            get
            {
                // The value is the enum name as text, "Collapsed" or "Visible", so the view binds
                // to a string.
                if (_selectedShippingProfile == null)
                {
                    return Visibility.Collapsed.ToString();
                }
                return Visibility.Visible.ToString();
            }
        }

        public SelectDomesticShippingProfileViewModel SelectDomesticShippingProfileViewModelObj
        {
            get
            {
                return _selectDomesticShippingProfileViewModelObj;
            }
            set
            {
                if (_selectDomesticShippingProfileViewModelObj != value)
                {
                    _selectDomesticShippingProfileViewModelObj = value;
                    OnPropertyChanged("SelectDomesticShippingProfileViewModelObj");
                }
            }
        }

        public SelectInternationalShippingProfileViewModel SelectInternationalShippingProfileViewModelObj
        {
            get
            {
                return _selectInternationalShippingProfileViewModelObj;
            }
            set
            {
                if (_selectInternationalShippingProfileViewModelObj != value)
                {
                    _selectInternationalShippingProfileViewModelObj = value;
                    OnPropertyChanged("SelectInternationalShippingProfileViewModelObj");
                }
            }
        }

        #endregion

        public SelectShippingProfileViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Shipping Profile";

            // The children are created before any selection is possible, since the
            // SelectedShippingProfile setter calls Initialize on both.
            _selectDomesticShippingProfileViewModelObj = new SelectDomesticShippingProfileViewModel(this);
            _selectInternationalShippingProfileViewModelObj = new SelectInternationalShippingProfileViewModel(this);

            // The handler stays attached until Cleanup removes it, so every instance that is not
            // cleaned up keeps refreshing on shipping-profile changes.
            EventBus<ShippingProfilesChangedEventObj>.Instance.MessageHandler += OnShippingProfilesChangedEvent;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            EventBus<ShippingProfilesChangedEventObj>.Instance.MessageHandler -= OnShippingProfilesChangedEvent;
        }

        /// <summary>
        /// The sender is not checked, so every live instance refreshes on any shipping-profile
        /// change, and each refresh goes through the use-case handler.
        /// </summary>
        private void OnShippingProfilesChangedEvent(object sender, EventBusEventArgs<ShippingProfilesChangedEventObj> e)
        {
            RefreshProfiles();
        }

        /// <summary>
        /// Reads site, category, user, currency and stored profile ID from the listing row, loads
        /// the matching profiles and selects the stored one. A null row returns with every field
        /// unchanged. Enum.Parse throws if the Site column does not hold a SiteCodeType name. A
        /// DBNull ShippingProfileID becomes 0, and SetProfileID still searches for 0, because only
        /// -1 skips its search.
        /// </summary>
        internal void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            if (drListing == null)
            {
                return;
            }
            else
            {
                _siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);
                _categoryID = drListing["PrimaryCategoryID"] as string;
                _eBayUserID = drListing["eBayUserID"] as string;
                _currency = drListing["Currency"] as string;

                _originalProfileID = (drListing["ShippingProfileID"] != DBNull.Value) ? Convert.ToInt64(drListing["ShippingProfileID"]) : 0;

                SetSiteAndCategory(_siteCode, _categoryID, _eBayUserID, _currency);
                // This runs after SetSiteAndCategory has restored any earlier selection, so the
                // listing's own profile wins when it is in the list. If it is not in the list, the
                // earlier selection stays.
                SetProfileID(_originalProfileID);
            }
        }

        internal void SetSiteAndCategory(SiteCodeType siteCode, string categoryID, string eBayUserID, string currency)
        {
            _siteCode = siteCode;
            _categoryID = categoryID;
            _eBayUserID = eBayUserID;
            _currency = currency;

            // -1 means there is nothing to restore; SetProfileID skips its search for that value.
            long selectedProfileID = -1; //This stores the id of the selected profile

            if(SelectedShippingProfile!=null)
            {
                // The ID is read before the list is replaced, because assigning
                // AvailableShippingProfiles clears the selection.
                selectedProfileID = Convert.ToInt64(SelectedShippingProfile["ProfileID"]);
            }            

            AvailableShippingProfiles = DbManager.GetAllShippingProfiles(_siteCode, _eBayUserID, _currency).AsDataView();

            //If no profile is available in database, call eBay
            if(AvailableShippingProfiles.Count==0)
            {
                // By now the selection has already been cleared, so RefreshProfiles restores
                // nothing. The SetProfileID call below reselects the saved profile from the
                // reloaded list.
                RefreshProfiles();
            }

            SetProfileID(selectedProfileID);
        }

        /// <summary>
        /// Writes the selected profile ID into the item's seller profiles, creating the nested
        /// SellerProfiles and SellerShippingProfile objects when they are missing. In revise mode
        /// an unchanged selection leaves the item untouched. For example, with original ID 0 and no
        /// selection, both sides are 0 and the method returns. In other modes with no selection,
        /// the nested objects are still created but no ID is set.
        /// </summary>
        internal void UpdateItem(ItemType item, ListingModesEnum _listingMode)
        {
            //If listing mode is revise then we need not update the profile if it is not changed
            if (_listingMode == ListingModesEnum.Revise)
            {
                // 0 matches the value Initialize stores for a listing without a profile, so "none
                // before, none now" counts as unchanged.
                long selectedProfileID = 0;

                if (SelectedShippingProfile != null)
                {
                    selectedProfileID = Convert.ToInt64(SelectedShippingProfile["ProfileID"]);
                }

                if (_originalProfileID == selectedProfileID)
                    return;
            }

            //Create this so that there is no null reference exception
            if (item == null)
                item = new ItemType();

            //Create this so that there is no null reference exception
            if (item.SellerProfiles == null)
                item.SellerProfiles = new SellerProfilesType();

            //Create this so that there is not null reference exception
            if (item.SellerProfiles.SellerShippingProfile == null)
                item.SellerProfiles.SellerShippingProfile = new SellerShippingProfileType();


            if (SelectedShippingProfile != null)
            {
                // The ID is read as a nullable long, so a DBNull or a value that is not a boxed
                // long yields 0 instead of throwing.
                item.SellerProfiles.SellerShippingProfile.ShippingProfileID = (SelectedShippingProfile["ProfileID"] as long?).HasValue ? (SelectedShippingProfile["ProfileID"] as long?).Value : 0;
                // The Specified flag tells the XML serializer to include ShippingProfileID;
                // without it the ID is left out of the request.
                item.SellerProfiles.SellerShippingProfile.ShippingProfileIDSpecified = true;
            }
        }

        /// <summary>
        /// Asks the use-case handler to fetch seller profiles for the current site and reports
        /// either success or the first error as the message. In either case it then rereads the
        /// database, so the list shows whatever is stored. The selected ProfileID is saved before
        /// the reload and reselected afterwards.
        /// </summary>
        public void RefreshProfiles()
        {
            GetSellerProfilesUseCaseHandler useCaseHandler = new GetSellerProfilesUseCaseHandler();
            UseCaseResponseType response = useCaseHandler.GetSellerProfiles(null, _siteCode, this);

            if(response.IsSuccessful())
            {
                Message = new InfoMessageType("Profiles successfully refreshed");
            }
            else
            {
                Message = new ErrorMessageType(response.GetFirstErrorMessage);
            }

            long selectedProfileID = -1;

            if (_selectedShippingProfile != null)
            {
                selectedProfileID = (_selectedShippingProfile["ProfileID"] as long?).Value;
            }

            AvailableShippingProfiles = DbManager.GetAllShippingProfiles(_siteCode, _eBayUserID, _currency).AsDataView();

            SetProfileID(selectedProfileID);
        }

        private void ManageProfiles()
        {
            // The manager gets this instance as its owner and is shown through AddViewModel.
            ManageProfilesViewModel manageProfilesViewModel = new ManageProfilesViewModel(this);
            AddViewModel(manageProfilesViewModel);
        }

        /// <summary>
        /// Selects the first row whose ProfileID equals the given ID. -1 skips the search, and when
        /// no row matches the current selection is left as it is. Each row's ProfileID must be a
        /// long here, because .Value is taken directly.
        /// </summary>
        internal void SetProfileID(long selectedProfileID)
        {
            if(selectedProfileID!=-1)
            {
                foreach (DataRowView drv in AvailableShippingProfiles)
                {
                    if ((drv["ProfileID"] as long?).Value == selectedProfileID)
                    {
                        SelectedShippingProfile = drv;
                        break;
                    }
                }
            }            
        }

        /// <summary>
        /// GetSite and GetCategoryID return the values last set by Initialize or
        /// SetSiteAndCategory. Before either runs, they are the enum default and null.
        /// </summary>
        public SiteCodeType GetSite()
        {
            return _siteCode;
        }

        public string GetCategoryID()
        {
            return _categoryID;
        }
    }
}
