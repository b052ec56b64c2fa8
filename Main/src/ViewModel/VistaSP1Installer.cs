/*
 * Downloads the Vista Service Pack 1 installer that matches the operating system's bitness into
 * the user profile folder, runs it without prompts and then restarts the computer.
 * DownloadAndInstallVistaSP1 starts an asynchronous WebClient download and then blocks its own
 * thread, checking isSPInstallCompleted once a second. When the download completes, a failed
 * download shuts the main window view model down; a successful one runs InstallVistaSP1.
 * InstallVistaSP1 waits for the installer process, shows a restart prompt and reboots at once. The
 * flag is set in a finally block around that call, and status text goes to Owner.Message and the
 * log.
 */
using Common;
using System;
using System.Diagnostics;
using System.Net;
using System.Windows;


namespace Main.ViewModel
{
    //=========================================================================================
    // Class VistaSP1Installer
    //=========================================================================================
    // Downloads and installs Microsoft Windows Vista Service Pack 1
    //=========================================================================================
    internal class VistaSP1Installer : BaseViewModel
    {
        #region Constants
        private const string DOWNLOAD_URL_X86 = @"https://download.microsoft.com/download/3/a/9/3a9b72c2-527d-4694-8a49-84c056d4c34d//";
        private const string DOWNLOAD_URL_X64 = @"https://download.microsoft.com/download/8/3/b/83b8c814-b000-44a4-b667-8c1f58727b8b/";
        private const string INSTALLER_FILE_NAME_X86 = "Windows6.0-KB936330-X86-wave0.exe";
        private const string INSTALLER_FILE_NAME_X64 = "Windows6.0-KB936330-X64-wave0.exe";
        #endregion
        #region Static Fields
        /// <summary>
        /// The profile path ends with a backslash, so an installer file name can be appended to it
        /// directly.
        /// </summary>
        static  string DOWNLOAD_DIR = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\";
        #endregion
        #region Private Fields
        /// <summary>
        /// Assigned in DownloadAndInstallVistaSP1 and read again in InstallVistaSP1, so the
        /// download must start before any install.
        /// </summary>
        private string installerFilename = string.Empty;
        /// <summary>
        /// Set by the download completion path and polled by the wait loop in
        /// DownloadAndInstallVistaSP1.
        /// </summary>
        private bool isSPInstallCompleted = false;   
        #endregion
        #region Constructor
        internal VistaSP1Installer(BaseViewModel owner)
            : base(owner)
        {
        }       
        #endregion
        #region Internal Methods
        internal void DownloadAndInstallVistaSP1()
        {
            Owner.Message = new ErrorMessageType("Downloading Microsoft Windows Vista Service Pack 1. Please stand by...");
            LogManager.LogDebug(Owner.Message.Content);
            string installerDownloadUrl = string.Empty;
            // Is64BitOperatingSystem tests the operating system, not the process, so a 32-bit
            // process on 64-bit Windows still gets the x64 installer.
            if (Environment.Is64BitOperatingSystem)
            {
                installerFilename = INSTALLER_FILE_NAME_X64;
                installerDownloadUrl = DOWNLOAD_URL_X64 + installerFilename;
            }
            else
            {
                installerFilename = INSTALLER_FILE_NAME_X86;
                installerDownloadUrl = DOWNLOAD_URL_X86 + installerFilename;
            }
            LogManager.LogDebug("Vista Service Pack 1 download URL: " + installerDownloadUrl);
            string installerFileDownloadPath = DOWNLOAD_DIR + installerFilename;
            LogManager.LogDebug("Vista Service Pack 1 download dir: " + installerFileDownloadPath);
            var client = new WebClient();
            client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(OnVistaSP1InstallerDownloadCompleted);
            client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(OnVistaSP1InstallerDownloadProgressChanged);
            // DownloadFileAsync returns immediately; the loop below then sleeps in one-second
            // steps, so this method returns only after the flag has been set.
            client.DownloadFileAsync(new Uri(installerDownloadUrl), installerFileDownloadPath);
            while (!isSPInstallCompleted)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        private void OnVistaSP1InstallerDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {   
            Owner.Message = new ErrorMessageType("Downloading Microsoft Windows Vista Service Pack 1. "
                + e.ProgressPercentage
                + "% completed. Please stand by...");
        }

        private void OnVistaSP1InstallerDownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            LogManager.LogDebug("Vista Service Pack 1 download completed. Error reported: " + (e.Error != null ? e.Error.Message : "None"));
            // On a failed download the error goes to the main window view model, which is then
            // shut down, and no install is attempted.
            if (e.Error != null)
            {
                MainWindowViewModel.Instance.Message = new ErrorMessageType(e.Error.Message + ", Wonder Lister will now close.");
                LogManager.LogDebug(Owner.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
            }
            else
            {
                try
                {
                    InstallVistaSP1();
                }
                finally
                {
                    // The finally block sets the flag even if starting or waiting for the
                    // installer throws, which releases the wait loop.
                    isSPInstallCompleted = true;
                }
            }
        }

        private void InstallVistaSP1()
        {
            Owner.Message = new ErrorMessageType("Installing Microsoft Windows Vista Service Pack 1. If a Securiy Warning dialog box pops up, click \"Run\" to continue installation. Please be patient as this may take as much as an hour or more. Once the Service Pack is installed, your computer will reboot. To continue configuring Wonder Lister, double-click the desktop icon.");
            LogManager.LogDebug(Owner.Message.Content);
            var installerPath = DOWNLOAD_DIR + installerFilename;
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // These arguments ask the installer to run unattended, with no dialogs and no restart
            // of its own, so the restart is left to the code below.
            startInfo.Arguments = "/unattend /nodialog /norestart";
            startInfo.FileName = installerPath;
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            startInfo.CreateNoWindow = false;
            LogManager.LogDebug("Service pack install arguments: " + startInfo.Arguments);
            int exitCode = 0;
            using (Process process = Process.Start(startInfo))
            {
                // Blocks until the installer exits; the exit code is only logged, and the restart
                // below happens whatever that code is.
                process.WaitForExit();
                exitCode = process.ExitCode;
             }

            LogManager.LogDebug("VISTA Service pack 1 install completed. ExitCode: " + exitCode);
            MessageBox.Show("Microsoft Windows VISTA Service Pack 1 install has completed. Your computer needs to restart. After your computer has restarted, Double click the desktop icon of Wonder Lister to continue setting up Wonder Lister. Click 'OK' now to restart your computer.", "Restart Computer", MessageBoxButton.OK);
            LogManager.LogDebug("Restarting computer");
            // shutdown with /r /t 0 reboots the computer with no delay once the message box has
            // been dismissed.
            Process.Start("shutdown", "/r /t 0");
        } 
        #endregion
    }
}
