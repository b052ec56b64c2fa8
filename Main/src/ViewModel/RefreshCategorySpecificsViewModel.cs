using System.Linq;

using System.ComponentModel;

using System.Windows.Input;
using Main.Helper;

using Main.UseCaseHandlers;

using eBayAPIManager.ebaySvc;
using Common;
using eBayAPIManager;



namespace Main.ViewModel
{
    public class RefreshCategorySpecificsViewModel : BaseViewModel
    {
        private Common.MyObservableCollection<SiteCodeType> _sites;


        private RelayCommand _refreshCategorySpecificsCommand;
        private bool _isBackground;
        private bool _isForeground;
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;

        public RefreshCategorySpecificsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Refresh Category Item Specifics";
            SelectSitesViewModelObj = new SelectSitesViewModel(this);
            // Setting IsForeground also sets IsBackground to false, so the screen starts in
            // foreground mode.
            this.IsForeground = true;
            // This value is passed to the handler on every refresh.
            this.RefreshUnconditional = true;
        }

        /// <summary>
        /// Command that starts the refresh of the category specifics.
        /// </summary>
       
        public RelayCommand RefreshCategorySpecificsCommand
        {
            get
            {
                if (_refreshCategorySpecificsCommand == null)
                    _refreshCategorySpecificsCommand = new RelayCommand(
                        p => this.StartRefreshCategorySpecifics(),
                        p => this.CanStartRefreshCategorySpecifics());
                return _refreshCategorySpecificsCommand;
            }
            set
            {
                _refreshCategorySpecificsCommand = value;
                OnPropertyChanged("RefreshCategorySpecificsCommand");
            }
        }

        public SelectSitesViewModel SelectSitesViewModelObj { get; set; }

        public string CategoryID { get; set; }

        private bool _RefreshOnlyIfChangedOneBay = false;
        public bool RefreshOnlyIfChangedOneBay
        {
            get
            {
                return _RefreshOnlyIfChangedOneBay;
            }
            set
            {
                _RefreshOnlyIfChangedOneBay = value;
            }
        }

        private bool _RefreshUnconditional = false;
        public bool RefreshUnconditional
        {
            get
            {
                return _RefreshUnconditional;
            }
            set
            {
                _RefreshUnconditional = value;
            }
        }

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
                    // IsForeground and IsBackground set each other, and the inequality check stops
                    // the recursion after one flip. The two therefore always hold opposite values.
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
                    // This is the mirror of IsBackground's setter. The inner call returns at once
                    // because the value already matches.
                    IsBackground = !value;
                    OnPropertyChanged("IsForeground");
                }
            }
        }

        /// <summary>
        /// Sets up the background worker and starts refreshing the item specifics of the category for the selected site. 
        /// </summary>
        private void StartRefreshCategorySpecifics()
        {
            // Blank or whitespace-only IDs are rejected before the site selection is read.
            if (string.IsNullOrWhiteSpace(CategoryID))
            {
                Message = new ErrorMessageType("Please enter the category ID for which Item Specifics are to be refreshed.");
            }
            else
            {
                // The selection is stored in a field because DoWork passes it to the handler and
                // RunWorkerCompleted names it in the success message.
                _sites = this.SelectSitesViewModelObj.GetSelectedSites();
                // Exactly one site is accepted. Zero and several each get their own message, and
                // no worker is started.
                if (_sites.Count == 0)
                {
                    Message = new ErrorMessageType("Please select the site to which the category belongs.");
                }
                else if (_sites.Count != 1)
                {
                    Message = new ErrorMessageType("Please select ONLY one site to which the category belongs.");
                }
                else
                {
                    // This clears the last run's result, so a run that assigns no response reports
                    // nothing stale on completion.
                    _useCaseResponse = null;
                    // This stays false until RunWorkerCompleted, so the command cannot start a
                    // second refresh while one is running.
                    _canExecute = false;
                    BackgroundWorker backgroundWorker = CreateBackgroundWorker();
                    backgroundWorker.RunWorkerAsync(this);

                    if (this.IsBackground)
                    {
                        //Since the user might have typed in Message somewhere else and the current message from the other view might be being displayed
                        //this message overwrites the message info set in the VM, but is not visible in the current screen, then we will make sure that the
                        //message is always visible when operation is being performed in the Background.
                        MainWindowViewModel.Instance.Message = new InfoMessageType("Initiated background refresh of Category Specifics for site(s): " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sites));
                        //Close out VM because operation is being performed in background.
                        BaseViewModel.RemoveViewModel(this);
                    }
                    //Without the following command button to start refresh does not become disabled.
                    CommandManager.InvalidateRequerySuggested();
                }
            }

        }

        /// <summary>
        /// Checks whether refresh can be started or not.
        /// </summary>
        ///
        private bool CanStartRefreshCategorySpecifics()
        {
            return _canExecute;
        }


        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshCategorySpecificsUseCaseHandler refreshCategorySpecificsUseCaseHandler = new RefreshCategorySpecificsUseCaseHandler();
            //If it is being performed from the Background then no need for progress messages so pass in null, else pass in this
            //so that the progress can be seen.
            _useCaseResponse = refreshCategorySpecificsUseCaseHandler.RefreshCategorySpecifics(_sites, CategoryID, RefreshUnconditional,
                (this.IsBackground) ? null : (IProgressMessageHandler)this);
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The base handling runs first. Only after that is the command re-enabled and the
            // result reported.
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // A null response means DoWork assigned no result, so no message is shown.
            if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                {
                    Message = new InfoMessageType("Refresh of Category Specifics for site(s): " + eBayAPIManagerType.GetSitesSelectedAsCSV(_sites)
                        + " successfully completed.");
                }
                else
                {
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
                }
            }
            // Setting the command to null raises the property change. The next get then builds a
            // new command, and the binding re-reads CanExecute now that _canExecute is true again.
            RefreshCategorySpecificsCommand = null;
        }

    }//class RefreshCategorySpecificsViewModel
}//namespace
