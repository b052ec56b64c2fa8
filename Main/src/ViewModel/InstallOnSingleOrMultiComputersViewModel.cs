/*
 * Installer wizard step that asks whether the program runs on one computer or several, then routes
 * to the next step. Next disables its own command and branches on WillInstallOnSignleComputer. The
 * single path replaces this step with a SQL LocalDB install step and starts it. The multi path
 * probes a named SQL Server instance with Windows authentication and shows the SQL Server install
 * step if the probe fails. On success it makes sure a database with the same fixed name exists,
 * shuts the application down if it cannot, and otherwise hands that name to
 * GetDatabaseNameViewModel for validation.
 */
using System;
using Common;
using Main.Helper;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    public class InstallOnSingleOrMultiComputersViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by Next and never cleared in this class, so the Next command can run only once per
        /// instance.
        /// </summary>
        private bool _disableNextBtn;

        #region Constructors ---------------------------------------------------------------------
        public InstallOnSingleOrMultiComputersViewModel(BaseViewModel owner)
            : base(owner)
        {
            //Initialization stuff
            Header = "Select Single/Multiple Computers";
            // Single-computer install is the default. The two setters do not clear each other, and
            // Next reads only the single flag, so whenever that flag is false the multi path runs.
            WillInstallOnSignleComputer = true;
            WillInstallOnMultipleComputer = false;
        }
        #endregion

        #region Commands -------------------------------------------------------------------------
        private RelayCommand _nextCommand;
        public RelayCommand NextCommand
        {
            get {
                if (_nextCommand == null)
                    _nextCommand = new RelayCommand(param => Next(), param => CanNext());

                return _nextCommand;
            }
        } 
        #endregion

        #region Properties -----------------------------------------------------------------------
        private bool _willInstallOnSignleComputer;
        /// <summary>
        /// Indicates the process would be a single computer install
        /// </summary>
        public bool WillInstallOnSignleComputer
        {
            get { return _willInstallOnSignleComputer; }
            set { SetNotifyingProperty(() => WillInstallOnSignleComputer, ref _willInstallOnSignleComputer, value); }
        }

        private bool _willInstallOnMultipleComputer;
        /// <summary>
        /// Indicates the process would be a multiple computer install on different computers
        /// </summary>
        public bool WillInstallOnMultipleComputer
        {
            get { return _willInstallOnMultipleComputer; }
            set { SetNotifyingProperty(() => WillInstallOnMultipleComputer, ref _willInstallOnMultipleComputer, value); }
        }
        #endregion

        #region Command methods ------------------------------------------------------------------
        private bool CanNext()
        {
            return _disableNextBtn == false;
        }

        private void Next()
        {
            // Set before either branch runs, so the command reports it cannot execute even if the
            // branch stops partway through.
            _disableNextBtn = true;

            if (WillInstallOnSignleComputer) {
                Message = new ErrorMessageType("Ok, Processing Single computer install. Please stand by...");
                SingleComputerInstall();
            }
            else {
                Message = new ErrorMessageType("Ok, Processing Multi computer install. Please stand by...");
                MultiComputerInstall();
            }
        }

        private void SingleComputerInstall()
        {
            LogManagerType.LogDebug(LogManager, "Single computer install selected");
            // This step is removed before the LocalDB step is added so that only the new step
            // shows, and installation starts right after.
            RemoveViewModel(this);
            InstallSQLLocalDBViewModel installSQLLocalDBViewModel = new InstallSQLLocalDBViewModel(this);
            AddViewModel(installSQLLocalDBViewModel);
            installSQLLocalDBViewModel.InstallSQLLocalDB();
        }

        private void MultiComputerInstall()
        {
            LogManagerType.LogDebug(LogManager, "Multi computer install selected");

            Message = new InfoMessageType("Attempting connection to SQL Server Instance Named: 'WonderLister' using NT Auth. Please stand by...");
            LogManagerType.LogDebug(LogManager, Message.Content);

            bool IsWLSqlServerInstalled = false;
            GetSQLServerConnectionParamsViewModel getSqlServerConnectionParamsVMObj = new GetSQLServerConnectionParamsViewModel(this, true);
            getSqlServerConnectionParamsVMObj.InstanceName = "WonderLister";
            getSqlServerConnectionParamsVMObj.IsNTAuthentication = true;

            // The instance name and Windows authentication are set on the helper before
            // validation, so the probe tries that instance with the current Windows account; a
            // false result is treated as SQL Server not being installed.
            IsWLSqlServerInstalled = getSqlServerConnectionParamsVMObj.ValidateSQLServerConnectionParameters(null, true);

            if (IsWLSqlServerInstalled == false) {
                InstallSQLServer();
            }
            else {
                // Both this step and the helper are removed before any database work, so neither
                // stays on screen.
                RemoveViewModel(this);
                RemoveViewModel(getSqlServerConnectionParamsVMObj);

                bool DBCreated = CreateDefaultDatabaseIfNeeded();
                // Failure to create the database ends the application through
                // MainWindowViewModel.Instance.Shutdown.
                if (DBCreated == false) {
                    Message = new ErrorMessageType("Could not create database, Wonder Lister will now close.");
                    LogManagerType.LogDebug(LogManager, Message.Content);
                    MainWindowViewModel.Instance.Shutdown();
                }
                else {

                    MainWindowViewModel.Instance.DatabaseName = "WonderLister";
                    LogManagerType.LogDebug(LogManager, "Final database name being set: WonderLister");

                    GetDatabaseNameViewModel getDatabaseNameViewModelObj = new GetDatabaseNameViewModel(this);
                    getDatabaseNameViewModelObj.IsNewDatabase = false;
                    getDatabaseNameViewModelObj.DatabaseName = MainWindowViewModel.Instance.DatabaseName;

                    // When the name validates, Next on the database-name step is called directly
                    // and the user never sees that step; otherwise the step is added so the user
                    // can deal with it.
                    bool isLegitDatabase = getDatabaseNameViewModelObj.ValidateDatabaseName();

                    if (isLegitDatabase) {
                        getDatabaseNameViewModelObj.Next();
                    }
                    else {
                        AddViewModel(getDatabaseNameViewModelObj);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces this step with the SQL Server install step; nothing is started from here.
        /// </summary>
        private void InstallSQLServer()
        {
            RemoveViewModel(this);

            InstallSQLServerViewModel installSQLServerViewModelObj = new InstallSQLServerViewModel(this);
            AddViewModel(installSQLServerViewModelObj);
        }
            
        /// <summary>
        /// Connects to the server's master database with the connection settings held by
        /// MainWindowViewModel.Instance at that moment, lists the databases, and creates the
        /// fixed-name database if it is missing. Returns true when it already exists, otherwise the
        /// result of CreateDatabase. string.Equals compares exactly, so a name differing only in
        /// letter case does not count as found.
        /// </summary>
        private bool CreateDefaultDatabaseIfNeeded() 
		{
            SQLServerDatabaseManagerType mysqlAdminManager = new SQLServerDatabaseManagerType(MainWindowViewModel.Instance.ComputerName,
                   MainWindowViewModel.Instance.InstanceName, "master",
                   MainWindowViewModel.Instance.IsNTAuthentication, MainWindowViewModel.Instance.Username, MainWindowViewModel.Instance.Password);

            LogManagerType.LogDebug(LogManager, "Getting list of databases...");
            string[] dbNames = mysqlAdminManager.GetListOfDatabaseNames();
            bool dbFound = false;
            foreach (string dbName in dbNames) {
                LogManagerType.LogDebug(LogManager, "Found Database name: " + dbName);
                if ((dbName).Equals("WonderLister")) {
                    dbFound = true;
                    break;
                }
            }
            if (dbFound == false) {
                LogManagerType.LogDebug(LogManager, "Creating database name: WonderLister");
                return mysqlAdminManager.CreateDatabase("WonderLister");
            }

            return true;
        } 
        #endregion
	}
}
