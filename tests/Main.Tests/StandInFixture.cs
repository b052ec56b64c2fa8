/*
 * Builds the environment that every test class in the StandIns collection uses; xUnit creates one
 * StandInFixture for the collection and disposes it after the last test. The constructor finds the
 * repository root, starts two Python servers on free ports and waits until they accept
 * connections. It then creates a database with its tables, runs BLManager.InitSystem, writes the
 * eBay endpoint file and creates the API manager with the seller token. All of this ends in static
 * state on BaseViewModel and MainWindowViewModel, which the tests read; Dispose kills the
 * processes and deletes the temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using eBayAPIManager;
using Main.DatabaseManager;
using Main.Helper;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Starts the SQL Server and eBay stand-ins (stubs/), creates a fresh database through the
    /// program's SQLServerDatabaseManagerType and sets BaseViewModel.DbManager/ApiManager as the
    /// program's start does. Test classes join it with [Collection("StandIns")].
    /// </summary>
    public class StandInFixture : IDisposable
    {
        /// <summary>
        /// Fixed names shared with the tests: the database created here, and the seller and token
        /// the API manager is given.
        /// </summary>
        public const string DatabaseName = "SellerToolTests";
        public const string SellerUserID = "standin_seller";
        public const string SellerToken = "STANDIN-TOKEN-1";

        /// <summary>
        /// Kept so that Dispose can kill the two servers.
        /// </summary>
        private readonly Process _sqlServer;
        private readonly Process _eBay;

        public string RepoRoot { get; }
        public string TempDir { get; }
        public string SqlServerName { get; }
        public string eBayEndPoint { get; }

        public StandInFixture()
        {
            // Walks up from the test output folder until a folder holding eBaySellerTool.slnx is
            // found.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "eBaySellerTool.slnx")))
            {
                // TrimEnd drops the trailing separator so GetDirectoryName returns the parent,
                // e.g. "/repo/tests/bin/" becomes "/repo/tests/bin", then "/repo/tests".
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            RepoRoot = dir;
            // A unique folder for each run, named with a GUID without dashes, holds the SQL data,
            // the logs and the endpoint file.
            TempDir = Path.Combine(Path.GetTempPath(), "standins-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempDir);

            int sqlPort = FreePort(), eBayPort = FreePort();
            // The script paths are relative, so StartPython runs them from RepoRoot; TempDir is
            // quoted in case it contains spaces.
            _sqlServer = StartPython("stubs/SqlServerStandIn/sqlserver_standin.py --port " + sqlPort + " --data-dir \"" + TempDir + "\"");
            _eBay = StartPython("stubs/eBayStandIn/ebay_standin.py --port " + eBayPort + " --data tests/Main.Tests/Data/ebay-standin.json");
            // Both servers are polled until they accept a TCP connection, before anything else
            // connects to them.
            WaitForListener(sqlPort);
            WaitForListener(eBayPort);

            BaseViewModel.LogManager = new LogManagerType(Path.Combine(TempDir, "Logs", "wlLogs.csv"), true);
            WLExceptionHandler.LogManager = BaseViewModel.LogManager;
            BaseViewModel.RunTimeEnvironment = RunTimeEnvironmentEnum.QA;

            // As the setup saves them: server "host,port", no instance, SQL Server authentication.
            SqlServerName = "127.0.0.1," + sqlPort;
            SQLServerDatabaseManagerType master = new SQLServerDatabaseManagerType(SqlServerName, null, "master", false, "wl", "wl");
            // CreateDatabase runs on master because the new database does not exist yet.
            Assert.True(master.CreateDatabase(DatabaseName));
            SQLServerDatabaseManagerType dbManager = new SQLServerDatabaseManagerType(SqlServerName, null, DatabaseName, false, "wl", "wl");
            dbManager.CreateAllTables();
            // SetDatabaseManager sets the shared manager that the tests read as
            // BaseViewModel.DbManager.
            MainWindowViewModel.Instance.SetDatabaseManager(dbManager);
            BLManager.InitSystem();

            // The QA endpoint file, written through the program's own editor (in this run's own
            // application-data folder), then the eBay services created from it as the start does.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TempDir);
            eBayEndPoint = "http://127.0.0.1:" + eBayPort + "/ws/api.dll";
            EndPointEditorViewModel endPoints = new EndPointEditorViewModel(null)
            {
                eBayTradingApiEndPoint = eBayEndPoint, eBayProductServiceEndPoint = eBayEndPoint, eBayProductMetdadataServiceEndPoint = eBayEndPoint,
                eBayEPSURL = eBayEndPoint, eBaySellerProfilesManagementServiceEndPoint = eBayEndPoint, eBayShoppingServiceEndPoint = eBayEndPoint,
                eBaySignInEndPoint = "http://127.0.0.1:" + eBayPort + "/signin?RuName={0}&SessID={1}"
            };
            // Saves the URLs before CreateApiManager reads them.
            endPoints.SetURLsCommand.Execute(null);
            eBayAPIManagerType apiManager = MainWindowViewModel.CreateApiManager();
            // The stand-in seller's token, as after signing in to eBay.
            BaseViewModel.ApiManager = apiManager.CreateInstanceWithAuthToken(SellerToken, SellerUserID);
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private Process StartPython(string arguments)
        {
            // Output is redirected and drained by an empty handler through BeginOutputReadLine, so
            // a full pipe cannot block the server.
            ProcessStartInfo startInfo = new ProcessStartInfo("python3", arguments);
            startInfo.WorkingDirectory = RepoRoot;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            Process process = Process.Start(startInfo);
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            return process;
        }

        private static void WaitForListener(int port)
        {
            // Up to 100 tries, 100 ms apart (about 10 seconds), then a TimeoutException.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        // A successful connect means the server is listening; the client is closed
                        // at once.
                        client.Connect(IPAddress.Loopback, port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("Stand-in on port " + port + " did not start.");
        }

        public void Dispose()
        {
            foreach (Process process in new[] { _sqlServer, _eBay })
            {
                // Kill throws on a process that has already exited, hence the check.
                if (!process.HasExited)
                {
                    process.Kill();
                }
                // Waits up to 5 seconds so the servers release their files before the folder is
                // deleted.
                process.WaitForExit(5000);
            }
            // An IOException is ignored, so a file still in use cannot fail teardown.
            try { Directory.Delete(TempDir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Ties the fixture to the "StandIns" name used in [Collection]; xUnit shares one instance
    /// across those classes and does not run their tests in parallel.
    /// </summary>
    [CollectionDefinition("StandIns")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
