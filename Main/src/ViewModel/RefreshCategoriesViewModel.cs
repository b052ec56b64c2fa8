/*
 * Runs a refresh of eBay categories for the sites picked in a child site-selection view model,
 * with the work done by a background worker. The command checks the selection, disables itself,
 * starts the worker and, in background mode, posts a notice to the main window and removes this
 * view model. DoWork calls the use case handler and stores its response in a field.
 * RunWorkerCompleted turns that response into a success or error message and re-enables the
 * command. The selected sites, the mode flags and the response are fields shared between the UI
 * thread and the worker.
 */
using System.Windows.Input;
using Common;
using eBayAPIManager;
using Main.UseCaseHandlers;
using Main.Helper;

namespace Main.ViewModel
{
    public class RefreshCategoriesViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _refreshCategoriesCommand;
        private bool _isBackground;
        private bool _isForeground;
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        private MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> _sitesSelected;
        /// <summary>
        /// False only while a refresh is running; the command's CanExecute returns this, so a
        /// second click cannot start an overlapping run.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;
        #endregion

        #region Properties

        public RelayCommand RefreshCategoriesCommand
        {
            get
            {
                // Built lazily here; RunWorkerCompleted nulls the field so the next read creates a
                // fresh command.
                if (_refreshCategoriesCommand == null)
                    _refreshCategoriesCommand = new RelayCommand(p => ExecuteRefreshCategories(), p => CanExecuteRefreshCategories());
                return _refreshCategoriesCommand;
            }
            set
            {
                _refreshCategoriesCommand = value;
                OnPropertyChanged("RefreshCategoriesCommand");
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
                // IsBackground and IsForeground each set the other to the opposite value, and this
                // guard ends the mutual recursion. Example: with IsForeground true, setting
                // IsBackground true stores true and sets IsForeground false. That setter tries
                // IsBackground = true, finds no change and stops, so each property raises its
                // event once.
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

        public RefreshCategoriesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Refresh eBay Categories";
            SelectSitesViewModelObj = new SelectSitesViewModel(this);

            // Only IsForeground raises a change event here, because _isBackground already defaults
            // to false and the nested IsBackground = false call changes nothing.
            IsForeground = true;
            RefreshUnconditional = true;
        }

        #endregion

        #region Implementation

        private void ExecuteRefreshCategories()
        {
            _sitesSelected = SelectSitesViewModelObj.GetSelectedSites();
            // With no site selected the method returns before touching _canExecute, so the command
            // stays enabled and no worker starts.
            if (_sitesSelected.Count == 0)
            {
                Message = new ErrorMessageType("At least one site must be selected.");
                return;
            }
            // Cleared so RunWorkerCompleted cannot report an earlier run's response if this run
            // ends without assigning one.
            _useCaseResponse = null;
            _canExecute = false;

            _backgroundWorker = CreateBackgroundWorker();
            // DoWork ignores this argument and reads _sitesSelected and the mode flags from
            // fields, so they must be set before this call.
            _backgroundWorker.RunWorkerAsync(this);
            if (IsBackground)
            {
                MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background refresh of categories for site(s): " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
                RemoveViewModel(this);
            }
            // Asks WPF to re-evaluate CanExecute at once, so the bound control shows the disabled
            // state while the worker runs.
            CommandManager.InvalidateRequerySuggested();
        }

        private bool CanExecuteRefreshCategories()
        {
            return _canExecute;
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshCategoriesUseCaseHandler refreshCategoriesUseCaseHandler = new RefreshCategoriesUseCaseHandler();
            // The handler receives this view model only in foreground mode; in background mode it
            // gets null, because the view model was removed right after the worker started.
            _useCaseResponse = refreshCategoriesUseCaseHandler.RefreshCategories(_sitesSelected, RefreshUnconditional,
                IsBackground ? null : this);
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("Category refresh for site(s): " +
                                                  eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected) +
                                                  " successfully completed.");
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }
            // Setting null raises PropertyChanged, so bindings re-read the getter, which builds a
            // new RelayCommand whose CanExecute now sees _canExecute as true.
            RefreshCategoriesCommand = null;
        }
        #endregion
    }



}
