/*
 * Builds a dated stock ledger for one product and keeps a product picker and a ProductID field in
 * step with each other. The constructor loads active products into a DataView. Setting
 * SelectedProduct sets ProductID, and setting ProductID finds the matching row through a temporary
 * RowFilter, so each setter updates the other until an unchanged value stops the chain.
 * ShowInventoryLedger resolves the product's latest revision and gathers purchases and sales for
 * every product ID revised or merged into it. It then sorts them with this class's own Compare and
 * writes a running balance onto each row.
 */
#region using

using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;
using Common;
using System.Collections.ObjectModel;
using System.Data;
using System;
using System.Linq;

#endregion

namespace Main.ViewModel
{
    public class ProductLedgerReportViewModel : BaseViewModel, System.Collections.Generic.IComparer<ProductLedgerReportItemDO>
    {
        //Commands
        #region Data properties

        public RelayCommand ShowInventoryLedgerCommand
        {
            // The command is created on the first get and reused afterwards.
            get
            {
                if (_showInventoryLedgerCommand == null)
                    _showInventoryLedgerCommand = new RelayCommand(p => ShowInventoryLedger());
                return _showInventoryLedgerCommand;
            }
        }

        public long ProductID
        {
            get
            {
                return _productID;
            }
            set
            {
                // Besides skipping redundant notifications, this check ends the cycle with
                // SelectedProduct. When that setter assigns the same ID back, nothing further
                // happens here.
                if (_productID != value)
                {
                    _productID = value;
                    OnPropertyChanged("ProductID");
                    //Auto-select by ProductID
                    //Fire event
                    if (_productID > 0)
                    {
                        // The filter narrows the view to the single matching row so that index 0
                        // picks it. It is cleared again on both paths so the picker lists all
                        // products afterwards.
                        AvailableProducts.RowFilter = string.Format("ProductID = {0}", _productID);

                        // With no matching product, ProductID keeps the new value while
                        // SelectedProduct keeps its old row.
                        if (AvailableProducts == null || AvailableProducts.Count == 0)
                        {
                            Message = new ErrorMessageType("No such product");
                            AvailableProducts.RowFilter = string.Empty;
                            return;
                        }

                        SelectedProduct = AvailableProducts[0];
                        //Revert back to no-filter
                        AvailableProducts.RowFilter = string.Empty;
                    }
                    else
                    {
                        // Zero or a negative ID clears the selection instead of filtering.
                        SelectedProduct = null;
                    }
                }
            }
        }

        public DataView AvailableProducts
        {
            get
            {
                return _availableProducts;
            }
            set
            {
                if (_availableProducts != value)
                {
                    _availableProducts = value;
                    OnPropertyChanged("AvailableProducts");
                }
            }
        }

        public DataRowView SelectedProduct
        {
            get
            {
                return _selectedProduct;
            }
            set
            {
                if (_selectedProduct != value)
                {
                    _selectedProduct = value;
                    //Fire event
                    OnPropertyChanged("SelectedProduct");

                    // A null selection sets ProductID to 0, whose setter sets SelectedProduct to
                    // null again. That value is now equal, so the chain stops.
                    if (_selectedProduct == null)
                    {
                        ProductID = 0;
                    }
                    else
                    {
                        // For example, picking the row with ProductID 42 sets ProductID to 42.
                        // That setter re-selects row 42, which in turn assigns 42 again and stops
                        // at the ProductID change check.
                        ProductID = Convert.ToInt64(_selectedProduct[TableColumnNames.ProductID]);
                    }
                }
            }
        }

        public Collection<ProductLedgerReportItemDO> ProductLedger
        {
            get
            {
                return _productLedger;
            }
            set
            {
                if (_productLedger != value)
                {
                    _productLedger = value;
                    OnPropertyChanged("ProductLedger");
                }
            }
        }
        #endregion

        #region Private fields
        private RelayCommand _showInventoryLedgerCommand = null;

        private long _productID = 0;
        private DataView _availableProducts = null;
        private DataRowView _selectedProduct = null;
        private Collection<ProductLedgerReportItemDO> _productLedger = null;
        #endregion

        #region Constructor

