/*
 * Downloads the Windows 7 Service Pack 1 installer that matches the OS bitness into the user
 * profile folder, runs it silently, then restarts the computer. DownloadAndInstallWin7SP1 starts
 * an asynchronous WebClient download and then blocks while polling isSP1InstallCompleted. The
 * WebClient events report progress through Owner.Message. When the download ends, the completion
 * handler either shuts the program down on error or runs the installer and sets the flag. Status
 * text goes to the owner view model and to the debug log.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Diagnostics;
using Common;
using System.Threading;
using System.Windows;

namespace Main.ViewModel
{
    /// <summary>
    /// Downloads and installs Microsoft Windows 7 Service Pack 1, then restarts the computer.
    /// </summary>
    internal class Win7SP1Installer : BaseViewModel
    {
        private const string DOWNLOAD_URL = @"https://download.microsoft.com/download/0/A/F/0AFB5316-3062-494A-AB78-7FB0D4461357/";
        private const string INSTALLER_FILE_NAME_X86 = "windows6.1-KB976932-X86.exe";
        private const string INSTALLER_FILE_NAME_X64 = "windows6.1-KB976932-X64.exe";
        /// <summary>
        /// Ends in a backslash so installerFilename can be appended directly to form the full local
        /// path.
        /// </summary>
        private static string DOWNLOAD_DIR = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\";

        private string installerFilename = string.Empty;
        /// <summary>
        /// Set only by the download-completed handler; it ends the polling loop in
        /// DownloadAndInstallWin7SP1.
        /// </summary>
        private bool isSP1InstallCompleted = false;

        internal Win7SP1Installer(BaseViewModel owner) : base(owner) { }

        internal void DownloadAndInstallWin7SP1()
        {
            Owner.Message = new ErrorMessageType("Downloading Microsoft Windows 7 Service Pack 1. Please stand by...");
            LogManagerType.LogDebug(LogManager, Owner.Message.Content);

            // This choice must come before the URL and save path are built, since both use
            // installerFilename.
            installerFilename = Environment.Is64BitOperatingSystem ? INSTALLER_FILE_NAME_X64 : INSTALLER_FILE_NAME_X86;
            string downloadUrl = DOWNLOAD_URL + installerFilename;
            LogManagerType.LogDebug(LogManager, "Windows 7 Service Pack 1 download URL: " + downloadUrl);

            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(OnWin7SP1InstallerDownloadCompleted);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnWin7SP1InstallerDownloadProgressChanged);

            webClient.DownloadFileAsync(new Uri(downloadUrl), DOWNLOAD_DIR + installerFilename);

            // Blocks the calling thread, checking once a second, until the completion handler has
            // run the installer.
            while (isSP1InstallCompleted == false)
                Thread.Sleep(1000);
        }

        void OnWin7SP1InstallerDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Each progress event replaces the whole message, so the text shown is always the
            // latest percentage, for example 42% completed.
            Owner.Message = new ErrorMessageType("Downloading Microsoft Windows 7 Service Pack 1. " + e.ProgressPercentage + "% completed. Please stand by...");
        }

        void OnWin7SP1InstallerDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            LogManagerType.LogDebug(LogManager, "Windows 7 Service Pack 1 download completed. Error reported: " + (e.Error != null ? e.Error.Message : "None"));

            if (e.Error != null)
            {
                // A failed or cancelled download does not set isSP1InstallCompleted; the program
                // shuts down instead.
                MainWindowViewModel.Instance.Message = new ErrorMessageType(e.Error.Message + ", the program will now close.");
                MainWindowViewModel.Instance.Shutdown();
            }
            else
            {
                try
                {
                    InstallWin7SP1();
                }
                finally
                {
                    // Set in finally, so the wait loop ends even if the installer throws.
                    isSP1InstallCompleted = true;
                }
            }
        }

        private void InstallWin7SP1()
        {
            Owner.Message = new ErrorMessageType("Installing Microsoft Windows 7 Service Pack 1. Please be patient as this may take as much as an hour or more. Once the Service Pack is installed, your computer will reboot. To continue configuring the program, double-click the desktop icon.");
            LogManagerType.LogDebug(LogManager, Owner.Message.Content);

            ProcessStartInfo psi = new ProcessStartInfo();
            // With /norestart the installer leaves the restart to the shutdown call at the end,
            // which runs after the user dismisses the message box.
            psi.Arguments = "/unattend /nodialog /norestart";
            psi.FileName = DOWNLOAD_DIR + installerFilename;

            int exitCode = 0;
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                // The exit code is only logged; the message box and restart follow whatever its
                // value.
                exitCode = p.ExitCode;
            }
            LogManagerType.LogDebug(LogManager, "Windows 7 Service pack 1 install completed. ExitCode: " + exitCode);

            MessageBox.Show("Microsoft Windows 7 Service Pack 1 install has completed. Your computer needs to restart. After your computer has restarted, Double click the desktop icon of the program to continue setting it up. Click 'OK' now to restart your computer.", "Restart Computer", MessageBoxButton.OK);

            LogManagerType.LogDebug(LogManager, "Restarting computer");
            // /r /t 0 asks Windows to restart at once, with no delay.
            Process.Start("shutdown", "/r /t 0");
        }
    }
}
