/*
 * Installs SQL Server LocalDB and prepares the application database on it. InstallSQLLocalDB
 * downloads the MSI for the OS bitness into the user profile folder in the background. The
 * completion handler then runs msiexec and waits for it, and ConnectToSQLLocalDB retries a
 * connection to (localdb)\v11.0. After that, CreateDefaultDatabaseIfNeeded makes sure a database
 * exists, and control passes to GetDatabaseNameViewModel. The fields url, downloadLocation and
 * wlDatabaseName carry state from one step to the next, so each step relies on the one before it
 * having set them. A failed step shows a message, logs it and asks MainWindowViewModel.Instance to
 * shut down.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Threading;
using Main.DatabaseManager;
using Common;

namespace Main.ViewModel
{
    public class InstallSQLLocalDBViewModel : BaseViewModel
    {
        /// <summary>
        /// Assembled at run time from one of the two base folders plus installerFilename; it holds
        /// no usable value until DownloadAndInstallSQLLocalDBInstaller runs.
        /// </summary>
        private string url = "";
        private string urlx86 = "https://download.microsoft.com/download/5/2/9/529FEF7B-2EFB-439E-A2D1-A1533227CD69/ENU/x86/";
        private string urlx64 = "https://download.microsoft.com/download/5/2/9/529FEF7B-2EFB-439E-A2D1-A1533227CD69/ENU/x64/";

        private string installerFilename = "SqlLocalDB.MSI";
        /// <summary>
        /// Full path of the downloaded MSI. It is set before the download starts and is read later
        /// by RunSQLLocalDBSetup.
        /// </summary>
        private string downloadLocation;
        /// <summary>
        /// Name of the database chosen by CreateDefaultDatabaseIfNeeded, for example WonderLister
        /// or WonderLister1. ConnectToSQLLocalDB publishes it to the main window view model.
        /// </summary>
        private string wlDatabaseName;
        private bool _isOver;

        public bool IsOver
        {
            get
            {
                return _isOver;
            }
            set
            {
                _isOver = value;
            }
        }

        public InstallSQLLocalDBViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Install Microsoft SQL LocalDB";
            
        }

        /// <summary>
        /// The catch covers only the synchronous part: choosing the URL, deleting an old file and
        /// starting the download. Setup, connection and database creation run later from the
        /// download completion handler, outside this try.
        /// </summary>
        internal void InstallSQLLocalDB()
        {
            try
            {
                DownloadAndInstallSQLLocalDBInstaller();

            }
            catch (Exception ex)
            {
                this.Message = new ErrorMessageType(ex.Message + ", Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
            }
            
        }
        private void DownloadAndInstallSQLLocalDBInstaller()
        {
            this.Message = new ErrorMessageType("Downloading Microsoft SQL LocalDB. Please stand by...");
            LogManagerType.LogDebug(LogManager, this.Message.Content);

            // The OS bitness, not the process bitness, picks the installer folder, so a 32-bit
            // process on 64-bit Windows still gets the x64 MSI.
            if (Environment.Is64BitOperatingSystem)  //Check if the operating system is 64 bit
            {
                this.url = this.urlx64;
            }
            else
            {
                this.url = this.urlx86;
            }

            // Example: on a 64-bit OS this gives the x64 folder followed by SqlLocalDB.MSI.
            this.url = this.url + this.installerFilename;

            LogManagerType.LogDebug(LogManager, "Download URL: " + url);

            //Prepare the file that will be downloaded
            this.downloadLocation = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\" + this.installerFilename;

            //Delete any trace of the previously downloaded file
            if (File.Exists(this.downloadLocation))
                File.Delete(this.downloadLocation);

            LogManagerType.LogDebug(LogManager, "Download Dir: " + this.downloadLocation);
            //Initiate the download
            WebClient wc = new WebClient();
            // WebClient raises both events through the synchronization context that was current
            // when DownloadFileAsync was called, so on the UI thread the handlers can set Message
            // directly.
            wc.DownloadFileCompleted += new AsyncCompletedEventHandler(this.OnSQLLocalDBInstallerDownloadCompleted);
            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.OnSQLLocalDBInstallerDownloadProgressChanged);
            // Returns at once. Everything after the download continues in
            // OnSQLLocalDBInstallerDownloadCompleted.
            wc.DownloadFileAsync(new Uri(this.url), this.downloadLocation);
        }
        private void OnSQLLocalDBInstallerDownloadProgressChanged(Object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100. Each progress event replaces the whole status
            // message.
            this.Message = new ErrorMessageType("Downloading Microsoft SQL Server LocalDB. " + e.ProgressPercentage + "% completed. Please stand by...");
        }
        private void OnSQLLocalDBInstallerDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failed or cancelled download ends the application here, so setup never runs
            // against a partial or missing file.
            if (e.Error != null)
            {
                this.Message = new ErrorMessageType(e.Error.Message + ", Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
                return;
            }

            RunSQLLocalDBSetup();

        }
        /// <summary>
        /// Runs the MSI through msiexec with /i (install) and /qf (full user interface) and blocks
        /// until the installer exits.
        /// </summary>
        private void RunSQLLocalDBSetup()
        {
            this.Message = new ErrorMessageType("Installing Microsoft SQL LocalDB. If a Securiy Warning dialog box pops up, click \"Run\" to continue installation");
            LogManagerType.LogDebug(LogManager, this.Message.Content);

            ProcessStartInfo startInfo = new ProcessStartInfo();
            // The path is wrapped in double quotes so that a profile folder with spaces stays one
            // argument, for example /i "<profile>\SqlLocalDB.MSI" /qf.
            startInfo.Arguments = String.Format(@"/i ""{0}"" /qf", this.downloadLocation);
            LogManagerType.LogDebug(LogManager, "Installer args: " + startInfo.Arguments);

            startInfo.FileName = "msiexec";
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            startInfo.CreateNoWindow = false;
            int exitCode = 0;

            // WaitForExit blocks this thread until the installer finishes, and ExitCode is read
            // only after that.
            using (Process exeProcess = Process.Start(startInfo))
            {
                exeProcess.WaitForExit();
                exitCode = exeProcess.ExitCode;
            }

            // A nonzero exit code is only logged. The connection attempts that follow decide
            // whether the install is usable.
            if (exitCode != 0) //It may have failed because it is already installed
            {
                //Ignore this error
                LogManagerType.LogDebug(LogManager, "SQL LocalDB install ended with exit code: " + exitCode);
            }

            ConnectToSQLLocalDB();

        }
        
        /// <summary>
        /// Connects to the LocalDB default instance with Windows authentication, creates the
        /// database if needed, then swaps this view model out for GetDatabaseNameViewModel.
        /// </summary>
        private void ConnectToSQLLocalDB()
        {
            this.Message = new ErrorMessageType("Connecting to SQL LocalDB");
            LogManagerType.LogDebug(LogManager, this.Message.Content);

            // Because the loop test is numRedo <= maxTries and numRedo is raised inside the loop,
            // there are up to four attempts (numRedo 1 to 4). Each attempt waits two seconds
            // first, so a failure takes at least eight seconds.
            int maxTries = 3;
            int numRedo = 0;
            bool connectedToServer = false;
            // The second constructor argument and the second argument of
            // ValidateSQLServerConnectionParameters are passed as true here. In
            // IsFirstComputerViewModel's probing they are false.
            GetSQLServerConnectionParamsViewModel getSQLServerConnParams = new GetSQLServerConnectionParamsViewModel(this, true);

            // (localdb) as the server name with v11.0 as the instance addresses the LocalDB
            // automatic instance.
            getSQLServerConnParams.ComputerName = "(localdb)";
            getSQLServerConnParams.InstanceName = "v11.0";
            getSQLServerConnParams.IsNTAuthentication = true;

            while ((numRedo <= maxTries) && (!connectedToServer))
            {
                // The pause comes before every attempt, including the first, which gives a freshly
                // installed LocalDB time to start.
                Thread.Sleep(2000);
                ++numRedo;
                LogManagerType.LogDebug(LogManager, "Connecting to SQL LocalDB, Retry Count: " + numRedo);
                connectedToServer = getSQLServerConnParams.ValidateSQLServerConnectionParameters(null, true);
            }

            // On failure the message from the connection view model is reused, so the user sees
            // the server's reason followed by the closing notice.
            if (!connectedToServer)
            {
                this.Message = new ErrorMessageType(getSQLServerConnParams.Message.Content + ", Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
                return;
            }

            this.Message = new ErrorMessageType("Connection to SQL LocalDB succeeded. Creating database. Please standby...");
            LogManagerType.LogDebug(LogManager, this.Message.Content);

            if (!CreateDefaultDatabaseIfNeeded()) //Check if the required database is created, if not create it.
            {
                this.Message = new ErrorMessageType("Could not create database, Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, this.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
                return;
            }


            
            // This view model is removed before wlDatabaseName is published and the next step is
            // started.
            BaseViewModel.RemoveViewModel(this);

            this.Message = new ErrorMessageType("WonderLister database successfully created. Please standby...");
            LogManagerType.LogDebug(LogManager, this.Message.Content);
            MainWindowViewModel.Instance.DatabaseName = this.wlDatabaseName;
            GetDatabaseNameViewModel getDbNameVM = new GetDatabaseNameViewModel(this);
            BaseViewModel.AddViewModel(getDbNameVM);
            // Next is called straight away, so the database-name step continues without waiting
            // for user input.
            getDbNameVM.Next();
            
        
        }


        /// <summary>
        /// Finds or creates a database named WonderLister, WonderLister1, WonderLister2 and so on,
        /// and stores the chosen name in wlDatabaseName. It connects to master with the server
        /// settings held on MainWindowViewModel.Instance. It returns the result of the last
        /// CreateDatabase call, or true when a listed database already has its .mdf file in the
        /// user profile folder.
        /// </summary>
        private bool CreateDefaultDatabaseIfNeeded()
        {
            bool createMore = true;
            bool createSucceeded = true;
            // The suffix is left out while it is 0, so the first candidate is plain WonderLister.
            short dbSuffix = 0;
            while (createMore)
            {
                createMore = false;
                this.wlDatabaseName = "WonderLister" + (dbSuffix > 0 ? dbSuffix.ToString() : "");
                SQLServerDatabaseManagerType dbManager = new SQLServerDatabaseManagerType(MainWindowViewModel.Instance.ComputerName,
                                                                                      MainWindowViewModel.Instance.InstanceName, "master",
                                                                                      MainWindowViewModel.Instance.IsNTAuthentication,
                                                                                      MainWindowViewModel.Instance.Username,
                                                                                      MainWindowViewModel.Instance.Password);
                this.Message = new ErrorMessageType("Getting list of databases...");
                LogManagerType.LogDebug(LogManager, this.Message.Content);

                // The database list is fetched again on each pass, because a new candidate name
                // has to be checked against the current catalog.
                string[] dbNames = dbManager.GetListOfDatabaseNames();

                //Loop and see if the db already exists
                bool foundDb = false;
                foreach (String dbName in dbNames)
                {
                    // Equals is an ordinal, case-sensitive comparison, so a database that differs
                    // only in letter case does not count as a match.
                    if (dbName.Equals(this.wlDatabaseName))
                    {
                        LogManagerType.LogDebug(LogManager, "Database : " + this.wlDatabaseName + " already exists as per catalog.");
                        foundDb = true;
                        break;
                    }
                }
                if (!foundDb)
                {
                    this.Message = new ErrorMessageType("Creating database name: " + this.wlDatabaseName);
                    LogManagerType.LogDebug(LogManager, this.Message.Content);
                    createSucceeded = dbManager.CreateDatabase(this.wlDatabaseName);

                    if (createSucceeded)
                    {
                        this.Message = new ErrorMessageType("Database - " + this.wlDatabaseName + " successfully created");
                        LogManagerType.LogDebug(LogManager, this.Message.Content);
                    }
                    else
                    {
                        this.Message = new ErrorMessageType("Database - " + this.wlDatabaseName + " could not be created");
                        LogManagerType.LogDebug(LogManager, this.Message.Content);
                    }
                }
                else
                {
                    // Despite the variable name, this is the user profile folder, the same folder
                    // the installer is downloaded to.
                    string myDocsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
                    string dbPhysicalFilePath = System.IO.Path.Combine(myDocsPath, this.wlDatabaseName + ".mdf");
                    LogManagerType.LogDebug(LogManager, "Checking if physical file: " + dbPhysicalFilePath + " exists?");
                    if (!(System.IO.File.Exists(dbPhysicalFilePath)))
                    {
                        LogManagerType.LogDebug(LogManager, "Physical file: " + dbPhysicalFilePath + " not found");
                        //this database was created on another machine, and we need to create 
                        //a new database on this machine
                        dbSuffix += 1;
                        // Example: WonderLister is in the catalog but the profile has no
                        // WonderLister.mdf, so the loop tries WonderLister1. If WonderLister1 is
                        // not listed, it is created and the loop ends.
                        createMore = true;
                    }
                    else
                    {
                        LogManagerType.LogDebug(LogManager, "Found Physical file: " + dbPhysicalFilePath);
                    }
                }
            }
            // Stays true when an existing database with its .mdf file is reused, because
            // CreateDatabase was never called in that case.
            return createSucceeded;
        }
        /// <summary>
        /// Checks only the fixed name WonderLister with no suffix and no .mdf file check. It sets
        /// IsOver when the database already exists.
        /// </summary>
        private bool CreateDefaultDatabaseIfNeededOLD()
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
                this.IsOver = true;
                return true;
            }

        }
    }
}
