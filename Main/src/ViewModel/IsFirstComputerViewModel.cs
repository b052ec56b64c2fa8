using System;
using Common;
using Main.DatabaseManager;
using Main.Helper;
using System.IO;

namespace Main.ViewModel
{
    /// <summary>
    /// First wizard step. The user chooses between a database on this computer and one on the
    /// network. For the local choice, it looks for a usable instance first and installs SQL Server
    /// Express only when none is found.
    /// </summary>
    public class IsFirstComputerViewModel : BaseViewModel
    {
        RelayCommand _nextCommand;

        private bool _localDatabase;
        private bool _networkDatabase;
        private bool _disableNextBtn;
        private String wlDatabaseName;

        public RelayCommand NextCommand
        {
            get
            {
                if (_nextCommand == null)
                {
                    // The flag is cleared in the finally block of Next, so it only blocks re-entry
                    // while Next is running, not after it returns.
                    _nextCommand = new RelayCommand((p1) => this.Next(), (p2) => this.CanNext());
                }

                return _nextCommand;
            }
        }

        public bool LocalDatabase
        {
            get
            {
                return _localDatabase;
            }
            set
            {
                SetNotifyingProperty(() => this.LocalDatabase, ref _localDatabase, value);
            }
        }
        
        public bool NetworkDatabase
        {
            get
            {
                return _networkDatabase;
            }
            set
            {
                SetNotifyingProperty(() => this.NetworkDatabase, ref _networkDatabase, value);
            }
        }

        public IsFirstComputerViewModel(BaseViewModel owner)
            : base(owner)
		{
            this.Header = "Installing on first computer?";
			this.LocalDatabase = true; //Be default, set to install Local first.
		}

        private bool CanNext()
        {
            return !_disableNextBtn;
        }

