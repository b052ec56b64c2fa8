/*
 * Lists products from a database query, tracks a current product and a multi-selection, and opens
 * other view models or runs bulk database actions on that selection. Loading goes through
 * ShowProducts, which builds SQL from the stored condition and parameters, turns each row into a
 * product object that shares one set of consignor and consignor-policy lists, and replaces
 * AvailableProducts. Replacing that list clears both selections, and clearing or changing the
 * current product first saves it when it has unsaved edits. A product-saved event on a shared bus
 * is raised here after a save and also listened to, so matching rows are re-read; Cleanup must run
 * to drop that subscription.
 */
using Common;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;

namespace Main.ViewModel
{
	public class ShowProductsViewModel : BaseViewModel
	{
		#region Members

		#region Commands

		private RelayCommand _createListingForSelectedProductCommand;
		private RelayCommand _showListingsForSelectedProductsCommand;
		private RelayCommand _showSalesForSelectedProductsCommand;
		private RelayCommand _showPicturesForSelectedProductsCommand;
		private RelayCommand _loadProductInEditorCommand;
		private RelayCommand _productLedgerCommand;
		private RelayCommand _markObsoleteSelectedProductsCommand;
		private RelayCommand _unMarkObsoleteSelectedProductsCommand;

        private RelayCommand _mergeSelectedProductsCommand;
        #endregion Commands

        #region Properties

        private MyObservableCollection<string> _availableViewNames;
		private string _selectedViewName;
		private MyObservableCollection<ProductDOType> _availableProducts;
		private ProductDOType _selectedProduct;
		/// <summary>
		/// Starts as an empty collection, but the constructor's first AvailableProducts assignment
		/// sets it to null, so code reading it checks for null as well as for empty.
		/// </summary>
		private MyObservableCollection<ProductDOType> _selectedProducts = new MyObservableCollection<ProductDOType>();

		/// <summary>
		/// Extra filter for the product view SQL; Initialize stores it trimmed, and it is reused
		/// with _parameterValues whenever the list reloads, including after a merge.
		/// </summary>
		private string _sqlCondition;
		private List<Object> _parameterValues;

		#endregion Members

		#region Properties

		#region Commands

		/// <summary>
		/// Each command is created on first read and the same instance is returned afterwards; the
		/// command parameter is ignored.
		/// </summary>
		public RelayCommand CreateListingForSelectedProductCommand
		{
			get
			{
				if (_createListingForSelectedProductCommand == null)
					_createListingForSelectedProductCommand = new RelayCommand((p) => CreateListingForSelectedProduct());

				return _createListingForSelectedProductCommand;
			}
		}

		public RelayCommand ShowListingsForSelectedProductsCommand
		{
			get
			{
				if (_showListingsForSelectedProductsCommand == null)
					_showListingsForSelectedProductsCommand = new RelayCommand((p) => ShowListingsForSelectedProducts());

				return _showListingsForSelectedProductsCommand;
			}
		}

		public RelayCommand ShowSalesForSelectedProductsCommand
		{
			get
			{
				if (_showSalesForSelectedProductsCommand == null)
					_showSalesForSelectedProductsCommand = new RelayCommand((p) => ShowSalesForSelectedProducts());

				return _showSalesForSelectedProductsCommand;
			}
		}

		public RelayCommand ShowPicturesForSelectedProductsCommand
		{
			get
			{
				if (_showPicturesForSelectedProductsCommand == null)
					_showPicturesForSelectedProductsCommand = new RelayCommand((p) => ShowPicturesForSelectedProducts());

				return _showPicturesForSelectedProductsCommand;
			}
		}

		public RelayCommand LoadProductInEditorCommand
		{
			get
			{
				if (_loadProductInEditorCommand == null)
					_loadProductInEditorCommand = new RelayCommand((p) => LoadProductInEditor());

				return _loadProductInEditorCommand;
			}
		}

		public RelayCommand ProductLedgerCommand
		{
			get
			{
				if (_productLedgerCommand == null)
					_productLedgerCommand = new RelayCommand((p) => ProductLedger());

				return _productLedgerCommand;
			}
		}


