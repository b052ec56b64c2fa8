/*
 * Drives the Manage Sales screen: it owns a query panel, a sales result grid, a folder tree and an
 * optional folder editor, and routes user actions between them. A search reads the query panel's
 * field, operator and values, turns them into a SQL condition and loads the result grid on the
 * calling thread. Selecting a folder loads the same grid on a background worker, using the SQL
 * stored on that folder. The built-in folder tree is assembled in memory as nested FolderDO
 * objects whose IDs encode their parent and whose filters are WHERE fragments from DbManager;
 * their counts are filled recursively by a separate call. Each folder create, edit, rename or
 * delete opens a FolderEditorViewModel in the editor slot, and when the editor closes with a
 * result the folder tree is reinitialized.
 */
using Common;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.DatabaseManager;
using Main.Helper;
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows;

namespace Main.ViewModel
{
    public class ManageSalesViewModel : BaseViewModel, IImplementsFolderManagement
    {
        private const int COUNTS_UPDATE_FREQUENCY_IN_MINS = 10;

        #region Private members and public properties

        private RelayCommand _searchCommand;
        /// <summary>
        /// Holds the FolderEditorViewModel that is open, or null when none is. It is typed as
        /// BaseViewModel, so only RequestClose and base members are used on it here.
        /// </summary>
        private BaseViewModel _manageSalesViewModelExObj = null;
        private NewFoldersViewModel _newFoldersViewModelObj;

