/*
 * Drives the first steps of initial setup. SetupWizard.StartWizard shows a welcome view, and that
 * view's Next command opens a web help page, removes the welcome view and moves on to the WL
 * account login. Before the login view is shown, key=value lines from a setup log under the user
 * profile fill in its user ID and password, and set the shared customer ID and user ID on
 * MainWindowViewModel.Instance. A nonzero customer ID starts an automatic login, and the login
 * view is shown only when that login fails. Closing the welcome view without pressing Next,
 * outside an application shutdown, shows a Windows Updates notice and shuts the application down.
 */
using Main.Helper;
using Main.ViewModel;
using Common;
using Common.DataObject;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.ServiceModel;
using System.Windows.Controls;
using System.Web;
using System.IO;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public class SetupWizard : BaseViewModel
    {
        /// <summary>
        /// Keeps a reference to the welcome view the wizard added; it is replaced each time
        /// StartWizard runs.
        /// </summary>
        private SetupWelcomeViewModel setupWelcomeViewModel;

        public SetupWizard(BaseViewModel owner) : base(owner)
        {
            Header = "Setup Wizard";
        }

        internal void StartWizard()
        {
            DisplayWelcomeView();
        }

        private void DisplayWelcomeView()
        {
            setupWelcomeViewModel = new SetupWelcomeViewModel(this);
            BaseViewModel.AddViewModel(setupWelcomeViewModel);
        }
    }

    public class SetupWelcomeViewModel :BaseViewModel
    {
        private RelayCommand _nextCommand;
        private bool _disableNextBtn;
        /// <summary>
        /// Next sets this before the view is removed; Cleanup reads it to tell a normal advance
        /// from the user closing the welcome view.
        /// </summary>
        private bool nextBtnClicked = false;

        public RelayCommand NextCommand
        {
            get
            {
                if(_nextCommand == null)
                {
                    // The can-execute predicate reads _disableNextBtn, so once Next sets it the
                    // button stays disabled for the life of this view, which blocks a second
                    // click.
                    _nextCommand = new RelayCommand(p => Next(), p => CanExecute());
                }
                return _nextCommand;
            }
        }

        private bool CanExecute()
        {
            return !_disableNextBtn;
        }

        public SetupWelcomeViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Welcome";

            LogManagerType.LogDebug(LogManager, "Welcome dialog displayed.");
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Skipped during an application shutdown, so closing the app does not raise the notice
            // or call Shutdown again.
            if (!nextBtnClicked && !MainWindowViewModel.Instance.ShutdownInitiated)
            {
                MessageBox.Show("Before you can proceed, you will need to install ALL available recommended Windows Updates. You can do so from your Control Panel.",
                    "Please install ALL Windows Updates first", MessageBoxButton.OK, MessageBoxImage.Hand);

                MainWindowViewModel.Instance.Shutdown();
            }
        }

        private void Next()
        {
            _disableNextBtn = true;
            nextBtnClicked = true;

            string helpFile = "Running DordaNix Setup";
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.ErrorDialog = true;
            startInfo.FileName = MainNonUIConstantsType.WL_WEB_HELP_ROOT_ADDR + helpFile;
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            using (Process p = Process.Start(startInfo))
            {
                // Process.Start can return null when no new process is started, for example when a
                // running browser takes the address. Disposing releases only the handle and leaves
                // the browser open.
                if (p != null)
                {
                    p.WaitForInputIdle();
                }
            }

            Message = new ErrorMessageType("Processing. Please stand by...");
            LogManagerType.LogDebug(LogManager, Message.Content);

            // nextBtnClicked is already true at this point, so if Cleanup runs on removal it does
            // not treat this as the user quitting.
            BaseViewModel.RemoveViewModel(this);

            DisplayLoginToWLView();
        }

        private void DisplayLoginToWLView()
        {
            string docsFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            docsFolder = Path.Combine(docsFolder, @"DordaNix\Logs\wlSetupLogs.txt");
            
            LoginToWLAccountViewModel loginToWLAccountViewModel = new LoginToWLAccountViewModel(this);
            if (File.Exists(docsFolder))
            {
                string[] setupLogs = File.ReadAllLines(docsFolder);
                if (setupLogs != null && setupLogs.Length > 0)
                {
                    foreach (var setupLog in setupLogs)
                    {
                        // Only lines with exactly one '=' are used. "WLUserID=abc" gives key
                        // WLUserID and value abc, but a value that contains '=' splits into three
                        // parts and the line is ignored. Keys match case-sensitively, and a later
                        // duplicate overwrites an earlier one.
                        var setupData = setupLog.Split("=".ToCharArray());
                        if (setupData.Length == 2)
                        {
                            string key = setupData[0];
                            string value = setupData[1];
                            if (key.Equals("WLUserID"))
                            {
                                loginToWLAccountViewModel.UserId = value;
                                MainWindowViewModel.Instance.CustomerUserId = value;
                            }
                            else if (key.Equals("WLPwd"))
                            {
                                loginToWLAccountViewModel.Password = value;
                            }
                            else if (key.Equals("WLCustomerID"))
                            {
                                // Convert.ToInt64 throws on a non-numeric value, so a malformed
                                // WLCustomerID line stops this method before any view is shown.
                                MainWindowViewModel.Instance.CustomerId = Convert.ToInt64(value);
                            }
                        }
                    }
                }
            }

            // The setup log manager is pointed at the same file only after the file has been read.
            BaseViewModel.SetupLogManager = new LogManagerType(docsFolder, true, false, false);

            // Zero means no customer ID is known, so the user must log in manually.
            if (MainWindowViewModel.Instance.CustomerId == 0)
            {
                BaseViewModel.AddViewModel(loginToWLAccountViewModel);
            }
            else
            {
                LogManagerType.LogDebug(LogManager, "Auto-logging in to WL account initiated");                

                if(!loginToWLAccountViewModel.Login())
                {
                    BaseViewModel.AddViewModel(loginToWLAccountViewModel);
                }

                LogManagerType.LogDebug(LogManager, "Auto-logging in to WL account completed");
            }
        }

    }
}