        private void Next()
		{
            try
            {
                _disableNextBtn = true;
                this.Message = new ErrorMessageType("Checking your computer configuration. Please stand by...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);

                if (this.LocalDatabase)
                {
                    //Local SQL Server
                    LogManagerType.LogDebug(LogManager, "Local Database option selected.");
                    DoLocalInstall();
                }
                else 
                {
                    // For the network path this step is removed before the next one is added. For
                    // the local path, removal happens inside TestConnectionToSQLServer or
                    // DoLocalInstall.
                    BaseViewModel.RemoveViewModel(this);
                    //Run the setup for connecting to a remote SQL Server.
                    ConnectToNetworkDatabase();
                }
            }
            finally
            {
                _disableNextBtn = false;
            }
		}

        private void DoLocalInstall()
        {

            //First of all start checking things on this computer.
            //Is there a SQL Server here?
            //Is there a database (of the specified name) here? If so, proceed to setup because this user could be a return user.
            //If not then start the install process.
            //The connection failed because there's no SQL Server here. Proceed to Install SQL Server.
                if (!(TestConnectionToSQLServer()))
                {
                    BaseViewModel.RemoveViewModel(this);
                    InstallSQLServerViewModel installSQLServerVM = new InstallSQLServerViewModel(this);
                    BaseViewModel.AddViewModel(installSQLServerVM);
                    // Runs the install right away with the default instance name and password,
                    // without waiting for the user to press the form's button.
                    installSQLServerVM.InstallSQLServerCommand.Execute(null);
                }
        }

        private void ConnectToNetworkDatabase()
        {
            LogManagerType.LogDebug(LogManager, "Connect to network database option selected.");
            GetSQLServerConnectionParamsViewModel gvm = new GetSQLServerConnectionParamsViewModel(this, true);
            BaseViewModel.AddViewModel(gvm);
        }

        /// <summary>
        /// No caller appears in this class.
        /// </summary>
        private void GetNumComputersToInstallOn()
        {
            //First of all check the connection to logged in SQLServer instance on this computer.
            if (!TestConnectionToSQLServer())
            {
                //If can't connect to the local SQL Server instance, this computer could be a new computer in the network
                //where the initial install had been on another computer
                
                BaseViewModel.RemoveViewModel(this);
                InstallOnSingleOrMultiComputersViewModel installOnMulti = new InstallOnSingleOrMultiComputersViewModel(this);
                BaseViewModel.AddViewModel(installOnMulti);
            }
        }

        /// <summary>
        /// Tries instances in this order: WonderLister (from a previous install by this tool), then
        /// SQLEXPRESS, then (LocalDb)\v11.0, all using NT Auth. The first one that connects is
        /// used. On success it also creates the database and moves on to GetDatabaseNameViewModel,
        /// so a true result means the wizard has already advanced or shutdown has been requested.
        /// </summary>
        private bool TestConnectionToSQLServer()
        {
            //First, try default (WonderLister) instance. If it is not there, check if SQLEXPRESS
            //or SQL LocalDB are there, using NT auth.
            this.Message = new ErrorMessageType("Attempting to connect to WonderLister instance using NT Auth. This can take a few minutes. Please stand by...");
            LogManagerType.LogDebug(LogManager, this.Message.Content);

            GetSQLServerConnectionParamsViewModel getSQLServerConnParams = new GetSQLServerConnectionParamsViewModel(this, false);
            getSQLServerConnParams.InstanceName = "WonderLister";
            
            if (!(getSQLServerConnParams.ValidateSQLServerConnectionParameters(null, false)))
            {
                LogManagerType.LogDebug(LogManager, "Attempt to connect to WonderLister instance using NT Auth failed. Trying instance SQLEXPRESS...");

                this.Message = new ErrorMessageType("Attempting to connect to SQLEXPRESS instance using NT Auth. This can take a few minutes. Please stand by...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                
                getSQLServerConnParams.InstanceName = "SQLEXPRESS";
                  
                if (!(getSQLServerConnParams.ValidateSQLServerConnectionParameters(null, false)))
                {
                    LogManagerType.LogDebug(LogManager, "Attempt to connect to SQLEXPRESS instance using NT Auth failed. Trying SQLLocalDB connection...");
                    
                    this.Message = new ErrorMessageType("Attempting to connect to SQLLocalDb using NT Auth. This can take a few minutes. Please stand by...");
                    LogManagerType.LogDebug(LogManager, this.Message.Content);

                    // The computer name is changed only for the LocalDB attempt. The two earlier
                    // attempts use the view model's default computer.
                    getSQLServerConnParams.ComputerName = "(LocalDb)";
                    getSQLServerConnParams.InstanceName = "v11.0";
                    if (!(getSQLServerConnParams.ValidateSQLServerConnectionParameters(null, false)))
                    {
                        LogManagerType.LogDebug(LogManager, "Attempt to connect to SQLLocalDB using NT Auth failed.");
                        //The connection failed because there's no SQL Server here. Proceed to Install SQL Server.
                        return false;
                    }
                    LogManagerType.LogDebug(LogManager, "Connection to SQLLocalDB using NT Auth succeeded.");
                }
                else
                {
                    LogManagerType.LogDebug(LogManager, "Connection to SQLEXPRESS instance using NT Auth succeeded.");
                }
            }
            else
            {
                LogManagerType.LogDebug(LogManager, "Connection to WonderLister instance using NT Auth succeeded.");
            }

            // Relies on the successful validation above having stored the connection settings on
            // MainWindowViewModel.Instance, which CreateDefaultDatabaseIfNeeded reads.
            if (!CreateDefaultDatabaseIfNeeded()) //Check if the required database is created, if not create it.
            {
                this.Message = new ErrorMessageType("Could not create database, Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
                return true;
            }
            
            BaseViewModel.RemoveViewModel(this);

            MainWindowViewModel.Instance.DatabaseName = this.wlDatabaseName;
            LogManagerType.LogDebug(LogManager, "Final database name being set: " + this.wlDatabaseName);
            GetDatabaseNameViewModel getDbNameVM = new GetDatabaseNameViewModel(this);
            getDbNameVM.Next();

            return true;
        }
        
        /// <summary>
        /// Same suffix search as the LocalDB step. For example, if WonderLister is listed without a
        /// local .mdf file but WonderLister1 is not listed, WonderLister1 gets created. The short
        /// suffix has no upper bound.
        /// </summary>
        private bool CreateDefaultDatabaseIfNeeded()
        {
            /*
             * 1. Check if the default database name exists.
             * 2. If not create it.
             * */

            bool createMore = true;
            bool createSucceeded = true;
            short dbSuffix = 0;
            while (createMore)
            {
                createMore = false;
                // A suffix of 0 gives the plain name "WonderLister".
                this.wlDatabaseName = "WonderLister" + (dbSuffix > 0 ? dbSuffix.ToString() : "");
                SQLServerDatabaseManagerType dbManager = new SQLServerDatabaseManagerType(MainWindowViewModel.Instance.ComputerName,
                                                                                      MainWindowViewModel.Instance.InstanceName, "master",
                                                                                      MainWindowViewModel.Instance.IsNTAuthentication,
                                                                                      MainWindowViewModel.Instance.Username,
                                                                                      MainWindowViewModel.Instance.Password);
                this.Message = new ErrorMessageType("Getting list of databases...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);

                String[] dbNames = dbManager.GetListOfDatabaseNames();

                //Loop and see if the "WonderLister" db already exists
                bool foundDefaultDb = false;
                foreach (String dbName in dbNames)
                {
                    if (dbName.Equals(this.wlDatabaseName))
                    {
                        LogManagerType.LogDebug(LogManager, "Database : " + this.wlDatabaseName + " already exists as per catalog.");
                        foundDefaultDb = true;
                        break;
                    }
                }

                if (!foundDefaultDb)
                {
                    this.Message = new ErrorMessageType("Creating database name: " + this.wlDatabaseName );
                    LogManagerType.LogDebug(LogManager, this.Message.Content);
                    createSucceeded = dbManager.CreateDatabase(this.wlDatabaseName);

                    if (createSucceeded)
                    {
                        this.Message = new ErrorMessageType("Database - " + this.wlDatabaseName  + " successfully created");
                        LogManagerType.LogDebug(LogManager, this.Message.Content);
                    }
                    else
                    {
                        this.Message = new ErrorMessageType("Database - " + this.wlDatabaseName  + " could not be created");
                        LogManagerType.LogDebug(LogManager, this.Message.Content);
                    }
                }
                else
                {
                    string myDocsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
                    string dbPhysicalFilePath = System.IO.Path.Combine(myDocsPath, this.wlDatabaseName + ".mdf");
                    LogManagerType.LogDebug(LogManager, "Checking if physical file: " + dbPhysicalFilePath + " exists?");
                    // The file is looked for only in the current user's profile folder, so a
                    // database whose files are stored elsewhere on this machine is also skipped.
                    if (!(System.IO.File.Exists(dbPhysicalFilePath)))
                    {
                        LogManagerType.LogDebug(LogManager, "Physical file: " + dbPhysicalFilePath + " not found");
                        //this database was created on another machine, and we need to create 
                        //a new database on this machine
                        dbSuffix += 1;
                        createMore = true;
                    }
                    else
                    {
                        LogManagerType.LogDebug(LogManager, "Found Physical file: " + dbPhysicalFilePath);
                    }
                }
            }
            return createSucceeded;
        }
    }
}
