/*
 * Refreshes eBay user preferences for the seller accounts the user selects, running the work on a
 * background worker in either foreground or background mode. The constructor reads all seller
 * accounts and preselects the first. ExecuteRefreshUserPreferences clears the current message,
 * disables the command and starts the worker. The handler's response is kept in _useCaseResponse
 * between DoWork and RunWorkerCompleted. RunWorkerCompleted re-enables the command and reports the
 * outcome.
 */
using System;
using System.ComponentModel;
using System.Data;
using Common;
using Main.Helper;
using Main.UseCaseHandlers;

namespace Main.ViewModel
{
    /// <summary>
    /// ViewModel that initiates 'Refresh eBay User Preferences' use case
    /// </summary>
    public class RefreshUserPreferencesViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _refreshUserPreferencesCommand;
        /// <summary>
        /// The command is built lazily. Setting it to null raises PropertyChanged, so the binding
        /// re-reads the getter and gets a newly built command.
        /// </summary>
        public RelayCommand RefreshUserPreferencesCommand
        {
            get
            {
                if (_refreshUserPreferencesCommand == null)
                    _refreshUserPreferencesCommand = new RelayCommand(
                        p => this.ExecuteRefreshUserPreferences(),
                        p => this.CanExecuteRefreshUserPreferences());
                return _refreshUserPreferencesCommand;
            }
            set
            {
                _refreshUserPreferencesCommand = value;
                OnPropertyChanged("RefreshUserPreferencesCommand");
            }
        }
        #endregion

        #region Public properties
        public string[] ListOfSellerAccounts { get; set; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }

        bool _isBackground;
        /// <summary>
        /// Setting either mode flag sets the other to the opposite value. The equality guard stops
        /// the mutual calls after one round, so IsBackground and IsForeground always differ once
        /// one of them has been set.
        /// </summary>
        public bool IsBackground
        {
            get { return _isBackground; }
            set
            {
                if (_isBackground != value) { _isBackground = value; IsForeground = !value; OnPropertyChanged("IsBackground"); }
            }
        }

        bool _isForeground;
        public bool IsForeground
        {
            get { return _isForeground; }
            set
            {
                if (_isForeground != value) { _isForeground = value; IsBackground = !value; OnPropertyChanged("IsForeground"); }
            }
        }
        #endregion

        #region Private / protected methods / properties

        bool _canExecute = true;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        public RefreshUserPreferencesViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Refresh eBay User Preferences";

            // The table is only needed here, so it is held in a local. Each row contributes its
            // UserID as a string, and an empty table leaves both the list and the selection empty.
            DataTable dtSellerAccounts = DbManager.GetAllSellerAccounts();
            ListOfSellerAccounts = new string[dtSellerAccounts.Rows.Count];
            int i = 0;
            foreach (DataRow dr in dtSellerAccounts.Rows)
                ListOfSellerAccounts[i++] = Convert.ToString(dr["UserID"]);

            ListOfSellerAccountsSelected = new MyObservableCollection<string>();
            if (ListOfSellerAccounts.Length > 0)
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);

            // Selects foreground mode. IsBackground is already false, so its setter makes no
            // change.
            IsForeground = true;
        }

        UseCaseResponseType _useCaseResponse;
        /// <summary>
        /// Internal, so it can be called from code as well as through the command.
        /// </summary>
        internal void ExecuteRefreshUserPreferences()
        {
            // Clears any earlier message and response, then disables the command until
            // RunWorkerCompleted sets _canExecute back to true.
            Message = null;
            _useCaseResponse = null;
            _canExecute = false;

            var bgWorker = CreateBackgroundWorker();
            bgWorker.RunWorkerAsync(this); // start calling DoWork

            // Background mode posts a start notice to the main window and passes this view model
            // to RemoveViewModel while the started worker continues.
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background refresh of user preferences for all selected eBay account(s)");
                RemoveViewModel(this);
            }
        }

        /// <summary>
        /// Determine if the use case can be executed
        /// </summary>
        /// <returns></returns>
        bool CanExecuteRefreshUserPreferences()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshUserPreferencesUseCaseHandler useCaseObj = new RefreshUserPreferencesUseCaseHandler();

            // The mode is read when DoWork runs. In background mode null is passed instead of this
            // view model.
            _useCaseResponse = useCaseObj.ExecuteRefreshUserPreferences(ListOfSellerAccountsSelected,
                                                                        false, //no printing!
                                                                        IsBackground ? null : this); //going to background?
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);

            _canExecute = true;

            // No message is set when no response was stored. A failed response shows only its
            // first error message.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                    Message = new InfoMessageType("User preferences successfully refreshed for all selected accounts.");
                else
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }

            // Nulling the command notifies the binding, which then reads a fresh command that is
            // enabled again.
            RefreshUserPreferencesCommand = null;
        }
    }
}
