/*
 * Signs a user in to the online account service and, on success, publishes the account details to
 * the main window. Login checks the entered id and password, calls the web service through
 * WLWebSvcManager, and maps each failure case to an error Message. On success it stores the user
 * id, customer id and active-listing limit on MainWindowViewModel.Instance, and in setup mode it
 * then swaps this view for a service-pack installer view. A private flag read by CanLogin keeps
 * the login command disabled while a login is running.
 */
using Common;
using Main.Helper;
using Main.WLWebSvc;
using System.Diagnostics;

namespace Main.ViewModel
{
    public class LoginToWLAccountViewModel : BaseViewModel
    {
        public LoginToWLAccountViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Login to your Wonder Lister Account";
        }

        private RelayCommand _loginCommand;
        public RelayCommand LoginCommand
        {
            get
            {
                if (_loginCommand == null)
                {
                    // The second lambda is the can-execute test, so the command reports itself
                    // unavailable while _disableLoginBtn is true.
                    _loginCommand = new RelayCommand(p => this.Login(), p => this.CanLogin());
                }

                return _loginCommand;
            }
        }

        private RelayCommand _registerForWLAccountCommand;
        public RelayCommand RegisterForWLAccountCommand
        {
            get
            {
                if (_registerForWLAccountCommand == null)
                {
                    _registerForWLAccountCommand = new RelayCommand(p => this.RegisterForWLAccount());
                }

                return _registerForWLAccountCommand;
            }
        }

        private string _userId;
        public string UserId
        {
            get
            {
                return _userId;
            }

            set
            {
                if (_userId != value)
                {
                    _userId = value;
                    OnPropertyChanged("UserId");
                }
            }
        }

        private string _password;
        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        private bool _disableLoginBtn = false;
        private bool CanLogin()
        {
            return !_disableLoginBtn;
        }

        /// <summary>
        /// Returns true only after every check passes and the account details are stored, and each
        /// false return leaves a Message explaining why. The finally block clears _disableLoginBtn
        /// on every exit, including early returns and exceptions from the service call.
        /// </summary>
        internal bool Login()
        {
            try
            {
                this._disableLoginBtn = true;

                this.Message = new InfoMessageType("Validating inputs...");

                // Empty or whitespace-only input is rejected before any network call.
                if (string.IsNullOrWhiteSpace(this.UserId))
                {
                    this.Message = new ErrorMessageType("Wonder Lister UserId must be entered");
                    return false;
                }

                if (string.IsNullOrWhiteSpace(this.Password))
                {
                    this.Message = new ErrorMessageType("Password must be entered");
                    return false;
                }

                // Only the user id is logged; the password is passed to the service but not
                // written to the log.
                LogManager.LogDebug("WL UserID: " + this.UserId);

                Message = new InfoMessageType("Retrieving your Wonder Lister account details. This could take some time. Please stand by...");
                LogManager.LogDebug(Message.Content);

                var response = WLWebSvcManager.Instance.LoginToWLAccount(this.UserId, Password, 0);
                
                // A null response is treated as a failure to reach the service.
                if (response == null)
                {
                    Message = new ErrorMessageType("Unable to connect to Wonder Lister. Please try again after some time.");
                    LogManager.LogDebug(Message.Content);
                    return false;
                }
                else if (response.StatusCode != StatusCodeType.Succeed || !string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    // Reached on a non-success status, or on any non-blank error text even when
                    // the status is success; the server's text becomes the message.
                    Message = new ErrorMessageType(response.ErrorMessage);
                    LogManager.LogDebug(Message.Content);
                    return false;
                }
                else if (response.Customer == null)
                {
                    // A success without a Customer object still fails, because the assignments
                    // below read fields of response.Customer.
                    Message = new ErrorMessageType("A server error occurred. Please try again after some time.");
                    LogManager.LogDebug(Message.Content);
                    return false;
                }

                LogManager.LogDebug("ID from API response: " + response.Customer.CustomerId);

                // These singleton properties are written only after every failure branch above has
                // been passed.
                MainWindowViewModel.Instance.CustomerUserId = this.UserId;
                MainWindowViewModel.Instance.CustomerId = response.Customer.CustomerId;
                MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = response.Customer.MaxNbrOfActiveListingsAllowed;

                SetupLogManager.LogDebug("WLUserID=" + this.UserId);
                SetupLogManager.LogDebug("WLCustomerID=" + MainWindowViewModel.Instance.CustomerId);
                SetupLogManager.LogDebug("MaxNbrOfActiveListingsAllowed=" + MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed);

                // Clearing Message removes the progress text shown during the call.
                Message = null;

                // Outside setup mode, nothing further happens here beyond returning true.
                if (MainWindowViewModel.Instance.InSetupMode)
                {
                    InstallServicePacksIfRequired();
                }

                return true;
            }
            finally
            {
                this._disableLoginBtn = false;
            }
        }

        private void RegisterForWLAccount()
        {
            // The registration address is built from the MainNonUIConstantsType web root constant,
            // logged, and handed to Process.Start.
            string url = MainNonUIConstantsType.WL_WEB_ROOT_ADDR + "index.php?pid=register";
            LogManager.LogDebug("URL for registering WL a/c :" + url);

            Process.Start(url);
        }

        private void InstallServicePacksIfRequired()
        {
            // This view model is removed before the installer view is added, yet it is still
            // passed as the installer's owner. CheckAndInstallServicePacks runs only after the new
            // view is added.
            RemoveViewModel(this);

            InstallServicePacksViewModel instSrvPckVwMdl = new InstallServicePacksViewModel(this);
            AddViewModel(instSrvPckVwMdl);

            instSrvPckVwMdl.CheckAndInstallServicePacks();
        }
    }
}
