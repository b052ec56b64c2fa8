/*
 * Abstract base for dashboard widgets. It holds a title, a list of items with counts, and the item
 * the user selected, and turns a selection into a detail view on the owning dashboard. Initialize
 * supplies the site and the count map, then asks the subclass to fill in each item's count through
 * SetCount. Setting SelectedDashboardItem starts a background worker whose DoWork calls the
 * subclass's DisplayDetailsForSelectedDashboardItem. That method uses the Show methods to place a
 * products, listings, sales or messages view on the owner.
 */
using System.Collections.Generic;
using Main.Helper;
using Common;
using System.ComponentModel;
using Main.DataObject;
using Main.Model;
using System.Windows;
using Main.DatabaseManager;
using eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public abstract class DashboardWidgetViewModel : BaseViewModel
    {
        private string _dashboardTitle;
        private MyObservableCollection<DashboardWidgetDO> _availableDashboardItems;
        internal int DashboardID;

        /// <summary>
        /// Static, so there is one selected item across every widget instance. That is how a
        /// selection in one widget clears the selection in another (see the setter).
        /// </summary>
        private static DashboardWidgetDO _selectedDashboardItem;
        /// <summary>
        /// Null means no single site, and ShowAmountsVisibility then hides amounts.
        /// </summary>
        private SiteCodeType? _siteCode;

        /// <summary>
        /// Created on the first ShowMyMessages call and reused afterwards, whereas the other Show
        /// methods build a new view each time.
        /// </summary>
        private ShowMyMessagesViewModel showMyMessagesViewModel;

        /// <summary>
        /// Supplied by Initialize and read by subclasses for their counts, so it is null until
        /// Initialize has run.
        /// </summary>
        protected Dictionary<CountIDEnum, DashboardDO> mapOfCountIDEnumToDashboardDOObj;

        #region Properties
        #region BindingProperties
        public string DashboardTitle
        {
            get
            {
                return _dashboardTitle;
            }

            set
            {
                if (_dashboardTitle != value)
                {
                    _dashboardTitle = value;
                    OnPropertyChanged("DashboardTitle");
                }
            }
        }

        public MyObservableCollection<DashboardWidgetDO> AvailableDashboardItems
        {
            get
            {
                return _availableDashboardItems;
            }

            set
            {
                if (_availableDashboardItems != value)
                {
                    _availableDashboardItems = value;
                    OnPropertyChanged("AvailableDashboardItems");
                }
            }
        }

        public DashboardWidgetDO SelectedDashboardItem
        {
            get
            {
                return _selectedDashboardItem;
            }

            set
            {
                if (_selectedDashboardItem != value)
                {
                    // Example: widget A has item X selected and the user picks Y in widget B. B's
                    // setter sets A.SelectedDashboardItem to null. In that nested call the value
                    // is null, so it clears the static field and notifies A without recursing. B
                    // then stores Y and starts loading.
                    if (_selectedDashboardItem != null && _selectedDashboardItem.Owner != null && value != null)
                    {
                        _selectedDashboardItem.Owner.SelectedDashboardItem = null;
                    }

                    _selectedDashboardItem = value;
                    OnPropertyChanged("SelectedDashboardItem");

                    // Details load only for a non-null selection on a widget that has an owner;
                    // clearing the selection loads nothing.
                    if (value != null && Owner != null)
                    {
                        DisplayDetailsForSelectedDashboardItemInBG();
                    }
                }
            }
        }

        public string ShowAmountsVisibility
        {
            get
            {
                // Returns the Visibility name as a string: "Collapsed" when there is no site and
                // "Visible" otherwise.
                return SiteCode == null ? Visibility.Collapsed.ToString() : Visibility.Visible.ToString();
            }
        }
        #endregion

        protected SiteCodeType? SiteCode
        {
            get 
            {
                return _siteCode;
            }

            set 
            {
                if (_siteCode != value)
                { 
                    _siteCode = value;
                    OnPropertyChanged("SiteCode");
                    // ShowAmountsVisibility is derived from SiteCode, so its change is raised as
                    // well.
                    OnPropertyChanged("ShowAmountsVisibility");
                }
            }
        }
        #endregion

        public DashboardWidgetViewModel(BaseViewModel owner, int dashboardID, string dashboardTitle)
            : base(owner)
        {
            this.DashboardID = dashboardID;
            DashboardTitle = dashboardTitle;

            AvailableDashboardItems = new MyObservableCollection<DashboardWidgetDO>();
        }

        public void Initialize(SiteCodeType? siteCode, Dictionary<CountIDEnum, DashboardDO> mapOfCountIDEnumToDashboardDOObj)
        {
            // Assigned to the field directly, so no SiteCode or ShowAmountsVisibility change
            // notification is raised here.
            this._siteCode = siteCode;
            this.mapOfCountIDEnumToDashboardDOObj = mapOfCountIDEnumToDashboardDOObj;

            //  count may be different for each site hence do this here
            //
            foreach (DashboardWidgetDO childDashboardObj in AvailableDashboardItems)
            {
                SetCount(childDashboardObj);
            }
        }

        #region Display methods
        protected void ShowProducts(string sql, List<object> parameterValues)
        {
            // Builds a new view, initializes it with the filter and values, then makes it the
            // owner's selected view. Owner is cast with as, so an owner that is not a
            // DashboardViewModel causes a NullReferenceException.
            ShowProductsViewModel showProductDashboard = new ShowProductsViewModel(this);
            showProductDashboard.Initialize(sql, parameterValues);

            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj = showProductDashboard;
        }

        protected void ShowListings(string sql, List<object> parameterValues)
        {
            ShowListingsViewModel showListingDashboard = new ShowListingsViewModel(this);
            showListingDashboard.Initialize(sql, parameterValues);

            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj = showListingDashboard;
        }

        protected void ShowTransactions(string sql, List<object> parameterValues)
        {
            ShowSalesViewModel showTransactionsDashboard = new ShowSalesViewModel(this);
            showTransactionsDashboard.Initialize(sql, parameterValues);

            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj = showTransactionsDashboard;
        }

        protected void ShowMyMessages(string sql, List<object> parameterValues)
        {
            if (showMyMessagesViewModel == null)
            {
                showMyMessagesViewModel = new ShowMyMessagesViewModel(this);
            }

            showMyMessagesViewModel.Initialize(sql, parameterValues);
            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj = showMyMessagesViewModel;
        }
        #endregion

        #region Interface methods
        protected abstract void SetCount(DashboardWidgetDO dashboardDO);
        protected abstract void DisplayDetailsForSelectedDashboardItem();
        #endregion

        private void DisplayDetailsForSelectedDashboardItemInBG()
        {
            // Set before the worker starts and cleared in RunWorkerCompleted, so the status bar
            // shows the item title while the view loads.
            MainWindowViewModel.Instance.StatusBarMessage = string.Format("Loading view: '{0}', Please stand by...", SelectedDashboardItem.ObjTitle);

            BackgroundWorker backgroundWorker = CreateBackgroundWorker();
            backgroundWorker.RunWorkerAsync();
        }
  
        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            base.DoWork(sender, e);
            // Runs the subclass's display logic after the base DoWork handling.
            DisplayDetailsForSelectedDashboardItem();
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            MainWindowViewModel.Instance.StatusBarMessage = null;
        }
    }
}
