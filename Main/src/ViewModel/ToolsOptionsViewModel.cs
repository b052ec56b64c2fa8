/*
 * Backs a tools-and-options screen that hosts at most one child view model at a time in
 * CurrentView, alongside a few actions that run in place. Each lazily built command calls one
 * private method. Most of these methods detach the current child's RequestClose handler, build a
 * new child with this instance as owner, and attach the handler, so a close request from the child
 * clears CurrentView. The connection test and the backup report progress and outcome only through
 * Message. Restore hands the command parameter and this owner to DbManager, and Cleanup asks any
 * remaining child to close through its CloseCommand.
 */
using Common;
using Main.Helper;
using Main.View;
using System;

namespace Main.ViewModel
{
    /// <summary>
    /// CurrentView is the only state the commands share, and only the child stored there is
    /// subscribed to through CurrentView_RequestClose.
    /// </summary>
    public class ToolsOptionsViewModel : BaseViewModel
    {
        #region Constructor
        /// <summary>
        /// Passes owner to the base and sets the header text; no child is opened here, so
        /// CurrentView stays null until a command runs.
        /// </summary>
        public ToolsOptionsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Tools Options";
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Each command here is created the first time its property is read and then cached in its
        /// backing field, so repeated reads by bindings return the same instance. Every command
        /// except RestoreDatabaseCommand ignores the parameter it is executed with.
        /// </summary>
        public RelayCommand ManageeBayAccountsCommand
        {
            get
            {
                if (_manageeBayAccountsCommand == null)
                    _manageeBayAccountsCommand = new RelayCommand((param) => ManageeBayAccounts());
                return _manageeBayAccountsCommand;
            }
            // The setter body is empty, so assigning this property leaves the cached command
            // unchanged; the other empty setters below behave the same way.
            set
            {
            }
        }
        /// <summary>
        /// Backing field for the cached command; it is null until the getter is first read and is
        /// never reset afterwards.
        /// </summary>
        RelayCommand _manageeBayAccountsCommand;

        public RelayCommand ManageSitesCommand
        {
            get
            {
                if (_manageSitesCommand == null)
                    _manageSitesCommand = new RelayCommand((param) => ManageSites());
                return _manageSitesCommand;
            }
            set
            {
            }
        }
        RelayCommand _manageSitesCommand;

        public RelayCommand ManageCustomFieldsCommand
        {
            get
            {
                if (_manageCustomFieldsCommand == null)
                    _manageCustomFieldsCommand = new RelayCommand((param) => ManageCustomFields());
                return _manageCustomFieldsCommand;
            }
            set
            {
            }
        }
        RelayCommand _manageCustomFieldsCommand;

        public RelayCommand ManagePreferencesCommand
        {
            get
            {
                if (_managePreferencesCommand == null)
                    _managePreferencesCommand = new RelayCommand((param) => ManagePreferences());
                return _managePreferencesCommand;
            }
            set
            {
            }
        }
        RelayCommand _managePreferencesCommand;

        public RelayCommand ManageQueueEntriesCommand
        {
            get
            {
                if (_manageQueueEntriesCommand == null)
                    _manageQueueEntriesCommand = new RelayCommand((param) => ManageQueueEntries());
                return _manageQueueEntriesCommand;
            }
            set
            {
            }
        }
        RelayCommand _manageQueueEntriesCommand;

        /// <summary>
        /// This command does not touch CurrentView; it only replaces Message with progress text and
        /// then the result.
        /// </summary>
        public RelayCommand TestConnectionToeBayCommand
        {
            get
            {
                if (_testConnectionToeBayCommand == null)
                    _testConnectionToeBayCommand = new RelayCommand((param) => TestConnectionToeBay());
                return _testConnectionToeBayCommand;
            }
            set
            {
            }
        }
        RelayCommand _testConnectionToeBayCommand;

        /// <summary>
        /// This property has no setter, unlike the empty setters on the neighbouring commands, so
        /// it can only be read.
        /// </summary>
        public RelayCommand ManagePictureLibraryCommand
        {
            get
            {
                if (_managePictureLibraryCommand == null)
                    _managePictureLibraryCommand = new RelayCommand((param) => ManagePictureLibrary());
                return _managePictureLibraryCommand;
            }
        }
        RelayCommand _managePictureLibraryCommand;

        public RelayCommand ManageAutomaticFeedbackRuleCommand
        {
            get
            {
                if (_manageAutomaticFeedbackRuleCommand == null)
                    _manageAutomaticFeedbackRuleCommand = new RelayCommand((param) => ManageAutomaticFeedbackRule());
                return _manageAutomaticFeedbackRuleCommand;
            }
            set
            {
            }
        }
        RelayCommand _manageAutomaticFeedbackRuleCommand;

