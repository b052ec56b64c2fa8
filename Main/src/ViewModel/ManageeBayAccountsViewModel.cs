/*
 * Lists the eBay seller accounts stored in the local database and drives authorizing a new
 * account, re-authorizing a stored one, or removing one. Authorizing takes two steps:
 * ReauthorizeAccount or ConfigureAdditionaleBayAccount gets a session ID from eBay and publishes a
 * sign-in URL built from it, then, after the user signs in, FetchTokenCommand trades that session
 * for a token, saves the account and reloads the list. _sessionID links the two steps and switches
 * the Pre/Post visibility properties. _dtSellerAccounts is the loaded snapshot used for existence
 * checks and removal, and every step reports progress or failure through Message.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using Main.ViewModel;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    public class ManageeBayAccountsViewModel : BaseViewModel
    {
        private RelayCommand _reauthorizeAccountCommand = null;
        private RelayCommand _fetchTokenCommand = null;
        private RelayCommand _removeAccountCommand = null;
        private RelayCommand _configureAdditionaleBayAccountCommand = null;

        /// <summary>
        /// Each command is created on first read and cached; the empty setter discards any
        /// assignment, so binding can never replace it.
        /// </summary>
        public RelayCommand ReauthorizeAccountCommand
        {
            get
            {
                if (_reauthorizeAccountCommand == null)
                {
                    _reauthorizeAccountCommand = new RelayCommand((param) => ReauthorizeAccount());
                }

                return _reauthorizeAccountCommand;
            }
            set { }
        }

        public RelayCommand FetchTokenCommand
        {
            get
            {
                if (_fetchTokenCommand == null)
                {
                    // The bool returned by FetchAndSaveAPIToken is discarded here, so success or
                    // failure reaches the UI only through Message.
                    _fetchTokenCommand = new RelayCommand((param) => FetchAndSaveAPIToken());
                }

                return _fetchTokenCommand;
            }
            set { }
        }

        public RelayCommand RemoveAccountCommand
        {
            get
            {
                if (_removeAccountCommand == null)
                {
                    _removeAccountCommand = new RelayCommand((param) => RemoveeBayAccount());
                }

                return _removeAccountCommand;
            }
            set { }
        }

        public RelayCommand ConfigureAdditionaleBayAccountCommand
        {
            get
            {
                if (_configureAdditionaleBayAccountCommand == null)
                {
                    _configureAdditionaleBayAccountCommand = new RelayCommand((param) => ConfigureAdditionaleBayAccount());
                }

                return _configureAdditionaleBayAccountCommand;
            }
            set { }
        }

        private MyObservableCollection<string> _listOfeBayAccounts;//should be able to bind to UI
        /// <summary>
        /// After the first build the same collection instance is cleared and refilled rather than
        /// replaced, so a binding made once keeps seeing the current accounts.
        /// </summary>
        public MyObservableCollection<string> ListOfeBayAccounts
        {
            get { return _listOfeBayAccounts; }
            private set { _listOfeBayAccounts = value; }
        }

        private string _eBayAccountSelected; //should be able to bind to UI
        /// <summary>
        /// The setter raises no change notification, so when FetchAndSaveAPIToken assigns the user
        /// ID returned by eBay, no notification is raised for this property.
        /// </summary>
        public string eBayAccountSelected
        {
            get { return _eBayAccountSelected; }
            set { _eBayAccountSelected = value; }
        }

        private string _eBaySignInURL = null;//should be able to bind to UI
        public string eBaySignInURL
        {
            get
            {
                return _eBaySignInURL;
            }
            // Notifies only on a real change; assigning the same URL again raises nothing.
            set
            {
                if (_eBaySignInURL != value)
                {
                    _eBaySignInURL = value;
                    OnPropertyChanged("eBaySignInURL");
                }
            }
        }

        /// <summary>
        /// Reloaded by BuildListOfConfiguredeBayAccounts; rows are matched on their UserID column,
        /// and removal deletes a row here and saves the table back.
        /// </summary>
        private DataTable _dtSellerAccounts;

        //Not the actual authtoken... this is just the SessionId which will be used to call GetAuthToken
        //once the user signs in to eBay and grants permission for this app
        private string _sessionID;

        //Visible while no session has been created
        public string PreSessionVisibility
        {
            // Returns the Visibility name as a string, "Visible" or "Collapsed"; a whitespace-only
            // session ID counts as no session, and PostSessionVisibility always returns the
            // opposite value.
            get
            {
                if (String.IsNullOrWhiteSpace(_sessionID))
                    return Visibility.Visible.ToString();
                else return Visibility.Collapsed.ToString();
            }
        }

        //Visible once a session has been created
        public string PostSessionVisibility
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(_sessionID))
                    return Visibility.Visible.ToString();
                else return Visibility.Collapsed.ToString();
            }
        }

        /// <summary>
        /// Set by the two entry commands before a session is requested; GetSessionIDFromeBay
        /// receives its negation, and FetchAndSaveAPIToken reads it to decide whether eBay's user
        /// ID replaces the selection.
        /// </summary>
        private bool _configuringNewAccount = false;

        /// <summary>
        /// The account list is loaded during construction, so BaseViewModel.DbManager must already
        /// be usable, and the list-changed event is sent before the constructor returns.
        /// </summary>
        public ManageeBayAccountsViewModel(ViewModel.BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage eBay Accounts";
            ViewTitle = "Manage eBay Accounts";
            BuildListOfConfiguredeBayAccounts();
        }

        private void BuildListOfConfiguredeBayAccounts()
        {
            // Replaces the snapshot with a fresh query each time, discarding any pending row
            // changes in the old table.
            _dtSellerAccounts = BaseViewModel.DbManager.GetAllSellerAccounts(null, null);

            if (_listOfeBayAccounts == null)
            {
                _listOfeBayAccounts = new MyObservableCollection<string>();
            }
            else
            {
                _listOfeBayAccounts.Clear();
            }

            foreach (DataRow row in _dtSellerAccounts.Rows)
            {
                _listOfeBayAccounts.Add(Convert.ToString(row["UserID"]));
            }

            // Sent after every rebuild, including the one in the constructor, so other listeners
            // can reload their account lists.
            FireEventListOfSellerAccountsChanged();
        }

        private void FireEventListOfSellerAccountsChanged()
        {
            EventBus<ListOfSellerAccountsChangedEventObj>.Instance.SendMessage(this, new ListOfSellerAccountsChangedEventObj());
        }

        private void ReauthorizeAccount()
        {
            _configuringNewAccount = false;
            ShoweBaySignInPage();
        }

        private void ConfigureAdditionaleBayAccount()
        {
            _configuringNewAccount = true;
            ShoweBaySignInPage();
        }

        /// <summary>
        /// GetSessionIDFromeBay returns nothing, so its outcome is read from Message: an error
        /// leaves eBaySignInURL unchanged, while success clears Message and lets the URL be built.
        /// </summary>
        private void ShoweBaySignInPage()
        {
            GetSessionIDFromeBay(!_configuringNewAccount);

            if (Message != null && Message.MessageType == MessageTypeEnum.Error)
                return;

            eBaySignInURL = GeteBaySignInURL(_sessionID);
        }

        /// <summary>
        /// For an existing account the selection must be non-blank and still present in the
        /// snapshot; for a new account both checks are skipped and any selection is ignored apart
        /// from being passed to the API manager.
        /// </summary>
        private void GetSessionIDFromeBay(bool isExistingAccount = true)
        {
            if (isExistingAccount)
            {
                if (String.IsNullOrWhiteSpace(eBayAccountSelected))
                {
                    Message = new ErrorMessageType("Please select an eBay account to re-authorize.");
                    return;
                }

                // Single quotes are doubled for the DataTable filter syntax, e.g. O'Neil becomes
                // UserID = 'O''Neil'.
                DataRow[] rows = _dtSellerAccounts.Select("UserID = '" + eBayAccountSelected.Replace("'", "''") + "'");
                if (rows == null || rows.Length == 0)
                {
                    Message = new ErrorMessageType("It appears that the eBay account you selected has been removed.");
                    return;
                }
            }

            Message = new InfoMessageType("Creating session with eBay. This may take some time. Please stand by...");
            // The shared API manager is replaced by one created with a null token and the current
            // selection before the session request.
            BaseViewModel.ApiManager = BaseViewModel.ApiManager.CreateInstanceWithAuthToken(null, eBayAccountSelected);
            MyApiResponseType responseType = BaseViewModel.ApiManager.GetSessionID(SiteCodeType.US);

            if (!responseType.IsSuccessful())
            {
                Message = new ErrorMessageType(responseType.GetFirstErrorMessage);
                return;
            }

            // The cast relies on a successful GetSessionID carrying a GetSessionIDResponseType.
            _sessionID = ((GetSessionIDResponseType)responseType.ApiResponse).SessionID;
            OnPropertyChanged("PreSessionVisibility");
            OnPropertyChanged("PostSessionVisibility");
            // Clearing Message is what tells ShoweBaySignInPage that the session was created.
            Message = null;
        }

        private string GeteBaySignInURL(string sessionID)
        {
            // The template from the API manager receives RuName as argument 0 and the session ID
            // as argument 1.
            return String.Format(BaseViewModel.ApiManager.eBaySignInURL, BaseViewModel.ApiManager.RuName, _sessionID);
        }

        /// <summary>
        /// Needs _sessionID from a prior ShoweBaySignInPage call and the user's sign-in on eBay. On
        /// a failed fetch or save it returns false with _sessionID kept, so the user can press Next
        /// again without a new session; only full success clears it.
        /// </summary>
        private bool FetchAndSaveAPIToken(bool isExistingAccount = true)
        {
            Message = new InfoMessageType("Fetching token from eBay. This may take some time. Please stand by...");
            MyApiResponseType responseFetchToken = BaseViewModel.ApiManager.FetchToken(SiteCodeType.US, _sessionID);
            if (!responseFetchToken.IsSuccessful())
            {
                Message = new ErrorMessageType("Error retrieving authentication token from eBay. Make sure you have successfully signed in to eBay " +
                    "and have granted access to Wonder Lister by clicking on 'I agree' button before clicking on the 'Next' button.");

                return false;
            }

            FetchTokenResponseType responseMsg = (FetchTokenResponseType)responseFetchToken.ApiResponse;
            // The shared API manager now carries the new token, which the GetUser call below uses.
            eBayAPIManagerType m = BaseViewModel.ApiManager.CreateInstanceWithAuthToken(responseMsg.eBayAuthToken, this.eBayAccountSelected);
            BaseViewModel.ApiManager = m;

            Message = new InfoMessageType("Fetching user information from eBay. This may take some time. Please stand by...");
            MyApiResponseType responseGetUser = BaseViewModel.ApiManager.GetUser(SiteCodeType.US);
            // A failed GetUser is handled by Ensure rather than reported through Message.
            Ensure.IsTrue(responseGetUser.IsSuccessful(), null, true, null);
            GetUserResponseType userResponseType = (GetUserResponseType)responseGetUser.ApiResponse;

            // When configuring a new account any selection belongs to another account, so the user
            // ID returned by eBay becomes the account that is saved.
            if (_configuringNewAccount || string.IsNullOrWhiteSpace(this.eBayAccountSelected))
            {
                this.eBayAccountSelected = userResponseType.User.UserID;
            }

            Message = new InfoMessageType("Updating local database. Please stand by...");
            MySqlResponseType mySqlResponseType;
            // The account is saved under eBayAccountSelected together with the token, its hard
            // expiration time and the GetUser data.
            DbManager.SaveSellerAccount(out mySqlResponseType, eBayAccountSelected, responseMsg.eBayAuthToken, responseMsg.HardExpirationTime, userResponseType, null, null);

            if (!mySqlResponseType.IsSuccessful())
            {
                Message = new ErrorMessageType("Error saving authentication token from eBay. Make sure you are connected to the database server and try again.");
                return false;
            }

            // Rebuilt again keyed by the UserID eBay returned, so later calls in the app use that
            // account and the new token.
            BaseViewModel.ApiManager = BaseViewModel.ApiManager.CreateInstanceWithAuthToken(responseMsg.eBayAuthToken, userResponseType.User.UserID);

            BuildListOfConfiguredeBayAccounts();

            Message = new InfoMessageType("Your eBay account was successfully authorized.");

            // Clearing the session after success flips the view back to its pre-session state.
            _sessionID = null;
            OnPropertyChanged("PreSessionVisibility");
            OnPropertyChanged("PostSessionVisibility");
            return true;
        }

        private void RemoveeBayAccount()
        {
            if (String.IsNullOrWhiteSpace(eBayAccountSelected))
            {
                Message = new ErrorMessageType("Please select an eBay account to remove.");
                return;
            }

            // Same quote escaping as in GetSessionIDFromeBay; only the first matching row is
            // deleted.
            DataRow[] rows = _dtSellerAccounts.Select("UserID = '" + eBayAccountSelected.Replace("'", "''") + "'");
            if (rows == null || rows.Length == 0)
            {
                Message = new ErrorMessageType("It appears that the eBay account you selected has already been removed.");
                return;
            }

            // Delete only marks the row in the snapshot; SaveChanges is what removes it from the
            // eBaySellerAccounts table.
            rows[0].Delete();
            if (!DbManager.SaveChanges(_dtSellerAccounts, TableNamesEnum.eBaySellerAccounts.ToString(), null, null, ""))
            {
                Message = new ErrorMessageType("An error occurred while removing the account from the database. Please try again later...");
                return;
            }

            // Reloads from the database so the list and snapshot reflect the removal, and sends
            // the list-changed event.
            BuildListOfConfiguredeBayAccounts();
            Message = new InfoMessageType("The account is successfully removed from the database.");
        }
    }
}
