using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using Common;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The main window's view model: the workspace of open view models, the messages shown around
    /// it, and what the start-up and the setup steps learn (database connection, account,
    /// setup state).
    /// </summary>
    public class MainWindowViewModel : BaseViewModel
    {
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
        /// configured.
        /// </summary>
        public bool SetupCompletedSuccessfully
        {
            get { return _setupCompletedSuccessfully; }
            set
            {
                _setupCompletedSuccessfully = value;
                if (value)
                {
                    DbManager.SaveSettings(SettingNameEnum.SystemSuccessfullyConfiguredOn.ToString(), DateTime.UtcNow.ToString());
                    InSetupMode = false;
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

            LogManager = new LogManagerType(Path.Combine(userProfile, MainNonUIConstantsType.RELATIVE_LOG_PATH_AND_FILE_NAME), IsDebugModeEnabled);
            WLExceptionHandler.LogManager = LogManager;

            InSetupMode = !File.Exists(Path.Combine(userProfile, MainNonUIConstantsType.RELATIVE_SETUP_PATH_AND_FILE_NAME));
            LogManagerType.LogInfo(LogManager, "Started. Setup mode: " + InSetupMode);
            if (!InSetupMode)
            {
                QueueProcessor.GetInstance().Start();
            }
        }

        public void Shutdown()
        {
            ShutdownInitiated = true;
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
