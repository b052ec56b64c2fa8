/*
 * Drives a product-management screen that shows products either in a details list or in a bulk
 * lister, loads the selected folder's products on a background worker, and runs ad-hoc searches
 * built from a query form. Two flags choose the view, and SetView rebuilds the matching child view
 * model and nulls the other, so later code can pick its target by a null check. Each assignment to
 * SelectedFolder starts a background load; DoWork and RunWorkerCompleted finish it. A tree of
 * system folders carries the WHERE clauses that the loads and the recursive counting use. Folder
 * commands open a single editor view model, and the UI reveals or hides it through a derived
 * visibility string until the editor asks to close.
 */
namespace Main.ViewModel
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.ComponentModel;

	using Main.Helper;
	using System.Data.SqlClient;

	using Main.DataObject;
	using Main.DatabaseManager;

	using MILEBEXCore = Common;
	using DALTEREX = Main;
	using BCL = System.Collections;

	/// <summary>
	/// Implements IImplementsFolderManagement by opening a FolderEditorViewModel for each folder
	/// command and refreshing NewFoldersViewModelObj when an editor closes with arguments.
	/// </summary>
	public class ManageProductsViewModel : BaseViewModel, IImplementsFolderManagement
	{
		#region Public properties and fields

		public RelayCommand AddProductCommand
		{
			get
			{
				// The command is created on the first get, and that same instance is returned on
				// every later get.
				if (_addProductCommand == null) _addProductCommand = new RelayCommand((p) => AddProduct());
				return _addProductCommand;
			}
		}
		private RelayCommand _addProductCommand;

		public RelayCommand SearchCommand
		{
			get
			{
				if (_searchCommand == null) _searchCommand = new RelayCommand((p) => Search());
				return _searchCommand;
			}
		}
		private RelayCommand _searchCommand;

		public BaseViewModel ManageProductsViewModelObjEx
		{
			get
			{
				return _manageProductsViewModelObjEx;
			}
			private set
			{
				SetNotifyingProperty(() => ManageProductsViewModelObjEx, ref _manageProductsViewModelObjEx, value);
				// ManageProductsViewModelObjExVisibility is computed from this property and has no
				// setter, so its change has to be raised by hand here.
				OnPropertyChanged("ManageProductsViewModelObjExVisibility");
			}
		}
		private BaseViewModel _manageProductsViewModelObjEx;

		/// <summary>
		/// Gives the name of a Visibility value, "Visible" while a folder editor is open and
		/// "Collapsed" otherwise.
		/// </summary>
		public string ManageProductsViewModelObjExVisibility
		{
			get
			{
				if (ManageProductsViewModelObjEx != null)
				{
					return Visibility.Visible.ToString();
				}
				else
				{
					return Visibility.Collapsed.ToString();
				}
			}
		}

		public bool IsProductDetailsViewSelected
		{
			get
			{
				return _isProductDetailsViewSelected;
			}
			set
			{
				// Turning this flag on clears the bulk flag. SetView then runs for either value,
				// so this setter is where both view switches rebuild the child view model.
				SetNotifyingProperty(() => IsProductDetailsViewSelected, ref _isProductDetailsViewSelected, value);
				if (value == true)
				{
					IsBulkListerViewSelected = false;
				}

				this.SetView();
			}
		}
		/// <summary>
		/// Starts as true, so the SetView call in the constructor builds the details view.
		/// </summary>
		private bool _isProductDetailsViewSelected = true;

		public bool IsBulkListerViewSelected
		{
			get
			{
				return _isBulkListerViewSelected;
			}
			set
			{
				// Setting this to true sets IsProductDetailsViewSelected to false, and that
				// setter's SetView then builds the bulk lister. Setting it to false calls nothing
				// further.
				SetNotifyingProperty(() => IsBulkListerViewSelected, ref _isBulkListerViewSelected, value);
				if (value == true)
				{
					IsProductDetailsViewSelected = false;
				}
			}
		}
		private bool _isBulkListerViewSelected = false;

		/// <summary>
		/// Assigned once, in the constructor; Search reads the field, operator and values from it.
		/// </summary>
		public ProductQueryViewModel ProductQueryViewModelObj { get; private set; }

		public NewFoldersViewModel NewFoldersViewModelObj
		{
			get
			{
				return _newFoldersViewModelObj;
			}
			set
			{
				SetNotifyingProperty(() => NewFoldersViewModelObj, ref _newFoldersViewModelObj, value);
			}
		}
		private NewFoldersViewModel _newFoldersViewModelObj;

		public MILEBEXCore.MyObservableCollection<FolderDO> AvailableSystemFolders
		{
			get
			{
				return _availableSystemFolders;
			}
			set
			{
				SetNotifyingProperty(() => AvailableSystemFolders, ref _availableSystemFolders, value);
			}
		}
		private MILEBEXCore.MyObservableCollection<FolderDO> _availableSystemFolders = new MILEBEXCore.MyObservableCollection<FolderDO>();

		public FolderDO SelectedFolder
		{
			get
			{
				return _selectedFolder;
			}
			set
			{
				SetNotifyingProperty(() => SelectedFolder, ref _selectedFolder, value);
				// Runs on every assignment, including null; ShowProductsForSelectedFolder returns
				// at once for null.
				ShowProductsForSelectedFolder();
			}
		}
		private FolderDO _selectedFolder = null;

		public ShowProductsViewModel ShowProductsViewModelObj
		{
			get
			{
				return _showProductsViewModelObj;
			}
			private set
			{
				SetNotifyingProperty(() => ShowProductsViewModelObj, ref _showProductsViewModelObj, value);
			}
		}
		private ShowProductsViewModel _showProductsViewModelObj;

		public BulkListerViewModel BulkListerViewModelObj
		{
			get
			{
				return _bulkListerViewModelObj;
			}
			private set
			{
				SetNotifyingProperty(() => BulkListerViewModelObj, ref _bulkListerViewModelObj, value);
			}
		}
		private BulkListerViewModel _bulkListerViewModelObj;

		public DateTime? CountsLastUpdateTime
		{
			get
			{
				return _countsLastUpdateTime;
			}
			private set
			{
				SetNotifyingProperty(() => CountsLastUpdateTime, ref _countsLastUpdateTime, value);
			}
		}
		private DateTime? _countsLastUpdateTime = null;

		#endregion

		#region Constructors
		/// <summary>
		/// SetView runs before the query and folder view models exist. SelectedFolder is still null
		/// here, so no background load starts during construction.
		/// </summary>
		public ManageProductsViewModel(BaseViewModel owner)
			: base(owner)
		{
			base.Header = "Manage Products";
			this.SetView();
			this.ProductQueryViewModelObj = new ProductQueryViewModel(this);
			this.NewFoldersViewModelObj = new NewFoldersViewModel(this, FolderTypeEnum.Products);
		}
		#endregion

		#region Methods

		#region Public methods

		public override void Cleanup()
		{
			base.Cleanup();
			// Detaches the close handler from any editor still open, so it can no longer call back
			// into this instance.
			if (ManageProductsViewModelObjEx != null)
			{
				ManageProductsViewModelObjEx.RequestClose -= ManageProductsViewModelObjEx_RequestClose;
			}

			if (this.NewFoldersViewModelObj != null) { this.NewFoldersViewModelObj.Cleanup(); }
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Always makes a new child view model, which drops the previous view's results. Afterwards
		/// exactly one of ShowProductsViewModelObj and BulkListerViewModelObj is non-null. The
		/// current folder is then reloaded into the new view.
		/// </summary>
		private void SetView()
		{
			if (this.IsProductDetailsViewSelected == true)
			{
				// Show the "Product details view"
				this.ShowProductsViewModelObj = new ShowProductsViewModel(this);
				this.ShowProductsViewModelObj.IsDisplayCloseButtonVisible = false;

				this.BulkListerViewModelObj = null;
			}
			else
			{
				// Show the "Bulk lister view"
				this.BulkListerViewModelObj = new BulkListerViewModel(this);
				this.BulkListerViewModelObj.IsDisplayCloseButtonVisible = false;

				this.ShowProductsViewModelObj = null;
			}

			this.ShowProductsForSelectedFolder();
		}

		private void AddProduct()
		{
			ProductEditorViewModel productEditorViewModelObj = new ProductEditorViewModel(this);
			// This class keeps no reference to the editor; it is only handed to
			// BaseViewModel.AddViewModel.
			BaseViewModel.AddViewModel(productEditorViewModelObj); return;
		}

		/// <summary>
		/// Runs on the calling thread, unlike folder loads. A validation message stops it before
		/// any view is touched. An exception from Initialize is reported as an invalid value, and
		/// the title still ends as "Search Results".
		/// </summary>
		private void Search()
		{
			Message = new MILEBEXCore.InfoMessageType("Searching. Please stand by...");

			string whereClause = string.Empty;
			string message = GenerateSearchSqlCondition(ProductQueryViewModelObj, out whereClause);
			if (!string.IsNullOrWhiteSpace(message))
			{
				Message = new MILEBEXCore.ErrorMessageType(message);
				return;
			}

			if (this.IsProductDetailsViewSelected == true)
			{
				ShowProductsViewModelObj.ViewTitle = "Searching. Please stand by...";
				try
				{
					ShowProductsViewModelObj.Initialize(whereClause, null);
					Message = null;
				}
				catch (Exception)
				{
					Message = new MILEBEXCore.ErrorMessageType("The value entered is not valid.");
				}
				ShowProductsViewModelObj.ViewTitle = "Search Results";
			}
			else
			{
				BulkListerViewModelObj.ViewTitle = "Searching. Please stand by...";
				try
				{
					BulkListerViewModelObj.Initialize(whereClause, null);
					Message = null;
				}
				catch (Exception)
				{
					Message = new MILEBEXCore.ErrorMessageType("The value entered is not valid.");
				}
				BulkListerViewModelObj.ViewTitle = "Search Results";
			}
		}

		/// <summary>
		/// Generates Search SQL condition and returns an error message 
		/// if the search criteria is incomplete or ill-formatted. 
		/// </summary>
		internal static string GenerateSearchSqlCondition(ProductQueryViewModel ProductQueryViewModelObj, out string sqlCondition)
		{
			sqlCondition = string.Empty;

			QueryFieldDO queryFieldToSearch = ProductQueryViewModelObj.SelectedQueryField;
			QueryOperator queryOperator = ProductQueryViewModelObj.SelectedOperator;
			object value1ToSearch = ProductQueryViewModelObj.Value1ToSearch;
			object value2ToSearch = ProductQueryViewModelObj.Value2ToSearch;

			string tablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Products);
			string tempTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ProductsDescription);

			// The shared QueryViewModel helper validates the input and builds the base condition;
			// a non-blank result is an error message that is returned unchanged.
			string errorMessage = QueryViewModel.GenerateSearchSqlCondition(queryFieldToSearch, queryOperator, value1ToSearch, value2ToSearch
				, out sqlCondition);

			if (!string.IsNullOrWhiteSpace(errorMessage))
			{
				return errorMessage;
			}

			// A field from the description table can't be filtered in the products query directly.
			// The condition is run as a subquery over that table and matched back on ProductID, so
			// the result reads "<products prefix>.ProductID IN (SELECT ProductID FROM
			// ProductsDescription <description prefix> ... <condition>)".
			if (queryFieldToSearch.TableName == TableNamesEnum.ProductsDescription)
			{
				sqlCondition = tablePrefix + ".ProductID IN (SELECT ProductID FROM " + TableNamesEnum.ProductsDescription + " " + tempTablePrefix
					+ MILEBEXCore.SharedNonUIConstantsType.WHERE + " "
					+ sqlCondition + ")";
			}

			// Only reached with a blank message, so callers treat a blank return as success.
			return errorMessage;
		}

		private void ShowProductsForSelectedFolder()
		{
			if (this.SelectedFolder == null)
			{
				// Since this method is called everytime the SelectedFolder property is set
				// we want to skip this time the value is null.
				return;
			}

			// The title shows "Loading: " plus the folder title in whichever view is active, until
			// RunWorkerCompleted replaces it with the plain title.
			Message = new MILEBEXCore.InfoMessageType("Loading. Please wait...");

			if (this.IsProductDetailsViewSelected == true)
			{
				ShowProductsViewModelObj.ViewTitle = "Loading: " + this.SelectedFolder.Title;
			}
			else
			{
				BulkListerViewModelObj.ViewTitle = "Loading: " + this.SelectedFolder.Title;
			}

			// The worker runs DoWork off this thread, so Message is cleared as soon as the load
			// has started, not when it ends. This class's DoWork does not read the mode argument.
			BackgroundWorker _backgroundWorker = this.CreateBackgroundWorker();
			RunModeEnum mode = RunModeEnum.ShowProducts;
			_backgroundWorker.RunWorkerAsync(mode);

			Message = null;
		}

		/// <summary>
		/// Replaces AvailableSystemFolders with a new collection, which raises its change notice.
		/// IDs are numbered from 1: "All Products" gets 1 and its five subfolders get 2 to 6. Only
		/// "All Products" is top-level. Each folder uses the same DbManager clause for listing and
		/// for counting.
		/// </summary>
		internal Common.MyObservableCollection<FolderDO> BuildListOfSystemFolders()
		{
			int folderID = 1;
			AvailableSystemFolders = new Common.MyObservableCollection<FolderDO>();

			// Construct the rules
			#region With quantity available to list bucket
			FolderDO allProductsFolder = new FolderDO();
			allProductsFolder.FolderID = folderID++;
			allProductsFolder.Title = "All Products";
			allProductsFolder.FolderType = FolderTypeEnum.Products;
			allProductsFolder.IsSystem = true;
			// This DisplayOrder of 1 orders the root among top-level folders; the subfolders
			// number their own order from 1 inside SubFolders.
			allProductsFolder.DisplayOrder = 1;	// 1
			allProductsFolder.SQLStatement = DbManager.GetCountOfProductsWhereClause();
			allProductsFolder.CountSQLStatement = DbManager.GetCountOfProductsWhereClause();
			allProductsFolder.DateCreated = DateTime.Now;
			AvailableSystemFolders.Add(allProductsFolder);

			{
				FolderDO newFolder = null;

				newFolder = new FolderDO();
				newFolder.FolderID = folderID++;
				newFolder.Title = "Products with quantity available to list = 0";
				newFolder.FolderType = FolderTypeEnum.Products;
				newFolder.IsSystem = true;
				newFolder.DisplayOrder = 1;	// 1
				newFolder.SQLStatement = DbManager.GetCountOfProductsWithQtyAvailableToListEqualsToZeroWhereClause();
				newFolder.CountSQLStatement = DbManager.GetCountOfProductsWithQtyAvailableToListEqualsToZeroWhereClause();
				newFolder.DateCreated = DateTime.Now;
				allProductsFolder.SubFolders.Add(newFolder);

				newFolder = new FolderDO();
				newFolder.FolderID = folderID++;
				newFolder.Title = "Products with quantity available to list < 0";
				newFolder.FolderType = FolderTypeEnum.Products;
				newFolder.IsSystem = true;
				newFolder.DisplayOrder = 2;	// 2
				newFolder.SQLStatement = DbManager.GetCountOfProductsWithQtyAvailableToListLessThanZeroWhereClause();
				newFolder.CountSQLStatement = DbManager.GetCountOfProductsWithQtyAvailableToListLessThanZeroWhereClause();
				newFolder.DateCreated = DateTime.Now;
				allProductsFolder.SubFolders.Add(newFolder);

				newFolder = new FolderDO();
				newFolder.FolderID = folderID++;
				newFolder.Title = "Products with quantity available to list > 0";
				newFolder.FolderType = FolderTypeEnum.Products;
				newFolder.IsSystem = true;
				newFolder.DisplayOrder = 3;	// 3
				newFolder.SQLStatement = DbManager.GetCountOfProductsWithQtyAvailableToListMoreThanZeroWhereClause();
				newFolder.CountSQLStatement = DbManager.GetCountOfProductsWithQtyAvailableToListMoreThanZeroWhereClause();
				newFolder.DateCreated = DateTime.Now;
				allProductsFolder.SubFolders.Add(newFolder);

				newFolder = new FolderDO();
				newFolder.FolderID = folderID++;
				newFolder.Title = "Products not yet listed";
				newFolder.FolderType = FolderTypeEnum.Products;
				newFolder.IsSystem = true;
				newFolder.DisplayOrder = 4;	// 4
				newFolder.SQLStatement = DbManager.GetCountOfProductsNoyYetListedWhereClause();
				newFolder.CountSQLStatement = DbManager.GetCountOfProductsNoyYetListedWhereClause();
				newFolder.DateCreated = DateTime.Now;
				allProductsFolder.SubFolders.Add(newFolder);

				newFolder = new FolderDO();
				newFolder.FolderID = folderID++;
				newFolder.Title = "Products marked Obsolete";
				newFolder.FolderType = FolderTypeEnum.Products;
				newFolder.IsSystem = true;
				newFolder.DisplayOrder = 5;	// 5
				newFolder.SQLStatement = DbManager.GetCountOfProductsMarkedObsoleteWhereClause();
				newFolder.CountSQLStatement = DbManager.GetCountOfProductsMarkedObsoleteWhereClause();
				newFolder.DateCreated = DateTime.Now;
				allProductsFolder.SubFolders.Add(newFolder);
			}
			#endregion

			return this.AvailableSystemFolders;
		}
		#endregion
		#endregion

		#region Background worker methods

		/// <summary>
		/// Runs on the worker thread after the base handling.
		/// </summary>
		protected override void DoWork(object sender, DoWorkEventArgs e)
		{
			base.DoWork(sender, e);

			this.ShowProductsViewInBG();
		}

		/// <summary>
		/// On failure the full exception text becomes the message and the "Loading: " title is left
		/// as it is. On success the view is picked by a null check, which works because SetView
		/// leaves exactly one child view model non-null.
		/// </summary>
		protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			base.RunWorkerCompleted(sender, e);

			if (e.Error != null)
			{
				Message = new MILEBEXCore.ErrorMessageType(e.Error.ToString());
				return;
			}

			if (this.SelectedFolder != null)
			{
				if (this.ShowProductsViewModelObj != null)
				{
					this.ShowProductsViewModelObj.ViewTitle = this.SelectedFolder.Title;
				}
				else
				{
					this.BulkListerViewModelObj.ViewTitle = this.SelectedFolder.Title;
				}
			}
		}

		/// <summary>
		/// Recursive. A folder whose FolderID is 0 or less gets an empty count, but its subfolders
		/// are still visited. The folder's clause is appended after " AND " to a base count query.
		/// Any exception leaves "???" in place of a number. For the system tree, IDs 1 to 6 are all
		/// positive, so each folder is counted.
		/// </summary>
		public void ComputeCountForFolder(FolderDO folder)
		{
			string count = string.Empty;

			if (folder.FolderID > 0)
			{
				try
				{
					bool isQueryUsedProductsDescriptionTable = false;
					string tempTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ProductsDescription);
					// A clause containing the description table's prefix followed by a dot refers
					// to that table, so the count must use the base query that includes
					// descriptions.
					if (!string.IsNullOrWhiteSpace(folder.CountSQLStatement) && folder.CountSQLStatement.Contains(tempTablePrefix + "."))
					{
						isQueryUsedProductsDescriptionTable = true;
					}

					string query = ((isQueryUsedProductsDescriptionTable == true) ? DbManager.GetProductsViewWithDescriptionCountSQL() : DbManager.GetProductsViewCountSQL());
					query = query + " AND " + folder.CountSQLStatement;
					count = DbManager.ExecuteCountSQL(query, null, null, null, true).ToString();

				}
				catch (Exception)
				{
					count = "???";
				}
			}

			folder.ItemCount = count;

			foreach (FolderDO dbFolder in folder.SubFolders)
			{
				ComputeCountForFolder(dbFolder);
			}
		}

		/// <summary>
		/// Reads the properties into locals once, so the checks and the call that follow all use
		/// the same folder and view even if the properties change on another thread.
		/// </summary>
		private void ShowProductsViewInBG()
		{
			FolderDO folder = SelectedFolder;
			ShowProductsViewModel showProductsViewModel = ShowProductsViewModelObj;
			BulkListerViewModel bulkListerViewModel = BulkListerViewModelObj;

			if (folder == null)
			{
				return;
			}

			if (showProductsViewModel != null)
			{
				// Holds the child view model's monitor, so two loads started back to back do not
				// run Initialize on the same instance at once.
				lock (showProductsViewModel)
				{
					showProductsViewModel.Initialize(folder.SQLStatement, null);
				}
			}
			else if (bulkListerViewModel != null)
			{
				lock (bulkListerViewModel)
				{
					bulkListerViewModel.Initialize(folder.SQLStatement, null);
				}
			}
		}
		#endregion

		#region Implement IImplementsFolderManagement interface
		/// <summary>
		/// Assigning the editor makes the visibility string "Visible". The handler is attached
		/// after assignment so the close request can reach this instance.
		/// </summary>
		public void CreateRuleBasedFolder()
		{
			ManageProductsViewModelObjEx = new FolderEditorViewModel(this, FolderTypeEnum.Products, CommandNameEnum.CreateRuleBasedFolder, null);
			ManageProductsViewModelObjEx.RequestClose += ManageProductsViewModelObjEx_RequestClose;
		}

		public void CreateUserManagedFolder()
		{
			ManageProductsViewModelObjEx = new FolderEditorViewModel(this, FolderTypeEnum.Products, CommandNameEnum.CreateUserManagedFolder, null);
			ManageProductsViewModelObjEx.RequestClose += ManageProductsViewModelObjEx_RequestClose;
		}

		public void CreateSubFolder(FolderDO currentFolder)
		{
			// Every command that works on an existing folder rejects null with the same message
			// and opens no editor.
			if (currentFolder == null)
			{
				Message = new MILEBEXCore.ErrorMessageType("Please select a folder first.");
				return;
			}

			ManageProductsViewModelObjEx = new FolderEditorViewModel(this, FolderTypeEnum.Products, CommandNameEnum.CreateSubFolder, currentFolder);
			ManageProductsViewModelObjEx.RequestClose += ManageProductsViewModelObjEx_RequestClose;
		}

		public void EditFolder(FolderDO currentFolder)
		{
			if (currentFolder == null)
			{
				Message = new MILEBEXCore.ErrorMessageType("Please select a folder first.");
				return;
			}

			ManageProductsViewModelObjEx = new FolderEditorViewModel(this, FolderTypeEnum.Products, CommandNameEnum.EditFolder, currentFolder);
			ManageProductsViewModelObjEx.RequestClose += ManageProductsViewModelObjEx_RequestClose;
		}

		public void RenameFolder(FolderDO currentFolder)
		{
			if (currentFolder == null)
			{
				Message = new MILEBEXCore.ErrorMessageType("Please select a folder first.");
				return;
			}

			ManageProductsViewModelObjEx = new FolderEditorViewModel(this, FolderTypeEnum.Products, CommandNameEnum.RenameFolder, currentFolder);
			ManageProductsViewModelObjEx.RequestClose += ManageProductsViewModelObjEx_RequestClose;
		}

		public void DeleteFolder(FolderDO currentFolder)
		{
			if (currentFolder == null)
			{
				Message = new MILEBEXCore.ErrorMessageType("Please select a folder first.");
				return;
			}

			ManageProductsViewModelObjEx = new FolderEditorViewModel(this, FolderTypeEnum.Products, CommandNameEnum.DeleteFolder, currentFolder);
			ManageProductsViewModelObjEx.RequestClose += ManageProductsViewModelObjEx_RequestClose;
		}

		/// <summary>
		/// Detaches the handler and clears the editor, which hides it again. The folder list is
		/// reloaded only when the close event carries arguments; closing without them leaves the
		/// list as it was.
		/// </summary>
		private void ManageProductsViewModelObjEx_RequestClose(object sender, CloseEventArgs e)
		{
			ManageProductsViewModelObjEx.RequestClose -= ManageProductsViewModelObjEx_RequestClose;
			ManageProductsViewModelObjEx = null;
			if (e.args != null)
			{
				NewFoldersViewModelObj.Initialize();
			}
		}
		#endregion
	}
}