		/// <summary>
		/// This command and the next share MarkObsoleteSelectedProducts and differ only in the flag
		/// they pass.
		/// </summary>
		public RelayCommand MarkObsoleteSelectedProductsCommand
		{
			get
			{
				if (_markObsoleteSelectedProductsCommand == null)
					_markObsoleteSelectedProductsCommand = new RelayCommand((p) => MarkObsoleteSelectedProducts(true));

				return _markObsoleteSelectedProductsCommand;
			}
		}

		public RelayCommand UnMarkObsoleteSelectedProductsCommand
		{
			get
			{
				if (_unMarkObsoleteSelectedProductsCommand == null)
					_unMarkObsoleteSelectedProductsCommand = new RelayCommand((p) => MarkObsoleteSelectedProducts(false));

				return _unMarkObsoleteSelectedProductsCommand;
			}
		}

		public RelayCommand MergeSelectedProductsCommand
		{
			get
			{
				if (_mergeSelectedProductsCommand == null)
					_mergeSelectedProductsCommand = new RelayCommand((p) => MergeSelectedProducts());

				return _mergeSelectedProductsCommand;
			}
		}

		#endregion Commands

		public MyObservableCollection<string> AvailableViewNames
		{
			get
			{
				return _availableViewNames;
			}
			set
			{
				// Assigning a new list resets the selected view name, and that setter in turn
				// reloads the products.
				this.SetNotifyingProperty(() => this.AvailableViewNames, ref _availableViewNames, value);

				SelectedViewName = null;
			}
		}
		
		public String SelectedViewName
		{
			get
			{
				return _selectedViewName;
			}
			set
			{
				// Every assignment reloads the list, even a null or unchanged name, because
				// ShowProducts is called unconditionally after the notification.
				this.SetNotifyingProperty(() => this.SelectedViewName, ref _selectedViewName, value);

				ShowProducts();
			}
		}


		public MyObservableCollection<ProductDOType> AvailableProducts
		{
			get
			{
				return _availableProducts;
			}
			private set
			{
				// Selections are cleared before the new list is stored: setting SelectedProduct to
				// null saves the outgoing product if it is dirty, so its edits are written before
				// the objects holding them are dropped.
				SelectedProduct = null;
				SelectedProducts = null;
				this.SetNotifyingProperty(() => this.AvailableProducts, ref _availableProducts, value);
				// NumProducts and NumSelected are computed, so their change notifications are
				// raised by hand here and in the SelectedProducts setter.
				OnPropertyChanged("NumProducts");
				OnPropertyChanged("NumSelected");
			}
		}

		public ProductDOType SelectedProduct
		{
			get
			{
				return _selectedProduct;
			}
			set
			{
				// The save runs only when the current product really changes and the outgoing one
				// has unsaved edits. It runs before the field is overwritten, so the outgoing
				// object is the one saved; reassigning the same object saves nothing.
				if (!ReferenceEquals(_selectedProduct, value))
				{
					if ((_selectedProduct != null) && (_selectedProduct.IsDirty))
					{
						SaveChangesToProduct(_selectedProduct);
					}
				}

				this.SetNotifyingProperty(() => this.SelectedProduct, ref _selectedProduct, value);
			}
		}

		public MyObservableCollection<ProductDOType> SelectedProducts
		{
			get
			{
				return _selectedProducts;
			}
			set
			{
				this.SetNotifyingProperty(() => this.SelectedProducts, ref _selectedProducts, value);
				OnPropertyChanged("NumSelected");
			}
		}

		public int NumProducts
		{
			get
			{
				if (AvailableProducts == null)
					return 0;

				return AvailableProducts.Count;
			}
		}

		public int NumSelected
		{
			get
			{
				if (SelectedProducts == null)
					return 0;

				return SelectedProducts.Count;
			}
		}

		#endregion Properties

		#endregion Properties


		#region Constructor

