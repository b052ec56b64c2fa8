/*
 * Checks the database named in this setup step, and creates it when asked, on the server whose
 * parameters the SQL Server step left on MainWindowViewModel.Instance. It then makes that database
 * the program's database. Next drives the step: ValidateDatabaseName compares the name with what
 * the server's master database reports, and a new database is created. Tables and default rows are
 * added when the Settings table is missing, and the connection parameters are written to the setup
 * file before the step hands over to the eBay sign-in. CreateDatabaseManager builds every database
 * manager here from those shared connection parameters.
 */
using System;
using Main.Helper;
using Common;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    /// <summary>
    /// Setup step for the database: uses an existing one or creates a new one on the server found
    /// in the previous step, gives a database without tables its tables and default rows, saves
    /// the connection parameters and goes on to the eBay sign-in.
    /// </summary>
    public class GetDatabaseNameViewModel : BaseViewModel
    {
        private RelayCommand _nextCommand;
        private bool _isNewDatabase;
        private string _databaseName;
        private string[] _databaseNames;

        public GetDatabaseNameViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Database";
            // The name is prefilled from the shared state, so a name chosen earlier in this run
            // shows again.
            _databaseName = MainWindowViewModel.Instance.DatabaseName;
        }

        public RelayCommand NextCommand
        {
            get { return _nextCommand ?? (_nextCommand = new RelayCommand(p => Next())); }
        }

        public bool IsNewDatabase
        {
            get { return _isNewDatabase; }
            set { SetNotifyingProperty(() => IsNewDatabase, ref _isNewDatabase, value); }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            set { SetNotifyingProperty(() => DatabaseName, ref _databaseName, value); }
        }

        public string[] DatabaseNames
        {
            get { return _databaseNames; }
            set { SetNotifyingProperty(() => DatabaseNames, ref _databaseNames, value); }
        }

        /// <summary>
        /// A new database must not exist yet on the server, an existing one must.
        /// </summary>
        internal bool ValidateDatabaseName()
        {
            if (string.IsNullOrWhiteSpace(DatabaseName))
            {
                Message = new ErrorMessageType("Please enter the name of the database.");
                return false;
            }
            // Existence is checked through master because the named database may not exist yet.
            // The two flags decide the outcome: a new name that is absent passes, and so does an
            // existing name that is present. The other two pairs fail, each with its own message.
            bool exists = CreateDatabaseManager("master").DoesDatabaseExist(DatabaseName);
            if (IsNewDatabase && exists)
            {
                Message = new ErrorMessageType("A database named " + DatabaseName + " already exists. Please enter another name.");
                return false;
            }
            if (!IsNewDatabase && !exists)
            {
                Message = new ErrorMessageType("There is no database named " + DatabaseName + " on this SQL Server.");
                return false;
            }
            Message = null;
            return true;
        }

        internal void Next()
        {
            if (!ValidateDatabaseName())
                return;

            // Creation only runs for a new database, and a false result stops the step before the
            // shared state changes.
            if (IsNewDatabase && !CreateDatabaseManager("master").CreateDatabase(DatabaseName))
            {
                Message = new ErrorMessageType("The database " + DatabaseName + " could not be created.");
                return;
            }
            LogManagerType.LogDebug(LogManager, "Database: " + DatabaseName);

            MainWindowViewModel mainWindowViewModel = MainWindowViewModel.Instance;
            mainWindowViewModel.DatabaseName = DatabaseName;
            SQLServerDatabaseManagerType dbManager = CreateDatabaseManager(DatabaseName);
            mainWindowViewModel.SetDatabaseManager(dbManager);
            // A missing Settings table is taken to mean a database without tables, which is always
            // true of one just created. An existing database that already has this table keeps its
            // tables and rows.
            if (!dbManager.DoesTableExist(TableNamesEnum.Settings.ToString()))
            {
                Message = new InfoMessageType("Creating the tables of database " + DatabaseName + ". Please stand by...");
                dbManager.CreateAllTables();
                BLManager.InitSystem();
            }

            // Once this file exists, MainWindowViewModel.Start reads it and skips the setup steps
            // on later starts.
            mainWindowViewModel.SaveConnectionParameters(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), MainNonUIConstantsType.RELATIVE_SETUP_PATH_AND_FILE_NAME));
            Message = null;

            RemoveViewModel(this);
            AddViewModel(new LoginToeBayViewModel(this));
        }

        private SQLServerDatabaseManagerType CreateDatabaseManager(string databaseName)
        {
            MainWindowViewModel mainWindowViewModel = MainWindowViewModel.Instance;
            return new SQLServerDatabaseManagerType(mainWindowViewModel.ComputerName, mainWindowViewModel.InstanceName, databaseName,
                mainWindowViewModel.IsNTAuthentication, mainWindowViewModel.Username, mainWindowViewModel.Password);
        }
    }
}
