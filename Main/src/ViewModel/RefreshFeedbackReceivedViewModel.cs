/*
 * Lets the user choose eBay seller accounts and runs the feedback-received refresh for them on a
 * background worker, in either foreground or background mode. The constructor loads the account
 * names and preselects the first one. The command calls ExecuteRefreshFeedbackReceived, which
 * disables the command and starts the worker. DoWork stores the handler's response in a field, and
 * RunWorkerCompleted re-enables the command and turns that response into a message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Input;
using Main.Helper;
using Main.UseCaseHandlers;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// ViewModel that initiates 'Refresh Feedback Received' use case
    /// </summary>
    public class RefreshFeedbackReceivedViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _refreshFeedbackReceivedCommand;
        /// <summary>
        /// The command is built on first read. Assigning null raises the change notification, so a
        /// binding reads the getter again and receives a fresh command whose CanExecute reflects
        /// the current _canExecute.
        /// </summary>
        public RelayCommand RefreshFeedbackReceivedCommand
        {
            get
            {
                if (_refreshFeedbackReceivedCommand == null)
                    _refreshFeedbackReceivedCommand = new RelayCommand(
                        p => this.ExecuteRefreshFeedbackReceived(),
                        p => this.CanExecuteRefreshFeedbackReceived());
                return _refreshFeedbackReceivedCommand;
            }
            set
            {
                _refreshFeedbackReceivedCommand = value;
                OnPropertyChanged("RefreshFeedbackReceivedCommand");
            }
        }
        #endregion

        #region Public properties

        public string[] ListOfSellerAccounts { get; set; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }

        bool _isBackground;
        /// <summary>
        /// IsBackground and IsForeground are kept opposite: each setter assigns the other the
        /// negated value, and the equality check ends the recursion. For example, setting
        /// IsBackground to true stores true and sets IsForeground to false. That setter then finds
        /// IsBackground already true and does nothing more.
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
        DataTable _dtSellerAccounts;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        public RefreshFeedbackReceivedViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Refresh Feedback Received";

            // Each row's UserID becomes one entry. An empty table gives an empty array, and no
            // account is preselected.
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();
            ListOfSellerAccounts = new string[_dtSellerAccounts.Rows.Count];
            int i = 0;
            foreach (DataRow dr in _dtSellerAccounts.Rows)
                ListOfSellerAccounts[i++] = Convert.ToString(dr["UserID"]);

            ListOfSellerAccountsSelected = new MyObservableCollection<string>();
            if (ListOfSellerAccounts.Length > 0)
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);

            // Both fields start false, so this stores true in _isForeground and leaves
            // _isBackground false without raising a notification for it.
            IsForeground = true;
        }

        UseCaseResponseType _useCaseResponse;

        /// <summary>
        /// Execute the use case
        /// </summary>
        void ExecuteRefreshFeedbackReceived()
        {
            // Clearing the response first means an earlier run's result is not reported if this
            // run never stores one. The command stays disabled until RunWorkerCompleted sets
            // _canExecute back to true.
            _useCaseResponse = null;
            _canExecute = false;

            var bgWorker = CreateBackgroundWorker();
            bgWorker.RunWorkerAsync(this); // start calling DoWork

            // In background mode the user is told the work has started, and RemoveViewModel is
            // called on this view model while the worker it started keeps running.
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background Refresh of Feedback Received for all selected eBay account(s)");
                RemoveViewModel(this);
            }

            // Makes WPF re-query CanExecute, so the bound control shows the disabled state at
            // once.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Determine if the use case can be executed
        /// </summary>
        /// <returns></returns>
        bool CanExecuteRefreshFeedbackReceived()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshFeedbackReceivedUseCaseHandler useCaseObj = new RefreshFeedbackReceivedUseCaseHandler();
            
            //Convert observable collection to a type that can be marshalled across AppDomains
            List<string> sellers = new List<string>();
            sellers = ListOfSellerAccountsSelected.AsList();

            // IsBackground is read here, inside DoWork, so the value that counts is the one set
            // when the work runs. In background mode the handler receives null instead of this
            // view model.
            _useCaseResponse = useCaseObj.RefreshFeedbackReceived(sellers, true,
                                                    IsBackground ? null : this); //going to background?
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);

            _canExecute = true;

            // A null response leaves Message unchanged. On failure, only the first error message
            // from the response is shown.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                    Message = new InfoMessageType("Refresh of Feedback Received successfully completed.");
                else
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }

            // Resetting the command makes the binding fetch a new one, which is enabled now that
            // _canExecute is true again.
            RefreshFeedbackReceivedCommand = null;
        }
    }
}