		public ShowProductsViewModel(BaseViewModel owner)
			: base(owner)
		{
			Header = "Show Products";

			// An empty list is set first so the list and the selection counters start in a defined
			// state.
			AvailableProducts = new MyObservableCollection<ProductDOType>();

			// Setting AvailableViewNames triggers a load with the stored condition, which is still
			// null here, and choosing the first name loads again; a caller's later Initialize
			// loads a third time with its own condition.
			AvailableViewNames = DbManager.GetListOfViewNamesForType(ViewTypeEnum.ProductView, null, null);

			if (AvailableViewNames.Count > 0)
				SelectedViewName = AvailableViewNames[0];

			// Subscribed on the shared bus instance; Cleanup removes this handler.
			EventBus<ProductSavedEventObj>.Instance.MessageHandler += new EventHandler<EventBusEventArgs<ProductSavedEventObj>>(OnProductSavedEventHandler);
		}

		// This is used to refresh product that is changed through some other window view model
		void OnProductSavedEventHandler(object sender, EventBusEventArgs<ProductSavedEventObj> e)
		{
			// IDs of zero or less carry no stored product and are ignored. Otherwise the first
			// loaded product with that ID is re-read and reinitialized in place, so bindings on
			// that object see the new values without the list being rebuilt.
			if (e.Message.ProductID <= 0)
				return;

			foreach (ProductDOType productDO in AvailableProducts)
			{
				if (productDO.ProductID == e.Message.ProductID)
				{
					DataTable dt = DbManager.GetProductByID(e.Message.ProductID, null, null);

					// The loop stops only after a successful re-read; if the query returns no row,
					// the scan goes on over the remaining products.
					if ((dt != null) && (dt.Rows.Count > 0))
					{
						DataRow dr = dt.Rows[0];
						productDO.Init(dr);

						break;
					}
				}
			}
		}

		#endregion Constructor


		#region Cleanup

		public override void Cleanup()
		{
			// A freshly created delegate for the same method and target compares equal to the
			// subscribed one, so this removes the earlier subscription and the bus no longer holds
			// this view model.
			EventBus<ProductSavedEventObj>.Instance.MessageHandler -= new EventHandler<EventBusEventArgs<ProductSavedEventObj>>(OnProductSavedEventHandler);

			base.Cleanup();
		}

		#endregion Cleanup


		#region Methods

		internal void Initialize(string sqlCondition, List<Object> parameterValues = null)
		{
			// Null or whitespace becomes an empty condition, so ShowProducts uses the base view
			// SQL alone; parameter values are kept as given, including null.
			if (String.IsNullOrWhiteSpace(sqlCondition))
				sqlCondition = String.Empty;

			_sqlCondition = sqlCondition.Trim();
			_parameterValues = parameterValues;

			ShowProducts();
		}

		private void ShowProducts(bool removeMessage = true)
		{
			if (removeMessage)
				Message = null;

			string sql;

			bool hasDescriptionInSQLCondition = false;
			// If the condition mentions a column qualified by the product-description table
			// prefix, the SQL variant with descriptions is chosen so that reference resolves; for
			// example, a prefix of 'PD' makes the search text 'PD.'.
			string prefixToLookFor = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ProductsDescription) + ".";
			if (!String.IsNullOrWhiteSpace(_sqlCondition) && _sqlCondition.Contains(prefixToLookFor))
				hasDescriptionInSQLCondition = true;

			if (String.IsNullOrWhiteSpace(_sqlCondition))
			{
				if (hasDescriptionInSQLCondition)
					sql = DbManager.GetProductsViewWithDescriptionSQL();
				else
					sql = DbManager.GetProductsViewSQL();
			}
			else
			{
				// The condition is attached with ' AND ', so it narrows the rows the base SQL
				// already selects, and the stored parameter values are passed along for execution.
				if (hasDescriptionInSQLCondition)
					sql = DbManager.GetProductsViewWithDescriptionSQL() + " AND " + _sqlCondition;
				else
					sql = DbManager.GetProductsViewSQL() + " AND " + _sqlCondition;
			}


			DataTable dt = DbManager.ExecuteSelectSQLWithParameterValues(sql, _parameterValues);


			var products = new MyObservableCollection<ProductDOType>();
			// Both lists are read once per load and the same instances go to every product, so a
			// load with many rows costs two extra queries, not two per row.
			MyObservableCollection<ConsignorDOType> consignors = BuildListOfAvailableConsignors();
			MyObservableCollection<ConsignorPolicyDO> consignorPolicies = BuildListOfAvailableConsignorPolicies();

