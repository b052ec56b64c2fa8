using System;
using System.Data;
using System.Linq;
using System.Windows;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// This class is the View Model class for the Manage Shipping Profiles View.
    /// </summary>
    public class ManageShippingProfilesViewModel : BaseViewModel
    {
        #region - Public Member Variables && Properties -

        #region Commands

        private RelayCommand _refreshProfilesCommand;
        /// <summary>
        /// Returns the command to refresh the profiles.
        /// </summary>
        public RelayCommand RefreshProfilesCommand
        {
            get
            {
                if (_refreshProfilesCommand == null)
                    _refreshProfilesCommand = new RelayCommand(p => this.RefreshProfiles());

                return _refreshProfilesCommand;
            }
        }

        private RelayCommand _addProfileCommand;
        /// <summary>
        /// Returns the command to add a profile.
        /// </summary>
        public RelayCommand AddProfileCommand
        {
            get
            {
                if (_addProfileCommand == null)
                    _addProfileCommand = new RelayCommand(p => this.AddProfile());

                return _addProfileCommand;
            }
        }

        #endregion

        #region Site

        private String[] _availableSites;
        /// <summary>
        /// Gets the list of sites to display in the combo box
        /// </summary>
        public String[] AvailableSites
        {
            get
            {
                return _availableSites;
            }
            private set
            {
                if (_availableSites != value)
                {
                    _availableSites = value;
                    OnPropertyChanged("AvailableSites");

                    // also set the site to the first one if any
                    if (_availableSites.Length > 0)
                    {
                        SelectedSite = _availableSites[0];
                    }
                }
            }
        }

        private String _selectedSite;
        /// <summary>
        /// Gets or sets the currently selected site in the combo box
        /// </summary>
        public String SelectedSite
        {
            get
            {
                return _selectedSite;
            }
            set
            {
                if (_selectedSite != value)
                {
                    _selectedSite = value;
                    OnPropertyChanged("SelectedSite");
                }
            }
        }

        #endregion

        #region Seller Account

        private DataView _availableSellerAccounts;
        /// <summary>
        /// Gets the list of seller accounts to display in the combo box
        /// </summary>
        public DataView AvailableSellerAccounts
        {
            get
            {
                return _availableSellerAccounts;
            }
            private set
            {
                if (_availableSellerAccounts != value)
                {
                    _availableSellerAccounts = value;
                    OnPropertyChanged("AvailableSellerAccounts");

                    // also set the seller account to the first one if any
                    if (_availableSellerAccounts.Count > 0)
                    {
                        SelectedSellerAccount = _availableSellerAccounts[0];
                    }
                }
            }
        }

        private DataRowView _selectedSellerAccount;
        /// <summary>
        /// Gets or sets the currently selected seller account in the combo box
        /// </summary>
        public DataRowView SelectedSellerAccount
        {
            get
            {
                return _selectedSellerAccount;
            }
            set
            {
                if (_selectedSellerAccount != value)
                {
                    _selectedSellerAccount = value;
                    OnPropertyChanged("SelectedSellerAccount");
                }
            }
        }

        #endregion

        #region Include Deleted Profiles

        private bool _includeDeletedProfiles;
        /// <summary>
        /// Gets or sets a value indicating if deleted profiles must be included in the grid.
        /// </summary>
        public bool IncludeDeletedProfiles
        {
            get
            {
                return _includeDeletedProfiles;
            }
            set
            {
                if (_includeDeletedProfiles != value)
                {
                    _includeDeletedProfiles = value;
                    OnPropertyChanged("IncludeDeletedProfiles");
                }
            }
        }

        #endregion

        #region Available Profiles && Selected Profile

        private DataView _availableShippingProfiles;
        /// <summary>
        /// Gets the list of shipping profiles.
        /// </summary>
        public DataView AvailableShippingProfiles
        {
            get
            {
                return _availableShippingProfiles;
            }
            private set
            {
                if (_availableShippingProfiles != value)
                {
                    _availableShippingProfiles = value;
                    OnPropertyChanged("AvailableShippingProfiles");
                    OnPropertyChanged("TotalNumberOfProfiles");
                    OnPropertyChanged("TotalNumberOfDeletedProfiles");
                    OnPropertyChanged("ProfilesDataVisibility");

                    // The add/revise panel is shown only when the grid has rows; AddProfile forces
                    // it on for an empty grid.
                    isAddShippingProfileViewVisibile = (_availableShippingProfiles.Count > 0);
                }
            }
        }

        private DataRowView _selectedShippingProfile;
        /// <summary>
        /// Gets or sets the currently selected shipping profile.
        /// </summary>
        public DataRowView SelectedShippingProfile
        {
            get
            {
                return _selectedShippingProfile;
            }
            set
            {
                if (_selectedShippingProfile != value)
                {
                    _selectedShippingProfile = value;
                    OnPropertyChanged("SelectedShippingProfile");

                    // Every selection change, including null, reloads the add/revise view model
                    // and clears any earlier status message.
                    _addShippingProfileViewModelObj.Initialize(_selectedShippingProfile);
                    Message = null;
                }
            }
        }

        #endregion

        #region Total Number of profiles

        /// <summary>
        /// Gets the total number of profiles displayed in the grid.
        /// </summary>
        public int TotalNumberOfProfiles
        {
            get
            {
                if (_availableShippingProfiles == null)
                    return 0;

                return _availableShippingProfiles.Count;
            }
        }

        /// <summary>
        /// Gets the total number of deleted profiles displayed in the grid.
        /// </summary>
        public int TotalNumberOfDeletedProfiles
        {
            get
            {
                if (_availableShippingProfiles == null)
                    return 0;

                int totalNumberOfDeletedProfiles = 0;
                foreach (DataRowView drv in _availableShippingProfiles)
                {
                    if (drv["DeletedDate"] != DBNull.Value)
                    {
                        totalNumberOfDeletedProfiles++;
                    }
                }
                return totalNumberOfDeletedProfiles;
            }
        }

        #endregion

        #region Profiles Data Visibility

        /// <summary>
        /// Gets the current Profile Data Grid visibility.
        /// </summary>
        public String ProfilesDataVisibility
        {
            get
            {
                if (TotalNumberOfProfiles > 0)
                    return Visibility.Visible.ToString();
                return Visibility.Collapsed.ToString();
            }
        }

        #endregion

        #region No Profiles Found Visibility

        /// <summary>
        /// Gets the current No Profiles Found label visibility.
        /// </summary>
        public String NoProfilesFoundVisibility
        {
            get
            {
                if (TotalNumberOfProfiles == 0 && _IsNoProfilesFoundVisibile)
                    return Visibility.Visible.ToString();
                return Visibility.Collapsed.ToString();
            }
        }

        private bool _isNoProfilesFoundVisibileTemp;
        /// <summary>
        /// Gets or sets a value indicating whether the No Profiles Found label is visible.
        /// </summary>
        private bool _IsNoProfilesFoundVisibile
        {
            get
            {
                return _isNoProfilesFoundVisibileTemp;
            }
            set
            {
                if (_isNoProfilesFoundVisibileTemp != value)
                {
                    _isNoProfilesFoundVisibileTemp = value;
                    OnPropertyChanged("NoProfilesFoundVisibility");
                }
            }
        }

        #endregion

        #region Add Shipping Profile View

        /// <summary>
        /// Gets the current Add Shipping View visibility.
        /// </summary>
        public String AddShippingProfileViewVisibility
        {
            get
            {
                if (isAddShippingProfileViewVisibile)
                    return Visibility.Visible.ToString();
                return Visibility.Collapsed.ToString();
            }
        }

        private bool _isAddShippingProfileViewVisibile;
        /// <summary>
        /// Gets or sets a value indicating whether the Add Shipping View is visibile.
        /// </summary>
        private bool isAddShippingProfileViewVisibile
        {
            get
            {
                return _isAddShippingProfileViewVisibile;
            }
            set
            {
                if (_isAddShippingProfileViewVisibile != value)
                {
                    _isAddShippingProfileViewVisibile = value;
                    OnPropertyChanged("AddShippingProfileViewVisibility");
                }
            }
        }

        #endregion

        #region Add/Revise Shipping Profiles VM

        private AddShippingProfileViewModel _addShippingProfileViewModelObj;
        /// <summary>
        /// Gets the shipping profile view model object for Add/Revise Shipping Profile.
        /// </summary>
        public AddShippingProfileViewModel AddShippingProfileViewModelObj
        {
            get
            {
                return _addShippingProfileViewModelObj;
            }
            private set
            {
                if (_addShippingProfileViewModelObj != value)
                {
                    _addShippingProfileViewModelObj = value;
                    OnPropertyChanged("AddShippingProfileViewModelObj");
                }
            }
        }

        #endregion

        #endregion

        #region - Constructor -

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageShippingProfilesViewModel"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ManageShippingProfilesViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Manage Shipping Profiles";
            // Setting the sites selects the first one, which RefreshProfiles later parses as a
            // SiteCodeType.
            this.AvailableSites = DbManager.GetSitesConfigured();
            // Setting the accounts selects the first one; with none, SelectedSellerAccount stays
            // null and a refresh throws.
            this.AvailableSellerAccounts = DbManager.GetAllSellerAccounts(null, null).AsDataView();

            _addShippingProfileViewModelObj = new AddShippingProfileViewModel(this);

            // subscribe to the EventBus to get notified of shipping profile changes
            EventBus<ShippingProfilesChangedEventObj>.Instance.MessageHandler += new EventHandler<EventBusEventArgs<ShippingProfilesChangedEventObj>>(OnShippingProfilesChangedEvent);
        }

        #endregion

        #region - Overriden Member Functions and Property Overrides -

        /// <summary>
        /// Called when this View Model is no longer used and is the time to do any clean up work
        /// </summary>
        public override void Cleanup()
        {
            // unsubscribe from the EventBus
            EventBus<ShippingProfilesChangedEventObj>.Instance.MessageHandler -= new EventHandler<EventBusEventArgs<ShippingProfilesChangedEventObj>>(OnShippingProfilesChangedEvent);
        }

        #endregion

        #region - Event Handlers -

        private void OnShippingProfilesChangedEvent(object sender, EventBusEventArgs<ShippingProfilesChangedEventObj> e)
        {
            // The grid is reloaded before selecting, so the added or updated ID can be found among
            // the new rows.
            this.RefreshProfiles();
            ShippingProfilesChangedEventObj eventObj = e.Message;

            // Added IDs take priority over updated ones, and only the first ID of each list is
            // selected.
            if (eventObj.ProfileIDsAdded != null && eventObj.ProfileIDsAdded.Length > 0)
            {
                SelectCurrentRowWithProfileID(eventObj.ProfileIDsAdded[0]);
            }
            else if (eventObj.ProfileIDsUpdated != null && eventObj.ProfileIDsUpdated.Length > 0)
            {
                SelectCurrentRowWithProfileID(eventObj.ProfileIDsUpdated[0]);
            }
        }
        #endregion

        #region - Helper Functions -

        /// <summary>
        /// Falls back to the first row when the ID is absent, and to null when the view is empty.
        /// </summary>
        private void SelectCurrentRowWithProfileID(long profileIDToSelect)
        {
            DataRowView drvToSelect = null;
            foreach (DataRowView drv in _availableShippingProfiles)
            {
                // Convert.ToInt64 throws on a DBNull ProfileID, so every loaded row must carry
                // one.
                if (Convert.ToInt64(drv["ProfileID"]) == profileIDToSelect)
                {
                    drvToSelect = drv;
                    break;
                }
            }
            // if we didn't find the drv to select, simply select the first one
            if (drvToSelect == null && _availableShippingProfiles.Count > 0)
            {
                drvToSelect = _availableShippingProfiles[0];
            }
            this.SelectedShippingProfile = drvToSelect;
        }

        private void RefreshProfiles()
        {
            // Enum.Parse throws if the selected site is null or not a SiteCodeType name, so a
            // refresh needs at least one configured site.
            SiteCodeType site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _selectedSite);
            // The selected seller account must be set before a refresh runs; it stays null when
            // the seller account list was empty, and the indexer then throws.
            String sellerAccountToLookAfter = _selectedSellerAccount["UserID"] as String;

            // get the available profiles
            DataTable profilesDataTable = DbManager.GetAllShippingProfiles(site, sellerAccountToLookAfter, null, _includeDeletedProfiles, false, null, null);

            // add the IsDeleted column
            DataColumn isDeletedCol = new DataColumn("IsDeleted");
            isDeletedCol.DataType = typeof(Boolean);
            profilesDataTable.Columns.Add(isDeletedCol);

            // go through the rows and changed the IsDeleted column depending on the contents of the DeletedDate
            foreach (DataRow row in profilesDataTable.Rows)
            {
                // A row counts as deleted only when DeletedDate holds a value; DBNull means the
                // profile is still active.
                row[isDeletedCol] = (row["DeletedDate"] != DBNull.Value) ? true : false;
            }

            // update the UI binding source
            AvailableShippingProfiles = profilesDataTable.AsDataView();

            // select the first one
            SelectCurrentRowWithProfileID(-1);
            // Set only after a refresh so the No Profiles Found label never shows before profiles
            // have been looked up at least once.
            _IsNoProfilesFoundVisibile = true;
        }

        private void AddProfile()
        {
            // Hidden while adding, so the empty-grid label does not sit beside the add form.
            _IsNoProfilesFoundVisibile = false;
            this.isAddShippingProfileViewVisibile = true;

            SiteCodeType site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _selectedSite);
            _addShippingProfileViewModelObj.AddProfile(site, _selectedSellerAccount["UserID"] as String);
        }
        #endregion

        #region - Delete Selected Profiles -

        /// <summary>
        /// Deletes all the profiles selected by the user.
        /// </summary>
        /// <param name="selectedProfiles">The selected profiles.</param>
        internal void DeleteSelectedProfiles(MyObservableCollection<DataRowView> selectedProfiles)
        {
            // The count covers every selected row, including those already deleted and later
            // skipped.
            Message = new InfoMessageType("Deleting " + selectedProfiles.Count + " shipping profiles. Please stand by...");

            // Note: we cannot add/remove to a datatable during the enumeration of it's view/rows, so we maintain this list of rows to delete
            // and we will do it after everything has been enumerated
            MyObservableCollection<int> rowsToDelete = new MyObservableCollection<int>();
            // Already-deleted rows are counted as successes so re-selecting them does not report a
            // failure.
            int totalNumberOfProfilesAlreadyDeleted = 0;
            // ask eBay to delete all these profiles, and wait for the responses
            foreach (DataRowView selectedProfile in selectedProfiles)
            {
                // check the current state of the Profile
                Object deletedDateObj = selectedProfile["DeletedDate"];
                if (deletedDateObj != DBNull.Value)
                {
                    // this means that this profile has already been deleted!
                    totalNumberOfProfilesAlreadyDeleted++;
                    continue;
                }

                // get the eBay user id
                String eBayUserID = selectedProfile["eBayUserID"] as String;

                // get the profile id
                long profileID = Convert.ToInt64(selectedProfile["ProfileID"]);

                // get the seller account datarow by using the user id
                DataRow sellerAccountDataRow = DbManager.GetSellerAccountDataRow(AvailableSellerAccounts.Table, eBayUserID);

                // get the token from the seller account datarow
                String tokenToUse = sellerAccountDataRow["eBayAuthToken"] as String;

                // create an instance of eBayAPIManagerType based on that token
                eBayAPIManagerType eBayApiMgrToUse = ApiManager.CreateInstanceWithAuthToken(tokenToUse, eBayUserID);

                // set the site
                SiteCodeType site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _selectedSite);

                // ask eBay to delete this profile, and wait for the response
                MySellerProfilesManagementServiceResponseType response = eBayApiMgrToUse.RemoveProfile(site, profileID);
                // A failed response only leaves the row out of rowsToDelete; the loop goes on with
                // the rest.
                if (response.IsSuccessful())
                {
                    // mark this DataRowView to be deleted
                    int rowToDelete = _availableShippingProfiles.Table.Rows.IndexOf(selectedProfile.Row);
                    rowsToDelete.Add(rowToDelete);
                }
            }

            // we cannot delete rows while enumerating the view, so we were remembering the rows to delete in a collection and we do that now
            foreach (int profileRowToDelete in rowsToDelete)
            {
                _availableShippingProfiles.Table.Rows[profileRowToDelete].Delete();
            }

            // save the changes
            DbManager.SaveChanges(_availableShippingProfiles.Table, TableNamesEnum.eBayShippingProfiles.ToString(), null, null, "");

            // refresh the profiles
            this.RefreshProfiles();

            // report the result
            int totalNumberOfSuccessDeleted = totalNumberOfProfilesAlreadyDeleted + rowsToDelete.Count;
            if (selectedProfiles.Count > totalNumberOfSuccessDeleted)
                this.Message = new WarningMessageType((selectedProfiles.Count - totalNumberOfSuccessDeleted) + " profiles could not be deleted.");
            else
                this.Message = new InfoMessageType(selectedProfiles.Count + " profiles successfully deleted.");
        }
        #endregion
    }
}
