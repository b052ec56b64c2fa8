/*
 * Refreshes charity data for the sites picked in a child site-selection view model on a background
 * worker. The command clears any old message and validates the selection. It then disables itself
 * and starts the worker; in background mode it also tells the main window and removes this view
 * model. DoWork calls the charities use case handler and keeps its response in a field.
 * RunWorkerCompleted reads that field on completion to show success or the first error, then
 * re-enables the command.
 */
using System.Windows.Input;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.UseCaseHandlers;
using Main.Helper;

namespace Main.ViewModel
{
    public class RefreshCharitiesViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _refreshCharitiesCommand;
        private bool _isBackground;
        private bool _isForeground;
        private MyObservableCollection<SiteCodeType> _sitesSelected;
        /// <summary>
        /// Gates the command: set false when a run starts and true again in RunWorkerCompleted, so
        /// runs cannot overlap.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;
        #endregion

        #region Properties

        public RelayCommand RefreshCharitiesCommand
        {
            get
            {
                // Lazily created; nulling the property after a run forces a new instance on the
                // next binding read.
                if (_refreshCharitiesCommand == null)
                    _refreshCharitiesCommand = new RelayCommand(p => ExecuteRefreshCharities(), p => CanExecuteRefreshCharities());
                return _refreshCharitiesCommand;
            }
            set
            {
                _refreshCharitiesCommand = value;
                OnPropertyChanged("RefreshCharitiesCommand");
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
                // The two mode properties mirror each other. This equality check stops the
                // recursion after one round trip, e.g. IsForeground = false sets IsBackground
                // true, whose nested IsForeground = false call is a no-op.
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

        public RefreshCharitiesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Refresh Charities";
            SelectSitesViewModelObj = new SelectSitesViewModel(this);

            // Starts in foreground mode; _isBackground is already false, so only IsForeground
            // reports a change.
            IsForeground = true;
            RefreshUnconditional = true;
        }

        #endregion

        #region Implementation

        private void ExecuteRefreshCharities()
        {
            // Cleared first so a message from a previous run does not linger alongside the new
            // one.
            Message = null;

            _sitesSelected = SelectSitesViewModelObj.GetSelectedSites();
            // An empty selection only sets an error; _canExecute stays true and nothing is
            // started.
            if (_sitesSelected.Count == 0)
            {
                Message = new ErrorMessageType("At least one site must be selected.");
                return;
            }

            _canExecute = false;
            var bw = CreateBackgroundWorker();
            // The worker is started before a background-mode view model is removed, so the run
            // continues after the view goes away.
            bw.RunWorkerAsync(this);
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Refresh of Charities for selected sites successfully initiated in the background.");
                RemoveViewModel(this);
            }
            // Forces WPF to re-check CanExecute now that _canExecute is false.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteRefreshCharities()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshCharitiesUseCaseHandler refreshCharitiesUseCaseHandler = new RefreshCharitiesUseCaseHandler();
            // Passes null instead of this in background mode, because the view model is no longer
            // shown.
            _useCaseResponse = refreshCharitiesUseCaseHandler.RefreshCharities(_sitesSelected, RefreshUnconditional,
                IsBackground ? null : this);
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // A null response, such as when DoWork ended without assigning one, produces no
            // message, but the command is still re-enabled.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("Refresh of charities successfully completed for sites: " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }
            // Raising PropertyChanged through the setter makes bindings fetch a new command that
            // reads the restored _canExecute.
            RefreshCharitiesCommand = null;
        }
        #endregion
    }
}