			ProductDOType productDOToInit;
			foreach (DataRow dr in dt.Rows)
			{
				productDOToInit = new ProductDOType(true);
				productDOToInit.AvailableConsignors = consignors;
				productDOToInit.AvailableConsignorPolicies = consignorPolicies;
				productDOToInit.Init(dr);

				products.Add(productDOToInit);
			}

			// Assigning through the property clears both selections and raises the count
			// notifications.
			AvailableProducts = products;

			if (AvailableProducts.Count == 0)
				Message = new InfoMessageType("No products found satisfying the specified criterion.");
		}


		private void CreateListingForSelectedProduct()
		{
			if (SelectedProduct == null)
			{
				Message = new ErrorMessageType("Please select a product.");
				return;
			}

			Message = new InfoMessageType("Initializing Listing Editor. Please stand by...");

			var createListingViewModel = new CreateListingViewModel(this);

			createListingViewModel.Initialize(ListingModesEnum.Create, null);

			// Polls every 100 ms until the listing view model reports its initialization done,
			// blocking the calling thread meanwhile; the product ID is assigned only afterwards,
			// and then the view is shown.
			while (true)
			{
				if (createListingViewModel.IsInitializationCompleted)
					break;

				System.Threading.Thread.Sleep(100);
			}

			createListingViewModel.SelectUserProductViewModelObj.RealSelectedProductID = SelectedProduct.ProductID;

			AddViewModel(createListingViewModel);
		}


		private void ShowListingsForSelectedProducts()
		{
			if (SelectedProducts == null || SelectedProducts.Count == 0)
			{
				Message = new ErrorMessageType("Please select at least one product.");
				return;
			}

			List<Int64> selectedProductIDs		= ExtractSelectedProductIDs();
			// The IDs are widened to every product the database reports as revised or merged into
			// a selected one, so listings filed under an earlier product ID also show.
			List<long> listOfRelatedProductIDs	= BuildListOfAllProductsThatLedToThisProduct(selectedProductIDs);

			// The ID text from CollectionToCSV goes inside an IN (...) filter on the listing
			// table's ProductID, qualified by that table's prefix.
			string ids = UtilsType.CollectionToCSV(listOfRelatedProductIDs, false);
			string listingTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
			string sqlCondition = listingTablePrefix + ".ProductID IN (" + ids + ")";


			var manageListingsViewModel = new ManageListingsViewModel(this);

			manageListingsViewModel.ShowListingsViewModelObj.ViewTitle = "All Listings for selected Products";
			manageListingsViewModel.ShowListingsViewModelObj.Initialize(sqlCondition);

			AddViewModel(manageListingsViewModel);
		}

		private List<Int64> ExtractSelectedProductIDs()
		{
			var selectedProductIDs = new List<Int64>();

			if (SelectedProducts != null)
			{
				foreach (ProductDOType productDO in SelectedProducts)
				{
					selectedProductIDs.Add(productDO.ProductID);
				}
			}

			return selectedProductIDs;
		}

		/// <summary>
		/// Collects the IDs returned for each selected product in first-seen order without
		/// duplicates; for example, if product 5 yields 3 and 5 and product 7 yields 5 and 7, the
		/// result is 3, 5, 7. A null input gives an empty list.
		/// </summary>
		private List<long> BuildListOfAllProductsThatLedToThisProduct(List<Int64> selectedProductIDs)
		{
			var listOfRelatedProductIDs = new List<long>();
			if (selectedProductIDs != null)
			{
				foreach (long selectedProductID in selectedProductIDs)
				{
					var dependentProductIDs = DbManager.GetAllProductIDsRevisedOrMergedThatLedToThisProduct(selectedProductID, true);
					foreach (long productID in dependentProductIDs)
					{
						if (!listOfRelatedProductIDs.Contains(productID))
							listOfRelatedProductIDs.Add(productID);
					}
				}
			}

			return listOfRelatedProductIDs;
		}


