/*
 * Loads payment profiles for the selected site and seller account into a bindable DataView, lets
 * the user pick one for editing in an embedded AddPaymentProfileViewModel, and removes selected
 * profiles through the eBay API before deleting them from the local table. The constructor fills
 * the site and account lists, whose setters select their first entries, and RefreshProfiles reads
 * both selections to query DbManager. Replacing AvailablePaymentProfiles raises change
 * notifications for the count and visibility properties derived from it. Selecting a row pushes
 * that row into the embedded editor. A PaymentProfilesChangedEvent on the EventBus triggers a
 * refresh and reselects the added or updated profile, and Cleanup detaches that handler.
 */
using System;
using System.Linq;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using Main.DataObject;
using System.Data;
using System.Windows;

namespace Main.ViewModel
{
    public class ManagePaymentProfilesViewModel : BaseViewModel
    {
        #region Bindable Properties
        RelayCommand _refreshProfilesCommand;
        public RelayCommand RefreshProfilesCommand
        {
            get
            {
                if (_refreshProfilesCommand == null)
                {
                    _refreshProfilesCommand = new RelayCommand((p) => RefreshProfiles());
                }
                return _refreshProfilesCommand;
            }
        }

        RelayCommand _addProfileCommand;
        public RelayCommand AddProfileCommand
        {
            get
            {
                if (_addProfileCommand == null)
                {
                    _addProfileCommand = new RelayCommand((p) => AddProfile());
                }
                return _addProfileCommand;
            }
        }

