/*
 * Downloads the Windows Vista Service Pack 2 installer that matches the OS bitness into the user
 * profile folder, runs it unattended, then restarts the computer. DownloadAndInstallVistaSP2
 * starts an asynchronous download and then blocks its caller, polling isSP2InstallCompleted once a
 * second. The progress handler updates the owner's message, and the completion handler either
 * shuts the application down on error or runs InstallVistaSP2 and then sets the flag.
 * installerFilename is set during the download step and read again at install time, so the
 * download must run first.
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
    internal class VistaSP2Installer : BaseViewModel
    {
        /// <summary>
        /// Base folder URLs; the installer file name is appended to one of them to form the full
        /// download URL.
        /// </summary>
        private const string DOWNLOAD_URL_X86 = @"https://download.microsoft.com/download/E/7/7/E77CBA41-0B6B-4398-BBBF-EE121EEC0535/";        
        private const string DOWNLOAD_URL_X64 = @"https://download.microsoft.com/download/4/7/3/473B909B-7B52-49FE-A443-2E2985D3DFC3/";
        private const string INSTALLER_FILE_NAME_X86 = "Windows6.0-KB948465-X86.exe";
        private const string INSTALLER_FILE_NAME_X64 = "Windows6.0-KB948465-X64.exe";
        /// <summary>
        /// Ends with a backslash so a file name can be appended directly, e.g. C:\Users\x plus the
        /// X64 name gives C:\Users\x\Windows6.0-KB948465-X64.exe.
        /// </summary>
        private static string DOWNLOAD_DIR = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\";                

        /// <summary>
        /// Chosen by bitness in DownloadAndInstallVistaSP2 and reused by InstallVistaSP2 to rebuild
        /// the same local path.
        /// </summary>
        private string installerFilename = string.Empty;
        /// <summary>
        /// Polled by the wait loop in DownloadAndInstallVistaSP2 and set by the completion handler
        /// after the install attempt.
        /// </summary>
        private bool isSP2InstallCompleted = false;

        internal VistaSP2Installer(BaseViewModel owner) : base(owner) { }        

        internal void DownloadAndInstallVistaSP2()
        {
            Owner.Message = new ErrorMessageType("Downloading Microsoft Windows Vista Service Pack 2. Please stand by...");                        
            LogManagerType.LogDebug(LogManager, Owner.Message.Content);

            string downloadUrl = string.Empty;
            // Checks the OS rather than the process, so a 32-bit process on 64-bit Windows still
            // gets the X64 package.
            if (System.Environment.Is64BitOperatingSystem)
            {
                installerFilename = INSTALLER_FILE_NAME_X64;
                downloadUrl = DOWNLOAD_URL_X64 + installerFilename;
            }
            else
            {
                installerFilename = INSTALLER_FILE_NAME_X86;
                downloadUrl = DOWNLOAD_URL_X86 + installerFilename;
            }
            LogManagerType.LogDebug(LogManager, "Vista Service Pack 2 download URL: " + downloadUrl);

            // Despite the name, this is the full destination file path, not a folder.
            string downloadDir = DOWNLOAD_DIR + installerFilename;
            LogManagerType.LogDebug(LogManager, "Vista Service Pack 2 download dir: " + downloadDir);

            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(OnVistaSP2InstallerDownloadCompleted);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnVistaSP2InstallerDownloadProgressChanged);

            // Returns at once; progress and completion are reported later through the two handlers
            // attached above.
            webClient.DownloadFileAsync(new Uri(downloadUrl), downloadDir);

            // Blocks the calling thread until the completion handler has finished installing.
            while (isSP2InstallCompleted == false)
                Thread.Sleep(1000);
        }

        void OnVistaSP2InstallerDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {                        
            Owner.Message = new ErrorMessageType("Downloading Microsoft Windows Vista Service Pack 2. " + e.ProgressPercentage + "% completed. Please stand by...");            
        }

        void OnVistaSP2InstallerDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {            
            LogManagerType.LogDebug(LogManager, "Vista Service Pack 2 download completed. Error reported: " + (e.Error != null ? e.Error.Message : "None"));
            
            // A failed download does not install; the application shuts down through the main
            // window view model instead.
            if (e.Error != null)
            {                
                MainWindowViewModel.Instance.Message = new ErrorMessageType(e.Error.Message + ", Wonder Lister will now close.");
                LogManagerType.LogDebug(LogManager, Owner.Message.Content);
                MainWindowViewModel.Instance.Shutdown();
            }
            else
            {
                try
                {
                    InstallVistaSP2();
                }
                finally
                {
                    isSP2InstallCompleted = true;
                }
            }
        }

        private void InstallVistaSP2()
        {            
            Owner.Message = new ErrorMessageType("Installing Microsoft Windows Vista Service Pack 2. If a Securiy Warning dialog box pops up, click \"Run\" to continue installation. Please be patient as this may take as much as an hour or more. Once the Service Pack is installed, your computer will reboot. To continue configuring Wonder Lister, double-click the desktop icon.");
            LogManagerType.LogDebug(LogManager, Owner.Message.Content);

            string installerFilePath = DOWNLOAD_DIR + installerFilename;
            ProcessStartInfo psi = new ProcessStartInfo();

            // /norestart stops the installer from rebooting by itself; the restart is issued at
            // the end of this method, after the user confirms.
            psi.Arguments = "/unattend /nodialog /norestart";
            psi.FileName = installerFilePath;
            psi.WindowStyle = ProcessWindowStyle.Normal;
            psi.CreateNoWindow = false;

            LogManagerType.LogDebug(LogManager, "Service pack install arguments: " + psi.Arguments); 

            int exitCode = 0;
            // Waits for the installer to exit; the exit code is only logged, and the flow
            // continues whatever its value.
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                exitCode = p.ExitCode;
            }
            
            LogManagerType.LogDebug(LogManager, "VISTA Service pack 2 install completed. ExitCode: " + exitCode);
            
            MessageBox.Show("Microsoft Windows VISTA Service Pack 2 install has completed. Your computer needs to restart. After your computer has restarted, Double click the desktop icon of Wonder Lister to continue setting up Wonder Lister. Click 'OK' now to restart your computer.", "Restart Computer", MessageBoxButton.OK);
            
            LogManagerType.LogDebug(LogManager, "Restarting computer");
            // /r /t 0 restarts the machine immediately, with no delay.
            System.Diagnostics.Process.Start("shutdown", "/r /t 0");
        }
    }
}
