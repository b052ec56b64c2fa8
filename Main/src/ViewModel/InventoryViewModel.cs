/*
 * Loads per-product inventory counts into a bindable list with a totals row at the end, and lets
 * the user recompute counts or edit opening quantities. Each command runs one private method. The
 * update and save methods finish by calling ShowInventory once they pass their checks.
 * ShowInventory reloads the rows, rebuilds the ProductID map and replaces the Inventory
 * collection. SaveChanges relies on state from the last load: it compares the edited objects in
 * the map with the DataTable kept from that same load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Common;
using Main.Helper;
using System.Collections.Concurrent;
using Microsoft.Win32;
using Main.DataObject;

namespace Main.ViewModel
{
    public class InventoryViewModel : BaseViewModel
    {
        #region commands
		private RelayCommand _updateInventoryCountsForSelectedProductsCommand = null;
		public RelayCommand UpdateInventoryCountsForSelectedProductsCommand
		{
			get
			{
                // Each command is created on first access and cached, so bindings always get the
                // same instance.
                return _updateInventoryCountsForSelectedProductsCommand ?? (_updateInventoryCountsForSelectedProductsCommand = new RelayCommand((param) => UpdateInventoryCountsForSelectedProducts()));
			}
		}

		private RelayCommand _updateInventoryCountsForAllProductsCommand = null;
		public RelayCommand UpdateInventoryCountsForAllProductsCommand
        {
            get
            {
                return _updateInventoryCountsForAllProductsCommand ?? (_updateInventoryCountsForAllProductsCommand = new RelayCommand((param) => UpdateInventoryCountsForAllProducts()));
            }
        }

		private RelayCommand _showInventoryCommand = null;
		public RelayCommand ShowInventoryCommand
		{
			get
			{
                return _showInventoryCommand ?? (_showInventoryCommand = new RelayCommand((param) => ShowInventory()));
			}
		}
		
		private RelayCommand _saveChangesCommand = null;
		public RelayCommand SaveChangesCommand
		{
			get
			{
                return _saveChangesCommand ?? (_saveChangesCommand = new RelayCommand((param) => SaveChanges()));
			}
		}
		#endregion //commands
        #region data members
        #region bound to UI
        #region Inventory
		private MyObservableCollection<InventoryDO> _inventory = null;
		public MyObservableCollection<InventoryDO> Inventory
		{
			get
			{
				return _inventory;
			}
			private set
			{
				// ShowInventory always assigns a new collection, so each reload passes this
				// reference check and raises PropertyChanged.
				if (_inventory == value)
				{
					return;
				}
				_inventory = value;
				OnPropertyChanged("Inventory");
			}
		}
        #endregion //Inventory
        #region SelectedProducts
        private List<InventoryDO> _selectedProducts;
        /// <summary>
        /// Has a plain setter with no change notification. The update method reads whatever list
        /// was last assigned, which may include the totals row.
        /// </summary>
        public List<InventoryDO> SelectedProducts
        {
            get { return _selectedProducts; }
            set { _selectedProducts = value; }
        }
        #endregion //SelectedProducts
        #endregion //bound to UI
        /// <summary>
        /// Rows from the last ShowInventory call, null until then. SaveChanges reads the original
        /// QtyOpening values from it.
        /// </summary>
        private DataTable dtInventory = null;
        /// <summary>
        /// Holds the same objects added to Inventory, so edits made through the bound list are
        /// visible here by ProductID.
        /// </summary>
        private Dictionary<long, InventoryDO> mapOfProductIDToItsInventoryDO = new Dictionary<long, InventoryDO>();
        #endregion //data members
        #region constructor
		public InventoryViewModel(BaseViewModel owner)
			: base(owner)
		{
            Header = "Inventory";
            // Starting empty lets SaveChanges detect that nothing has been loaded yet. After any
            // load, the list holds at least the totals row.
            Inventory = new MyObservableCollection<InventoryDO>();
        }
		#endregion //constructor
        #region commands methods
        private void UpdateInventoryCountsForSelectedProducts()
        {
            if (SelectedProducts == null || SelectedProducts.Count == 0)
            {
                Message = new ErrorMessageType("Please select at least one product.");
                return;
            }
            // Only a selection made up of the totals row alone is rejected here. In a larger
            // selection, every entry goes to the loop.
            if (SelectedProducts.Count == 1 && SelectedProducts[0].ProductID == 0L) //Totals row
            {
                Message = new ErrorMessageType("Please select at least one product.");
                return;
            }
            foreach (var product in SelectedProducts)
            {
                // Message is overwritten on each pass, and ShowInventory replaces it at the end.
                Message = new InfoMessageType(string.Format("Computing Inventory Counts for Product: '{0}'. Please stand by...", product.Title));
                BLManager.CalculateInventoryForLatestVersionOfProduct(product.ProductID, false, null, null);
            }
            ShowInventory();
        }

        private void UpdateInventoryCountsForAllProducts()
        {
            // Empties the whole inventory table first, so no row from an earlier computation
            // survives this run.
            string sqlText = string.Format("TRUNCATE TABLE {0}", DatabaseManager.TableNamesEnum.Inventory);
            BaseViewModel.DbManager.ExecuteSQL(sqlText, null, null, null, true, null);
            var dt = DbManager.GetAllProducts(true, 0L, false, false, false, null, null);
            long productID;
            foreach (DataRow dr in dt.Rows)
            {
                // The "as long?" cast yields null for DBNull or a non-long value, and .Value then
                // throws InvalidOperationException.
                productID = (dr["ProductID"] as long?).Value;
                if (productID == 0L) //total row
                    continue;
                Message = new InfoMessageType(string.Format("Computing Inventory Counts for Product: '{0}'. Please stand by...", dr["Title"] as string));
                BLManager.CalculateInventoryForLatestVersionOfProduct(productID, false, null, null);
            }
            ShowInventory();
        }

        private void ShowInventory()
        {
            Message = new InfoMessageType("Computing. Please stand by...");
            MyObservableCollection<InventoryDO> updatedInventory = new MyObservableCollection<InventoryDO>();
            dtInventory = DbManager.GetAllInventoryRecords(null, null);
            mapOfProductIDToItsInventoryDO.Clear();
            // ProductID 0 is the id the update methods use to recognise and skip this totals row.
            var totals = new InventoryDO(0L);
            totals.Title = "T O T A L S . . .";
            InventoryDO dataObject;
            // Each row becomes one object that is added to the list and the map, and its
            // quantities are summed into totals. For example, QtySold values of 3 and 5 give
            // totals.QtySold 8. UpdatedOn is not summed.
            foreach (DataRow dr in dtInventory.Rows)
            {
                dataObject = new InventoryDO((dr["ProductID"] as long?).Value);
                dataObject.Title = (dr["Title"] as string);
                dataObject.QtyOpening = Convert.ToInt32(dr["QtyOpening"]);
                dataObject.QtyInwards = Convert.ToInt32(dr["QtyInwards"]);
                dataObject.QtySold = Convert.ToInt32(dr["QtySold"]);
                dataObject.QtySoldAndShipped = Convert.ToInt32(dr["QtySoldAndShipped"]);
                dataObject.QtyShippedReturned = Convert.ToInt32(dr["QtyShippedReturned"]);
                dataObject.QtyScheduled = Convert.ToInt32(dr["QtyScheduled"]);
                dataObject.QtyActive = Convert.ToInt32(dr["QtyActive"]);
                dataObject.NumListings = Convert.ToInt32(dr["NumListings"]);
                dataObject.UpdatedOn = Convert.ToDateTime(dr["UpdatedOn"]);
                updatedInventory.Add(dataObject);
                // Dictionary.Add throws if two rows share a ProductID. Clearing the map above
                // keeps a reload from colliding with the previous one.
                mapOfProductIDToItsInventoryDO.Add(dataObject.ProductID, dataObject);
                totals.QtyOpening += dataObject.QtyOpening;
                totals.QtyInwards += dataObject.QtyInwards;
                totals.QtySold += dataObject.QtySold;
                totals.QtySoldAndShipped += dataObject.QtySoldAndShipped;
                totals.QtyShippedReturned += dataObject.QtyShippedReturned;
                totals.QtyScheduled += dataObject.QtyScheduled;
                totals.QtyActive += dataObject.QtyActive;
                totals.NumListings += dataObject.NumListings;
            }
            updatedInventory.Add(totals); //last row for totals
            Inventory = updatedInventory;
            // Counts only the data rows, so the appended totals row is excluded.
            Message = new InfoMessageType("Total number of Products: " + dtInventory.Rows.Count);
        }

        private void SaveChanges()
        {
            Message = null;
            if (this.Inventory.Count == 0)
            {
                Message = new ErrorMessageType("No data to save. Please click on 'Show Inventory' to display inventory first.");
                return;
            }
            // Reverts any pending edits on the table, so each row's QtyOpening is the value as
            // loaded. The comparison below then detects edits made only on the InventoryDO
            // objects.
            dtInventory.RejectChanges();
            // Collects every product whose opening quantity differs, whether it was raised or
            // lowered.
            HashSet<long> productIDsWithRaisedOpeningQty = new HashSet<long>();
            foreach (long productID in mapOfProductIDToItsInventoryDO.Keys)
            {
                // The map was built from this same table, so a matching row is expected at index
                // 0.
                var dr = dtInventory.Select(string.Format("ProductID = {0}", productID))[0];
                var inventoryDO = mapOfProductIDToItsInventoryDO[productID];
                // A row loaded with 10 and edited to 12 fails this check, so 12 is written to
                // OpeningQty for that product.
                if (Convert.ToInt64(dr["QtyOpening"]) == inventoryDO.QtyOpening) //has not changed
                    continue;
                var products = DbManager.GetProductByID(productID, null, null);
                products.RejectChanges();
                foreach (DataRow productDR in products.Rows)
                {
                    productDR["OpeningQty"] = inventoryDO.QtyOpening;
                }
                productIDsWithRaisedOpeningQty.Add(productID);
                DbManager.SaveChanges(products, DatabaseManager.TableNamesEnum.Products.ToString(), null, null, string.Empty);
            }
            // Recalculation runs only after all product saves are done, so it sees the new opening
            // quantities.
            foreach (long productID in productIDsWithRaisedOpeningQty)
            {
                BLManager.CalculateInventoryForLatestVersionOfProduct(productID, false, null, null);
            }
            ShowInventory();
        }
        #endregion //commands methods
    }
}