        private string[] _availableSites;
        public string[] AvailableSites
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
                    // A non-empty array also selects its first site, so RefreshProfiles and
                    // AddProfile have a site name to parse; an empty array leaves SelectedSite as
                    // it was.
                    if (_availableSites.Length > 0)
                    {
                        SelectedSite = _availableSites[0];
                    }
                }
            }
        }

        private string _selectedSite;
        public string SelectedSite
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

        private DataView _availableSellerAccounts;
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
                    // As with sites, the first account row becomes the selection and supplies the
                    // UserID that RefreshProfiles and AddProfile read; an empty view keeps the
                    // previous selection.
                    if (_availableSellerAccounts.Count > 0)
                    {
                        SelectedSellerAccount = _availableSellerAccounts[0];
                    }
                }
            }
        }

        private DataRowView _selectedSellerAccount;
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

        private bool _includeDeletedProfiles;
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

        private DataView _availablePaymentProfiles;
        public DataView AvailablePaymentProfiles
        {
            get
            {
                return _availablePaymentProfiles;
            }
            private set
            {
                if (_availablePaymentProfiles != value)
                {
                    _availablePaymentProfiles = value;
                    OnPropertyChanged("AvailablePaymentProfiles");
                    // The count and visibility properties below compute from this field and have
                    // no setters, so their notifications are raised here each time the view is
                    // replaced.
                    OnPropertyChanged("TotalNumberOfProfiles");
                    OnPropertyChanged("TotalNumberOfDeletedProfiles");
                    OnPropertyChanged("ProfilesDataVisibility");
                    // The add/edit panel is shown when at least one profile is loaded; with zero
                    // rows it is hidden until AddProfile turns it back on.
                    isAddPaymentProfileViewVisibile = _availablePaymentProfiles.Count > 0 ? true : false;
                }
            }
        }

        private DataRowView _selectedPaymentProfile;
        public DataRowView SelectedPaymentProfile
        {
            get
            {
                return _selectedPaymentProfile;
            }
            set
            {
                if (_selectedPaymentProfile != value)
                {
                    _selectedPaymentProfile = value;
                    OnPropertyChanged("SelectedPaymentProfile");
                    // The embedded editor is reloaded from the new row, which is null when the
                    // view is empty, and any status message is cleared. DeleteSelectedProfiles
                    // therefore sets its result message only after its refresh has changed the
                    // selection.
                    _addPaymentProfileViewModelObj.Initialize(_selectedPaymentProfile);
                    Message = null;
                }
            }
        }

        public int TotalNumberOfProfiles
        {
            get
            {
                // The field is null before the first refresh, and that counts as zero profiles.
                return this._availablePaymentProfiles == null ? 0 : this._availablePaymentProfiles.Count;
            }
        }

        public int TotalNumberOfDeletedProfiles
        {
            get
            {
                if (this._availablePaymentProfiles == null)
                {
                    return 0;
                }
                else
                {
                    int totalNumberOfDeletedProfiles = 0;

                    // Counts rows by the same test RefreshProfiles uses to fill IsDeleted, a
                    // non-null DeletedDate. For example, three rows of which one has a DeletedDate
                    // give 1.
                    foreach (DataRowView row in _availablePaymentProfiles)
                    {
                        if (row["DeletedDate"] != DBNull.Value)
                        {
                            totalNumberOfDeletedProfiles++;
                        }
                    }
                    return totalNumberOfDeletedProfiles;
                }
            }
        }

        public string ProfilesDataVisibility
        {
            get
            {
                // Returns the name of the Visibility value as text, "Visible" or "Collapsed",
                // rather than the enum value itself.
                return this.TotalNumberOfProfiles > 0 ? Visibility.Visible.ToString() : Visibility.Collapsed.ToString();
            }
        }

        public string AddPaymentProfileViewVisibility
        {
            get
            {
                return this.isAddPaymentProfileViewVisibile ? Visibility.Visible.ToString() : Visibility.Collapsed.ToString();
            }
        }

        public string NoProfilesFoundVisibility
        {
            get
            {
                // Both conditions are needed. The notice appears only after a refresh has found
                // zero rows, and AddProfile clears the flag so that an empty add form shows
                // instead of the notice.
                return this.TotalNumberOfProfiles == 0 && this._IsNoProfilesFoundVisibile ? Visibility.Visible.ToString() : Visibility.Collapsed.ToString();
            }
        }

        private bool _isNoProfilesFoundVisibileTemp;
        private bool _IsNoProfilesFoundVisibile
        {
            get
            {
                return this._isNoProfilesFoundVisibileTemp;
            }
            set
            {
                if (this._isNoProfilesFoundVisibileTemp != value)
                {
                    this._isNoProfilesFoundVisibileTemp = value;
                    OnPropertyChanged("NoProfilesFoundVisibility");
                }
            }
        }

        private bool _isAddPaymentProfileViewVisibile;
        private bool isAddPaymentProfileViewVisibile
        {
            get
            {
                return this._isAddPaymentProfileViewVisibile;
            }
            set
            {
                if (this._isAddPaymentProfileViewVisibile != value)
                {
                    this._isAddPaymentProfileViewVisibile = value;
                    OnPropertyChanged("AddPaymentProfileViewVisibility");
                }
            }
        }

        private AddPaymentProfileViewModel _addPaymentProfileViewModelObj;
        public AddPaymentProfileViewModel AddPaymentProfileViewModelObj
        {
            get
            {
                return _addPaymentProfileViewModelObj;
            }
            private set
            {
                if (_addPaymentProfileViewModelObj != value)
                {
                    _addPaymentProfileViewModelObj = value;
                    OnPropertyChanged("AddPaymentProfileViewModelObj");
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Sites and accounts are assigned through their setters so their first entries are
        /// selected. The embedded editor is created before any refresh because the
        /// SelectedPaymentProfile setter calls into it. No profiles are loaded here, so the list
        /// stays null until RefreshProfiles runs.
        /// </summary>
        public ManagePaymentProfilesViewModel(BaseViewModel owner)
            : base(owner)
        {
            //Initialize
            this.Header = "Manage Payment Profiles";

            AvailableSites = DbManager.GetSitesConfigured();
            AvailableSellerAccounts = DbManager.GetAllSellerAccounts().AsDataView();

            _addPaymentProfileViewModelObj = new AddPaymentProfileViewModel(this);
            // The editor is shown inside this view, so its own instructions and close button are
            // hidden.
            _addPaymentProfileViewModelObj.AreViewInstructionsVisible = false;
            _addPaymentProfileViewModelObj.IsDisplayCloseButtonVisible = false;

            //subscribe to events
            EventBus<PaymentProfilesChangedEventObj>.Instance.MessageHandler += new EventHandler<EventBusEventArgs<PaymentProfilesChangedEventObj>>(OnPaymentProfilesChangedEvent);
        }

        #endregion

        /// <summary>
        /// Removing a newly created delegate detaches the constructor's handler because delegates
        /// for the same method on the same instance compare equal.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            //unsubscribe from events
            EventBus<PaymentProfilesChangedEventObj>.Instance.MessageHandler -= new EventHandler<EventBusEventArgs<PaymentProfilesChangedEventObj>>(OnPaymentProfilesChangedEvent);
        }

        #region Event Handling Methods
        /// <summary>
        /// Refreshes first so the IDs can be found in the new view. When the event carries neither
        /// added nor updated IDs, the first row chosen by RefreshProfiles stays selected.
        /// </summary>
        private void OnPaymentProfilesChangedEvent(object sender, EventBusEventArgs<PaymentProfilesChangedEventObj> e)
        {
            //refresh the payment profiless
            RefreshProfiles();

            //select the current row 
            PaymentProfilesChangedEventObj eventObj = e.Message;
            // Added IDs take precedence. For example, Added = [42] with Updated = [7] selects 42,
            // and an empty Added with Updated = [7] selects 7.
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

        #region Action Methods
        /// <summary>
        /// Scans the current view in order for a matching ProfileID and falls back to the first
        /// row, or to null when the view is empty. For example, with IDs 10 and 20, asking for 20
        /// selects the second row and asking for 99 selects the row with 10.
        /// </summary>
        private void SelectCurrentRowWithProfileID(long profileIDToSelect)
        {
            DataRowView rowToSelect = null;
            foreach (DataRowView row in _availablePaymentProfiles)
            {
                // Convert.ToInt64 lets the ProfileID column hold any numeric type.
                if (System.Convert.ToInt64(row["ProfileID"]) == profileIDToSelect)
                {
                    rowToSelect = row;
                    break;
                }
            }

            if (rowToSelect == null && _availablePaymentProfiles.Count > 0) //select the first one when no matching row is found
            {
                rowToSelect = _availablePaymentProfiles[0];
            }
            SelectedPaymentProfile = rowToSelect;
        }

        private void RefreshProfiles()
        {
            // Enum.Parse turns the selected site name into a SiteCodeType and throws if the text
            // is not one of its member names.
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), this._selectedSite);
            // The "as string" cast yields null if the UserID column holds a non-string value.
            string eBayUserID = _selectedSellerAccount["UserID"] as string;

            DataTable dtAllPaymentProfiles = DbManager.GetAllPaymentProfiles(siteCode, eBayUserID, this.IncludeDeletedProfiles);

            // IsDeleted is derived in memory rather than read from the query. Each row gets true
            // when DeletedDate is non-null, so a previously deleted profile shows true and an
            // active one false.
            DataColumn isDeletedColumn = new DataColumn("IsDeleted");
            isDeletedColumn.DataType = typeof(bool);
            dtAllPaymentProfiles.Columns.Add(isDeletedColumn);

            foreach (DataRow row in dtAllPaymentProfiles.Rows)
            {
                row[isDeletedColumn] = row["DeletedDate"] != DBNull.Value;
            }

            // The view is assigned through the setter so the count and visibility notifications
            // fire. It must be set before the selection call, because
            // SelectCurrentRowWithProfileID scans this field.
            this.AvailablePaymentProfiles = dtAllPaymentProfiles.AsDataView();
            SelectCurrentRowWithProfileID(-1); //select the first row
            // The no-profiles notice becomes eligible only now, and it shows only if this refresh
            // returned zero rows.
            _IsNoProfilesFoundVisibile = true;
        }

        private void AddProfile()
        {
            _IsNoProfilesFoundVisibile = false; //for first time user, show empty add profile window
            // Shows the add panel even when a refresh with zero rows had hidden it.
            isAddPaymentProfileViewVisibile = true;

            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), this._selectedSite);
            // The editor starts a new profile for the current site and the selected account's
            // UserID.
            _addPaymentProfileViewModelObj.AddProfile(siteCode, _selectedSellerAccount["UserID"] as string);

        }

        /// <summary>
        /// For each selected row that is not already deleted, looks up the owning account's auth
        /// token, calls RemoveProfile for the current site, and records the row's table index if
        /// the call succeeds. The recorded rows are then deleted from the table, the table is saved
        /// and the list is refreshed.
        /// </summary>
        internal void DeleteSelectedProfiles(MyObservableCollection<DataRowView> selectedPolicies)
        {
            Message = new InfoMessageType("Deleting " + selectedPolicies.Count + " payment policies. Please stand by...");

            //list to hold all the indexes of the shipping profiles which have been deleted
            MyObservableCollection<int> deletedRowIndexes = new MyObservableCollection<int>();

            //rows which have been alredy deleted
            int totalAlreadyDeletedProfilesCount = 0;

            foreach (DataRowView row in selectedPolicies)
            {
                // Rows that already have a DeletedDate are skipped without an API call, but they
                // still count as deleted in the final tally.
                if (row["DeletedDate"] != DBNull.Value)
                {
                    totalAlreadyDeletedProfilesCount++;
                    continue;
                }

                //prepare parameters
                string eBayUserId = row["eBayUserID"] as string;
                long profileId = Convert.ToInt64(row["ProfileID"]);
                // The token comes from the account row for the profile's own eBayUserID, not from
                // the selected account, so each profile is removed with its owner's credentials.
                DataRow accountRow = DbManager.GetSellerAccountDataRow(AvailableSellerAccounts.Table, eBayUserId);
                string eBayAuthToken = accountRow["eBayAuthToken"] as string;

                //create api
                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, eBayUserId);

                // The site is the current selection, not a value taken from the row.
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), this._selectedSite);

                //delete seller profiles
                MySellerProfilesManagementServiceResponseType response = apiManager.RemoveProfile(siteCode, profileId);

                // A failed call records nothing and shows up only as the shortfall in the final
                // message.
                if (response.IsSuccessful())
                {
                    //mark profiles for deletion
                    int index = _availablePaymentProfiles.Table.Rows.IndexOf(row.Row);
                    // The index points into the table's Rows and is found from the underlying
                    // DataRow of the row view.
                    deletedRowIndexes.Add(index);
                }
            }

            //delete profiles from db
            foreach (int index in deletedRowIndexes)
            {
                // Each recorded row is marked deleted in the table, and SaveChanges then writes
                // the table's changes to the eBayPaymentProfiles table.
                _availablePaymentProfiles.Table.Rows[index].Delete();
            }
            DbManager.SaveChanges(_availablePaymentProfiles.Table, DatabaseManager.TableNamesEnum.eBayPaymentProfiles.ToString());

            //refresh all
            RefreshProfiles();

            //notify the user
            int totalDeletedCount = totalAlreadyDeletedProfilesCount + deletedRowIndexes.Count;
            // This message is set after RefreshProfiles, whose selection change clears Message.
            // For example, 5 selected, 1 already deleted and 3 removed gives 4, so the warning
            // reads "1 profiles could not be deleted."
            if (selectedPolicies.Count > totalDeletedCount)
            {
                Message = new WarningMessageType((selectedPolicies.Count - totalDeletedCount) + " profiles could not be deleted.");
            }
            else
            {
                Message = new InfoMessageType(selectedPolicies.Count + " profiles successfully deleted.");
            }
        }

        #endregion
    }
}
