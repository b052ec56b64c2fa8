/*
 * Links a seller account through the eBay sign-in flow. Construction starts a background worker
 * that requests a session ID, retrying on failure. When the worker completes, the session ID is
 * formatted into the sign-in URL shown to the user. FetchAndSaveAPIToken uses the same _sessionID
 * to exchange the session for a token, recreate ApiManager with it, read the user and save the
 * account. Next removes this view and, in setup mode, opens the next view according to a database
 * check.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.Helper;
using System;
using System.ComponentModel;
using System.Linq;

namespace Main.ViewModel
{
    public class LoginToeBayViewModel : Main.ViewModel.BaseViewModel
    {
        #region Commands

        private RelayCommand _addAnotherAccountCommand;
        public RelayCommand AddAnotherAccountCommand { get { return _addAnotherAccountCommand ?? (_addAnotherAccountCommand = new RelayCommand(p => AddAnotherAccount())); } }

        private RelayCommand _nextCommand;
        public RelayCommand NextCommand { get { return _nextCommand ?? (_nextCommand = new RelayCommand(p => Next())); } }

        #endregion

        private bool _enableNextButton;
        /// <summary>
        /// Disabled until a token has been fetched and saved by FetchAndSaveAPIToken.
        /// </summary>
        public bool EnableNextButton { get { return _enableNextButton; } set { SetNotifyingProperty(() => EnableNextButton, ref _enableNextButton, value); } }

        private bool _enableAddAnotherAccountButton;
        /// <summary>
        /// Disabled while a session request runs. Re-enabled when that request fails or after a
        /// token is saved.
        /// </summary>
        public bool EnableAddAnotherAccountButton { get { return _enableAddAnotherAccountButton; } set { SetNotifyingProperty(() => EnableAddAnotherAccountButton, ref _enableAddAnotherAccountButton, value); } }

        private string _ebaySignInURL;
        public string EbaySignInURL { get { return _ebaySignInURL; } set { _ebaySignInURL = value; OnPropertyChanged("EbaySignInURL"); } }

        /// <summary>
        /// Holds the most recent worker. A new one is created on each GetSessionID call.
        /// </summary>
        BackgroundWorker bw;

        /// <summary>
        /// Written on the worker thread by GetSessionIDInBG and read by RunWorkerCompleted, the URL
        /// builder and FetchAndSaveAPIToken. It is blank whenever the last request failed.
        /// </summary>
        private string _sessionID;

        public LoginToeBayViewModel(BaseViewModel owner, AbstractMessageType message = null) : base(owner, message)
        {
            Header = "eBay Login";
            Message = new ErrorMessageType("Preparing for eBay SignIn. This may take some time. Please stand by...");
            LogManagerType.LogDebug(LogManager, Message.Content);
            GetSessionID();
        }

        private void AddAnotherAccount()
        {
            // Starts over for another account: both buttons off, the old session and URL cleared,
            // then a new session request on a new worker.
            LogManagerType.LogDebug(LogManager, "LoginToeBayViewModel: Add another a/c clicked");
            EnableNextButton = false;
            EnableAddAnotherAccountButton = false;
            _sessionID = null;
            EbaySignInURL = null;
            GetSessionID();
        }

        internal void Next()
        {
            EnableNextButton = false;
            EnableAddAnotherAccountButton = false;
            // This view removes itself before the next one is added. Outside setup mode nothing
            // further is opened.
            RemoveViewModel(this);
            if (MainWindowViewModel.Instance.InSetupMode)
            {
                // Check for presence of BT subscription
                LogManagerType.LogDebug(LogManager, "Checking for BT subscription");
                // The result of this database check decides which of the two views follows login
                // during setup.
                if(DbManager.IsAnyeBayUserIDSubscribedToJalrerix())
                {
                    // User has BT subscription
                    // So, we can replicated BT data into WL
                    LogManagerType.LogDebug(LogManager, "BT subscription found");
                    var view = new ImportFromJalrerix.ImportFromJalrerixViewModel(this);
                    AddViewModel(view);
                }
                else
                {
                    // User doesn't have BT subscription
                    LogManagerType.LogDebug(LogManager, "LoginToeBayViewModel: Invoking Manage Sites View");
                    var view = new ManageSitesViewModel(this);
                    AddViewModel(view);
                }
            }
        }

        protected override void OnRequestClose(object args = null)
        {
            // Closing this view during setup shuts down the whole application, since no account
            // has been linked at that point.
            base.OnRequestClose(args);

            if (MainWindowViewModel.Instance.InSetupMode)
            {
                LogManagerType.LogDebug(LogManager, "LoginToeBayViewModel: View is being closed. So, WL is shutting down");
                MainWindowViewModel.Instance.Shutdown();
            }
        }

        private void GetSessionID()
        {
            bw = CreateBackgroundWorker();
            bw.RunWorkerAsync();
        }
        
        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            base.DoWork(sender, e);
            // The boolean result is not used; RunWorkerCompleted checks _sessionID instead.
            GetSessionIDInBG();
            // Let the Worker complete
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // GetSessionIDInBG empties _sessionID before trying, so a blank value here means every
            // attempt failed. The user can then start again through the add-account button.
            if (string.IsNullOrWhiteSpace(_sessionID))
            {
                EnableAddAnotherAccountButton = true;
                Message = new ErrorMessageType("Could not establish a session with eBay. Ensure you are connected to internet. Click 'Add another Account' button to try again.");
                LogManagerType.LogDebug(LogManager, Message.Content);
            }
            else
            {
                Message = new ErrorMessageType("Successfully established session with eBay.");
                EbaySignInURL = eBaySignInURL();
                Message = new ErrorMessageType("Setting up SignIn URL to: " + EbaySignInURL);
                // The last assignment clears the message, so after a successful session no status
                // text stays on screen.
                Message = null;
            }
        }

        private bool GetSessionIDInBG()
        {
            // Emptied first, so a failed run never leaves an earlier session ID in place.
            _sessionID = string.Empty;

            // Keep trying for 3 times before giving up
            int numRetries = 2;
            int retryCount = 0;

            MyApiResponseType response = null;
            bool bFailed = true;

            // retryCount takes the values 0, 1 and 2, giving three attempts. Each failure,
            // including the third, is followed by a one-minute sleep, so a run that fails every
            // time waits three minutes before returning.
            while (retryCount <= numRetries)
            {
                // Get Session ID
                Message = new InfoMessageType("Creating a session with eBay. This may take a minute or more. Please stand by...");
                LogManagerType.LogDebug(LogManager, Message.Content);
                response = ApiManager.GetSessionID(SiteCodeType.US);
                if (response.IsSuccessful())
                {
                    bFailed = false;
                    break;
                }
            
                retryCount++;
                Message = new InfoMessageType("Creation of a session with eBay failed. Will retry after one minute. Retry Count: " + retryCount + ". Please be patient...");
                LogManagerType.LogDebug(LogManager, Message.Content);

                // Wait for one minute
                System.Threading.Thread.Sleep(1 * 60 * 1000);
            }

            if (bFailed)
            {
                LogManagerType.LogDebug(LogManager, "GetSessionID API failed. Error message: " + response.GetFirstErrorMessage);
                // During setup a failed session closes the app after a message box. Otherwise only
                // an error message is set.
                if (MainWindowViewModel.Instance.InSetupMode)
                {
                    System.Windows.MessageBox.Show("Wonder Lister could not establish a session with eBay. You can run Wonder Lister again after some time and see if this gets resolved. If not, contact customer support - support@helpdesk.example. Wonder Lister will now close.", "Session with eBay failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    MainWindowViewModel.Instance.Shutdown();
                    return false;
                }
                else
                {
                    Message = new ErrorMessageType("Wonder Lister could not establish a session with eBay. Try again after some time.");
                    return false;
                }
            }
            else
            {
                // Save SessionID
                _sessionID = (response.ApiResponse as GetSessionIDResponseType).SessionID;
                return true;
            }
        }

        private string eBaySignInURL()
        {
            // The placeholders in ApiManager.eBaySignInURL are filled with RuName and then the
            // session ID, in that order.
            return string.Format(ApiManager.eBaySignInURL, ApiManager.RuName, _sessionID);
        }

        /// <summary>
        /// Must run after the user has signed in with the URL built from _sessionID. It returns
        /// false and leaves the buttons as they are when fetching the token, reading the user or
        /// saving the account fails.
        /// </summary>
        internal bool FetchAndSaveAPIToken()
        {
            MyApiResponseType response = ApiManager.FetchToken(SiteCodeType.US, _sessionID);

            if (!response.IsSuccessful())
            {
                Message = new ErrorMessageType("Error retrieving authentication token from eBay. Make sure you sign in to eBay and agree to the terms & conditions.");
                LogManagerType.LogDebug(LogManager, Message.Content);
                return false;
            }

            FetchTokenResponseType fetchTokenResponse = (FetchTokenResponseType)response.ApiResponse;

            // Re-create API Manager using this token
            ApiManager = ApiManager.CreateInstanceWithAuthToken(fetchTokenResponse.eBayAuthToken, null);

            LogManagerType.LogDebug(LogManager, "Getting user details");
            var userResponse = ApiManager.GetUser(SiteCodeType.US);
            // A failed GetUser result returns false, as the other failures here do.
            if (!userResponse.IsSuccessful())
            {
                Message = new ErrorMessageType("Error retrieving user details from eBay. Try again after some time.");
                LogManagerType.LogDebug(LogManager, Message.Content);
                return false;
            }
            var userResponseType = (GetUserResponseType)userResponse.ApiResponse;
            
            MySqlResponseType mySqlResponseType;
            // The user ID, token, hard expiration time and full user response are stored together.
            // Success is read from the out response.
            DbManager.SaveSellerAccount(out mySqlResponseType,
                                        userResponseType.User.UserID,
                                        fetchTokenResponse.eBayAuthToken,
                                        fetchTokenResponse.HardExpirationTime,
                                        userResponseType);

            if (!mySqlResponseType.IsSuccessful())
            {
                Message = new ErrorMessageType("Error saving authentication token from eBay. Make sure you are connected to the database and try again.");
                LogManagerType.LogDebug(LogManager, Message.Content);
                return false;
            }

            // Get details of all subscriptions & notify
            try
            {
                LogManagerType.LogDebug(LogManager, "Getting Client settings from WL Servers");
                WLWebSvcManager.Instance.GetClientSettings();
            }
            catch (Exception ex)
            {
                LogManagerType.LogDebug(LogManager, "Getting Client settings from WL Servers caused exception. Message: " + ex.Message);
            }

            // Both buttons come back on only after the whole chain succeeds.
            EnableNextButton = true;
            EnableAddAnotherAccountButton = true;
            LogManagerType.LogDebug(LogManager, "API token successfully saved in database.");
            return true;
        }
    }
}