        public RelayCommand ManageStorageLocationsCommand
        {
            get
            {
                if (_manageStorageLocationsCommand == null)
                    _manageStorageLocationsCommand = new RelayCommand((param) => ManageStorageLocations());
                return _manageStorageLocationsCommand;
            }
            set
            {
            }
        }
        RelayCommand _manageStorageLocationsCommand;

        public RelayCommand ManageSuppliersCommand
        {
            get
            {
                if (_manageSuppliersCommand == null)
                    _manageSuppliersCommand = new RelayCommand((param) => ManageSuppliers());
                return _manageSuppliersCommand;
            }
        }
        RelayCommand _manageSuppliersCommand;

        public RelayCommand ManageConsignorPoliciesCommand
        {
            get
            {
                if (_manageConsignorPoliciesCommand == null)
                    _manageConsignorPoliciesCommand = new RelayCommand((param) => ManageConsignorPolicies());
                return _manageConsignorPoliciesCommand;
            }
        }
        RelayCommand _manageConsignorPoliciesCommand;

        public RelayCommand ManageConsignorsCommand
        {
            get
            {
                if (_manageConsignorsCommand == null)
                    _manageConsignorsCommand = new RelayCommand((param) => ManageConsignors());
                return _manageConsignorsCommand;
            }
        }
        RelayCommand _manageConsignorsCommand;

        public RelayCommand SetRefreshIntervalsCommand
        {
            get
            {
                if (_setRefreshIntervalsCommand == null)
                    _setRefreshIntervalsCommand = new RelayCommand((param) => SetRefreshIntervals());
                return _setRefreshIntervalsCommand;
            }
        }
        RelayCommand _setRefreshIntervalsCommand;

        public RelayCommand ManageProfilesCommand
        {
            get
            {
                if (_manageProfilesCommand == null)
                    _manageProfilesCommand = new RelayCommand((param) => ManageProfiles());
                return _manageProfilesCommand;
            }
        }
        RelayCommand _manageProfilesCommand;

        public RelayCommand ManagePaymentProfilesCommand
        {
            get
            {
                if (_managePaymentProfilesCommand == null)
                    _managePaymentProfilesCommand = new RelayCommand((param) => ManagePaymentProfiles());
                return _managePaymentProfilesCommand;
            }
        }
        RelayCommand _managePaymentProfilesCommand;

        public RelayCommand ManageShippingProfilesCommand
        {
            get
            {
                if (_manageShippingProfilesCommand == null)
                    _manageShippingProfilesCommand = new RelayCommand((param) => ManageShippingProfiles());
                return _manageShippingProfilesCommand;
            }
        }
        RelayCommand _manageShippingProfilesCommand;

        public RelayCommand ManageReturnProfilesCommand
        {
            get
            {
                if (_manageReturnProfilesCommand == null)
                    _manageReturnProfilesCommand = new RelayCommand((param) => ManageReturnProfiles());
                return _manageReturnProfilesCommand;
            }
        }
        RelayCommand _manageReturnProfilesCommand;

        /// <summary>
        /// The lambda discards the bool that BackupDatabase returns, so the user learns the outcome
        /// only through Message.
        /// </summary>
        public RelayCommand BackupDatabaseCommand
        {
            get
            {
                if (_backupDatabaseCommand == null)
                    _backupDatabaseCommand = new RelayCommand((param) => BackupDatabase());
                return _backupDatabaseCommand;
            }
        }
        RelayCommand _backupDatabaseCommand;

        public RelayCommand RestoreDatabaseCommand
        {
            get
            {
                // Unlike the other commands, this lambda forwards its parameter, and
                // RestoreDatabase treats it as the backup file name.
                if (_restoreDatabaseCommand == null)
                    _restoreDatabaseCommand = new RelayCommand((p1) => RestoreDatabase(p1));
                return _restoreDatabaseCommand;
            }
        }
        RelayCommand _restoreDatabaseCommand;

