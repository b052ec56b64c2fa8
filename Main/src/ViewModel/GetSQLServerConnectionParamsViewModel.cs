/*
 * Tests a SQL Server connection with the computer, instance and authentication entered, and on
 * success copies them to MainWindowViewModel.Instance for the database step. NextCommand calls
 * ValidateSQLServerConnectionParameters, which also reads the server's database names into
 * _databaseNames. NextCommand then passes those names to the GetDatabaseNameViewModel that
 * replaces this step, so validation must come first. ReportError logs every failure and shows it
 * only when the view model was built with showMessages.
 */
using System.Data.Common;
using Common;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    /// <summary>
    /// Setup step for the SQL Server to use: checks that it can be reached with the parameters
    /// given and keeps them on the main window view model, then asks for the database.
    /// </summary>
    public class GetSQLServerConnectionParamsViewModel : BaseViewModel
    {
        private readonly bool _showMessages;
        /// <summary>
        /// Defaults to the local machine's host name, with Windows authentication selected.
        /// </summary>
        private string _computerName = System.Net.Dns.GetHostName();
        private string _instanceName;
        private bool _isNTAuthentication = true;
        private string _username;
        private string[] _databaseNames;

        /// <param name="showMessages">false while probing for an instance: failures are then not
        /// reported on this view model</param>
        public GetSQLServerConnectionParamsViewModel(BaseViewModel owner, bool showMessages)
            : base(owner)
        {
            Header = "SQL Server connection";
            _showMessages = showMessages;
        }

        public string ComputerName
        {
            get { return _computerName; }
            set { SetNotifyingProperty(() => ComputerName, ref _computerName, value); }
        }

        public string InstanceName
        {
            get { return _instanceName; }
            set { SetNotifyingProperty(() => InstanceName, ref _instanceName, value); }
        }

        public bool IsNTAuthentication
        {
            get { return _isNTAuthentication; }
            set
            {
                SetNotifyingProperty(() => IsNTAuthentication, ref _isNTAuthentication, value);
                // IsSQLAuthentication is derived from this flag, so its change is announced here
                // too.
                OnPropertyChanged("IsSQLAuthentication");
            }
        }

        public bool IsSQLAuthentication
        {
            get { return !IsNTAuthentication; }
            set { IsNTAuthentication = !value; }
        }

        public string Username
        {
            get { return _username; }
            set { SetNotifyingProperty(() => Username, ref _username, value); }
        }

        public void NextCommand(string password)
        {
            if (!ValidateSQLServerConnectionParameters(password, true))
                return;

            RemoveViewModel(this);
            GetDatabaseNameViewModel getDbNameVM = new GetDatabaseNameViewModel(this);
            getDbNameVM.DatabaseNames = _databaseNames;
            AddViewModel(getDbNameVM);
        }

        /// <summary>
        /// Connects to the server's master database. On success the parameters are kept on
        /// MainWindowViewModel.Instance, where the next setup steps read them.
        /// </summary>
        /// <param name="retry">whether a failed connection is tried again</param>
        internal bool ValidateSQLServerConnectionParameters(string password, bool retry)
        {
            // Only SQL Server authentication needs a user name and a password. Blank or whitespace
            // values fail before any connection is tried.
            if (IsSQLAuthentication && (string.IsNullOrWhiteSpace(Username) || string.IsNullOrWhiteSpace(password)))
            {
                ReportError("For SQL Server Authentication, UserId and Password must be entered.");
                return false;
            }
            // With Windows authentication the user name and password are dropped, so both the
            // connection and the shared state carry null for them.
            string userName = IsSQLAuthentication ? Username : null;
            if (!IsSQLAuthentication)
                password = null;

            SQLServerDatabaseManagerType master = new SQLServerDatabaseManagerType(ComputerName, InstanceName, "master", IsNTAuthentication, userName, password);
            // The connection is only a reachability test and is disposed at once. A null
            // connection counts as a failure.
            using (DbConnection connection = master.GetConnection(retry))
            {
                if (connection == null)
                {
                    // For example, computer PC1 with instance INST is reported as PC1\INST, and
                    // with a blank instance as just PC1.
                    ReportError("Could not connect to SQL Server " + ComputerName + (string.IsNullOrWhiteSpace(InstanceName) ? "" : @"\" + InstanceName) + ". Please check the parameters and try again.");
                    return false;
                }
            }
            LogManagerType.LogDebug(LogManager, "Connected to SQL Server " + ComputerName + ", instance " + InstanceName);
            _databaseNames = master.GetListOfDatabaseNames();

            // These shared values are what GetDatabaseNameViewModel and SaveConnectionParameters
            // read later, and they are written only after the connection succeeded.
            MainWindowViewModel mainWindowViewModel = MainWindowViewModel.Instance;
            mainWindowViewModel.ComputerName = ComputerName;
            mainWindowViewModel.InstanceName = InstanceName;
            mainWindowViewModel.IsNTAuthentication = IsNTAuthentication;
            mainWindowViewModel.Username = userName;
            mainWindowViewModel.Password = password;
            Message = null;
            return true;
        }

        private void ReportError(string message)
        {
            LogManagerType.LogDebug(LogManager, message);
            if (_showMessages)
                Message = new ErrorMessageType(message);
        }
    }
}
