/*
 * Lets the user pick a SQL Server, an authentication mode and a source database, then copies ten
 * kinds of records from that database, running one BackgroundWorker per step. Connection
 * parameters are read from a key=value file under the user profile when the view model is built,
 * and written back once a chosen database has passed a test query. StartImport pauses the queue
 * processor and starts six steps at once. Four completion handlers start the other four steps:
 * Sales follows Addresses, and AutoText, property groups and Listings follow AdTemplates in turn.
 * It then pumps the dispatcher until all ten completion flags are set; the handler that completes
 * the set recalculates inventory, saves the sites in use during setup and closes the view. The
 * database manager stored in BTImporterViewModel.btDbManager by the connection check is the one
 * StartImport switches to the chosen database.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Net;
using System.Text;
using System.Windows;

using Common;

using Main.Helper;
using Main.ViewModel;
using Main.DatabaseManager;
using System.Threading;
using System.ComponentModel;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class ImportFromJalrerixViewModel : BaseViewModel
    {
        #region Commands
        /// <summary>
        /// Built on first read and cached, so every binding gets the same command; its CanExecute
        /// is CanStartImport, and it calls StartImport with no connection or transaction.
        /// </summary>
        RelayCommand _startImportCommand;
        public RelayCommand StartImportCommand
        {
            get
            {
                if (_startImportCommand == null)
                    _startImportCommand = new RelayCommand(p => StartImport(), p => CanStartImport());
                return _startImportCommand;
            }
        }
        #endregion

        #region "Windows"
        /// <summary>
        /// Starts true; doImport sets it false, so the input form collapses when the status list
        /// appears.
        /// </summary>
        bool _inputFormExpanded = true;

        /// <summary>
        /// Returns the name of a Visibility value as text, "Visible" or "Collapsed". It is Visible
        /// only when the owner is a MainWindowViewModel in setup mode; any other owner, including
        /// null, gives Collapsed. No change notification is raised for it, so a view sees a new
        /// value only when it reads the property again.
        /// </summary>
        public string ImportDuringSetupVisibility
        {
            get
            {
                if (this.Owner as MainWindowViewModel != null)
                    if ((this.Owner as MainWindowViewModel).InSetupMode)
                        return Visibility.Visible.ToString();
                return Visibility.Collapsed.ToString();
            }
        }

        public bool InputFormExpanded
        {
            get { return _inputFormExpanded; }
            set
            {
                // The equality check means that setting the current value again raises no
                // PropertyChanged.
                if (_inputFormExpanded != value)
                {
                    _inputFormExpanded = value;
                    OnPropertyChanged("InputFormExpanded");
                }
            }
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// ComputerName and InstanceName raise no change notification, so a view sees later changes
        /// only when it reads them again; both go to the SQL Server manager together with "master"
        /// when connecting.
        /// </summary>
        public string ComputerName { get; set; }
        public string InstanceName { get; set; }
        bool _isNTAuthentication;

        /// <summary>
        /// Only ReadSetupFile and the constructor's fallback set this opposite to
        /// IsSQLAuthentication; nothing else here ties the two together. This value is the one
        /// saved to the setup file and handed to the database manager.
        /// </summary>
        public bool IsNTAuthentication
        {
            get { return _isNTAuthentication; }
            set
            {
                _isNTAuthentication = value;
                OnPropertyChanged("IsNTAuthentication");
            }
        }

        bool _isSQLAuthentication;

        /// <summary>
        /// Chooses the credential branch in ValidateSQLServerConnectionParameters: when true,
        /// Username and Password must both be non-blank; when false, both are cleared to null.
        /// </summary>
        public bool IsSQLAuthentication
        {
            get { return _isSQLAuthentication; }
            set 
            {
                _isSQLAuthentication = value;
                OnPropertyChanged("IsSQLAuthentication");
            }
        }
        string _username;

        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                OnPropertyChanged("Username");
            }
        }

        /// <summary>
        /// Filled from the setup file, and overwritten with the argument each time
        /// ValidateSQLServerConnectionParameters runs with SQL authentication; WriteSetupFile saves
        /// it back.
        /// </summary>
        string _password;

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Filled by ValidateSQLServerConnectionParameters with the names the server lists after a
        /// successful connection to master; it keeps its old array when the connection fails.
        /// </summary>
        string[] _databaseNames;

        public string[] DatabaseNames
        {
            get { return _databaseNames; }
            set
            {
                if (_databaseNames != value)
                {
                    _databaseNames = value;
                    OnPropertyChanged("DatabaseNames");
                }
            }
        }

        /// <summary>
        /// The database to import from, chosen from DatabaseNames or restored from the setup file.
        /// CanStartImport enables the command only when it is non-blank, and StartImport switches
        /// the manager to it.
        /// </summary>
        string _databaseName;

        public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                if (_databaseName != value)
                {
                    _databaseName = value;
                    OnPropertyChanged("DatabaseName");
                }
            }
        }

        /// <summary>
        /// Holds a Visibility name as text: Collapsed from the constructor until doImport sets it
        /// to Visible.
        /// </summary>
        public string _importStatusViewVisibility;
        public string ImportStatusViewVisibility
        {
            get { return _importStatusViewVisibility; }
            set 
            {
                if (_importStatusViewVisibility != value)
                {
                    _importStatusViewVisibility = value;
                    OnPropertyChanged("ImportStatusViewVisibility");
                }
            }
        }

        /// <summary>
        /// Replaced by a fresh collection in each doImport run and filled with the ten steps'
        /// status objects, in a fixed order, before any step starts.
        /// </summary>
        MyObservableCollection<ShowStatusOfImportFromJalrerixViewModel> _showStatusOfImportFromJalrerixViewModelObjs;
        public MyObservableCollection<ShowStatusOfImportFromJalrerixViewModel> ShowStatusOfImportFromJalrerixViewModelObjs
        {
            get { return _showStatusOfImportFromJalrerixViewModelObjs; }
            set 
            {
                if (_showStatusOfImportFromJalrerixViewModelObjs != value)
                {
                    _showStatusOfImportFromJalrerixViewModelObjs = value;
                    OnPropertyChanged("ShowStatusOfImportFromJalrerixViewModelObjs");
                }
            }
        }

        /// <summary>
        /// Passed to each import step and to the inventory recalculation;
        /// ImportNewAndUpdateExistingAlso is never passed on here.
        /// </summary>
        bool _importNewOnly;

        public bool ImportNewOnly
        {
            get { return _importNewOnly; }
            set
            {
                if (_importNewOnly != value)
                {
                    _importNewOnly = value;
                    OnPropertyChanged("ImportNewOnly");
                    // Clearing the other flag re-enters its setter, which does not call back here
                    // because its new value is false. Setting this flag false leaves the other
                    // unchanged, so both can end up false.
                    if (value == true)
                        ImportNewAndUpdateExistingAlso = false;
                }
            }
        }

        bool _importNewAndUpdateExistingAlso;

        public bool ImportNewAndUpdateExistingAlso
        {
            get { return _importNewAndUpdateExistingAlso; }
            set
            {
                if (_importNewAndUpdateExistingAlso != value)
                {
                    _importNewAndUpdateExistingAlso = value;
                    OnPropertyChanged("ImportNewAndUpdateExistingAlso");
                    if (value == true)
                        ImportNewOnly = false;
                }
            }
        }

        /// <summary>
        /// doImport creates these, and the DoWork handlers read them on worker threads; each step's
        /// StatusObj is what the status list shows.
        /// </summary>
        ImportJalrerixOrgTemplatesViewModel _importJalrerixOrgTemplatesViewModel = null;
        ImportFoldersViewModel _importFoldersViewModel = null;
        ImportAddressesViewModel _importAddressesViewModel = null;
        ImportSuppliersViewModel _importSuppliersViewModel = null;
        ImportConsignorsViewModel _importConsignorsViewModel = null;
        ImportAdTemplatesViewModel _importAdTemplatesViewModel = null;
        ImportAutoTextViewModel _importAutoTextViewModel = null;
        ImportPropertyNameAndValueGroupsViewModel _importPropertyNameAndValueGroupsViewModel = null;
        ImportJalrerixListingsViewModel _importListingsViewModel = null;
        ImportSalesViewModel _importSalesViewModel = null;
        /// <summary>
        /// Created only after every step has completed, by ContinueAfterImportIsCompleted.
        /// </summary>
        CalculateInventoryViewModel _calculateInventoryViewModel = null;

        /// <summary>
        /// One flag per step, each set by that step's RunWorkerCompleted handler whether or not
        /// DoWork threw. IsImportCompleted requires all ten, and StartImport's wait loop tests
        /// them.
        /// </summary>
        bool _importOrgTemplatesCompleted = false;
        bool _importFoldersCompleted = false;
        bool _importAddressesCompleted = false;
        bool _importSuppliersCompleted = false;
        bool _importConsignorsCompleted = false;
        bool _importAdTemplatesCompleted = false;
        bool _importPropertyNameAndValueGroupsCompleted = false;
        bool _importAutoTextCompleted = false;
        bool _importListingsCompleted = false;
        bool _importSalesCompleted = false;
        /// <summary>
        /// Set by RecordStepError when any step's DoWork threw; StartImport then reports the run as
        /// unsuccessful.
        /// </summary>
        bool _importFailed = false;
        #endregion

        /// <summary>
        /// Sets up the collapsed status view and the expanded form, then restores the saved
        /// connection and tries it, so DatabaseNames can be filled before the user acts.
        /// </summary>
        public ImportFromJalrerixViewModel(BaseViewModel owner) 
            : base(owner) 
        {
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel() called"));
            Header = "Import from Jalrerix";
            ImportStatusViewVisibility = System.Windows.Visibility.Collapsed.ToString();
            InputFormExpanded = true;
            // Through its setter this also makes ImportNewAndUpdateExistingAlso false.
            ImportNewOnly = true;


            #region "Read Connection Params"
            try
            {
                ReadSetupFile();
                // Uses the password just read from the file. A failed connection returns false and
                // sets an error Message without throwing, so the values read from the file stay in
                // place.
                ValidateSQLServerConnectionParameters(_password);
            }
            catch (Exception)
            {
                // Reached when the setup file is missing or unreadable, when it holds an
                // unparsable IsNTAuthentication value, or when
                // ValidateSQLServerConnectionParameters throws an exception it does not catch
                // itself. Only the server, the instance and the authentication mode are reset, to
                // SQL authentication on this host's SQLEXPRESS instance. Username, Password and
                // DatabaseName keep whatever ReadSetupFile set before it stopped.
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel(): Setting default values"));
                this.ComputerName = System.Net.Dns.GetHostName();
                this.InstanceName = "SQLEXPRESS";
                this.IsNTAuthentication = false;
                this.IsSQLAuthentication = true;
            }
            #endregion
        }

        /// <summary>
        /// After the base close, in setup mode, a ManageSitesViewModel owned by this view model is
        /// added, so setup moves on to site management. ContinueAfterImportIsCompleted calls this
        /// once all steps are done.
        /// </summary>
        protected override void OnRequestClose(object args = null)
        {
            base.OnRequestClose(args);

            if (MainWindowViewModel.Instance.InSetupMode)
            {
                ManageSitesViewModel manageSitesViewModel = new ManageSitesViewModel(this);
                AddViewModel(manageSitesViewModel);
            }
        }

        #region "Private Methods"
        /// <summary>
        /// Runs the same check as the constructor, with a password supplied by the caller. The
        /// success line is logged only when the check passes; on failure Message already holds the
        /// reason.
        /// </summary>
        internal void ConnectToJalrerixSQLDatabase(string password)
        {
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->ConnectToJalrerixSQLDatabase() called"));
            if (!ValidateSQLServerConnectionParameters(password))
                return;

            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->ConnectToJalrerixSQLDatabase() returned success"));
        }

        /// <summary>
        /// Returns true once a connection to the master database works and the server's database
        /// names are loaded. It returns false, with an error Message, for missing SQL credentials,
        /// a null connection or a SqlException. The new manager is stored in
        /// BTImporterViewModel.btDbManager only on success, so a failed attempt leaves the earlier
        /// manager there.
        /// </summary>
        private bool ValidateSQLServerConnectionParameters(string password)
        {
            // Shown while connecting; it is replaced by an error on failure or cleared to null on
            // success.
            Message = new InfoMessageType(string.Format("Getting list of available databases from the specified SQL Server. Please stand by... "));
            LogManagerType.LogDebug(LogManager, Message.Content);

            #region "Set Connection Parameters"
            if (IsSQLAuthentication)
            {
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->(): Using SQL Authentication"));
                this.Password = password;
                if (string.IsNullOrWhiteSpace(this.Username) || string.IsNullOrWhiteSpace(this.Password))
                {
                    Message = new ErrorMessageType(string.Format("For SQL Server Authentication, UserId and Password must be entered."));
                    LogManagerType.LogDebug(LogManager, Message.Content);
                    return false;
                }
            }
            else
            {
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->(): Using NT Authentication"));
                this.Username = null;
                this.Password = null;
            }
            #endregion

            #region "Establish Connection And Get Database List"
            // The branch above uses IsSQLAuthentication, while this call receives
            // IsNTAuthentication; the two are opposite when set by ReadSetupFile or the
            // constructor's fallback. Connecting to master lets the server be checked before any
            // Jalrerix database is chosen.
            SQLServerDatabaseManagerType sqlServerDatabaseManagerType = new SQLServerDatabaseManagerType(this.ComputerName, this.InstanceName, "master", this.IsNTAuthentication, this.Username, this.Password);
            try
            {
                // GetConnection(true) can report failure either by returning null or by throwing
                // SqlException; both end with the same message.
                if (sqlServerDatabaseManagerType.GetConnection(true) == null)
                {
                    Message = new ErrorMessageType(string.Format("Could not connect to SQL Server. Please check the parameters and try again."));
                    LogManagerType.LogDebug(LogManager, Message.Content);
                    return false;
                }
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->(): Connection to MASTER successful"));
            }
            catch (System.Data.SqlClient.SqlException)
            {
                Message = new ErrorMessageType(string.Format("Could not connect to SQL Server. Please check the parameters and try again."));
                LogManagerType.LogDebug(LogManager, Message.Content);
                return false;
            }

            // StartImport later calls SwitchDatabase on this shared manager instead of building a
            // new one, so this check must have succeeded before an import can use it.
            BTImporterViewModel.btDbManager = sqlServerDatabaseManagerType;
            this.DatabaseNames = BTImporterViewModel.btDbManager.GetListOfDatabaseNames();
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->(): # of databases found: " + DatabaseNames.Length));

            //All is Well
            Message = null;
            #endregion
            return true;
        }

        /// <summary>
        /// Reads the key=value lines written by WriteSetupFile. Keys are compared
        /// case-insensitively and unknown keys are ignored. A missing file throws, and an
        /// IsNTAuthentication value other than True or False throws FormatException.
        /// IsSQLAuthentication is not stored, so it is set to the opposite of IsNTAuthentication.
        /// </summary>
        private void ReadSetupFile()
        {
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->ReadSetupFile() called"));

            // The reader and WriteSetupFile both take the path from GetSetupFileName, so they use
            // the same file.
            string setupFileName = GetSetupFileName();
            string[] allLines = System.IO.File.ReadAllLines(setupFileName);
            foreach (string eachLine in allLines)
            {
                // Password lines are logged masked, as Password=********; every other line is
                // logged as read.
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->ReadSetupFile(): Line read: " + (eachLine.StartsWith("Password=", StringComparison.CurrentCultureIgnoreCase) ? "Password=********" : eachLine)));

                // Splitting into at most two parts keeps any later '=' in the value:
                // "Password=a=b" gives key "Password=" and value "a=b". A blank line, such as the
                // one WriteSetupFile leaves at the end, gives key "=" and is ignored.
                string[] words = eachLine.Split("=".ToCharArray(), 2);
                // The '=' is added back so the key can be compared with the full "Name=" prefixes
                // below.
                string key = words[0] + "=";

                if (key.Equals("ComputerName=", StringComparison.CurrentCultureIgnoreCase))
                    this.ComputerName = words[1];
                else if (key.Equals("InstanceName=", StringComparison.CurrentCultureIgnoreCase))
                    this.InstanceName = words[1];
                else if (key.Equals("IsNTAuthentication=", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Boolean.Parse accepts "True" or "False" in any letter case and with
                    // surrounding whitespace, which covers what WriteSetupFile writes for a bool.
                    this.IsNTAuthentication = Boolean.Parse(words[1]);
                    this.IsSQLAuthentication = !this.IsNTAuthentication;
                }
                else if (key.Equals("Username=", StringComparison.CurrentCultureIgnoreCase))
                    this.Username = words[1];
                else if (key.Equals("Password=", StringComparison.CurrentCultureIgnoreCase))
                    this.Password = words[1];
                else if (key.Equals("DatabaseName=", StringComparison.CurrentCultureIgnoreCase))
                    this.DatabaseName = words[1];

            }
        }

        /// <summary>
        /// Saves the six connection values as key=value lines that ReadSetupFile understands. A
        /// null Username or Password, as left by NT authentication, is written as an empty value,
        /// which ReadSetupFile reads back as an empty string rather than null.
        /// </summary>
        private void WriteSetupFile()
        {
            StringBuilder setupContents = new StringBuilder();
            setupContents.Append("ComputerName=" + this.ComputerName + System.Environment.NewLine);
            setupContents.Append("InstanceName=" + this.InstanceName + System.Environment.NewLine);
            // A bool concatenates as "True" or "False", which Boolean.Parse in ReadSetupFile
            // accepts.
            setupContents.Append("IsNTAuthentication=" + this.IsNTAuthentication + System.Environment.NewLine);
            setupContents.Append("Username=" + this.Username + System.Environment.NewLine);
            setupContents.Append("Password=" + this.Password + System.Environment.NewLine);
            setupContents.Append("DatabaseName=" + this.DatabaseName + System.Environment.NewLine);

            string setupFileName = GetSetupFileName();
            // The whole text goes in as one element, and WriteAllLines adds one more line break
            // after it, so the file ends with an empty line. WriteAllLines replaces any earlier
            // file but does not create missing folders, so the folder in the path must already
            // exist.
            System.IO.File.WriteAllLines(setupFileName, new string[] { setupContents.ToString() });
        }

        /// <summary>
        /// Builds the path under the current user's profile folder, so each Windows user has a
        /// separate setup file.
        /// </summary>
        private static string GetSetupFileName()
        {
            string setupFileName = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            setupFileName = System.IO.Path.Combine(setupFileName, @"WonderLister\BTConnectionParams.properties");
            return setupFileName;
        }

        /// <summary>
        /// Only checks that a database is chosen; the connection and the database itself are tested
        /// when StartImport runs.
        /// </summary>
        private bool CanStartImport()
        {
            return (!string.IsNullOrWhiteSpace(DatabaseName));
        }

        /// <summary>
        /// Validates the chosen database, saves the connection parameters, then runs the import
        /// while the queue processor is paused. The optional connection and transaction are used
        /// only by the test query, and the command supplies neither. Every early return leaves the
        /// reason in Message.
        /// </summary>
        private void StartImport(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): called"));
            // Clears any earlier message, so the message shown comes from this run.
            Message = null;

            //Validations
            if (string.IsNullOrWhiteSpace(this.DatabaseName))
            {
                Message = new ErrorMessageType(string.Format("Please select Jalrerix database to Import from."));
                return;
            }

            //Validate Database Connection Parameters chosen
            #region "Set Connection Parameters"
            try
            {
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): Switching database to: " + this.DatabaseName));
                // Points the manager stored by ValidateSQLServerConnectionParameters at the chosen
                // database before the connection is tested.
                BTImporterViewModel.btDbManager.SwitchDatabase(this.DatabaseName);
                if (BTImporterViewModel.btDbManager.GetConnection(true) == null)
                {
                    Message = new ErrorMessageType(string.Format("Could not connect to SQL Server. Please check the parameters and try again."));
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                Message = new ErrorMessageType(string.Format("Could not connect to SQL Server. Please check the parameters and try again."));
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): SqlException: " + Message.Content));
                return;
            }

            //Get an OrgTemplate record to test validity of database
            string strSQL = "SELECT * FROM OrgTemplates";
            try
            {
                // Any exception from this query, such as a missing OrgTemplates table, is taken to
                // mean the database is not a Jalrerix database.
                BTImporterViewModel.btDbManager.ExecuteSelectSQL(strSQL, null, dbConnection, dbTransaction, true, null);
            }
            catch (Exception)
            {
                Message = new ErrorMessageType(string.Format("The selected database is not a valid Jalrerix database. Please check the server connection parameters and database name"));
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): Exception: " + Message.Content));
                return;
            }

            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): Writing Setup file"));
            // Written only after the connection and the test query pass, so the file keeps
            // parameters that worked. This call sits outside any try block, so an exception from
            // it leaves StartImport before the import starts.
            WriteSetupFile();

            #endregion


            // Stays shown while the steps run; it is replaced by the success message only if no
            // step failed.
            Message = new ErrorMessageType(string.Format("Importing from Jalrerix. Please stand by..."));
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): " + Message.Content));
            // Stays false if doImport or the wait throws; the catch below only logs the exception.
            bool isImportSuccessful = false;

            try
            {
                //Pause timer so no Listings are Publish/Revise/Relist
                QueueProcessor.GetInstance().PauseProcessor();

                // Only starts the first six steps and returns at once; completion handlers start
                // the rest while the loop below pumps the dispatcher.
                doImport();
                // Waits here until every step's completion handler has set its flag, checking once
                // a second and meanwhile letting the dispatcher run those handlers.
                while (!IsImportCompleted())
                {
                    PumpDispatcher(TimeSpan.FromMilliseconds(1000));
                }
                // Reached as soon as all flags are true; a step that threw has still set its flag,
                // and makes the import unsuccessful.
                isImportSuccessful = !_importFailed;
            }
            catch (Exception ex)
            {
                // An exception here leaves isImportSuccessful false, so no success message is
                // shown; the processor is still resumed below.
                LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): doImport Exception: " + ex.Message));
            }
            finally
            {
                //Restart timer for later use
                QueueProcessor.GetInstance().ContinueProcessor();

                // ContinueAfterImportIsCompleted, and with it OnRequestClose, runs inside the
                // pumped dispatcher before the loop ends. So this message is set after the view
                // has been asked to close, and inventory recalculation and site saving ran while
                // the queue processor was still paused.
                if (isImportSuccessful)
                {
                    Message = new InfoMessageType(string.Format("Importing from Jalrerix completed successfully."));
                    LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): " + Message.Content));
                }
                else
                {
                    LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel->StartImport(): completed with unsuccessful"));
                }
            }
        }

        /// <summary>
        /// Shows the status view and builds one step view model per kind of record, each with the
        /// current ImportNewOnly choice. It adds their status objects in display order, then starts
        /// OrgTemplates, Folders, Addresses, Suppliers, Consignors and AdTemplates, which run side
        /// by side. Sales waits for Addresses, and AutoText, property groups and Listings run one
        /// after another after AdTemplates.
        /// </summary>
        private void doImport()
        {
            ImportStatusViewVisibility = System.Windows.Visibility.Visible.ToString();
            InputFormExpanded = false;

            ShowStatusOfImportFromJalrerixViewModelObjs = new MyObservableCollection<ShowStatusOfImportFromJalrerixViewModel>();

            _importJalrerixOrgTemplatesViewModel = new ImportJalrerixOrgTemplatesViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importJalrerixOrgTemplatesViewModel.StatusObj);

            _importFoldersViewModel = new ImportFoldersViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importFoldersViewModel.StatusObj);

            _importAddressesViewModel = new ImportAddressesViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importAddressesViewModel.StatusObj);

            _importSuppliersViewModel = new ImportSuppliersViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importSuppliersViewModel.StatusObj);

            _importConsignorsViewModel = new ImportConsignorsViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importConsignorsViewModel.StatusObj);

            _importAdTemplatesViewModel = new ImportAdTemplatesViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importAdTemplatesViewModel.StatusObj);

            _importAutoTextViewModel = new ImportAutoTextViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importAutoTextViewModel.StatusObj);

            _importPropertyNameAndValueGroupsViewModel = new ImportPropertyNameAndValueGroupsViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importPropertyNameAndValueGroupsViewModel.StatusObj);

            _importListingsViewModel = new ImportJalrerixListingsViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importListingsViewModel.StatusObj);

            _importSalesViewModel = new ImportSalesViewModel(this, this.ImportNewOnly);
            ShowStatusOfImportFromJalrerixViewModelObjs.Add(_importSalesViewModel.StatusObj);



            // All ten step view models must exist before any worker starts, because the completion
            // handlers start the chained steps through these fields.
            ImportOrgTemplates();

            ImportFolders();

            ImportAddresses();

            ImportSuppliers();

            ImportConsignors();
            ImportAdTemplates();
        }

        #region "OrgTemplates"
        /// <summary>
        /// Each step uses the same pattern: a new BackgroundWorker runs the step's Import on a pool
        /// thread through DoWork, and RunWorkerCompleted then sets the step's flag. When the worker
        /// is started from the dispatcher thread, RunWorkerCompleted is raised back on that thread,
        /// so the handlers run one at a time and can touch the flags without locking.
        /// </summary>
        private void ImportOrgTemplates()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportOrgTemplates_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportOrgTemplates_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on a worker thread; BackgroundWorker catches an exception thrown here and hands it
        /// to the completion handler as e.Error.
        /// </summary>
        void bwImportOrgTemplates_DoWork(object sender, DoWorkEventArgs e)
        {
            _importJalrerixOrgTemplatesViewModel.Import();
        }
        /// <summary>
        /// e.Error is recorded, but a step that threw in DoWork still counts as completed. Whichever
        /// checking handler first finds all ten flags true runs the follow-up.
        /// </summary>
        void bwImportOrgTemplates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importOrgTemplatesCompleted = true;
            RecordStepError(e);

            if (IsImportCompleted())
            {
                ContinueAfterImportIsCompleted();
            }
        }
        #endregion

        #region "Folders"
        private void ImportFolders()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportFolders_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportFolders_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportFolders_DoWork(object sender, DoWorkEventArgs e)
        {
            _importFoldersViewModel.Import(null, null);
        }
        /// <summary>
        /// Any first-wave handler can be the last to finish, because those steps run side by side.
        /// </summary>
        void bwImportFolders_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importFoldersCompleted = true;
            RecordStepError(e);

            if (IsImportCompleted())
            {
                ContinueAfterImportIsCompleted();
            }
        }
        #endregion

        #region "Addresses"
        private void ImportAddresses()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportAddresses_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportAddresses_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportAddresses_DoWork(object sender, DoWorkEventArgs e)
        {
            _importAddressesViewModel.Import(null, null);
        }
        void bwImportAddresses_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importAddressesCompleted = true;
            RecordStepError(e);

            // Sales starts only after Addresses has finished, even when Addresses threw. This
            // handler skips the completion check because Sales still has to finish, and the Sales
            // handler does the check.
            ImportSales();
        }
        #endregion

        #region "Suppliers"
        private void ImportSuppliers()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportSuppliers_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportSuppliers_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportSuppliers_DoWork(object sender, DoWorkEventArgs e)
        {
            _importSuppliersViewModel.Import(null, null);
        }
        void bwImportSuppliers_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importSuppliersCompleted = true;
            RecordStepError(e);

            if (IsImportCompleted())
            {
                ContinueAfterImportIsCompleted();
            }
        }
        #endregion

        #region "Consignors"
        private void ImportConsignors()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportConsignors_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportConsignors_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportConsignors_DoWork(object sender, DoWorkEventArgs e)
        {
            _importConsignorsViewModel.Import(null, null);
        }
        void bwImportConsignors_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importConsignorsCompleted = true;
            RecordStepError(e);

            if (IsImportCompleted())
            {
                ContinueAfterImportIsCompleted();
            }
        }
        #endregion

        #region "AdTemplates"
        private void ImportAdTemplates()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportAdTemplates_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportAdTemplates_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportAdTemplates_DoWork(object sender, DoWorkEventArgs e)
        {
            _importAdTemplatesViewModel.Import(null, null);
        }
        void bwImportAdTemplates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importAdTemplatesCompleted = true;
            RecordStepError(e);

            // AutoText starts only after AdTemplates has finished, even when AdTemplates threw.
            // This handler skips the completion check because AutoText, property groups and
            // Listings still follow, and the Listings handler does it.
            ImportAutoText();
        }
        #endregion

        #region "AutoText"
        private void ImportAutoText()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportAutoText_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportAutoText_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportAutoText_DoWork(object sender, DoWorkEventArgs e)
        {
            _importAutoTextViewModel.Import(null, null);
        }
        void bwImportAutoText_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importAutoTextCompleted = true;
            RecordStepError(e);

            // The next link in the chain begun by AdTemplates; the completion check is again left
            // to the Listings handler at its end.
            ImportPropertyNameAndValueGroups();
        }
        #endregion

        #region "PropertyNameAndValues"
        private void ImportPropertyNameAndValueGroups()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportPropertyNameAndValueGroups_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportPropertyNameAndValueGroups_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportPropertyNameAndValueGroups_DoWork(object sender, DoWorkEventArgs e)
        {
            _importPropertyNameAndValueGroupsViewModel.Import(null, null);
        }
        void bwImportPropertyNameAndValueGroups_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importPropertyNameAndValueGroupsCompleted = true;
            RecordStepError(e);

            // Listings is the last step of this chain, so its handler is the one that checks for
            // completion.
            ImportListings();
        }
        #endregion

        #region "Listings"
        private void ImportListings()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportListings_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportListings_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportListings_DoWork(object sender, DoWorkEventArgs e)
        {
            _importListingsViewModel.Import();
        }
        void bwImportListings_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importListingsCompleted = true;
            RecordStepError(e);

            if (IsImportCompleted())
            {
                ContinueAfterImportIsCompleted();
            }
        }
        #endregion

        #region "Sales"
        private void ImportSales()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bwImportSales_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwImportSales_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void bwImportSales_DoWork(object sender, DoWorkEventArgs e)
        {
            _importSalesViewModel.Import();
        }
        /// <summary>
        /// Sales ends the chain begun by Addresses, so its handler checks for completion.
        /// </summary>
        void bwImportSales_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _importSalesCompleted = true;
            RecordStepError(e);

            if (IsImportCompleted())
            {
                ContinueAfterImportIsCompleted();
            }
        }
        #endregion

        /// <summary>
        /// True only when all ten flags are set. StartImport's loop and six completion handlers
        /// call it; the four handlers that start another step do not, because their chain always
        /// ends in a handler that does. With handlers run one at a time on the dispatcher, only the
        /// handler that sets the last flag finds this true, so the follow-up runs once per run.
        /// </summary>
        private bool IsImportCompleted()
        {
            return ( _importOrgTemplatesCompleted 
                && _importFoldersCompleted 
                && _importAddressesCompleted 
                && _importSuppliersCompleted 
                && _importConsignorsCompleted
                && _importAdTemplatesCompleted 
                && _importPropertyNameAndValueGroupsCompleted
                && _importAutoTextCompleted
                && _importListingsCompleted
                && _importSalesCompleted
                );
        }

        /// <summary>
        /// Notes a step that threw in DoWork, so the import is not reported as successful.
        /// </summary>
        private void RecordStepError(RunWorkerCompletedEventArgs e)
        {
            // Only errors are recorded; a successful step leaves _importFailed unchanged, so a
            // single failed step marks the whole run as failed.
            if (e.Error == null)
                return;
            _importFailed = true;
            LogManagerType.LogDebug(LogManager, string.Format("ImportFromJalrerixViewModel: import step Exception: " + e.Error.Message));
        }

        /// <summary>
        /// Keeps the current thread's dispatcher processing queued work for the given time, so
        /// completion handlers posted to it can run while the caller waits.
        /// </summary>
        private static void PumpDispatcher(TimeSpan interval)
        {
            // A nested frame keeps the dispatcher processing queued work, including
            // BackgroundWorker completion callbacks, while the caller's stack stays here.
            System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame();
            // This DispatcherTimer constructor starts the timer at once. Its first tick, at
            // Background priority after the interval, sets Continue to false so that PushFrame
            // returns. With the 1000 ms interval StartImport uses, a step that finishes just after
            // a check is noticed about one second later.
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer(interval, System.Windows.Threading.DispatcherPriority.Background, (s, ev) => frame.Continue = false, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            // Blocks until the frame's Continue is false, running other queued dispatcher work in
            // the meantime.
            System.Windows.Threading.Dispatcher.PushFrame(frame);
            // Stops the timer so it does not keep ticking after this frame has ended; each call
            // creates its own timer.
            timer.Stop();
        }

        /// <summary>
        /// Runs on the dispatcher thread, inside the handler that completed the set. Inventory is
        /// recalculated synchronously and then sites are saved. The finally block closes the view
        /// even if either throws, and the exception still leaves the completion handler.
        /// </summary>
        private void ContinueAfterImportIsCompleted()
        {
            try
            {
                #region "Calculate Inventory"
                //Recalculate Quantity Available
                _calculateInventoryViewModel = new CalculateInventoryViewModel(this, _importNewOnly);
                // Called directly, not through a BackgroundWorker, so the dispatcher is busy until
                // it returns; it receives the same ImportNewOnly choice as the steps.
                _calculateInventoryViewModel.Import(null, null);
                #endregion

                SaveSitesInUse();
            }
            finally
            {
                // OnRequestClose opens site management in setup mode, so setup moves on whether or
                // not the follow-up work succeeded.
                OnRequestClose();
            }
        }

        /// <summary>
        /// Does nothing outside setup mode. In setup mode it saves the sites of existing listings
        /// as one comma-separated SelectedSites setting.
        /// </summary>
        private void SaveSitesInUse()
        {
            if (MainWindowViewModel.Instance.InSetupMode)
            {
                eBayAPIManager.ebaySvc.SiteCodeType[] siteCodeTypes = BaseViewModel.DbManager.GetSitesForExistingListings(null, null);
                string siteAbbrWithCommas = string.Empty;

                foreach (eBayAPIManager.ebaySvc.SiteCodeType siteCodeType in siteCodeTypes)
                {
                    // Each site code is written by its enum name and followed by a comma; two
                    // sites A and B give "A,B,".
                    siteAbbrWithCommas += siteCodeType.ToString() + ",";
                }
                // Removes the trailing comma, so "A,B," becomes "A,B". With no sites the string
                // stays empty, and an empty SelectedSites value is saved.
                if (siteAbbrWithCommas.Length > 0)
                    siteAbbrWithCommas = siteAbbrWithCommas.Remove(siteAbbrWithCommas.Length - 1);

                Main.DataObject.SettingsDOType settingsDOType = new Main.DataObject.SettingsDOType();
                settingsDOType.SettingName = Main.DataObject.SettingNameEnum.SelectedSites;
                settingsDOType.SettingValue = siteAbbrWithCommas;

                BaseViewModel.DbManager.SaveSettings(settingsDOType);
            }
        }

        #endregion
    }
}
