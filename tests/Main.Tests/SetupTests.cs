/*
 * Drives the setup and account screens through their view models against the fixture's SQL Server
 * and eBay endpoints, and puts back the static state each test swaps out. The sign-in and run-time
 * environment tests copy Main's App.config with one appSettings key changed, save the copy in the
 * fixture's temp folder and run code in a new AppDomain that uses that file. Values pass between
 * the domains only through SetData and GetData, because statics such as BaseViewModel's are
 * separate in each AppDomain. The database setup test and the eBay account tests restore
 * BaseViewModel.DbManager, ApiManager and the user's setup file in finally blocks, because the
 * other tests in the collection share them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Common;
using eBayAPIManager;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;
using Main.ViewModel;
using Main.ViewModel.ImportFromJalrerix;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Setup, the program's account sign-in, eBay accounts, sites and the import from another
    /// database, through their view models.
    /// </summary>
    [Collection("StandIns")]
    public class SetupTests
    {
        /// <summary>
        /// Gives access to the repository root, temp folder, SQL Server name and eBay endpoint that
        /// the fixture set up.
        /// </summary>
        private readonly StandInFixture _fixture;

        public SetupTests(StandInFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void SignInToTheProgramsAccount_IsRefused()
        {
            // A free loopback port for the Python web service started below, also written into the
            // copied config.
            int port = FreePort();
            XDocument config = XDocument.Load(Path.Combine(_fixture.RepoRoot, "Main", "App.config"));
            config.Descendants("add").Single(e => (string)e.Attribute("key") == "WLWebSvcEndPoint")
                .SetAttributeValue("value", new UriBuilder("http", IPAddress.Loopback.ToString(), port, "WLWebSvc.svc").Uri);
            // The new AppDomain is pointed at this file explicitly through ConfigurationFile.
            string configFile = Path.Combine(_fixture.TempDir, "Main.exe.config");
            config.Save(configFile);

            string script = Path.Combine(_fixture.RepoRoot, "stubs", "WLWebSvcStandIn", "wlwebsvc_standin.py");
            // The script path is quoted so that a path with spaces stays one argument; output is
            // redirected so the test can wait for the first line.
            using (Process standIn = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                AppDomain domain = AppDomain.CreateDomain("LoginToWLAccount", null,
                    new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
                try
                {
                    // Waits for the script's first line of output before signing in.
                    standIn.StandardOutput.ReadLine();
                    // The log path is handed over as domain data, since the static callback runs
                    // inside the other domain.
                    domain.SetData("log", Path.Combine(_fixture.TempDir, "Logs", "login.csv"));
                    // DoCallBack runs LoginToWLAccount inside the new domain, where the copied
                    // config's endpoint is in force.
                    domain.DoCallBack(LoginToWLAccount);

                    // Each value comes back as an object set by the callback; the unboxing casts
                    // throw if a key was never set.
                    Assert.False((bool)domain.GetData("loggedIn"));
                    Assert.False(string.IsNullOrWhiteSpace((string)domain.GetData("message")));
                    // 0L keeps both sides long for Assert.Equal; CustomerId is expected to stay 0
                    // after a refused sign-in.
                    Assert.Equal(0L, (long)domain.GetData("customerId"));
                }
                finally
                {
                    // Unloads the domain and then kills the process, both even when an assertion
                    // fails.
                    AppDomain.Unload(domain);
                    standIn.Kill();
                }
            }
        }

        /// <summary>
        /// Runs inside the other AppDomain, where BaseViewModel's statics are unset, so it creates
        /// its own LogManager and reports back through SetData.
        /// </summary>
        static void LoginToWLAccount()
        {
            BaseViewModel.LogManager = new LogManagerType((string)AppDomain.CurrentDomain.GetData("log"), true);
            LoginToWLAccountViewModel vm = new LoginToWLAccountViewModel(null) { UserId = "seller", Password = "secret" };
            AppDomain.CurrentDomain.SetData("loggedIn", vm.Login());
            // If Message is null, ?. stores null, and the test's IsNullOrWhiteSpace check then
            // fails.
            AppDomain.CurrentDomain.SetData("message", vm.Message?.Content);
            // MainWindowViewModel.Instance here belongs to the new domain, not to the test's
            // domain.
            AppDomain.CurrentDomain.SetData("customerId", MainWindowViewModel.Instance.CustomerId);
        }

        [Fact]
        public void RunTimeEnvironmentQAInTheConfigFile_TakesTheeBayServicesFromTheEndPointFile()
        {
            XDocument config = XDocument.Load(Path.Combine(_fixture.RepoRoot, "Main", "App.config"));
            // The same copy-and-edit of App.config, here setting RunTimeEnvironment to QA.
            config.Descendants("add").Single(e => (string)e.Attribute("key") == "RunTimeEnvironment").SetAttributeValue("value", "QA");
            string configFile = Path.Combine(_fixture.TempDir, "Main.exe.qa.config");
            config.Save(configFile);

            AppDomain domain = AppDomain.CreateDomain("RunTimeEnvironment", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            try
            {
                domain.DoCallBack(CreateApiManager);
                // Environment variables are process-wide, so the XDG_CONFIG_HOME that the fixture
                // set applies in the new domain too, and the endpoint read there must equal the
                // fixture's.
                Assert.Equal(_fixture.eBayEndPoint, domain.GetData("trading"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static void CreateApiManager()
        {
            // Only the trading endpoint string crosses back; the manager object stays in the other
            // domain.
            AppDomain.CurrentDomain.SetData("trading", MainWindowViewModel.CreateApiManager().eBayTradingApiEndPoint);
        }

        [Fact]
        public void ConnectionParametersValidated_NewDatabaseCreatedWithTablesAndDefaultRows()
        {
            // Setup writes its connection file under the user profile; the old text is kept so
            // finally can write it back or delete the new file.
            string setupFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), MainNonUIConstantsType.RELATIVE_SETUP_PATH_AND_FILE_NAME);
            string savedSetup = File.Exists(setupFile) ? File.ReadAllText(setupFile) : null;
            // The fixture's manager, kept so finally can restore it after Next puts in a new one.
            BaseDatabaseManagerType dbManager = BaseViewModel.DbManager;
            try
            {
                GetSQLServerConnectionParamsViewModel connectionParams = new GetSQLServerConnectionParamsViewModel(null, true);
                connectionParams.ComputerName = _fixture.SqlServerName;
                // No instance name, which matches the host,port form of the fixture's server name.
                connectionParams.InstanceName = null;
                connectionParams.IsSQLAuthentication = true;
                connectionParams.Username = "wl";
                // The password is the argument: null is refused with an Error message, and "wl" is
                // accepted.
                Assert.False(connectionParams.ValidateSQLServerConnectionParameters(null, false));
                Assert.Equal(MessageTypeEnum.Error, connectionParams.Message.MessageType);
                Assert.True(connectionParams.ValidateSQLServerConnectionParameters("wl", false));

                // IsNewDatabase makes Next create WLSetupTest, build its tables and default rows,
                // and switch the shared manager to it, as the checks below confirm.
                GetDatabaseNameViewModel databaseName = new GetDatabaseNameViewModel(null) { IsNewDatabase = true, DatabaseName = "WLSetupTest" };
                databaseName.Next();

                // A null Message means Next reported no error.
                Assert.Null(databaseName.Message);
                // NotSame shows that Next replaced the shared manager.
                Assert.NotSame(dbManager, BaseViewModel.DbManager);
                Assert.True(BaseViewModel.DbManager.DoesTableExist(TableNamesEnum.eBaySellerAccounts.ToString()));
                Assert.True(BaseViewModel.DbManager.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Views).Rows.Count > 0);
                // Default rows exist after setup: the Views table is not empty and
                // RefreshCategoriesFrequency is "24".
                Assert.Equal("24", BaseViewModel.DbManager.GetSettingValue(SettingNameEnum.RefreshCategoriesFrequency));
                // Each expected line in the setup file is a constant prefix followed by the value,
                // e.g. DATABASE_NAME_EQUALS followed by WLSetupTest.
                Assert.Contains(SharedNonUIConstantsType.DATABASE_NAME_EQUALS + "WLSetupTest", File.ReadAllLines(setupFile));
                Assert.Contains(SharedNonUIConstantsType.COMPUTER_NAME_EQUALS + _fixture.SqlServerName, File.ReadAllLines(setupFile));

                // The same name again is refused, as it exists now.
                Assert.False(new GetDatabaseNameViewModel(null) { IsNewDatabase = true, DatabaseName = "WLSetupTest" }.ValidateDatabaseName());
            }
            finally
            {
                // Restores the fixture's database for the later tests in the collection.
                MainWindowViewModel.Instance.SetDatabaseManager(dbManager);
                // Deletes the setup file if none existed before; otherwise writes back the saved
                // text.
                if (savedSetup == null) File.Delete(setupFile); else File.WriteAllText(setupFile, savedSetup);
            }
        }

        [Fact]
        public void eBayAccountAuthorisedAndSaved_AndUsedAfterARestart_RefusedWhenFetchTokenFails()
        {
            // Kept so finally can restore it after the restart step replaces ApiManager.
            eBayAPIManagerType apiManager = BaseViewModel.ApiManager;
            try
            {
                // Fetched before signing in on the page the program opens: refused, nothing saved.
                ManageeBayAccountsViewModel vm = new ManageeBayAccountsViewModel(null);
                // Account count before the attempt, used to check that the refused fetch saved
                // nothing.
                int accounts = vm.ListOfeBayAccounts.Count;
                vm.ConfigureAdditionaleBayAccountCommand.Execute(null);
                // The sign-in URL comes from the fixture's sign-in format, with the session ID in
                // SessID.
                Assert.Contains("SessID=", vm.eBaySignInURL);
                vm.FetchTokenCommand.Execute(null);
                Assert.Equal(MessageTypeEnum.Error, vm.Message.MessageType);
                // A new view model reloads the accounts from the database, so an equal count means
                // nothing was saved.
                Assert.Equal(accounts, new ManageeBayAccountsViewModel(null).ListOfeBayAccounts.Count);

                // Requesting the sign-in URL plays the user signing in on that page, after which
                // FetchToken succeeds.
                new WebClient().DownloadString(vm.eBaySignInURL);
                vm.FetchTokenCommand.Execute(null);

                Assert.Equal(MessageTypeEnum.Information, vm.Message.MessageType);
                Assert.Contains(StandInFixture.SellerUserID, vm.ListOfeBayAccounts);
                DataTable account = BaseViewModel.DbManager.GetSellerAccountByUserID(StandInFixture.SellerUserID);
                // The stored token is the fixture's seller token.
                Assert.Equal(StandInFixture.SellerToken, account.Rows[0]["eBayAuthToken"]);

                // Started again: the eBay services, created without a token, get a stored account's.
                BaseViewModel.ApiManager = MainWindowViewModel.CreateApiManager();
                MainWindowViewModel.Instance.UseStoredSellerAccount();
                ToolsOptionsViewModel toolsOptions = new ToolsOptionsViewModel(null);
                toolsOptions.TestConnectionToeBayCommand.Execute(null);
                Assert.Equal(MessageTypeEnum.Information, toolsOptions.Message.MessageType);
            }
            finally
            {
                BaseViewModel.ApiManager = apiManager;
            }
        }

        [Fact]
        public void SellerSubscribedToSellerAssistant_IsSaved_AndTheImportIsOffered()
        {
            eBayAPIManagerType apiManager = BaseViewModel.ApiManager;
            // Created outside try so that finally can use the same view model.
            ManageeBayAccountsViewModel vm = new ManageeBayAccountsViewModel(null);
            try
            {
                vm.ConfigureAdditionaleBayAccountCommand.Execute(null);
                // Signed in on the stand-in's sign-in page as its seller with that subscription.
                new WebClient().DownloadString(vm.eBaySignInURL + "&user=standin_assistant");
                vm.FetchTokenCommand.Execute(null);

                Assert.Contains("standin_assistant", vm.ListOfeBayAccounts);
                Assert.Equal("SellerAssistant", BaseViewModel.DbManager.GetSellerAccountByUserID("standin_assistant").Rows[0]["UserSubscription"]);
                // With the SellerAssistant account stored, IsAnyeBayUserIDSubscribedToJalrerix
                // turns true.
                Assert.True(BaseViewModel.DbManager.IsAnyeBayUserIDSubscribedToJalrerix());
            }
            finally
            {
                // Runs even when an assertion fails, together with restoring ApiManager.
                vm.RemoveAccountCommand.Execute(null);
                BaseViewModel.ApiManager = apiManager;
            }
        }

        [Fact]
        public void SitesSaved()
        {
            ManageSitesViewModel vm = new ManageSitesViewModel(null);
            vm.IsSelected_UK = true;
            vm.IsSelected_Germany = true;
            // The save writes the chosen sites to the database; a new view model reading them back
            // shows Germany still selected.
            vm.SaveSitesCommand.Execute(null);

            string[] sites = BaseViewModel.DbManager.GetSitesConfigured();
            Assert.Contains("UK", sites);
            Assert.Contains("Germany", sites);
            Assert.True(new ManageSitesViewModel(null).IsSelected_Germany);
        }

        [Fact]
        public void ImportFromAnotherDatabase_FoldersAndSuppliers()
        {
            // The source database is created through master, then a second manager opens it.
            new SQLServerDatabaseManagerType(_fixture.SqlServerName, null, "master", false, "wl", "wl").CreateDatabase("JalrerixSource");
            SQLServerDatabaseManagerType source = new SQLServerDatabaseManagerType(_fixture.SqlServerName, null, "JalrerixSource", false, "wl", "wl");
            // Tables for the import to read, created by hand in the source database.
            source.ExecuteSQL("CREATE TABLE OrgTemplates (OrgTemplateID INT, SubscribedUserID NVARCHAR(50), eBayUserID NVARCHAR(50), BusName NVARCHAR(50))");
            source.ExecuteSQL("CREATE TABLE Folders (FolderID INT, Name NVARCHAR(50))");
            source.ExecuteSQL("CREATE TABLE Suppliers (SupplierID INT, AddressID INT, FirstName NVARCHAR(50), LastName NVARCHAR(50), Email NVARCHAR(50), WebAddress NVARCHAR(50), Notes NVARCHAR(50))");
            source.ExecuteSQL("CREATE TABLE Addresses (AddressID INT, AddressLine1 NVARCHAR(50), AddressLine2 NVARCHAR(50), AddressLine3 NVARCHAR(50), City NVARCHAR(50), State NVARCHAR(50), Zip NVARCHAR(50), Country NVARCHAR(50), Phone NVARCHAR(50))");
            Insert(source, "INSERT INTO Folders (FolderID, Name) VALUES (@p1, @p2)", 7, "Coins");
            // Two suppliers go in but one is expected to be imported; the row checked is supplier
            // 2, whose AddressID 5 matches the address row below.
            Insert(source, "INSERT INTO Suppliers (SupplierID, AddressID, FirstName, LastName, Email) VALUES (@p1, @p2, @p3, @p4, @p5)", 1, 1, "Default", "Supplier", "");
            Insert(source, "INSERT INTO Suppliers (SupplierID, AddressID, FirstName, LastName, Email) VALUES (@p1, @p2, @p3, @p4, @p5)", 2, 5, "Ann", "Lee", "ann@example.com");
            Insert(source, "INSERT INTO Addresses (AddressID, AddressLine1, City, Zip, Country) VALUES (@p1, @p2, @p3, @p4, @p5)", 5, "1 Main St", "Springfield", "12345", "US");
            // The importers read the static btDbManager, so it is set before they are built.
            BTImporterViewModel.btDbManager = source;

            ImportFoldersViewModel folders = new ImportFoldersViewModel(null, true);
            folders.Import();
            ImportSuppliersViewModel suppliers = new ImportSuppliersViewModel(null, true);
            suppliers.Import();

            Assert.Equal(1, folders.StatusObj.NbrImportedSuccessfully);
            Assert.True(folders.StatusObj.ImportEnded);
            // The one source folder becomes a folder of each of the three types, each found by
            // BTFolderID 7.
            foreach (FolderTypeEnum folderType in new[] { FolderTypeEnum.Products, FolderTypeEnum.Listings, FolderTypeEnum.Sales })
            {
                Assert.Equal("Coins", BaseViewModel.DbManager.GetFolderByBTFolderID(7, folderType).Rows[0]["Title"]);
            }
            Assert.Equal(1, suppliers.StatusObj.NbrImportedSuccessfully);
            DataRow supplier = BaseViewModel.DbManager.GetSupplierByBTSupplierID(2).Rows[0];
            // FirstName and LastName are joined with a space, and City comes from the Addresses
            // row with AddressID 5.
            Assert.Equal("Ann Lee", supplier["SupplierName"]);
            Assert.Equal("Springfield", supplier["City"]);

            // Imported again with "new only", both are skipped.
            ImportFoldersViewModel again = new ImportFoldersViewModel(null, true);
            // The second run skips the folder already imported; the Select on BTFolderID 7 shows
            // no second Sales folder was added.
            again.Import();
            Assert.Equal(1, again.StatusObj.NbrSkipped);
            Assert.Single(BaseViewModel.DbManager.GetAllFolders(FolderTypeEnum.Sales).Select("BTFolderID = 7"));
        }

        private static void Insert(BaseDatabaseManagerType db, string sql, params object[] values)
        {
            // One parameter per value, filled in order: the SQL names them @p1, @p2 and so on,
            // e.g. 7 and "Coins" for the folder row.
            DbParameter[] parameters = db.GetDbParameters(values.Length);
            for (int i = 0; i < values.Length; i++) parameters[i].Value = values[i];
            db.ExecuteSQL(sql, parameters);
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick a free port; the listener is stopped at once
            // so the caller can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