		private void ShowSalesForSelectedProducts()
		{
			if (SelectedProducts == null || SelectedProducts.Count == 0)
			{
				Message = new ErrorMessageType("Please select at least one product.");
				return;
			}

			List<Int64> selectedProductIDs = ExtractSelectedProductIDs();

			List<long> listOfRelatedProductIDs = BuildListOfAllProductsThatLedToThisProduct(selectedProductIDs);

			string ids = UtilsType.CollectionToCSV(listOfRelatedProductIDs, false);
			// Sales are filtered on the listing table's ProductID, using the same expanded ID set
			// as the listings view.
			string listingTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
			string sqlCondition = listingTablePrefix + ".ProductID IN (" + ids + ")";

			var manageSalesViewModel = new ManageSalesViewModel(this);

			manageSalesViewModel.ViewTitle = "All Sales for specified Products";
			manageSalesViewModel.ShowSalesViewModelObj.Initialize(sqlCondition);

			AddViewModel(manageSalesViewModel);
		}


		private void ProductLedger()
		{
			// The ledger needs both a current product and a non-empty multi-selection, but only
			// the current product's ID is used.
			if (SelectedProduct == null || SelectedProducts == null || SelectedProducts.Count == 0)
			{
				Message = new ErrorMessageType("Please select a product.");
				return;
			}

			ProductLedgerReportViewModel viewModel = new ProductLedgerReportViewModel(this);

			viewModel.ProductID = SelectedProduct.ProductID;
			// The report runs before the view is added, so it opens already populated.
			viewModel.ShowInventoryLedgerCommand.Execute(null);

			AddViewModel(viewModel);
		}

		private void MarkObsoleteSelectedProducts(bool markObsolete)
		{
			if (SelectedProducts == null || SelectedProducts.Count == 0)
			{
				Message = new ErrorMessageType("Please select at least one product.");
				return;
			}

			Message = new InfoMessageType("Updating Obsolete status for selected products. Please stand by...");

			// Only products whose flag differs from the requested state go to the database; for
			// example, marking three products obsolete when one already is sends two IDs. If none
			// differ, completion is reported without a database call.
			var productsToUpdate = new List<long>();
			foreach (ProductDOType productDO in SelectedProducts)
			{

				if (productDO.IsObsolete != markObsolete)
					productsToUpdate.Add(productDO.ProductID);
			}

			if (productsToUpdate.Count == 0)
			{
				Message = new InfoMessageType("Done updating Obsolete status for selected products.");
				return;
			}


			DbManager.MarkObsoleteStatus(productsToUpdate, markObsolete);
			// The products take the stored state, so a later request compares against it; this
			// leaves no unsaved edit behind.
			foreach (ProductDOType productDO in SelectedProducts)
			{
				// IsDirty is captured and restored around the assignment, so the product keeps
				// whatever edit state it had before this in-memory update.
				bool isDirty = productDO.IsDirty;
				productDO.IsObsolete = markObsolete;
				productDO.IsDirty = isDirty;
			}



			Message = new InfoMessageType("Done updating Obsolete status for selected products.");
		}


		private void MergeSelectedProducts()
		{
			if (SelectedProducts == null || SelectedProducts.Count < 2)
			{
				Message = new ErrorMessageType("Please select at least two products to merge.");
				return;
			}

			// The last product in the selection is the merge target, and each earlier one is
			// merged into it in selection order, so selecting A, B, C merges A and then B into C.
			ProductDOType parentProduct = SelectedProducts[SelectedProducts.Count - 1];

			string msgFormat = "Merging {0} into " + parentProduct.Title;

			for (int i = 0; i < SelectedProducts.Count - 1; i++)
			{
				Message = new InfoMessageType(String.Format(msgFormat, SelectedProducts[i].Title));

				BLManager.MergeProduct(parentProduct.ProductID, SelectedProducts[i].ProductID);
			}

			// Reloading with the stored condition and parameters rebuilds the list from the
			// database and clears both selections.
			Initialize(_sqlCondition, _parameterValues);

			Message = new InfoMessageType("Merge operation completed");
		}


