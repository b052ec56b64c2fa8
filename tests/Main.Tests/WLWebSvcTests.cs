/*
 * Checks that signing in through WLWebSvcManager reports a failure when the account service
 * refuses. The test finds a free loopback port, writes a copy of the program's App.config with
 * WLWebSvcEndPoint pointing there, and starts a Python service on that port. The sign-in then runs
 * in a separate AppDomain that reads the copied configuration, and it returns its results through
 * domain data slots. The domain, the process and the temporary file are removed in finally.
 */
using Main.Helper;
using Main.WLWebSvc;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Xunit;

namespace Main.Tests
{
    public class WLWebSvcTests
    {
        [Fact]
        public void LoginToWLAccount_IsRefusedByTheAccountServiceStandIn()
        {
            // Port 0 lets the system choose a free port, and the listener is stopped again so the
            // service can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up parent directories from the base directory until one of them holds a stubs
            // folder, which is then the root for both stubs and Main/App.config.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }

            // The program's own configuration with its WLWebSvc client endpoint pointed at the stand-in;
            // the sign-in runs in an application domain that reads it, as Main.exe reads Main.exe.config.
            XDocument config = XDocument.Load(Path.Combine(root, "Main", "App.config"));
            config.Descendants("add").Single(e => (string)e.Attribute("key") == "WLWebSvcEndPoint")
                .SetAttributeValue("value", new UriBuilder("http", IPAddress.Loopback.ToString(), port, "WLWebSvc.svc").Uri);
            string configFile = Path.Combine(Path.GetTempPath(), "WLWebSvcTests." + port + ".config");
            config.Save(configFile);

            string script = Path.Combine(root, "stubs", "WLWebSvcStandIn", "wlwebsvc_standin.py");
            using (Process standIn = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                AppDomain domain = AppDomain.CreateDomain("WLWebSvcClient", null,
                    new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
                try
                {
                    // Reading one line of the service's output waits until it has started before
                    // the sign-in is attempted.
                    standIn.StandardOutput.ReadLine();
                    domain.DoCallBack(SignIn);

                    Assert.True((bool)domain.GetData("answered"));
                    // The status is compared as text because it crosses the domain boundary as a
                    // string.
                    Assert.NotEqual(StatusCodeType.Succeed.ToString(), domain.GetData("status"));
                    Assert.False(string.IsNullOrWhiteSpace((string)domain.GetData("error")));
                    Assert.False((bool)domain.GetData("customer"));
                }
                finally
                {
                    AppDomain.Unload(domain);
                    standIn.Kill();
                    File.Delete(configFile);
                }
            }
        }

        /// <summary>
        /// Runs inside the other domain, so its results are stored there as domain data in bool and
        /// string form for the test to read back with GetData.
        /// </summary>
        static void SignIn()
        {
            LoginResponse response = WLWebSvcManager.Instance.LoginToWLAccount("seller", "secret", 0);
            AppDomain.CurrentDomain.SetData("answered", response != null);
            AppDomain.CurrentDomain.SetData("status", response?.StatusCode.ToString());
            AppDomain.CurrentDomain.SetData("error", response?.ErrorMessage);
            AppDomain.CurrentDomain.SetData("customer", response?.Customer != null);
        }
    }
}