        /// <summary>
        /// Holds the hosted child view model; null means no child is open. Assigning the reference
        /// it already holds raises no PropertyChanged, so bindings refresh only on a real change.
        /// </summary>
        public BaseViewModel CurrentView
        {
            get
            {
                return _currentView;
            }
            set
            {
                if (_currentView != value)
                {
                    _currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }
        BaseViewModel _currentView;
        #endregion

        #region Cleanup
        /// <summary>
        /// Runs the base cleanup first. If a child is open, it then executes that child's
        /// CloseCommand with a null parameter; with no child open, only the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (CurrentView != null)
            {
                CurrentView.CloseCommand.Execute(null);
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Attached only to the current child's RequestClose. The sender is not checked, so the
        /// handler must be detached from a child before that child is replaced. Clearing the
        /// property through its setter raises PropertyChanged, which tells bindings that no child
        /// is open.
        /// </summary>
        void CurrentView_RequestClose(object sender, EventArgs e)
        {
            CurrentView = null;
        }

        /// <summary>
        /// Every Manage method and SetRefreshIntervals follow this sequence. The old child's
        /// handler is removed first, because a later close request from the old child would
        /// otherwise set CurrentView to null and drop the new child. The old child is only
        /// detached; its CloseCommand is not executed.
        /// </summary>
        void ManageeBayAccounts()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            // A fresh instance is built on every execution, even when a child of the same type is
            // already open. Assignment happens before subscribing, so PropertyChanged for
            // CurrentView fires before the handler is attached.
            CurrentView = new ManageeBayAccountsViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageSites()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageSitesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        /// <summary>
        /// The command name says custom fields, but the child it creates is the custom fields
        /// editor view model.
        /// </summary>
        void ManageCustomFields()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new CustomFieldsEditorViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManagePreferences()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManagePreferencesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageQueueEntries()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageQueueEntriesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void TestConnectionToeBay()
        {
            // This progress text is set before any database or network call and is always
            // overwritten in the finally block, unless the site lookup throws first.
            Message = new InfoMessageType("Checking connection to eBay. Please stand by...");

            eBayAPIManager.MyApiResponseType apiResponse = null;
            // Both arguments are passed as null. The result is read as a table, and only its first
            // row supplies the site.
            var currentSellerAccount = DbManager.GetDefaultSellerAccount(null, null);
            // Stays at the enum's zero value when no default seller account is found or its table
            // has no rows, and that value is then sent with the request.
            eBayAPIManager.ebaySvc.SiteCodeType siteCode = 0;
            if (currentSellerAccount != null && currentSellerAccount.Rows.Count > 0)
            {
                string siteString = currentSellerAccount.Rows[0]["Site"] as string;
                // This Enum.Parse overload matches member names case-sensitively and also accepts
                // a numeric string. A null or unmatched site string throws here, before the try
                // block, so neither result message is set in that case.
                siteCode = (eBayAPIManager.ebaySvc.SiteCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.SiteCodeType), siteString);
            }

            try
            {
                // An exception from this call is caught and discarded. apiResponse then stays
                // null, and the finally block reports failure.
                apiResponse = ApiManager.GeteBayOfficialTime(siteCode);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Failure covers two cases: no response came back, including after a caught
                // exception, or the response itself reports errors.
                if (apiResponse == null || apiResponse.HasErrors())
                {
                    Message = new ErrorMessageType("Failed to establish connection to eBay. Please restart Wonder Lister and see if that resolves the issue. If not, check your internet connection.");
                }
                else
                {
                    Message = new InfoMessageType("Connection to eBay was successful.");
                }
            }
        }

        void ManagePictureLibrary()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new PictureLibraryViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageAutomaticFeedbackRule()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageAutomaticFeedbackViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageStorageLocations()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageStorageLocationsViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageSuppliers()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageSuppliersViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageConsignorPolicies()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageConsignorPoliciesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageConsignors()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageConsignorsViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void SetRefreshIntervals()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new SetRefreshIntervalsViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageProfiles()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageProfilesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManagePaymentProfiles()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManagePaymentProfilesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageShippingProfiles()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            CurrentView = new ManageShippingProfilesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        void ManageReturnProfiles()
        {
            if (CurrentView != null)
            {
                CurrentView.RequestClose -= CurrentView_RequestClose;
            }

            // The return profiles command opens the return policy profiles view model and
            // otherwise follows the same sequence as the other Manage methods.
            CurrentView = new ManageReturnPolicyProfilesViewModel(this);
            CurrentView.RequestClose += CurrentView_RequestClose;
        }

        /// <summary>
        /// Internal and returning bool, so other code in the assembly can run a backup and test the
        /// outcome. Only non-whitespace error text counts as failure; an empty or whitespace-only
        /// message is reported as success.
        /// </summary>
        internal bool BackupDatabase()
        {
            Message = new InfoMessageType("Backup up your database. Please wait till the backup is completed.");

            string errorMessage;
            // The first argument is passed as null. The error is read from the out string, and any
            // exception this call throws is not caught here.
            DbManager.BackupDatabase(null, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                Message = new ErrorMessageType(errorMessage);
                return false;
            }
            else
            {
                Message = new InfoMessageType("Backup successfully completed.");
                return true;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when the command parameter is not a string; a null
        /// parameter passes through as null. This instance is passed along with the file name.
        /// </summary>
        void RestoreDatabase(object fromBackupFilename)
        {
            DbManager.RestoreDatabase((string)fromBackupFilename, this);
        }
        #endregion
    }
}