		internal void ReviseDirectoryOfSelectedProducts(string newDirectoryForPictures)
		{
			if (SelectedProducts == null || SelectedProducts.Count == 0)
			{
				Message = new ErrorMessageType("Please select at least one product.");
				return;
			}

			Message = new InfoMessageType("Changing picture path for pictures of selected products. Please stand by...");


			// Keyed by product ID, so each product counts once however many of its pictures fail,
			// and a later failure for the same product replaces the earlier text.
			var productIDsWithWrongOldPicturePath = new Dictionary<long, string>();

			foreach (ProductDOType productDO in SelectedProducts)
			{
				DataTable pictureTable = DbManager.GetProductPictures(productDO.ProductID);
				if ((pictureTable == null) || (pictureTable.Rows.Count == 0))
					continue;

				foreach (DataRow pictureRow in pictureTable.Rows)
				{
					long pictureID = Convert.ToInt64(pictureRow["PictureID"]);

					DataTable dt = DbManager.GetPictureByID(pictureID);
					if ((dt == null) || (dt.Rows.Count == 0))
					{
						productIDsWithWrongOldPicturePath[productDO.ProductID] = "PictureID: " + pictureID + " associated with this product is invalid.";
						continue;
					}


					DataRow dr = dt.Rows[0];
					var pictureDO = new PictureDOType();
					pictureDO.UpdateLocalFromDataRow(dr);
					if (String.IsNullOrWhiteSpace(pictureDO.LocalPath))
					{
						productIDsWithWrongOldPicturePath[productDO.ProductID] = "PictureID: " + pictureID + " associated with this product has no local path.";
						continue;
					}


					// Only the file name of the stored path is kept and joined to the new
					// directory; for example, a path ending in 'front.jpg' with new directory
					// 'pics2' gives 'pics2' joined with 'front.jpg'. The record changes only if
					// that file already exists there.
					var fileInfo = new FileInfo(pictureDO.LocalPath);

					string fileName = fileInfo.Name;
					string newPath = Path.Combine(newDirectoryForPictures, fileName);
					if (!File.Exists(newPath))
					{
						productIDsWithWrongOldPicturePath[productDO.ProductID] = "PictureID: " + pictureID + ", Path = '" + newPath + "': Old picture by this name is not found in the new directory.";
						continue;
					}

					// Passing pictures are saved one at a time, so a product can end with some
					// pictures moved and others still on their old path.
					pictureDO.LocalPath = newPath;
					DbManager.UpdateLocalPathOfPicture(pictureDO);
				}
			}

			// The count reported is of products with at least one failed picture, not of pictures.
			if (productIDsWithWrongOldPicturePath.Count > 0)
				Message = new ErrorMessageType(String.Format("{0} products failed to update picture path.", productIDsWithWrongOldPicturePath.Count));
			else
				Message = new InfoMessageType("All selected products updated with new picture path.");
		}

		private void LoadProductInEditor()
		{
			if (SelectedProduct == null)
			{
				Message = new ErrorMessageType("Please select a product.");
				return;
			}

			var productEditorViewModel = new ProductEditorViewModel(this);

			// The editor receives only the ID and loads the product itself.
			productEditorViewModel.Initialize(SelectedProduct.ProductID);

			AddViewModel(productEditorViewModel);
		}

		/// <summary>
		/// Returns true when there is nothing to save or the save succeeds. A failed validation or
		/// a non-empty message from the database save returns false with the reason in Message; on
		/// a database error the same message is also stored on the product.
		/// </summary>
		internal bool SaveChangesToProduct(ProductDOType productDO)
		{
			if (productDO == null)
				return true;

			bool isProductFinal = productDO.Validate();
			if (!isProductFinal)
			{
				Message = productDO.Message;

				return false;
			}

			// Captured before saving because the save can assign an ID; an original ID of 0 marks
			// a new product, reported as Create, and any other ID is reported as Update.
			long originalProductID = productDO.ProductID;
			// Custom field values are flattened into one string property before the save call.
			productDO.CFNamesAndValues = productDO.GetCustomFieldNamesAndValuesAsString();

			string message = DbManager.SaveProductChangesDoneInWL(productDO);
			if (!String.IsNullOrWhiteSpace(message))
			{
				Message = new ErrorMessageType(message);
				productDO.Message = Message;

				return false;
			}

			long productID = productDO.ProductID;

			// The product is re-read by its post-save ID and reinitialized, so it matches the
			// stored row before the event is raised.
			DataTable dt = DbManager.GetProductByID(productID);
			DataRow dr = dt.Rows[0];
			productDO.Init(dr);

			FireProductSavedEvent(productID, (originalProductID == 0) ? OperationTypeEnum.Create : OperationTypeEnum.Update);

			return true;
		}