        public ProductLedgerReportViewModel(BaseViewModel owner)
            : base(owner)
        {
            // Products are loaded once here with no price filter and without pictures, so later
            // changes in the database do not appear until a new instance is created.
            Header = "Product Ledger";

            //Populate combo with active products
            AvailableProducts = DbManager.GetAllProducts(activeProductsOnly: true, priceThresholdInUSDollars: 0, filterByPriceThreshold: false, isEbayVersion: false, includePictures: false).AsDataView();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Validates ProductID, then assembles, sorts and balances the ledger. ProductLedger is
        /// replaced only when every step succeeds; on a validation error the previous ledger stays
        /// in place.
        /// </summary>
        private void ShowInventoryLedger()
        {
            Message = null;
            if (ProductID <= 0)
            {
                Message = new ErrorMessageType("Product ID must be a positive integer");
                return;
            }

            // This lookup only confirms that the entered ID exists. The row actually used is
            // fetched again below for the latest revision.
            DataTable dt = DbManager.GetProductByID(ProductID);
            if (dt == null || dt.Rows.Count == 0)
            {
                Message = new ErrorMessageType("Product ID is not valid.");
                return;
            }

            //Lookup 'LatestRevision' of this product if this product is a historical version
            long latestRevisionOfProductID = ProductID;
            // If a historical revision was entered, the ledger is built from its latest revision,
            // so any revision in a chain gives the same report.
            latestRevisionOfProductID = DbManager.GetLatestRevisionOfProduct(latestRevisionOfProductID);
            //Lookup all products that were mergedinto or revised into this product
            MyObservableCollection<long> productIDs = DbManager.GetAllProductIDsRevisedOrMergedThatLedToThisProduct(latestRevisionOfProductID, alsoIncludeSpecifiedProduct: true);
            //Fetch details for this product
            dt = DbManager.GetProductByID(latestRevisionOfProductID);
            // The opening quantity comes from the first row of the latest revision only, not from
            // each product in the chain.
            DataRow dr = dt.Rows[0];

            Collection<ProductLedgerReportItemDO> unsortedProductLedger = new Collection<ProductLedgerReportItemDO>();

            ProductLedgerReportItemDO p1;
            //1. Always add OpeningQty to ledger
            p1 = new ProductLedgerReportItemDO();
            // A null date makes Compare place this entry ahead of every dated entry.
            p1.Date = null;
            p1.QuantityIn = Convert.ToInt32(dr[TableColumnNames.OpeningQty]);
            p1.Description = "Opening Quantity";
            unsortedProductLedger.Add(p1);

            //2. Go through each product and fetch all its transactions
            DataTable matchingTransactions;
            // Each entry sets only one side: purchases fill QuantityIn and sales fill QuantityOut.
            // The other side stays null, and Compare relies on this to order entries that share a
            // date.
            foreach (long productID in productIDs)
            {
                //2.1 Process matching purchase transactions
                matchingTransactions = DbManager.GetAllPurchaseTransactionsForProduct(productID);
                foreach (DataRow transactionRow in matchingTransactions.Rows)
                {
                    p1 = new ProductLedgerReportItemDO();
                    p1.Date = Convert.ToDateTime(transactionRow[TableColumnNames.PurchaseDate]);
                    p1.QuantityIn = Convert.ToInt32(transactionRow[TableColumnNames.Quantity]);
                    p1.Description = "Purchase ID: " + transactionRow[TableColumnNames.PurchaseID] + " from Supplier: " + transactionRow[TableColumnNames.SupplierName];
                    unsortedProductLedger.Add(p1);
                }
                //2.2 Process matching sale transactions
                matchingTransactions = DbManager.GetAllSaleTransactionsForProduct(productID);
                foreach (DataRow transactionRow in matchingTransactions.Rows)
                {
                    p1 = new ProductLedgerReportItemDO();
                    p1.Date = Convert.ToDateTime(transactionRow[TableColumnNames.CreatedDate]);
                    p1.QuantityOut = Convert.ToInt32(transactionRow[TableColumnNames.QuantityPurchased]);
                    p1.Description = "Order ID: " + transactionRow[TableColumnNames.OrderID]; 
                    unsortedProductLedger.Add(p1);
                }
            }

            //3. Sort the unsorted collection
            ProductLedgerReportItemDO[] sortedProductLedgerArr = unsortedProductLedger.ToArray();
            // Array.Sort is not stable, so entries that Compare treats as equal, such as two
            // purchases at the same time, may come out in either order.
            System.Array.Sort(sortedProductLedgerArr, this);

            Collection<ProductLedgerReportItemDO> sortedProductLedger = new Collection<ProductLedgerReportItemDO>(sortedProductLedgerArr);
            //4. Compute balance and ADD sorted colln to view model
            int balance = 0;
            foreach (ProductLedgerReportItemDO p in sortedProductLedger)
            {
                // A null quantity counts as 0. For example, an opening quantity of 10, a purchase
                // of 5 and a sale of 3 on the same day sort as opening, purchase, sale, giving
                // balances of 10, 15 and 12.
                p.QuantityBalance = balance + (p.QuantityIn.HasValue ? p.QuantityIn.Value : 0) - (p.QuantityOut.HasValue ? p.QuantityOut.Value : 0);
                balance = p.QuantityBalance;
            }
            // The sorted collection is assigned in one step after the balances are filled, so the
            // view receives a single change notification for a complete ledger.
            ProductLedger = sortedProductLedger;
        }
        #endregion

        #region IComparer members

        /// <summary>
        /// Orders entries first by date, with a null date ahead of all dated entries. On the same
        /// date, entries without QuantityOut (purchases and the opening quantity) come before those
        /// with one, and sales are ordered by smaller quantity first. All other ties return 0.
        /// </summary>
        int System.Collections.Generic.IComparer<ProductLedgerReportItemDO>.Compare(ProductLedgerReportItemDO obj1, ProductLedgerReportItemDO obj2)
        {
            if (obj1.Date == null)
                return obj2.Date == null ? 0 : -1;
            if (obj2.Date == null)
                return 1;

            if (obj1.Date > obj2.Date)
                return 1;
            if (obj1.Date < obj2.Date)
                return -1;

            //------------------------------------
            //Same dates, let's break this tie by comparing 'QuantityOut' - money(IN) comes before money(OUT)
            //------------------------------------
            if (obj1.QuantityOut == null)
                return obj2.QuantityOut == null ? 0 : -1;
            if (obj2.QuantityOut == null)
                return 1;

            // For example, two sales on the same date with quantities 2 and 5 are ordered 2 first,
            // and two purchases on the same date compare as equal.
            if (obj1.QuantityOut > obj2.QuantityOut)
                return 1;
            if (obj1.QuantityOut < obj2.QuantityOut)
                return -1;

            return 0;
        }
        #endregion
    }
}
