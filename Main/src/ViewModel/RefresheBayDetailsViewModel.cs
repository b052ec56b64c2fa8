/*
 * Refreshes eBay details for the sites chosen in a child site-selection view model, with the use
 * case run on a background worker. Execution checks that at least one site is selected, resets the
 * stored response, disables the command and starts the worker. In background mode it then posts a
 * start notice on the main window and removes this view model. DoWork saves the handler's response
 * in _useCaseResponse. RunWorkerCompleted reports success with the site list or the first error
 * message, then re-enables and replaces the command.
 */
using System.Windows.Input;
using Common;
using eBayAPIManager;
using Main.UseCaseHandlers;
using Main.Helper;

namespace Main.ViewModel
{
    public class RefresheBayDetailsViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _refresheBayDetailsCommand;
        private bool _isBackground;
        private bool _isForeground;
        private MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> _sitesSelected;
        /// <summary>
        /// Read by CanExecuteRefresheBayDetails; false while a refresh is in flight so it cannot be
        /// started twice.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;
        #endregion

        #region Properties

        public RelayCommand RefresheBayDetailsCommand
        {
            get
            {
                // Lazily built; RunWorkerCompleted clears it so the binding receives a newly built
                // command.
                if (_refresheBayDetailsCommand == null)
                    _refresheBayDetailsCommand = new RelayCommand(p => ExecuteRefresheBayDetails(), p => CanExecuteRefresheBayDetails());
                return _refresheBayDetailsCommand;
            }
            set
            {
                _refresheBayDetailsCommand = value;
                OnPropertyChanged("RefresheBayDetailsCommand");
            }
        }

        public Main.ViewModel.SelectSitesViewModel SelectSitesViewModelObj { get; set; }

        public bool RefreshOnlyIfChangedOneBay { get; set; }

        public bool RefreshUnconditional { get; set; }

        public bool IsBackground
        {
            get { return _isBackground; }
            set
            {
                // The mode setters flip each other, and this guard ends the chain. Example:
                // IsBackground = true sets IsForeground false, whose setter attempts IsBackground
                // = true, sees no change and returns.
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
            get { return _isForeground; }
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
        #endregion


        #region Constructor

        public RefresheBayDetailsViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Refresh eBay Details";
            SelectSitesViewModelObj = new SelectSitesViewModel(this);

            // Starts in foreground mode; the nested IsBackground = false leaves the default
            // unchanged, so only IsForeground raises an event.
            IsForeground = true;
            RefreshUnconditional = true;
        }

        #endregion

        #region Implementation

        private void ExecuteRefresheBayDetails()
        {
            _sitesSelected = SelectSitesViewModelObj.GetSelectedSites();
            // For an empty selection only an error is set; _canExecute stays true and no worker is
            // created.
            if (_sitesSelected.Count == 0)
            {
                Message = new ErrorMessageType("At least one site must be selected.");
                return;
            }
            // Cleared so a run that never assigns a response is not reported with stale results.
            _useCaseResponse = null;
            _canExecute = false;

            var bw = CreateBackgroundWorker();
            // DoWork reads _sitesSelected and the flags from fields, not this argument, so they
            // are set before the worker starts.
            bw.RunWorkerAsync(this);
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message =
                    new InfoMessageType("Initiated background refresh of eBay details for site(s): " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
                RemoveViewModel(this);
            }
            // Triggers WPF to re-check CanExecute, disabling the bound control during the run.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteRefresheBayDetails()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefresheBayDetailsUseCaseHandler refresheBayDetailsUseCaseHandler = new RefresheBayDetailsUseCaseHandler();
            // The handler is handed this view model only in foreground mode; in background mode it
            // receives null because the view model has been removed.
            _useCaseResponse = refresheBayDetailsUseCaseHandler.RefresheBayDetails(_sitesSelected, RefreshUnconditional,
                IsBackground ? null : this);
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // No message appears when the response is null, but the command is still re-enabled.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("eBayDetails successfully refreshed for site(s): " +
                                                  eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }
            // Through the setter this raises PropertyChanged; the getter then yields a fresh
            // command that sees _canExecute true.
            RefresheBayDetailsCommand = null;
        }
        #endregion
    }
}