		private void FireProductSavedEvent(long productID, OperationTypeEnum operationType)
		{
			// Other subscribers on the bus use this event to refresh their own copies of the
			// product.
			var ev = new ProductSavedEventObj(productID, operationType);
			EventBus<ProductSavedEventObj>.Instance.SendMessage(this, ev);
		}


		internal void ShowPicturesForSelectedProducts()
		{
			if (SelectedProducts == null || SelectedProducts.Count == 0)
			{
				Message = new ErrorMessageType("Please select at least one product.");
				return;
			}

			// Unlike listings and sales, pictures use only the selected IDs, without the revised
			// or merged history.
			List<Int64> selectedProductIDs = new List<Int64>();

			foreach (ProductDOType productDO in SelectedProducts)
			{
				selectedProductIDs.Add(productDO.ProductID);
			}

			string ids = UtilsType.CollectionToCSV(selectedProductIDs, false);
			string pictureTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Pictures);
			string productPictureTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ProductPictures);
			// Builds a subquery that keeps a picture ID when it appears in the product-picture
			// link table for any selected product; the enum value is concatenated as its member
			// name to name that table.
			string sqlCondition = pictureTablePrefix + ".PictureID" +
									" IN (SELECT " + productPictureTablePrefix + ".PictureID" +
									" FROM " + TableNamesEnum.ProductPictures + " " + productPictureTablePrefix +
									SharedNonUIConstantsType.WHERE + productPictureTablePrefix + ".ProductID" +
									" IN (" + ids + "))";


			var viewModel = new ShowPicturesViewModel(this);

			viewModel.Initialize(sqlCondition);

			AddViewModel(viewModel);
		}


		/// <summary>
		/// Returns an empty collection when the query yields nothing, so every product still
		/// receives a usable list.
		/// </summary>
		private MyObservableCollection<ConsignorDOType> BuildListOfAvailableConsignors()
		{
			MyObservableCollection<ConsignorDOType> consignors = new MyObservableCollection<ConsignorDOType>();

			DataTable dt = DbManager.GetAllConsignors();
			if (dt != null && dt.Rows.Count > 0)
			{
				ConsignorDOType consignorDO;
				foreach (DataRow dr in dt.Rows)
				{
					consignorDO = new ConsignorDOType();
					consignorDO.ConsignorID = Convert.ToInt64(dr["ConsignorID"]);
					consignorDO.ConsignorName = Convert.ToString(dr["ConsignorName"]);
					consignors.Add(consignorDO);
				}
			}

			return consignors;
		}

		/// <summary>
		/// Same shape as the consignor list, built here for consignor policies.
		/// </summary>
		private MyObservableCollection<ConsignorPolicyDO> BuildListOfAvailableConsignorPolicies()
		{
			MyObservableCollection<ConsignorPolicyDO> consignorPolicies = new MyObservableCollection<ConsignorPolicyDO>();

			DataTable dt = DbManager.GetAllConsignorPolicies();
			if (dt != null && dt.Rows.Count > 0)
			{
				ConsignorPolicyDO consignorPolicyDO;
				foreach (DataRow dr in dt.Rows)
				{
					consignorPolicyDO = new ConsignorPolicyDO();
					consignorPolicyDO.ConsignorPolicyID = Convert.ToInt64(dr["ConsignorPolicyID"]);
					consignorPolicyDO.PolicyName = Convert.ToString(dr["PolicyName"]);
					consignorPolicies.Add(consignorPolicyDO);
				}
			}

			return consignorPolicies;
		}

		/// <summary>
		/// Returns null, not an empty array, when there are no custom fields; an entry is null
		/// where the CFName value is not a string, such as a database null.
		/// </summary>
		internal String[] GetListOfCustomFields()
		{
			DataTable dt = DbManager.GetAllCustomFieldsForViewType(ViewType.Products);
			if (dt == null || dt.Rows.Count == 0)
				return null;

			String[] cfNames = new String[dt.Rows.Count];
			int ctr = 0;
			foreach (DataRow dr in dt.Rows)
			{
				cfNames[ctr++] = dr["CFName"] as String;
			}

			return cfNames;
		}
		#endregion Methods
	}
}
