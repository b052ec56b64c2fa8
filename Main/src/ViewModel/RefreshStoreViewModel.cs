/*
 * Runs the store refresh for the seller accounts the user selects, on a background worker and in
 * foreground or background mode. Account names come from the database in the constructor, and the
 * first one is preselected. ExecuteRefreshStore disables the command and starts the worker. DoWork
 * calls RefreshStoreUseCaseHandler and keeps its response in _useCaseResponse. RunWorkerCompleted
 * then re-enables the command and reports success or the first error.
 */
using System.Windows.Input;
using Main.Helper;
using Main.UseCaseHandlers;
using System.Data;
using System;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// View model that initiates "Refresh Store" use case
    /// </summary>
    public class RefreshStoreViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _refreshStoreCommand;
        /// <summary>
        /// The command is created on first read. Setting it to null notifies the binding, which
        /// reads the getter again and gets a new command built against the current _canExecute.
        /// </summary>
        public RelayCommand RefreshStoreCommand
        {
            get
            {
                if (_refreshStoreCommand == null)
                    _refreshStoreCommand = new RelayCommand(
                        p => this.ExecuteRefreshStore(),
                        p => this.CanRefreshStore());
                return _refreshStoreCommand;
            }
            set
            {
                _refreshStoreCommand = value;
                OnPropertyChanged("RefreshStoreCommand");
            }
        }
        #endregion

        #region Public properties

        public string[] ListOfSellerAccounts { get; set; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }

        bool _isBackground;
        /// <summary>
        /// The two mode flags mirror each other. Setting one assigns the negation to the other, and
        /// the inequality guard stops the second setter from calling back, so the pair never ends
        /// up equal.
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
        public RefreshStoreViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Refresh Store";

            // Copies the UserID column into a string array in row order. With no rows the array is
            // empty and the selection stays empty.
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();
            ListOfSellerAccounts = new string[_dtSellerAccounts.Rows.Count];
            int i = 0;
            foreach (DataRow dr in _dtSellerAccounts.Rows)
                ListOfSellerAccounts[i++] = Convert.ToString(dr["UserID"]);

            ListOfSellerAccountsSelected = new MyObservableCollection<string>();
            if (ListOfSellerAccounts.Length > 0)
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);

            // Switches to foreground mode. _isBackground is already false, so its setter returns
            // without a notification.
            IsForeground = true;
        }

        UseCaseResponseType _useCaseResponse;

        /// <summary>
        /// Execute the use case
        /// </summary>
        void ExecuteRefreshStore()
        {
            _useCaseResponse = null;
            // Disables the command until RunWorkerCompleted restores _canExecute. A stale response
            // from an earlier run is discarded first.
            _canExecute = false;

            var bgWorker = CreateBackgroundWorker();
            bgWorker.RunWorkerAsync(this); // start calling DoWork

            // In background mode a start notice goes to the main window, and this view model is
            // passed to RemoveViewModel right after the worker starts.
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background Refresh of store for all selected eBay account(s)");
                RemoveViewModel(this);
            }

            // Tells WPF to re-evaluate CanExecute so the button reflects the disabled state
            // immediately.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Determine if the use case can be executed
        /// </summary>
        /// <returns></returns>
        bool CanRefreshStore()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshStoreUseCaseHandler useCaseObj = new RefreshStoreUseCaseHandler();

            // The selected-accounts collection is passed as it is. When IsBackground is true at
            // the time DoWork runs, the handler gets null instead of this view model.
            _useCaseResponse = useCaseObj.RefreshStore(ListOfSellerAccountsSelected,
                                                     IsBackground ? null : this); //going to background?
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);

            _canExecute = true;

            // If no response was stored, no message is set. Otherwise success or the first error
            // message is shown.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                    Message = new InfoMessageType("Refresh store successfully completed.");
                else
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }

            // Replacing the command with null makes the binding pull a fresh one, whose CanExecute
            // now returns true.
            RefreshStoreCommand = null;
        }
    }
}
