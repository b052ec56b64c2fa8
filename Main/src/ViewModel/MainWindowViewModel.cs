/*
 * Holds the program-wide state that the other view models reach through the single Instance: the
 * open workspaces, status and splash texts, SQL Server connection parameters, account and setup
 * state. Start opens the log and builds the eBay API manager for the run-time environment. When
 * the saved connection file is missing it runs the setup wizard; otherwise it reads that file,
 * connects the database and continues in StartWithDatabase. The setup steps fill the connection
 * properties and call SaveConnectionParameters. Setting SetupCompletedSuccessfully to true leads
 * into the same StartWithDatabase path.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows;
using Common;
using eBayAPIManager;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The main window's view model: the workspace of open view models, the messages shown around
    /// it, and what the start-up and the setup steps learn (database connection, account,
    /// setup state).
    /// </summary>
    public partial class MainWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Built once, when the type is first used. The private constructor has no owner, and the
        /// setup steps shown read and write their shared values through this instance.
        /// </summary>
        public static MainWindowViewModel Instance { get; } = new MainWindowViewModel();

        private BaseViewModel _selectedWorkspace;
        private string _statusBarMessage;
        private string _splashMessage;
        private string _splashMessage1;
        private string _splashMessage2;
        private bool _setupCompletedSuccessfully;

        private MainWindowViewModel() : base(null)
        {
        }

        #region Workspace
        public ObservableCollection<BaseViewModel> Workspaces { get; } = new ObservableCollection<BaseViewModel>();

        public BaseViewModel SelectedWorkspace
        {
            get { return _selectedWorkspace; }
            set { SetNotifyingProperty(() => SelectedWorkspace, ref _selectedWorkspace, value); }
        }
        #endregion

        #region Messages
        public string StatusBarMessage
        {
            get { return _statusBarMessage; }
            set { SetNotifyingProperty(() => StatusBarMessage, ref _statusBarMessage, value); }
        }

        public string SplashMessage
        {
            get { return _splashMessage; }
            set { SetNotifyingProperty(() => SplashMessage, ref _splashMessage, value); }
        }

        public string SplashMessage1
        {
            get { return _splashMessage1; }
            set { SetNotifyingProperty(() => SplashMessage1, ref _splashMessage1, value); }
        }

        public string SplashMessage2
        {
            get { return _splashMessage2; }
            set { SetNotifyingProperty(() => SplashMessage2, ref _splashMessage2, value); }
        }
        #endregion

        #region Setup state
        /// <summary>
        /// True while the program has no saved setup, so the setup steps run instead of the
        /// normal screens.
        /// </summary>
        public bool InSetupMode { get; private set; }

        /// <summary>
        /// Set by the last setup step; the date is stored so that later starts know the system is
        /// configured, and the program goes on as a start does once the database is connected.
        /// </summary>
        public bool SetupCompletedSuccessfully
        {
            get { return _setupCompletedSuccessfully; }
            set
            {
                _setupCompletedSuccessfully = value;
                // Only true does anything more; false just stores the flag. The UTC time is stored
                // as a setting before the program leaves setup mode.
                if (value)
                {
                    DbManager.SaveSettings(SettingNameEnum.SystemSuccessfullyConfiguredOn.ToString(), DateTime.UtcNow.ToString());
                    InSetupMode = false;
                    StartWithDatabase();
                }
            }
        }

        public bool ShutdownInitiated { get; private set; }
        #endregion

        #region Database connection
        public string ComputerName { get; set; }
        public string InstanceName { get; set; }
        public string DatabaseName { get; set; }
        public bool IsNTAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        #endregion

        #region Account
        public string CustomerUserId { get; set; }
        public long CustomerId { get; set; }
        public long MaxNbrOfActiveListingsAllowed { get; set; }
        #endregion

        public bool IsDebugModeEnabled { get; private set; }
        public SendErrorReportsToCSEnum SendErrorReportsTOCSOption { get; set; }

        public string WLSupportEmailID
        {
            get { return MainNonUIConstantsType.WL_SUPPORT_EMAIL; }
        }

        /// <summary>
        /// Opens the log under the user's profile and finds out whether the setup has been done
        /// (its file of saved connection parameters exists).
        /// </summary>
        internal void Start()
        {
            string userProfile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

            // The log comes first because CreateApiManager hands LogManager to the API manager and
            // later steps log through it. IsDebugModeEnabled still holds its default here, since
            // stored preferences are only applied in StartWithDatabase.
            LogManager = new LogManagerType(Path.Combine(userProfile, MainNonUIConstantsType.RELATIVE_LOG_PATH_AND_FILE_NAME), IsDebugModeEnabled);
            WLExceptionHandler.LogManager = LogManager;

            string setupFileName = Path.Combine(userProfile, MainNonUIConstantsType.RELATIVE_SETUP_PATH_AND_FILE_NAME);
            // The setup file alone decides the mode: if it is missing, the wizard runs even when a
            // configured database exists.
            InSetupMode = !File.Exists(setupFileName);
            LogManagerType.LogInfo(LogManager, "Started. Setup mode: " + InSetupMode);

            // Created before the branch, so both the wizard and the normal start have an API
            // manager. UseStoredSellerAccount later derives a token-carrying one from it.
            ApiManager = CreateApiManager();
            if (InSetupMode)
            {
                new SetupWizard(this).StartWizard();
                return;
            }

            ReadConnectionParameters(setupFileName);
            SetDatabaseManager(new SQLServerDatabaseManagerType(ComputerName, InstanceName, DatabaseName, IsNTAuthentication, Username, Password));
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            // The running assembly's major, minor and build numbers go to the upgrade check. A
            // true result shows an error here, and the start still continues with
            // StartWithDatabase.
            if (BLManager.UpgradeDatabaseIfRequired(this, version.Major, version.Minor, version.Build))
            {
                Message = new ErrorMessageType("The database " + DatabaseName + " belongs to a newer version of the program. Please install the latest version.");
            }
            StartWithDatabase();
        }

        /// <summary>
        /// What a start does once the database is connected: the stored preferences, a stored
        /// seller account's token for the shared eBay API manager (as adding an account gives it),
        /// the queue processor and the dashboard.
        /// </summary>
        private void StartWithDatabase()
        {
            // Preferences come first, so the log categories are set before the seller account and
            // the queue processor run. UseStoredSellerAccount needs ApiManager, which Start has
            // already set.
            ApplyPreferences();
            UseStoredSellerAccount();
            QueueProcessor.GetInstance().Start();
            AddViewModel(new DashboardViewModel(this));
        }

        /// <summary>
        /// Gives the shared eBay API manager the token of the default stored seller account, if any.
        /// </summary>
        internal void UseStoredSellerAccount()
        {
            DataTable sellerAccount = DbManager.GetDefaultSellerAccount();
            if (sellerAccount.Rows.Count > 0)
            {
                // Only the first row is used. Column values are read with as, so a database null
                // gives a null token or user ID rather than an exception.
                ApiManager = ApiManager.CreateInstanceWithAuthToken(sellerAccount.Rows[0]["eBayAuthToken"] as string, sellerAccount.Rows[0]["UserID"] as string);
            }
        }

        /// <summary>
        /// Applies the preferences ManagePreferencesViewModel stores: debug mode (and with it the
        /// log categories), the error-report option and whether screens show their instructions.
        /// </summary>
        internal void ApplyPreferences()
        {
            string isDebugModeEnabledPref = DbManager.GetSettingValue(SettingNameEnum.IsDebugModeEnabled);
            // Each preference is applied only when it is stored and not blank; otherwise the
            // current value stays. Boolean.Parse accepts True or False in any letter case and
            // throws on anything else.
            if (!string.IsNullOrWhiteSpace(isDebugModeEnabledPref))
            {
                IsDebugModeEnabled = Boolean.Parse(isDebugModeEnabledPref);
                if (IsDebugModeEnabled == true)
                {
                    LogManager.EnableAll();
                }
                else
                {
                    // DisableAll must come first, or it would switch off the two categories
                    // enabled next. With debug off, only ERROR and APPLICATION are logged.
                    LogManager.DisableAll();
                    LogManager.Enable(LogCategory.ERROR);
                    LogManager.Enable(LogCategory.APPLICATION);
                }
            }

            string sendErrorReportToCSOptionPref = DbManager.GetSettingValue(SettingNameEnum.SendErrorReportsToCSOption);
            if (!string.IsNullOrWhiteSpace(sendErrorReportToCSOptionPref))
            {
                // Enum.Parse here is case-sensitive and throws on a name that is not a member of
                // SendErrorReportsToCSEnum.
                SendErrorReportsTOCSOption = (SendErrorReportsToCSEnum)Enum.Parse(typeof(SendErrorReportsToCSEnum), sendErrorReportToCSOptionPref);
            }

            string viewInstructionsPref = DbManager.GetSettingValue(SettingNameEnum.AreViewInstructionsVisible);
            if (!string.IsNullOrWhiteSpace(viewInstructionsPref))
            {
                AreViewInstructionsVisibleByDefault = Boolean.Parse(viewInstructionsPref);
            }
        }

        internal void SetDatabaseManager(BaseDatabaseManagerType dbManager)
        {
            // Kept in one method so that the exception handler always follows the database the
            // view models use.
            DbManager = dbManager;
            WLExceptionHandler.DbManager = dbManager;
        }

        /// <summary>
        /// Reads the key=value lines SaveConnectionParameters wrote.
        /// </summary>
        internal void ReadConnectionParameters(string setupFileName)
        {
            foreach (string line in File.ReadAllLines(setupFileName))
            {
                // Splitting into at most two parts keeps any further = in the value, so Key=a=b
                // gives Key and a=b. A line without = is skipped, unknown keys are ignored, and a
                // repeated key keeps its last value.
                string[] words = line.Split("=".ToCharArray(), 2);
                if (words.Length < 2) continue;
                string key = words[0] + "=";
                // The = is added back because keys are compared with the same constants
                // SaveConnectionParameters writes in front of each value. bool.Parse reads back
                // the True or False that bool's ToString wrote, and throws on any other text.
                if (key == SharedNonUIConstantsType.COMPUTER_NAME_EQUALS) ComputerName = words[1];
                else if (key == SharedNonUIConstantsType.INSTANCE_NAME_EQUALS) InstanceName = words[1];
                else if (key == SharedNonUIConstantsType.IS_NT_AUTHENTICATION_NAME_EQUALS) IsNTAuthentication = bool.Parse(words[1]);
                else if (key == SharedNonUIConstantsType.USER_NAME_EQUALS) Username = words[1];
                else if (key == SharedNonUIConstantsType.PASSWORD_EQUALS) Password = words[1];
                else if (key == SharedNonUIConstantsType.DATABASE_NAME_EQUALS) DatabaseName = words[1];
            }
        }

        /// <summary>
        /// Saves the connection parameters found in setup; their file tells later starts that the
        /// setup has been done.
        /// </summary>
        internal void SaveConnectionParameters(string setupFileName)
        {
            // CreateDirectory makes any missing folders of the path and does nothing when they
            // exist; the file is then overwritten whole.
            Directory.CreateDirectory(Path.GetDirectoryName(setupFileName));
            // A null user name or password is written as its key alone, because concatenating null
            // adds nothing. After ReadConnectionParameters, such a value holds an empty string
            // rather than null.
            File.WriteAllLines(setupFileName, new[]
            {
                SharedNonUIConstantsType.COMPUTER_NAME_EQUALS + ComputerName,
                SharedNonUIConstantsType.INSTANCE_NAME_EQUALS + InstanceName,
                SharedNonUIConstantsType.IS_NT_AUTHENTICATION_NAME_EQUALS + IsNTAuthentication,
                SharedNonUIConstantsType.USER_NAME_EQUALS + Username,
                SharedNonUIConstantsType.PASSWORD_EQUALS + Password,
                SharedNonUIConstantsType.DATABASE_NAME_EQUALS + DatabaseName
            });
        }

        /// <summary>
        /// The eBay services of the run-time environment; QA takes its addresses from the file
        /// the QA end point editor writes.
        /// </summary>
        internal static eBayAPIManagerType CreateApiManager()
        {
            // QA builds an EndPointEditorViewModel without an owner and reads its addresses.
            // Sandbox uses its own constants. Any other environment falls through to the
            // production values.
            if (RunTimeEnvironment == RunTimeEnvironmentEnum.QA)
            {
                EndPointEditorViewModel qa = new EndPointEditorViewModel(null);
                return CreateApiManager(qa.eBayTradingApiEndPoint, ApiNonUIConstants.QATestAccountAppid, ApiNonUIConstants.QATestAccountDevID,
                    ApiNonUIConstants.QATestAccountCertID, ApiNonUIConstants.QATestAccountRuName, qa.eBayProductServiceEndPoint,
                    qa.eBayProductMetdadataServiceEndPoint, qa.eBayEPSURL, qa.eBaySellerProfilesManagementServiceEndPoint,
                    qa.eBayShoppingServiceEndPoint, qa.eBaySignInEndPoint);
            }
            if (RunTimeEnvironment == RunTimeEnvironmentEnum.Sandbox)
            {
                return CreateApiManager(ApiNonUIConstants.SBOX_TRADING_API_ENDPOINT, ApiNonUIConstants.SboxTestAccountAppid, ApiNonUIConstants.SboxTestAccountDevID,
                    ApiNonUIConstants.SboxTestAccountCertID, ApiNonUIConstants.SboxTestAccountRuName, ApiNonUIConstants.SBOX_PRODUCT_SERVICE_ENDPOINT,
                    ApiNonUIConstants.SBOX_PRODUCT_METADATA_SERVICE_ENDPOINT, ApiNonUIConstants.SBOX_EPS_URL, ApiNonUIConstants.SBOX_SELLER_PROFILES_MGMT_SERVICE_ENDPOINT,
                    ApiNonUIConstants.SBOX_SHOPPING_SERVICE_ENDPOINT, ApiNonUIConstants.SBOX_SIGNIN_URL);
            }
            return CreateApiManager(ApiNonUIConstants.PROD_TRADING_API_ENDPOINT, ApiNonUIConstants.ProdTestAccountAppid, ApiNonUIConstants.ProdTestAccountDevID,
                ApiNonUIConstants.ProdTestAccountCertID, ApiNonUIConstants.ProdTestAccountRuName, ApiNonUIConstants.PROD_PRODUCT_SERVICE_ENDPOINT,
                ApiNonUIConstants.PROD_PRODUCT_METADATA_SERVICE_ENDPOINT, ApiNonUIConstants.PROD_EPS_URL, ApiNonUIConstants.PROD_SELLER_PROFILES_MGMT_SERVICE_ENDPOINT,
                ApiNonUIConstants.PROD_SHOPPING_SERVICE_ENDPOINT, ApiNonUIConstants.PROD_SIGNIN_URL);
        }

        private static eBayAPIManagerType CreateApiManager(string trading, string appId, string devId, string certId, string ruName,
            string productService, string productMetadataService, string eps, string sellerProfiles, string shopping, string signIn)
        {
            // The service versions come from fixed constants in every environment. LogManager is
            // passed in, so Start must have set it first.
            return new eBayAPIManagerType(trading, appId, devId, certId, ruName, productService, ApiNonUIConstants.EBAY_PRODUCT_SERVICE_VERSION,
                productMetadataService, ApiNonUIConstants.EBAY_PRODUCT_METADATA_SERVICE_VERSION, eps, sellerProfiles,
                ApiNonUIConstants.EBAY_SELLER_PROFILES_MGMT_SERVICE_VERSION, shopping, ApiNonUIConstants.EBAY_SHOPPING_SERVICE_VERSION, signIn, LogManager);
        }

        public void Shutdown()
        {
            // The flag is set before Application shutdown starts. With no WPF Application object,
            // only the flag changes.
            ShutdownInitiated = true;
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
