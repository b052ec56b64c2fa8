/*
 * Refreshes compatibility data for the sites chosen in a child site-selection view model, running
 * the use case on a background worker. Executing the command snapshots the selected sites into a
 * field, clears the last response and disables the command. It then starts the worker and, in
 * background mode, posts a start notice to the main window and removes this view model. DoWork
 * fills _useCaseResponse from the handler. RunWorkerCompleted turns that field into a success
 * message listing the sites, or the first error message, and re-enables the command.
 */
using System.Windows.Input;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.UseCaseHandlers;
using Main.Helper;

namespace Main.ViewModel
{
    public class RefreshCompatibilitiesViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _refreshCompatibilitiesCommand;
        private bool _isBackground;
        private bool _isForeground;
        private MyObservableCollection<SiteCodeType> _sitesSelected;
        /// <summary>
        /// While false, CanExecuteRefreshCompatibilities reports false and the bound control is
        /// disabled; RunWorkerCompleted sets it back.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;
        #endregion

        #region Properties

        public RelayCommand RefreshCompatibilitiesCommand
        {
            get
            {
                // Lazy creation pairs with the null assignment in RunWorkerCompleted: the next
                // read after a run builds a new command.
                if (_refreshCompatibilitiesCommand == null)
                    _refreshCompatibilitiesCommand = new RelayCommand(p => ExecuteRefreshCompatibilities(), p => CanExecuteRefreshCompatibilities());
                return _refreshCompatibilitiesCommand;
            }
            set
            {
                _refreshCompatibilitiesCommand = value;
                OnPropertyChanged("RefreshCompatibilitiesCommand");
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
                // Needed because each mode setter writes the other: without this check,
                // IsBackground and IsForeground would call each other without end. Example:
                // IsBackground = true sets IsForeground false, which sets IsBackground true again,
                // unchanged, so it stops.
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

        public RefreshCompatibilitiesViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Refresh Compatibilities";
            SelectSitesViewModelObj = new SelectSitesViewModel(this);

            // Foreground is the default, and a refresh runs regardless of other settings unless
            // the user changes RefreshUnconditional.
            IsForeground = true;
            RefreshUnconditional = true;
        }

        #endregion

        #region Implementation

        private void ExecuteRefreshCompatibilities()
        {
            _sitesSelected = SelectSitesViewModelObj.GetSelectedSites();
            // Nothing runs for an empty selection; the user gets an error and the command stays
            // available.
            if (_sitesSelected.Count == 0)
            {
                Message = new ErrorMessageType("At least one site must be selected.");
                return;
            }
            // Reset so a run that ends without a response is not reported with the previous run's
            // result.
            _useCaseResponse = null;
            _canExecute = false;

            var bw = CreateBackgroundWorker();
            // The argument is not used by DoWork, which relies on the fields set above.
            bw.RunWorkerAsync(this);
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message =
                    new InfoMessageType("Initiated background refresh of compatibilities for site(s): " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
                RemoveViewModel(this);
            }
            // Re-queries command state so the disabled state shows while the worker runs.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteRefreshCompatibilities()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshCompatibilitiesUseCaseHandler refreshCompatibilitiesUseCaseHandler = new RefreshCompatibilitiesUseCaseHandler();
            // The second argument is passed as null here; then come the unconditional flag and,
            // only in foreground mode, this view model.
            _useCaseResponse = refreshCompatibilitiesUseCaseHandler.RefreshCompatibilities(_sitesSelected, null,
                RefreshUnconditional,
                IsBackground ? null : this);
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The base handler runs first, before the command state and message are updated.
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("Refresh of compatibilities for site(s): " +
                                                    eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected) +
                                                    " successfully completed.");
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }
            // Nulling through the setter raises PropertyChanged; the getter then builds a fresh
            // command whose CanExecute sees _canExecute true.
            RefreshCompatibilitiesCommand = null;
        }
        #endregion
    }
}
