using Common;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Main.Helper;
using Main.UseCaseHandlers;
using System.Data;
using System.Windows;
using Main.ViewModel;
using Main.View;

namespace Main.ViewModel
{
    public class RefreshAccountViewModel : BaseViewModel
    {
        #region Data    

        // Command: Refresh Account
        RelayCommand _refreshAccountCommand;

        // flags to specify if command should be run in background or foreground
        bool _isBackground = false;
        bool _isForeground = false;

        private DataTable _dtSellerAccounts;
        private UseCaseResponseType _useCaseResponse;
        #endregion

        #region Command Properties

        /// <summary>
        /// Refresh Account Command
        /// </summary>
        public RelayCommand RefreshAccountCommand
        {
            get
            {
                if (_refreshAccountCommand == null)
                {
                    // Built lazily, so setting the property to null causes a fresh command on the
                    // next read.
                    _refreshAccountCommand = new RelayCommand(
                        p => RefreshAccount(),
                        p => CanRefreshAccount());
                }

                return _refreshAccountCommand;
            }
            set 
            {
                _refreshAccountCommand = value;
                OnPropertyChanged("RefreshAccountCommand");
            }
        }

        // ListOfSellerAccounts
        public String[] ListOfSellerAccounts { get; set; }

        // ListOfSellerAccountsSelected
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }

        // Start Date
        public DateTime StartDate { get; set; }

        // End Date
        public DateTime EndDate { get; set; }

        // flag to specify if command should be run in background
        public bool IsBackground
        {
            get { return _isBackground; }
            set
            {
                // The equality guard stops the recursion with IsForeground, since each setter
                // assigns the other its negation.
                if (_isBackground == value) return;
                _isBackground = value;
                IsForeground = (!value);
                OnPropertyChanged("IsBackground");
            }
        }

        // flag to specify if command should be run in foreground
        public bool IsForeground
        {
            get { return _isForeground; }
            set
            {
                if (_isForeground == value) return;
                _isForeground = value;
                IsBackground = (!value);
                OnPropertyChanged("IsForeground");
            }
        }

        #endregion

        // flag whether the command can be fired
        private bool _canExecute = true;

        #region Constructors

        /// <summary>
        /// Constructor(overloaded 1)
        /// </summary>
        /// <param name="owner">ViewModel that created this ViewModel</param>
        public RefreshAccountViewModel(BaseViewModel owner) : base(owner)
        {
            base.Header = "Refresh Account";

            _dtSellerAccounts = DbManager.GetAllSellerAccounts(null, null);
            // The array is sized to the row count, so every slot is filled by the loop below.
            this.ListOfSellerAccounts = new String[_dtSellerAccounts.Rows.Count];
            int i = 0;
            foreach (DataRow dr in _dtSellerAccounts.Rows)
            {
                ListOfSellerAccounts[i++] = Convert.ToString(dr["UserID"]);
            }

            this.ListOfSellerAccountsSelected = new MyObservableCollection<String>();
            // Preselects the first account only when at least one exists, so an empty table leaves
            // the selection empty.
            if (ListOfSellerAccounts.Length > 0)
            {
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);
            }

            // Initial mode is foreground; this also drives IsBackground to false through the
            // paired setters.
            this.IsForeground = true;

            // The default range is the last 120 days ending now, e.g. Now 1 May gives StartDate 1
            // January.
            this.EndDate = System.DateTime.Now;
            this.StartDate = EndDate.AddDays(-120);

        }
        #endregion

        #region [Private] Methods
        private void RefreshAccount()
        {
            if (!ValidateInputs())
            {
                return;
            }

            // clear out object that save result
            _useCaseResponse = null;

            // do not allow user to fire command again 
            _canExecute = false;
            // Makes WPF query CanRefreshAccount again at once, so bound controls disable while the
            // worker runs.
            CommandManager.InvalidateRequerySuggested();

            // launch background worker to refresh accounts
            BackgroundWorker bw = this.CreateBackgroundWorker();
            // The worker starts before the background branch removes this tab, so the refresh
            // keeps running after the tab closes.
            bw.RunWorkerAsync(this);

            if(this.IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background Refresh of Accounts for all selected eBay account(s)");
                // notify recipient (MainWindowViewModel) to close this tab
                BaseViewModel.RemoveViewModel(this);
            }
        }

        private bool CanRefreshAccount()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            // call usecase to retrieve result
            RefreshAccountUseCaseHandler handler = new RefreshAccountUseCaseHandler();
            // In background mode the handler gets null instead of this view model, because the tab
            // is already removed.
            _useCaseResponse = handler.RefreshAccount(this.ListOfSellerAccountsSelected, StartDate, EndDate, this.IsBackground?null:this);
       }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            // RE-enable the command because DoWork completed
            _canExecute = true;
            if (_useCaseResponse.IsSuccessful())
            {
                // notify message to user
                this.Message = new InfoMessageType("Refresh Account successfully completed.");
            }
            else
            {
                // notify message to user
                this.Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }

            // free up memory
            this.RefreshAccountCommand = null;
        }

        /// <summary>
        /// If startDate > endDate, return false and show message
        /// endDate > today, return false and show message
        /// </summary>
        private bool ValidateInputs()
        {
            // Equal start and end dates pass; only an inverted range is rejected.
            if(this.EndDate < this.StartDate)
            {
                this.Message = new ErrorMessageType("Start date must be earlier than End date.");
                return false;
            }

            // Compared with the current time at submit, so the default EndDate set at construction
            // still passes.
            if (this.EndDate > System.DateTime.Now)
            {
                this.Message = new ErrorMessageType("End date can not be a date in the future.");
                return false;
            }

            return true;
        }

        #endregion
    }
}
