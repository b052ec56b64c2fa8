/*
 * Wizard prerequisite step that checks the Windows service pack level and installs any missing
 * packs before moving on. CheckAndInstallServicePacks reads Environment.OSVersion, runs the
 * Vista/Server 2008 or Windows 7/Server 2008 R2 installers as needed, then replaces itself with
 * the IsFirstComputerViewModel step.
 */
using System;
using System.IO.Compression;
using Common;

namespace Main.ViewModel
{
    public class InstallServicePacksViewModel : BaseViewModel
    {
        #region Constructors ---------------------------------------------------------------------
        public InstallServicePacksViewModel(BaseViewModel owner)
            : base(owner)
        {
            //Initialization stuff
            Header = "Check & install Windows Service Packs";
        } 
        #endregion

        internal void CheckAndInstallServicePacks()
        {
            Message = new ErrorMessageType("Checking if all prerequisites have been installed. Please stand by...");
            LogManagerType.LogDebug(LogManager, Message.Content);

            OperatingSystem os = Environment.OSVersion;

            //Checking for Service pack would not work on 64 bit windows server 2008,
            //because there isn't a way to download the regular 32 bit SP2 for server 2008.
            //So first check to see if the Service Pack needs to be installed.
            bool shouldInstallSp = false;
            if (UtilsType.IsWinVistaOrWinServer2008()) {
                LogManagerType.LogDebug(LogManager, "Operating System: Vista");
                string servicePackStr = os.ServicePack;
                LogManagerType.LogDebug(LogManager, "Current Service Pack: " + servicePackStr);

                // With no service pack reported, SP1 and then SP2 are installed, in that order.
                if (string.IsNullOrWhiteSpace(servicePackStr)) {
                    DownloadAndInstallVistaSP1();
                    DownloadAndInstallVistaSP2();
                }
                else {
                    // "Service Pack" is stripped and the rest parsed: "Service Pack 1" gives 1 and
                    // installs SP2, while "Service Pack 2" gives 2 and installs nothing. Text that
                    // does not parse is ignored and nothing is installed.
                    try {
                        //servicePackStr is "Service Pack x"
                        long spLevel = Convert.ToInt64(servicePackStr.Replace("Service Pack", "").Trim());
                        //Could be 1, or 2
                        if (spLevel == 1) {
                            DownloadAndInstallVistaSP2();
                        }
                    }
                    catch (Exception) {
                    }
                }
            }
            else if (UtilsType.IsWin7OrWinServer2008R2()) {
                LogManagerType.LogDebug(LogManager, "Operating System: Windows 7");
                string servicePackStr = os.ServicePack;
                LogManagerType.LogDebug(LogManager, "Current Service Pack: " + servicePackStr);
                // On Windows 7 only a missing service pack triggers SP1; any reported level skips
                // it.
                if (string.IsNullOrWhiteSpace(servicePackStr)) {
                    shouldInstallSp = true;
                }

                if (shouldInstallSp) {
                    //For Win7/Win2008 R2
                    Message = new ErrorMessageType("Downloading and installing Microsoft Windows 7 Service Pack 1. Please stand by...");
                    LogManagerType.LogDebug(LogManager, Message.Content);
                    DownloadAndInstallWin7SP1();
                }
            }

            // Reached on every path, including Windows versions matched by neither branch, so the
            // wizard always moves on to the IsFirstComputerViewModel step.
            RemoveViewModel(this);
            IsFirstComputerViewModel isFirstComputerViewModelObj = new IsFirstComputerViewModel(this);
            AddViewModel(isFirstComputerViewModelObj);
        }

        /// <summary>
        /// Each of these helpers creates a new installer with this view model as owner and runs it;
        /// they run one after another in the order they are called.
        /// </summary>
        private void DownloadAndInstallWin7SP1()
        {
            Win7SP1Installer spInstallerObj = new Win7SP1Installer(this);
            spInstallerObj.DownloadAndInstallWin7SP1();
        }

        private void DownloadAndInstallVistaSP1()
        {
            VistaSP1Installer spInstallerObj = new VistaSP1Installer(this);
            spInstallerObj.DownloadAndInstallVistaSP1();
        }

        private void DownloadAndInstallVistaSP2()
        {
            VistaSP2Installer spInstallerObj = new VistaSP2Installer(this);
            spInstallerObj.DownloadAndInstallVistaSP2();
        }
    }
}
