/*
 * Shows five count widgets for one site or for all sites. The constructor and the refresh command
 * both start a background worker. Its DoWork recomputes the stored counts with RefreshCounts, then
 * ShowCounts reads the counts for SelectedSite and hands the same dictionary to every widget.
 * Choosing a site reruns ShowCounts at once on the calling thread, reading the stored counts
 * without recomputing them. Errors from the worker are logged and shown, and the status bar is
 * cleared when it ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The first screen: the five count widgets for one site or all sites, and beside them the list
    /// opened from the item chosen in a widget. Refresh recomputes the stored counts.
    /// </summary>
    public class DashboardViewModel : BaseViewModel
    {
        private BaseViewModel _selectedDashboardWidgetViewModelObj;
        private SiteCodeType? _selectedSite;
        private RelayCommand _refreshCountsCommand;

        public DashboardViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Dashboard";
            IsDisplayCloseButtonVisible = false;

            Sites = GetSitesConfigured();
            DashboardWidgets = new MyObservableCollection<DashboardWidgetViewModel>
            {
                new ActionCenterDashboardWidgetViewModel(this),
                new ListingsDashboardWidgetViewModel(this),
                new OrdersDashboardWidgetViewModel(this),
                new ProductsDashboardWidgetViewModel(this),
                new MyMessagesDashboardWidgetViewModel(this)
            };

            // The constructor returns before any count is read. The widgets are filled only once
            // the worker has run RefreshCounts.
            CreateBackgroundWorker().RunWorkerAsync();
        }

        public MyObservableCollection<DashboardWidgetViewModel> DashboardWidgets { get; private set; }

        /// <summary>
        /// The sites to choose from; none chosen shows the counts of all sites.
        /// </summary>
        public MyObservableCollection<SiteCodeType> Sites { get; private set; }

        public SiteCodeType? SelectedSite
        {
            get { return _selectedSite; }
            set
            {
                SetNotifyingProperty(() => SelectedSite, ref _selectedSite, value);
                // ShowCounts runs on every set, even when the value is unchanged. Null shows the
                // counts of all sites.
                ShowCounts();
            }
        }

        public BaseViewModel SelectedDashboardWidgetViewModelObj
        {
            get { return _selectedDashboardWidgetViewModelObj; }
            set { SetNotifyingProperty(() => SelectedDashboardWidgetViewModelObj, ref _selectedDashboardWidgetViewModelObj, value); }
        }

        public RelayCommand RefreshCountsCommand
        {
            get
            {
                if (_refreshCountsCommand == null)
                {
                    // Each press starts a new worker, and each worker both recomputes and shows
                    // the counts.
                    _refreshCountsCommand = new RelayCommand(p => CreateBackgroundWorker().RunWorkerAsync());
                }
                return _refreshCountsCommand;
            }
        }

        /// <summary>
        /// Recomputes and stores the counts of every configured site, then shows them.
        /// </summary>
        public void RefreshCounts()
        {
            DbManager.RefreshCounts();
            ShowCounts();
        }

        private void ShowCounts()
        {
            // The widgets get the whole dictionary and pick their own counts from it.
            Dictionary<CountIDEnum, DashboardDO> counts = DbManager.GetDashboardCounts(SelectedSite);
            foreach (DashboardWidgetViewModel dashboardWidget in DashboardWidgets)
            {
                dashboardWidget.Initialize(SelectedSite, counts);
            }
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            // Set from the worker thread. RunWorkerCompleted clears it whether the refresh
            // succeeded or failed.
            MainWindowViewModel.Instance.StatusBarMessage = "Refreshing dashboard counts, Please stand by...";
            RefreshCounts();
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MainWindowViewModel.Instance.StatusBarMessage = null;
            // An exception thrown in DoWork does not escape the worker. It arrives here in e.Error
            // instead.
            if (e.Error != null)
            {
                LogManager.LogException(e.Error);
                Message = new ErrorMessageType(e.Error.Message);
            }
        }
    }
}
