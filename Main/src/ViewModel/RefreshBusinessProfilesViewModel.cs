/*
 * Refreshes business profiles for chosen seller accounts, either in the foreground or in the
 * background. The constructor loads each seller account's UserID and preselects the first one.
 * Running the command disables it and starts a background worker; in background mode it also
 * removes this view model at once. DoWork runs GetSellerProfilesUseCaseHandler over the selected
 * accounts and stores the response. RunWorkerCompleted turns that response into a message and
 * re-enables the command. IsBackground and IsForeground are kept opposite.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Input;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using Main.DatabaseManager;
using Main.UseCaseHandlers;
using Main.DataObject;
using Common;
using System.Windows;

namespace Main.ViewModel
{
    public class RefreshBusinessProfilesViewModel : BaseViewModel
    {
        #region Private Properties

        RelayCommand _refreshBusinessProfilesCommand;
        bool _isBackground;
        bool _isForeground;
        BackgroundWorker _backgroundWorker;
        DataTable _dtSellerAccounts;

        UseCaseResponseType _useCaseResponse = null;
        private string[] listOfSellerAccounts;
        private MyObservableCollection<string> listOfSellerAccountsSelected;

        #endregion //Private Properties

        #region Public Properties

        public RelayCommand RefreshBusinessProfilesCommand
        {
            get
            {
                if (_refreshBusinessProfilesCommand == null)
                    _refreshBusinessProfilesCommand = new RelayCommand(param => ExecuteRefreshBusinessProfiles(), p2 => CanExecuteRefreshBusinessProfiles());
                return _refreshBusinessProfilesCommand;
            }
            set
            {
                _refreshBusinessProfilesCommand = value;
                OnPropertyChanged("RefreshBusinessProfilesCommand");
            }
        }

        public string[] ListOfSellerAccounts { get => listOfSellerAccounts; set => listOfSellerAccounts = value; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get => listOfSellerAccountsSelected; set => listOfSellerAccountsSelected = value; }

        /// <summary>
        /// Setting either flag sets the other to its opposite, and recursion stops because each
        /// setter acts only on a change. Example: setting IsBackground to true from foreground mode
        /// sets _isBackground and then IsForeground to false. That setter calls IsBackground = true
        /// again, which is now unchanged and returns.
        /// </summary>
        public bool IsBackground
        {
            get
            {
                return _isBackground;
            }
            set
            {
                if (_isBackground != value)
                {
                    _isBackground = value;
                    IsForeground = !value;
                    OnPropertyChanged("IsBackground");
                }
            }
        }

        public bool IsForeground
        {
            get
            {
                return _isForeground;
            }
            set
            {
                if (_isForeground != value)
                {
                    _isForeground = value;
                    IsBackground = !value;
                    OnPropertyChanged("IsForeground");
                }
            }
        }
        /// <summary>
        /// False from the start of a refresh until RunWorkerCompleted;
        /// CanExecuteRefreshBusinessProfiles returns it, which blocks a second start.
        /// </summary>
        bool _canExecute = true;
        #endregion //Public Properties

        #region Constructors

        public RefreshBusinessProfilesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Refresh Business Profiles";

            // Each row's UserID becomes one array entry, in table order. With no accounts the
            // array is empty and nothing is preselected.
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();

            ListOfSellerAccounts = new string[_dtSellerAccounts.Rows.Count];
            int i = 0;
            foreach (DataRow drSellerAccount in _dtSellerAccounts.Rows)
            {
                ListOfSellerAccounts[i++] = System.Convert.ToString(drSellerAccount["UserID"]);
            }

            ListOfSellerAccountsSelected = new MyObservableCollection<string>();
            if (ListOfSellerAccounts.Length > 0)
            {
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);
            }

            // Foreground is the default mode; setting it also sets IsBackground to false.
            IsForeground = true;
        }
        #endregion //Constructors

        #region Private Methods

        private void ExecuteRefreshBusinessProfiles()
        {
            // The command is disabled and the previous response cleared before the worker starts,
            // so an earlier response cannot be reported for this run.
            _canExecute = false;
            _useCaseResponse = null;

            _backgroundWorker = CreateBackgroundWorker();
            _backgroundWorker.RunWorkerAsync(this);

            //If background operation then remove this viewmodel right away so that user can not perform any other function on this viewmodel.
            //Since operation is running in background, it will continue in background.
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background Refresh of Business Profiles for all selected eBay account(s)");
                BaseViewModel.RemoveViewModel(this);
            }

            // Makes WPF re-query CanExecute now, so the command shows as disabled without waiting
            // for further input.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteRefreshBusinessProfiles()
        {
            return (_canExecute);
        }

        /// <summary>
        /// Passes the selected accounts and no site code. The last argument is this view model in
        /// foreground mode, or null in background mode, where the view model has already been
        /// removed. The response is kept for RunWorkerCompleted.
        /// </summary>
        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            GetSellerProfilesUseCaseHandler getSellerProfilesUseCaseHandler = new GetSellerProfilesUseCaseHandler();
            _useCaseResponse = getSellerProfilesUseCaseHandler.GetSellerProfiles(ListOfSellerAccountsSelected, (SiteCodeType?)null, IsBackground ? null : this);
        }

        /// <summary>
        /// Runs the base completion first and then re-enables the command. If no response was
        /// stored, no message is set.
        /// </summary>
        protected override void RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);

            _canExecute = true;

            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("Refresh of Business Profiles successfully completed.");
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }

            // Setting the command to null raises a property change, and the getter then builds a
            // new command, so bound controls pick up a fresh instance.
            RefreshBusinessProfilesCommand = null;
        }
        #endregion // Private Methods
    } // End of class RefreshBusinessProfilesViewModel 
} // End of namespace
