/*
 * Lets the user install SQL Server 2012 Express as a named instance with mixed authentication, or
 * skip to manual connection settings. InstallSQLServer checks the form fields and starts an
 * asynchronous download of the setup executable for the OS bitness. The completion handler runs
 * setup unattended with the instance name and sa password from the form, then waits for it to
 * exit. On success it connects with sa, or with Windows authentication if that fails, creates the
 * WonderLister database if missing and starts GetDatabaseNameViewModel. The fields url,
 * installerFilename and downloadLocation pass state from the download to the setup step, and any
 * failure after the download ends the application.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using Common;
using Main.DatabaseManager;
using Main.Helper;

namespace Main.ViewModel
{
    public class InstallSQLServerViewModel : BaseViewModel
    {
        /// <summary>
        /// Built from a base folder plus installerFilename in DownloadAndInstallSQLServerInstaller.
        /// </summary>
        private string url = "";
        private string urlx86 = "https://download.microsoft.com/download/8/D/D/8DD7BDBA-CEF7-4D8E-8C16-D9F69527F909/ENU/x86/";
        private string urlx64 = "https://download.microsoft.com/download/8/D/D/8DD7BDBA-CEF7-4D8E-8C16-D9F69527F909/ENU/x64/";

        /// <summary>
        /// Empty until the bitness check picks the x64 or x86 executable name.
        /// </summary>
        private string installerFilename = String.Empty;
        private string downloadLocation;

        /// <summary>
        /// Both commands are created on first access and then reused, so bindings always get the
        /// same instance.
        /// </summary>
        RelayCommand _installSQLServerCommand;
        RelayCommand _skipInstallSQLServerCommand;
        bool _isFormEnabled;
        string _sqlServerInstanceName;
        string _sqlServerSAPwd;
        string _sqlServerSAPwd2;

        public RelayCommand InstallSQLServerCommand
        {
            get
            {
                if (_installSQLServerCommand == null)
                {
                    _installSQLServerCommand = new RelayCommand((p1) => this.InstallSQLServer());
                }

                return _installSQLServerCommand;
            }
        }

        public RelayCommand SkipInstallSQLServerCommand
        {
            get
            {
                if (_skipInstallSQLServerCommand == null)
                {
                    _skipInstallSQLServerCommand = new RelayCommand((p1) => this.SkipInstallSQLServer());
                }

                return _skipInstallSQLServerCommand;
            }
        }

        

        /// <summary>
        /// Set to false once validation passes and the download starts, so the user cannot edit the
        /// fields or start a second install while one is running.
        /// </summary>
        public bool IsFormEnabled
        {
            get
            {
                return _isFormEnabled;
            }
            set
            {
                SetNotifyingProperty(() => this.IsFormEnabled, ref _isFormEnabled, value);
            }
        }

        /// <summary>
        /// The setter is private, so the instance name always stays at the value set in the
        /// constructor.
        /// </summary>
        public string SQLServerInstanceName
        {
            get
            {
                return _sqlServerInstanceName;
            }
            private set
            {
                SetNotifyingProperty(() => this.SQLServerInstanceName, ref _sqlServerInstanceName, value);
            }
        }

        /// <summary>
        /// SQLServerSAPwd2 is the confirmation field. InstallSQLServer proceeds only when both are
        /// equal.
        /// </summary>
        public string SQLServerSAPwd
        {
            get
            {
                return _sqlServerSAPwd;
            }
            set
            {
                SetNotifyingProperty(() => this.SQLServerSAPwd, ref _sqlServerSAPwd, value);
            }
        }

        public string SQLServerSAPwd2
        {
            get
            {
                return _sqlServerSAPwd2;
            }
            set
            {
                SetNotifyingProperty(() => this.SQLServerSAPwd2, ref _sqlServerSAPwd2, value);
            }
        }
    
        public InstallSQLServerViewModel( BaseViewModel owner)
            : base( owner)
		{
			this.Header = "Install Microsoft SQL Server Express 2012";

            // The same instance name is tried first by IsFirstComputerViewModel's connection
            // probing.
            this.SQLServerInstanceName = "WonderLister";
            // Default sa password is the customer user id followed by "!", for example id abc
            // gives abc!. Filling the confirmation field as well lets the form pass validation
            // without edits.
            this.SQLServerSAPwd = MainWindowViewModel.Instance.CustomerUserId + "!";
            this.SQLServerSAPwd2 = this.SQLServerSAPwd;
            this.IsFormEnabled = true;
		}

        /// <summary>
        /// The checks run in order and stop at the first failure, showing one message at a time.
        /// Only when every check passes is the form locked and the download started.
        /// </summary>
        private void InstallSQLServer()
        {
            // Whitespace-only input is treated the same as empty input.
            if (String.IsNullOrWhiteSpace(this.SQLServerInstanceName))
            {
                this.Message = new ErrorMessageType("Microsoft SQL Server Instance name must be entered.");
            }
            else if (String.IsNullOrWhiteSpace(this.SQLServerSAPwd))
            {
                this.Message = new ErrorMessageType("Microsoft SQL Server Super Admin Password must be entered.");
            }
            else if (this.SQLServerSAPwd != this.SQLServerSAPwd2)
            {
                this.Message = new ErrorMessageType("Microsoft SQL Server Super Admin Passwords do not match.");
            }
            else if (this.SQLServerInstanceName.Contains("\"") || this.SQLServerSAPwd.Contains("\""))
            {
                this.Message = new ErrorMessageType("Microsoft SQL Server Instance name and Super Admin Password must not contain double quotes.");
            }
            else
            {
                this.IsFormEnabled = false;

                try
                {
                    DownloadAndInstallSQLServerInstaller();

                }
                catch (Exception ex)
                {
                    // Only errors raised while the download is being set up land here. Errors in
                    // the later setup steps are handled in the completion handler.
                    this.Message = new ErrorMessageType(ex.Message);
                }
                finally
                {
                    
                }
            }
        }

        /// <summary>
        /// Skipping removes this step and shows the connection settings form so the user can point
        /// at an existing server.
        /// </summary>
        private void SkipInstallSQLServer()
        {
            BaseViewModel.RemoveViewModel(this);
            DisplayGetSQLServerConnectionParamsView();
        }
        private void DisplayGetSQLServerConnectionParamsView()
        {
            GetSQLServerConnectionParamsViewModel gvm = new GetSQLServerConnectionParamsViewModel(this, true);
            BaseViewModel.AddViewModel(gvm);
        }
        private void DownloadAndInstallSQLServerInstaller()
        {
            this.Message = new ErrorMessageType("Downloading Microsoft SQL Server 2012 Express. If a Securiy Warning dialog box pops up, click \"Run\" to continue installation");
            LogManagerType.LogDebug(LogManager, this.Message.Content);

            //Check if the operating system is 64 bit
            if (Environment.Is64BitOperatingSystem)
            {
                // OS bitness picks both the folder and the matching file name, for example
                // SQLEXPR_x64_ENU.exe on 64-bit Windows.
                this.url = this.urlx64;
                this.installerFilename = "SQLEXPR_x64_ENU.exe";
            }
            else
            {
                this.url = this.urlx86;
                this.installerFilename = "SQLEXPR_x86_ENU.exe";
            }

            this.url = this.url + this.installerFilename;

            LogManagerType.LogDebug(LogManager, "Download URL: " + this.url);

            //Prepare the file that will be downloaded
            this.downloadLocation = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\" + this.installerFilename;

            //Delete any trace of the previously downloaded file
            if (File.Exists(this.downloadLocation))
                File.Delete(this.downloadLocation);

            LogManagerType.LogDebug(LogManager, "Download Dir: " + this.downloadLocation);

            //Initiate the download
            WebClient wc = new WebClient();
            // WebClient raises these events through the synchronization context captured by
            // DownloadFileAsync, so on the UI thread they can update Message.
            wc.DownloadFileCompleted += new AsyncCompletedEventHandler(this.OnSQLServerInstallerDownloadCompleted);
            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.OnSQLServerInstallerDownloadProgressChanged);
            // Returns immediately, and the rest of the install continues in
            // OnSQLServerInstallerDownloadCompleted.
            wc.DownloadFileAsync(new Uri(this.url), this.downloadLocation);

        }

        private void OnSQLServerInstallerDownloadProgressChanged(Object sender, DownloadProgressChangedEventArgs e)
        {
            this.Message = new ErrorMessageType("Downloading Microsoft SQL Server 2012 Express. " + e.ProgressPercentage + "% completed. Please stand by...");
        }

        /// <summary>
        /// A download error shuts the application down before the partial or missing file can be
        /// run.
        /// </summary>
        private void OnSQLServerInstallerDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.Message = new ErrorMessageType(e.Error.Message + ", Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
                return;
            }

            RunSQLServerSetup();

        }

        /// <summary>
        /// Runs the downloaded setup executable directly, waits for it to exit, then branches on
        /// its exit code.
        /// </summary>
        private void RunSQLServerSetup()
        {
            this.Message = new ErrorMessageType("Installing Microsoft SQL Server 2012 Express. If a Securiy Warning dialog box pops up, click \"Run\" to continue installation");
            LogManagerType.LogDebug(LogManager, this.Message.Content);
            
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // This is the unattended SQL Server setup command line. It installs only the database
            // engine as the named instance, turns on mixed authentication with /SECURITYMODE=SQL,
            // sets the sa password, adds the current user as an administrator and runs the service
            // as Network Service.
            string argsFormat = @"/ACTION=INSTALL /IACCEPTSQLSERVERLICENSETERMS /FEATURES=SQLEngine /INSTANCENAME=""{0}"" /SECURITYMODE=SQL /SAPWD=""{1}"" /ADDCURRENTUSERASSQLADMIN /SQLSVCACCOUNT=""NT AUTHORITY\Network Service""";
            startInfo.Arguments = String.Format(argsFormat,
                this.SQLServerInstanceName, this.SQLServerSAPwd);
            // The log line is built from the same format but with a masked password, so the real
            // sa password does not reach the log.
            LogManagerType.LogDebug(LogManager, "Installer args: " + String.Format(argsFormat, this.SQLServerInstanceName, "********"));

            // The downloaded executable is started itself, unlike the LocalDB step, which goes
            // through msiexec.
            startInfo.FileName = this.downloadLocation;
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            startInfo.CreateNoWindow = false;
            int exitCode = 0;

            // WaitForExit blocks until setup finishes, and only then is ExitCode read.
            using (Process exeProcess = Process.Start(startInfo))
            {
                exeProcess.WaitForExit();
                exitCode = exeProcess.ExitCode;
            }

            if (exitCode != 0) //It may have failed because it is already installed
            {
                LogManagerType.LogDebug(LogManager, "SQL Server Express 2012 ended with exit code: " + exitCode);

                // The code treats exit code 3010 as "reboot required" and shows a dedicated
                // message. Any other nonzero code gets a generic failure dialog showing the code.
                if (exitCode == 3010)
                {
                    MessageBox.Show("Microsoft SQL Server installer reported that a Computer Reboot is needed. When you click OK, Wonder Lister will shut down. Restart your computer and run Wonder Lister again.", "Computer Reboot is needed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show("Microsoft SQL Server installer reported an error. Error Code: " + exitCode + ". You can retry running Wonder Lister again to see if the issue gets resolved. If not, please contact support - support@helpdesk.example. Wonder Lister setup wizard will now close.", "Microsoft SQL Server install failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // Every nonzero exit code ends the application after the dialog is closed.
                MainWindowViewModel.Instance.Shutdown();
                return;
            }
            else {
                this.Message = new ErrorMessageType("Microsoft SQL Server was successfully installed. Checking connection to SQL Server. Please stand by...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                
                LogManagerType.LogDebug(LogManager, "Attempting connection using SQL Auth");
            
                // The first attempt uses SQL authentication as sa. The form password is passed as
                // the argument to the validation call.
                GetSQLServerConnectionParamsViewModel getSQLServerConnParams = new GetSQLServerConnectionParamsViewModel(this, true);
                getSQLServerConnParams.InstanceName = this.SQLServerInstanceName;
                getSQLServerConnParams.IsSQLAuthentication = true;
                getSQLServerConnParams.Username = "sa";
                if (!(getSQLServerConnParams.ValidateSQLServerConnectionParameters(this.SQLServerSAPwd, true)))
                {
                    LogManagerType.LogDebug(LogManager, "Attempt to connect using SQL Auth failed. Attempting NT Auth.");
                    // As a fallback, Windows authentication is switched on and validation is
                    // called again with the same arguments.
                    getSQLServerConnParams.IsNTAuthentication = true;
                    if (!(getSQLServerConnParams.ValidateSQLServerConnectionParameters(this.SQLServerSAPwd, true)))
                    {
                        // The connection view model's own message goes first, so the user sees the
                        // server's reason before the closing notice.
                        this.Message = new ErrorMessageType(getSQLServerConnParams.Message.Content + ", Wonder Lister will now close.");
                        LogManagerType.LogDebug(LogManager, "Attempt to connect using NT Auth also failed. Server message: " + this.Message.Content);
                        MainWindowViewModel.Instance.Shutdown();
                        return;
                    }
                }

                this.Message = new ErrorMessageType("Connection to Microsoft SQL Server was successful. Creating database. Please stand by...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);

                if (!CreateDefaultDatabaseIfNeeded()) //Check if the required database is created, if not create it.
                {
                    this.Message = new ErrorMessageType("Could not create database, Wonder Lister will now close.");
                    LogManagerType.LogDebug(LogManager, this.Message.Content);
                    MainWindowViewModel.Instance.Shutdown();
                    return;
                }
                this.Message = new ErrorMessageType("Database successfully created. Proceeding to initialize database. Please stand by...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                BaseViewModel.RemoveViewModel(this);
                // Always the fixed name WonderLister, because this class's
                // CreateDefaultDatabaseIfNeeded never uses a numbered name.
                MainWindowViewModel.Instance.DatabaseName = "WonderLister";
                GetDatabaseNameViewModel getDbNameVM = new GetDatabaseNameViewModel(this);
                getDbNameVM.Next();
            }

        }
        
        /// <summary>
        /// Looks for WonderLister in the database list from master, using the server settings on
        /// MainWindowViewModel.Instance. If it is missing, the method returns CreateDatabase's
        /// result, and if it is found it returns true.
        /// </summary>
        private bool CreateDefaultDatabaseIfNeeded()
        {
            SQLServerDatabaseManagerType dbManager = new SQLServerDatabaseManagerType(MainWindowViewModel.Instance.ComputerName,
                                                                                      MainWindowViewModel.Instance.InstanceName, "master",
                                                                                      MainWindowViewModel.Instance.IsNTAuthentication,
                                                                                      MainWindowViewModel.Instance.Username,
                                                                                      MainWindowViewModel.Instance.Password);
            /*
             * 1. Check if the default database name exists.
             * 2. If not create it.
             * */
            LogManagerType.LogDebug(LogManager, "Getting list of databases...");
            String[] dbNames = dbManager.GetListOfDatabaseNames();
            
            //Loop and see if the "WonderLister" db already exists
            bool foundDefaultDb = false;
            foreach (String dbName in dbNames) 
            {
                LogManagerType.LogDebug(LogManager, "Found Database name: " + dbName);
                // Case-sensitive ordinal comparison: a database named wonderlister would not
                // match, and creation would be attempted.
                if (dbName.Equals("WonderLister"))
                {
                    foundDefaultDb = true;
                    break;
                }
            }
            if (!foundDefaultDb)
            {
                LogManagerType.LogDebug(LogManager, "Creating database name: WonderLister");
                return dbManager.CreateDatabase("WonderLister");
            }
            else
            {
                // An existing WonderLister database is reused as it is, with no .mdf file check.
                return true;
            }

        }
    }
}
