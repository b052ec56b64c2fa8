/*
 * Refreshes description templates for the sites picked in a child site-selection view model,
 * running the work on a background worker. The command stores the selection in _sitesSelected,
 * resets _useCaseResponse, sets _canExecute false and starts the worker. In background mode it
 * then announces the start on the main window and removes this view model. DoWork runs the
 * description templates use case handler and assigns _useCaseResponse. RunWorkerCompleted sets
 * _canExecute back to true, shows either a success message naming the sites or the first error
 * message, and replaces the command.
 */
using System.Windows.Input;
using Common;
using eBayAPIManager;
using Main.UseCaseHandlers;
using Main.Helper;

namespace Main.ViewModel
{
    public class RefreshDescriptionTemplatesViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _refreshDescriptionTemplatesCommand;
        private bool _isBackground;
        private bool _isForeground;
        private MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> _sitesSelected;
        /// <summary>
        /// Doubles as the command's CanExecute result; true when idle, false from the start of a
        /// run until RunWorkerCompleted.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;
        #endregion

        #region Properties

        public RelayCommand RefreshDescriptionTemplatesCommand
        {
            get
            {
                // Created on first read; after each run the field is nulled so a new instance is
                // made.
                if (_refreshDescriptionTemplatesCommand == null)
                    _refreshDescriptionTemplatesCommand = new RelayCommand(p => ExecuteRefreshDescriptionTemplates(), p => CanExecuteRefreshDescriptionTemplates());
                return _refreshDescriptionTemplatesCommand;
            }
            set
            {
                _refreshDescriptionTemplatesCommand = value;
                OnPropertyChanged("RefreshDescriptionTemplatesCommand");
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
                // The opposite-value setters would recurse forever without this check. Setting
                // IsForeground true while IsBackground is true stores true and sets IsBackground
                // false. Its nested IsForeground = true finds no change and returns, so each
                // property raises its event once.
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

        public RefreshDescriptionTemplatesViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Refresh Description Templates";
            SelectSitesViewModelObj = new SelectSitesViewModel(this);

            // Only IsForeground raises an event here; the nested IsBackground = false matches the
            // default false and does nothing.
            IsForeground = true;
            RefreshUnconditional = true;
        }

        #endregion

        #region Implementation

        private void ExecuteRefreshDescriptionTemplates()
        {
            _sitesSelected = SelectSitesViewModelObj.GetSelectedSites();
            // Returning here leaves _canExecute true and starts no worker, so the user can fix the
            // selection and retry.
            if (_sitesSelected.Count == 0)
            {
                Message = new ErrorMessageType("At least one site must be selected.");
                return;
            }
            // Without this reset, a run that produces no response would show the previous run's
            // success or error.
            _useCaseResponse = null;
            _canExecute = false;

            var bw = CreateBackgroundWorker();
            // DoWork does not read the argument passed here; it uses _sitesSelected and the mode
            // flags captured above.
            bw.RunWorkerAsync(this);
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message =
                    new InfoMessageType("Initiated background refresh of description templates for site(s): " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
                RemoveViewModel(this);
            }
            // Prompts WPF to re-run CanExecute checks so the disabled state appears at once.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteRefreshDescriptionTemplates()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshDescriptionTemplatesUseCaseHandler refreshDescriptionTemplatesUseCaseHandler = new RefreshDescriptionTemplatesUseCaseHandler();
            // Null goes in as the second argument; this view model is passed only in foreground
            // mode, because in background mode it was removed after the worker started.
            _useCaseResponse = refreshDescriptionTemplatesUseCaseHandler.RefreshDescriptionTemplates(_sitesSelected, null,
                RefreshUnconditional,
                IsBackground ? null : this);
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // If no response was stored, no message is shown, yet the command is still re-enabled
            // below.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("Refresh of description templates" +
                                                  " for site(s): " +
                                                  eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected) +
                                                  " successfully completed.");
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }
            // Setting null raises PropertyChanged; bindings then read the getter, which creates a
            // command that reflects the restored _canExecute.
            RefreshDescriptionTemplatesCommand = null;
        }
        #endregion
    }
}