        /// <summary>
        /// Created on first read and reused afterwards. The command parameter is ignored, and each
        /// execution runs Search.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                    _searchCommand = new RelayCommand((p) => Search());
                return _searchCommand;
            }
        }

        public BaseViewModel ManageSalesViewModelExObj
        {
            get { return _manageSalesViewModelExObj; }

            // Also raises a change for the visibility property. That property is computed from
            // this one and has no field of its own that could notify.
            private set
            {
                SetNotifyingProperty(() => this.ManageSalesViewModelExObj, ref _manageSalesViewModelExObj, value);
                OnPropertyChanged("ManageSalesViewModelExObjVisibility");
            }
        }

        private SalesQueryViewModel _salesQueryViewModelObj;
        /// <summary>
        /// Returns the enum name as a string, "Visible" or "Collapsed", so the binding receives
        /// text rather than a Visibility value. The editor area is shown only while an editor is
        /// open.
        /// </summary>
        public string ManageSalesViewModelExObjVisibility
        {
            get
            {
                if (ManageSalesViewModelExObj != null)
                {
                    return Visibility.Visible.ToString();
                }

                return Visibility.Collapsed.ToString();
            }
        }
        public SalesQueryViewModel SalesQueryViewModelObj
        {
            get { return _salesQueryViewModelObj; }
            // Set only in the constructor, so the setter raises no change notification.
            private set { _salesQueryViewModelObj = value; }
        }

        /// <summary>
        /// Folder tree for sales folders. Cleanup cleans it up, and the editor close handler
        /// reinitializes it after a change.
        /// </summary>
        public NewFoldersViewModel NewFoldersViewModelObj
        {
            get { return _newFoldersViewModelObj; }
            set
            {
                SetNotifyingProperty(() => this.NewFoldersViewModelObj, ref _newFoldersViewModelObj, value);
            }
        }

        /// <summary>
        /// Root list of built-in folders. BuildListOfSystemFolders replaces the whole collection
        /// instead of clearing it, so bindings get a property change and any earlier reference
        /// keeps the old tree.
        /// </summary>
        private MyObservableCollection<FolderDO> _availableSystemFolders = new MyObservableCollection<FolderDO>();

        public MyObservableCollection<FolderDO> AvailableSystemFolders
        {
            get { return _availableSystemFolders; }
            set
            {
                SetNotifyingProperty(() => this.AvailableSystemFolders, ref _availableSystemFolders, value);
            }
        }

        private FolderDO _selectedFolder = null;
        public FolderDO SelectedFolder
        {
            get { return _selectedFolder; }
            // ShowSalesForSelectedFolder is called on every set, whatever SetNotifyingProperty
            // did. Setting the same folder again reloads it, and setting null returns without
            // touching the grid.
            set
            {
                SetNotifyingProperty(() => this.SelectedFolder, ref _selectedFolder, value);
                ShowSalesForSelectedFolder();
            }
        }

        private ShowSalesViewModel _showSalesViewModelObj = null;
        /// <summary>
        /// Result grid shared by searches and folder selections. Whichever ran last decides its
        /// rows and its ViewTitle.
        /// </summary>
        public ShowSalesViewModel ShowSalesViewModelObj
        {
            get { return _showSalesViewModelObj; }
            private set { SetNotifyingProperty(() => this.ShowSalesViewModelObj, ref _showSalesViewModelObj, value); }
        }

        private DateTime? _countsLastUpdateTime = null;
        public DateTime? CountsLastUpdateTime
        {
            get { return _countsLastUpdateTime; }
            // Compares nullable values, so a change to or from null also notifies, and setting an
            // equal time raises nothing.
            private set
            {
                if (_countsLastUpdateTime != value)
                {
                    _countsLastUpdateTime = value;
                    OnPropertyChanged("CountsLastUpdateTime");
                }
            }
        }

        private ManualResetEvent _stopRefreshing = new ManualResetEvent(false);

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// All children are created here, before any command can run. Search, SelectedFolder and
        /// the folder methods therefore rely on SalesQueryViewModelObj, ShowSalesViewModelObj and
        /// NewFoldersViewModelObj being non-null.
        /// </summary>
        public ManageSalesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Sales";

            ShowSalesViewModelObj = new ShowSalesViewModel(this);
            ShowSalesViewModelObj.IsDisplayCloseButtonVisible = false;

            SalesQueryViewModelObj = new SalesQueryViewModel(this);
            NewFoldersViewModelObj = new NewFoldersViewModel(this, FolderTypeEnum.Sales);
        }

        /// <summary>
        /// Base cleanup runs first. The close handler is then detached from any open editor, so
        /// that editor no longer holds this instance through the event, and the folder tree is
        /// cleaned up. The result grid and the query panel get no cleanup here.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (this.ManageSalesViewModelExObj != null)
            {
                this.ManageSalesViewModelExObj.RequestClose -= new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
            }

            if(NewFoldersViewModelObj != null)
            {
                NewFoldersViewModelObj.Cleanup();
            }
        }

        #endregion

        #region Search Related

        /// <summary>
        /// GenerateSearchSqlCondition returns an error text, empty on success, and gives the SQL
        /// condition through its out parameter. A non-blank text is shown as an error, and the grid
        /// keeps its previous contents and title.
        /// </summary>
        private void Search()
        {
            Message = new InfoMessageType("Searching. Please stand by...");

            QueryFieldDO selectedQueryField = SalesQueryViewModelObj.SelectedQueryField;
            QueryOperator selectedOperator = SalesQueryViewModelObj.SelectedOperator;
            object value1 = SalesQueryViewModelObj.Value1ToSearch;
            object value2 = SalesQueryViewModelObj.Value2ToSearch;
            string sqlQuery;

            string result = QueryViewModel.GenerateSearchSqlCondition(selectedQueryField, selectedOperator, value1, value2, out sqlQuery);
            if (!string.IsNullOrWhiteSpace(result))
            {
                Message = new ErrorMessageType(result);
            }
            else
            {
                // The title is set before loading and replaced after it, so it reads "Search
                // Results" whether Initialize succeeded or threw.
                ShowSalesViewModelObj.ViewTitle = "Searching. Please stand by...";

                try
                {
                    // Any exception from loading is reported with one fixed invalid-value message,
                    // and its detail is dropped. Message is cleared only on success, which removes
                    // the searching notice.
                    ShowSalesViewModelObj.Initialize(sqlQuery, null);
                    Message = null;
                }
                catch (Exception)
                {
                    Message = new ErrorMessageType("The value entered is not valid.");
                }

                ShowSalesViewModelObj.ViewTitle = "Search Results";
            }
        }

        #endregion

        #region Custom Folders Overrides

        /// <summary>
        /// Starts the folder load on a background worker and returns at once. The grid is filled in
        /// DoWork and titled in RunWorkerCompleted.
        /// </summary>
        private void ShowSalesForSelectedFolder()
        {
            if (SelectedFolder == null)
            {
                return;
            }

            // RunWorkerAsync does not wait for the work, so this notice is cleared a few lines
            // later while loading is still running. The "Loading: title" view title is what stays
            // up until the worker completes.
            Message = new InfoMessageType("Loading. Please wait...");
            ShowSalesViewModelObj.ViewTitle = "Loading: " + SelectedFolder.Title;

            BackgroundWorker worker = this.CreateBackgroundWorker();
            // The mode is handed to the worker as its argument. This class's DoWork override does
            // not read it and always loads the selected folder after base.DoWork.
            RunModeEnum mode = RunModeEnum.ShowSales;
            worker.RunWorkerAsync(mode);

            Message = null;
        }

        /// <summary>
        /// Builds the fixed tree: All Sales over Un-archived and Archived, four status folders
        /// under Un-archived, and age and buyer levels below those. It returns the new
        /// AvailableSystemFolders. Each call creates fresh objects and reruns the buyer query, so
        /// the buyer folders reflect the database at build time. Counts are not filled here;
        /// ComputeCountForFolder does that.
        /// </summary>
        internal MyObservableCollection<FolderDO> BuildListOfSystemFolders()
        {
            this.AvailableSystemFolders = new MyObservableCollection<FolderDO>();

            // FolderID 1 is the root of the ID scheme: each child gets its parent's ID times 1000
            // plus its position. For example, Un-archived is 1*1000+1 = 1001, and its first child
            // is 1001*1000+1 = 1001001.
            FolderDO allSales = new FolderDO();
            allSales.FolderID = 1;
            allSales.Title = "All Sales";
            allSales.FolderType = FolderTypeEnum.Sales;
            allSales.IsSystem = true;
            allSales.DisplayOrder = 1;
            // The root filter is the plain transactions clause with no archive test, so it spans
            // archived and un-archived sales. Here, as in every built-in folder, the list SQL and
            // the count SQL are built from the same fragment.
            allSales.SQLStatement = DbManager.GetCountOfTransactionsWhereClause(null);
            allSales.CountSQLStatement = DbManager.GetCountOfTransactionsWhereClause(null);
            allSales.DateCreated = DateTime.Now;

            AvailableSystemFolders.Add(allSales);
            AddSubFoldersOfAllSales(allSales);

            return AvailableSystemFolders;
        }

        /// <summary>
        /// Adds the two archive-state folders under All Sales and then expands only Un-archived;
        /// Archived gets no children.
        /// </summary>
        private void AddSubFoldersOfAllSales(FolderDO allSales)
        {
            // The prefix comes from the database layer, so the IsArchived test added below names
            // the Orders table the same way that layer does.
            string ordersTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);

            FolderDO unshippedFolderDO = null;

            //1. UnArchived Folder
            var UnArchivedFolderDO = new FolderDO();
            UnArchivedFolderDO.FolderID = allSales.FolderID * 1000 + 1;
            UnArchivedFolderDO.ParentFolderID = allSales.FolderID;
            UnArchivedFolderDO.Title = "Un-archived";
            UnArchivedFolderDO.FolderType = FolderTypeEnum.Sales;
            UnArchivedFolderDO.IsSystem = true;
            UnArchivedFolderDO.DisplayOrder = 1;
            UnArchivedFolderDO.SQLStatement = DbManager.GetCountOfTransactionsWhereClause(null) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            UnArchivedFolderDO.CountSQLStatement = DbManager.GetCountOfTransactionsWhereClause(null) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            UnArchivedFolderDO.DateCreated = DateTime.Now;

            allSales.SubFolders.Add(UnArchivedFolderDO);

            //2. Archived Folder
            unshippedFolderDO = new FolderDO();
            unshippedFolderDO.FolderID = allSales.FolderID * 1000 + 2;
            unshippedFolderDO.ParentFolderID = allSales.FolderID;
            unshippedFolderDO.Title = "Archived";
            unshippedFolderDO.FolderType = FolderTypeEnum.Sales;
            unshippedFolderDO.IsSystem = true;
            unshippedFolderDO.DisplayOrder = 2;
            // Archived starts from a different base clause, GetCountOfArchivedOrdersWhereClause,
            // and tests IsArchived = 'true'. It gets ID 1002 and is added second.
            unshippedFolderDO.SQLStatement = DbManager.GetCountOfArchivedOrdersWhereClause(null) + " AND " + ordersTablePrefix + ".IsArchived = 'true'";
            unshippedFolderDO.CountSQLStatement = DbManager.GetCountOfArchivedOrdersWhereClause(null) + " AND " + ordersTablePrefix + ".IsArchived = 'true'";
            unshippedFolderDO.DateCreated = DateTime.Now;

            allSales.SubFolders.Add(unshippedFolderDO);

            // The same Un-archived object already placed in allSales.SubFolders is passed on, so
            // the status folders attach to it inside the tree.
            AddSubFoldersOfUnArchivedSales(UnArchivedFolderDO);
        }

        /// <summary>
        /// Adds four status folders under Un-archived; with parent 1001 their IDs are 1001001 to
        /// 1001004. Each combines its status clause with IsArchived = 'false', and then the first
        /// two are expanded further.
        /// </summary>
        private void AddSubFoldersOfUnArchivedSales(FolderDO UnArchivedFolderDO)
        {
            string ordersTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);

            FolderDO unshippedFolderDO = null;

            //1. Not Paid, Not Shipped Folder
            unshippedFolderDO = new FolderDO();
            // Here unshippedFolderDO is the Not Paid, Not Shipped folder. It is kept for the By
            // Age and By Buyer expansion at the end of this method.
            unshippedFolderDO.FolderID = UnArchivedFolderDO.FolderID * 1000 + 1;
            unshippedFolderDO.ParentFolderID = UnArchivedFolderDO.FolderID;
            unshippedFolderDO.Title = "Not Paid, Not Shipped";
            unshippedFolderDO.FolderType = FolderTypeEnum.Sales;
            unshippedFolderDO.IsSystem = true;
            unshippedFolderDO.DisplayOrder = 1;
            // Arguments four to six are null here. The By Age folders fill arguments four and five
            // and the buyer folders fill argument six, so this is the widest form of the unpaid
            // clause.
            unshippedFolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            unshippedFolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            unshippedFolderDO.DateCreated = DateTime.Now;

            UnArchivedFolderDO.SubFolders.Add(unshippedFolderDO);

            //2. Paid, Not Shipped Folder
            var paidnotshippedFolderDO = new FolderDO();
            paidnotshippedFolderDO.FolderID = UnArchivedFolderDO.FolderID * 1000 + 2;
            paidnotshippedFolderDO.ParentFolderID = UnArchivedFolderDO.FolderID;
            paidnotshippedFolderDO.Title = "Paid, Not Shipped";
            paidnotshippedFolderDO.FolderType = FolderTypeEnum.Sales;
            paidnotshippedFolderDO.IsSystem = true;
            paidnotshippedFolderDO.DisplayOrder = 2;
            paidnotshippedFolderDO.SQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, null, null) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            paidnotshippedFolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, null, null) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            paidnotshippedFolderDO.DateCreated = DateTime.Now;

            UnArchivedFolderDO.SubFolders.Add(paidnotshippedFolderDO);

            //3. Paid and Shipped Folder
            var paidandshippedFolderDO = new FolderDO();
            paidandshippedFolderDO.FolderID = UnArchivedFolderDO.FolderID * 1000 + 3;
            paidandshippedFolderDO.ParentFolderID = UnArchivedFolderDO.FolderID;
            paidandshippedFolderDO.Title = "Paid & Shipped";
            paidandshippedFolderDO.FolderType = FolderTypeEnum.Sales;
            paidandshippedFolderDO.IsSystem = true;
            paidandshippedFolderDO.DisplayOrder = 3;
            paidandshippedFolderDO.SQLStatement = DbManager.GetCountOfAllPaidAndShippedOrdersWhereClause(null, false, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            paidandshippedFolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidAndShippedOrdersWhereClause(null, false, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            paidandshippedFolderDO.DateCreated = DateTime.Now;

            UnArchivedFolderDO.SubFolders.Add(paidandshippedFolderDO);

            //3.5 Reimbursed
            paidandshippedFolderDO = new FolderDO();
            paidandshippedFolderDO.FolderID = UnArchivedFolderDO.FolderID * 1000 + 4;
            paidandshippedFolderDO.ParentFolderID = UnArchivedFolderDO.FolderID;
            paidandshippedFolderDO.Title = "Reimbursed";
            paidandshippedFolderDO.FolderType = FolderTypeEnum.Sales;
            paidandshippedFolderDO.IsSystem = true;
            paidandshippedFolderDO.DisplayOrder = 4;
            paidandshippedFolderDO.SQLStatement = DbManager.GetCountOfReimbursedOrdersWhereClause(null, false, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            paidandshippedFolderDO.CountSQLStatement = DbManager.GetCountOfReimbursedOrdersWhereClause(null, false, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            paidandshippedFolderDO.DateCreated = DateTime.Now;

            UnArchivedFolderDO.SubFolders.Add(paidandshippedFolderDO);

            //4. Sub Folders of UnPaidUnshipped Folder
            AddSubFoldersOfNotPaidNotShipped(unshippedFolderDO);

            //5. Sub Folders of Paid, Not Shipped Folder
            AddSubFoldersOfPaidNotShipped(paidnotshippedFolderDO);
        }

        /// <summary>
        /// Adds two grouping folders under Not Paid, Not Shipped: By Age (parent ID*1000+1) and By
        /// Buyer (parent ID*1000+2). Both carry exactly the parent's clause, so opening either
        /// lists the same orders as the parent, and each is then filled with its own children.
        /// </summary>
        private void AddSubFoldersOfNotPaidNotShipped(FolderDO NotPaidNotShippedFolderDO)
        {
            string ordersTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);

            //1. By Age Folder
            var ageFolderDO = new FolderDO();
            ageFolderDO.FolderID = NotPaidNotShippedFolderDO.FolderID * 1000 + 1;
            ageFolderDO.ParentFolderID = NotPaidNotShippedFolderDO.FolderID;
            ageFolderDO.Title = "By Age";
            ageFolderDO.FolderType = FolderTypeEnum.Sales;
            ageFolderDO.IsSystem = true;
            ageFolderDO.DisplayOrder = 1;
            ageFolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            ageFolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            ageFolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedFolderDO.SubFolders.Add(ageFolderDO);

            //2. By Buyer Folder
            var buyerFolderDO = new FolderDO();
            buyerFolderDO.FolderID = NotPaidNotShippedFolderDO.FolderID * 1000 + 2;
            buyerFolderDO.ParentFolderID = NotPaidNotShippedFolderDO.FolderID;
            buyerFolderDO.Title = "By Buyer";
            buyerFolderDO.FolderType = FolderTypeEnum.Sales;
            buyerFolderDO.IsSystem = true;
            buyerFolderDO.DisplayOrder = 1;
            buyerFolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            buyerFolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            buyerFolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedFolderDO.SubFolders.Add(buyerFolderDO);

            //3. "Age" Folder contents
            AddSubFoldersOfNotPaidNotShippedByAge(ageFolderDO);

            //4. "Buyer" Folder contents
            AddSubFoldersOfNotPaidNotShippedByBuyer(buyerFolderDO);
        }

        /// <summary>
        /// Adds five age folders, IDs parent*1000+1 to +5. Their numeric argument pairs are 0–6,
        /// 7–13, 14–20, 21–27, and finally 28 with null, and these line up with the titles from
        /// under a week to over four weeks. The one variable is reused for each new object after
        /// the previous one has been added.
        /// </summary>
        private void AddSubFoldersOfNotPaidNotShippedByAge(FolderDO NotPaidNotShippedByAgeFolderDO)
        {
            string ordersTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);

            //1. age 1
            FolderDO age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = NotPaidNotShippedByAgeFolderDO.FolderID * 1000 + 1;
            age1FolderDO.ParentFolderID = NotPaidNotShippedByAgeFolderDO.FolderID;
            age1FolderDO.Title = "Less than a week";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 1;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 0, 6, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 0, 6, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedByAgeFolderDO.SubFolders.Add(age1FolderDO);

            //2. age 2
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = NotPaidNotShippedByAgeFolderDO.FolderID * 1000 + 2;
            age1FolderDO.ParentFolderID = NotPaidNotShippedByAgeFolderDO.FolderID;
            age1FolderDO.Title = "Between one and two weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 2;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 7, 13, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 7, 13, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedByAgeFolderDO.SubFolders.Add(age1FolderDO);

            //3. age 3
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = NotPaidNotShippedByAgeFolderDO.FolderID * 1000 + 3;
            age1FolderDO.ParentFolderID = NotPaidNotShippedByAgeFolderDO.FolderID;
            age1FolderDO.Title = "Between two and three weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 3;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 14, 20, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 14, 20, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedByAgeFolderDO.SubFolders.Add(age1FolderDO);

            //4. age 4
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = NotPaidNotShippedByAgeFolderDO.FolderID * 1000 + 4;
            age1FolderDO.ParentFolderID = NotPaidNotShippedByAgeFolderDO.FolderID;
            age1FolderDO.Title = "Between three and four weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 4;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 21, 27, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 21, 27, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedByAgeFolderDO.SubFolders.Add(age1FolderDO);

            //5. age 5
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = NotPaidNotShippedByAgeFolderDO.FolderID * 1000 + 5;
            age1FolderDO.ParentFolderID = NotPaidNotShippedByAgeFolderDO.FolderID;
            age1FolderDO.Title = "More than four weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 5;
            // Only this folder passes null as its second bound. The other four pass closed pairs
            // that do not overlap.
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 28, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, 28, null, null, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            NotPaidNotShippedByAgeFolderDO.SubFolders.Add(age1FolderDO);
        }

        /// <summary>
        /// Runs a query while the tree is being built. The query is the transactions count SQL
        /// (second argument true here, false in ComputeCountForFolder) joined with the unpaid
        /// clause whose last argument is true. One folder is made for each returned row, in row
        /// order. The rows must have a BuyerUserID column, and an empty result adds no folders.
        /// </summary>
        private void AddSubFoldersOfNotPaidNotShippedByBuyer(FolderDO NotPaidNotShippedByBuyerFolderDO)
        {
            string ordersTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);

            string sql = DbManager.GetTransactionsViewCountSQL(null, true) + " AND " + DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, null, true);
            DataTable getGPOrdersTbl = DbManager.ExecuteSelectSQL(sql, null, null, null, true, null);

            int count = 0;
            foreach (DataRow getGPOrdersTblRow in getGPOrdersTbl.Rows)
            {
                // count starts at 0 and is increased before it is used. The first buyer therefore
                // gets ID parent*1000+1 and DisplayOrder 1, and the second gets +2.
                count++;
                // The as cast yields null for a database null or a non-string value. That null
                // then becomes both the folder title and the buyer argument to the clause builder.
                string buyerUserID = getGPOrdersTblRow["BuyerUserID"] as string;

                var buyerFolderDO = new FolderDO();
                buyerFolderDO.FolderID = NotPaidNotShippedByBuyerFolderDO.FolderID * 1000 + count;
                buyerFolderDO.ParentFolderID = NotPaidNotShippedByBuyerFolderDO.FolderID;
                buyerFolderDO.Title = buyerUserID;
                buyerFolderDO.FolderType = FolderTypeEnum.Sales;
                buyerFolderDO.IsSystem = true;
                buyerFolderDO.DisplayOrder = count;
                // The buyer ID goes into the sixth argument, which the By Buyer folder itself
                // leaves null, so each child differs from its parent only by that value.
                buyerFolderDO.SQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, buyerUserID, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
                buyerFolderDO.CountSQLStatement = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(null, false, false, null, null, buyerUserID, false) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
                buyerFolderDO.DateCreated = DateTime.Now;

                NotPaidNotShippedByBuyerFolderDO.SubFolders.Add(buyerFolderDO);
            }
        }

        /// <summary>
        /// Uses the same five age spans as the unpaid branch, but built from
        /// GetCountOfAllPaidUnshippedOrdersWhereClause, which takes only the two bounds. With
        /// parent 1001002 the IDs run from 1001002001 to 1001002005. This branch has no buyer
        /// grouping.
        /// </summary>
        private void AddSubFoldersOfPaidNotShipped(FolderDO PaidNotShippedFolderDO)
        {
            string ordersTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);

            //1. age 1
            FolderDO age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = PaidNotShippedFolderDO.FolderID * 1000 + 1;
            age1FolderDO.ParentFolderID = PaidNotShippedFolderDO.FolderID;
            age1FolderDO.Title = "Less than a week";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 1;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 0, 6) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 0, 6) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            PaidNotShippedFolderDO.SubFolders.Add(age1FolderDO);

            //2. age 2
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = PaidNotShippedFolderDO.FolderID * 1000 + 2;
            age1FolderDO.ParentFolderID = PaidNotShippedFolderDO.FolderID;
            age1FolderDO.Title = "Between one and two weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 2;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 7, 13) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 7, 13) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            PaidNotShippedFolderDO.SubFolders.Add(age1FolderDO);

            //3. age 3
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = PaidNotShippedFolderDO.FolderID * 1000 + 3;
            age1FolderDO.ParentFolderID = PaidNotShippedFolderDO.FolderID;
            age1FolderDO.Title = "Between two and three weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 3;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 14, 20) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 14, 20) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            PaidNotShippedFolderDO.SubFolders.Add(age1FolderDO);

            //4. age 4
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = PaidNotShippedFolderDO.FolderID * 1000 + 4;
            age1FolderDO.ParentFolderID = PaidNotShippedFolderDO.FolderID;
            age1FolderDO.Title = "Between three and four weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 4;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 21, 27) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 21, 27) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            PaidNotShippedFolderDO.SubFolders.Add(age1FolderDO);

            //5. age 5
            age1FolderDO = new FolderDO();
            age1FolderDO.FolderID = PaidNotShippedFolderDO.FolderID * 1000 + 5;
            age1FolderDO.ParentFolderID = PaidNotShippedFolderDO.FolderID;
            age1FolderDO.Title = "More than four weeks";
            age1FolderDO.FolderType = FolderTypeEnum.Sales;
            age1FolderDO.IsSystem = true;
            age1FolderDO.DisplayOrder = 5;
            age1FolderDO.SQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 28, null) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.CountSQLStatement = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(null, false, false, 28, null) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";
            age1FolderDO.DateCreated = DateTime.Now;

            PaidNotShippedFolderDO.SubFolders.Add(age1FolderDO);
        }

        #endregion

        /// <summary>
        /// Runs on the worker thread. base.DoWork is called first, and then the grid is loaded from
        /// SelectedFolder as it stands at that moment, not as it was when the worker started.
        /// </summary>
        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            base.DoWork(sender, e);
            ShowSalesViewInBG();
        }

        /// <summary>
        /// Runs after the work finishes. An exception from DoWork arrives in e.Error and is shown
        /// with its full ToString text. Otherwise the title becomes the current folder's title; if
        /// the selection is now null, the title keeps its Loading text.
        /// </summary>
        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            if (e.Error != null)
            {
                Message = new ErrorMessageType(e.Error.ToString());
            }
            else if (this.SelectedFolder != null)
                ShowSalesViewModelObj.ViewTitle = this.SelectedFolder.Title;
        }

        #region Method for Generating Counts

        /// <summary>
        /// Fills ItemCount for a folder and then, depth first, for every folder beneath it, running
        /// one count query per folder. A folder with ID 0 or below gets an empty count and no
        /// query, but its children are still visited. A failing query leaves "???" for that folder
        /// only, and the walk continues.
        /// </summary>
        public void ComputeCountForFolder(FolderDO folder)
        {
            string totalOrdersStr = string.Empty;
            if (folder.FolderID > 0)
            {
                try
                {
                    // The folder's CountSQLStatement is appended with AND to the transactions
                    // count SQL, so the stored fragment must be a condition that can follow that
                    // base query.
                    string sqlToGetTotalRecords = DbManager.GetTransactionsViewCountSQL(null, false) + " AND " + folder.CountSQLStatement;
                    // ItemCount is a string, so the numeric result is converted here, which lets
                    // the "???" marker share the same field.
                    totalOrdersStr = DbManager.ExecuteCountSQL(sqlToGetTotalRecords, null, null, null, true).ToString();
                }
                catch (Exception)
                {
                    totalOrdersStr = "???";
                }
            }
            folder.ItemCount = totalOrdersStr;

            foreach (FolderDO subfolder in folder.SubFolders)
            {
                this.ComputeCountForFolder(subfolder);
            }
        }
        #endregion

        #region Helper Functions 

        /// <summary>
        /// Called only from DoWork, so Initialize runs off the UI thread. It uses SQLStatement, not
        /// CountSQLStatement, although the built-in folders set both to the same text.
        /// </summary>
        private void ShowSalesViewInBG()
        {
            ShowSalesViewModelObj.Initialize(SelectedFolder.SQLStatement, null);
        }
        #endregion

        #region Folder Management

        /// <summary>
        /// Opens the editor with no current folder. Assigning ManageSalesViewModelExObj also makes
        /// the editor area visible, and the handler is attached after the assignment so that it is
        /// on the new editor.
        /// </summary>
        public void CreateRuleBasedFolder()
        {
            this.ManageSalesViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Sales, CommandNameEnum.CreateRuleBasedFolder, null);
            this.ManageSalesViewModelExObj.RequestClose += new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
        }

        /// <summary>
        /// Same as the rule-based case, but with the user-managed command.
        /// </summary>
        public void CreateUserManagedFolder()
        {
            this.ManageSalesViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Sales, CommandNameEnum.CreateUserManagedFolder, null);
            this.ManageSalesViewModelExObj.RequestClose += new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
        }

        /// <summary>
        /// Requires a selected folder: with null it only shows an error and opens nothing.
        /// Otherwise the folder is passed to the editor with the CreateSubFolder command.
        /// </summary>
        public void CreateSubFolder(FolderDO currentFolder)
        {
            if (currentFolder == null)
            {
                this.Message = new ErrorMessageType("Please select a folder first.");
                return;
            }

            this.ManageSalesViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Sales, CommandNameEnum.CreateSubFolder, currentFolder);
            this.ManageSalesViewModelExObj.RequestClose += new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
        }

        /// <summary>
        /// Same null check and editor setup as CreateSubFolder; only the command passed differs.
        /// </summary>
        public void EditFolder(FolderDO currentFolder)
        {
            if (currentFolder == null)
            {
                this.Message = new ErrorMessageType("Please select a folder first.");
                return;
            }

            this.ManageSalesViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Sales, CommandNameEnum.EditFolder, currentFolder);
            this.ManageSalesViewModelExObj.RequestClose += new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
        }

        /// <summary>
        /// Same null check and editor setup as CreateSubFolder, with the rename command.
        /// </summary>
        public void RenameFolder(FolderDO currentFolder)
        {
            if (currentFolder == null)
            {
                this.Message = new ErrorMessageType("Please select a folder first.");
                return;
            }

            this.ManageSalesViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Sales, CommandNameEnum.RenameFolder, currentFolder);
            this.ManageSalesViewModelExObj.RequestClose += new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
        }

        /// <summary>
        /// Same null check and editor setup as CreateSubFolder, with the delete command.
        /// </summary>
        public void DeleteFolder(FolderDO currentFolder)
        {
            if (currentFolder == null)
            {
                this.Message = new ErrorMessageType("Please select a folder first.");
                return;
            }

            this.ManageSalesViewModelExObj = new FolderEditorViewModel(this, FolderTypeEnum.Sales, CommandNameEnum.DeleteFolder, currentFolder);
            this.ManageSalesViewModelExObj.RequestClose += new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
        }

        /// <summary>
        /// The handler detaches itself before the slot is cleared, so the closed editor holds no
        /// reference back here. Removing it with a new delegate works because delegates compare
        /// equal by target and method. When e.args is non-null the folder tree is reinitialized so
        /// it shows what the editor did; a null args closes the editor without a refresh.
        /// </summary>
        private void ManageSalesViewModelExObj_RequestClose(object sender, CloseEventArgs e)
        {
            this.ManageSalesViewModelExObj.RequestClose -= new CloseEventHandler(ManageSalesViewModelExObj_RequestClose);
            this.ManageSalesViewModelExObj = null;

            if (e.args != null)
            {
                this.NewFoldersViewModelObj.Initialize();
            }
        }
        #endregion
    }
}
