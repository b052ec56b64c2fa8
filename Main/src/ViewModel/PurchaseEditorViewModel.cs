/*
 * Edits one purchase, held in a PurchaseDO: supplier, date, invoice number, total amount and
 * product line items. Initialize either loads a purchase by ID, resolving its supplier and
 * products to rows of freshly loaded tables, or starts an empty purchase with one blank line item.
 * SavePurchase validates, saves, recalculates inventory per line product, announces the change and
 * resets to add mode; DeletePurchase takes a shorter similar path. A supplier-changed subscription
 * reloads the supplier list and must be removed through Cleanup.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using Common;
using System.ComponentModel;
using Main.DatabaseManager;
using Main.Helper;
using Main.DataObject;

namespace Main.ViewModel
{
    public class PurchaseEditorViewModel : BaseViewModel
    {
        #region Fields

        RelayCommand _savePurchaseCommand;
        RelayCommand _deletePurchaseCommand;
        RelayCommand _addSupplierCommand;
        PurchaseDO _purchase;
        bool _inAddMode;
        /// <summary>
        /// While true, Initialize returns at once. SavePurchase sets it only while the
        /// purchase-changed event is being sent, so any Initialize call reached during that event
        /// leaves the editor untouched. A finally block clears it again.
        /// </summary>
        bool donotInitialize = false;

        #endregion // Fields

        #region RelayCommands

        /// <summary>
        /// Each command is built on first access and the same instance is reused afterwards.
        /// </summary>
        public RelayCommand SavePurchaseCommand
        {
            get
            {
                if (_savePurchaseCommand == null)
                    _savePurchaseCommand = new RelayCommand((param) => SavePurchase());
                return _savePurchaseCommand;
            }
        }

        /// <summary>
        /// Delete is enabled only when the purchase ID is above 0, which holds only after an
        /// existing purchase was loaded, since add mode uses ID 0.
        /// </summary>
        public RelayCommand DeletePurchaseCommand
        {
            get
            {
                if (_deletePurchaseCommand == null)
                    _deletePurchaseCommand = new RelayCommand((param) => DeletePurchase(), (p2) => CanDeletePurchase());
                return _deletePurchaseCommand;
            }
        }

        public RelayCommand AddSupplierCommand
        {
            get
            {
                if (_addSupplierCommand == null)
                    _addSupplierCommand = new RelayCommand((param) => AddSupplier());
                return _addSupplierCommand;
            }
        }
        #endregion

        #region Public properties

        public PurchaseDO Purchase
        {
            get
            {
                return _purchase;
            }
            set
            {
                if (_purchase != value)
                {
                    _purchase = value;
                    OnPropertyChanged("Purchase");
                }
            }
        }
        #endregion // Public properties

        #region Constructors
        /// <summary>
        /// Starts in add mode with an empty purchase and subscribes to supplier changes. The
        /// subscription is removed in Cleanup, so Cleanup must be called when the editor is
        /// discarded.
        /// </summary>
        public PurchaseEditorViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Purchase Editor";
            Initialize(0);

            EventBus<SupplierChangedEventObj>.Instance.MessageHandler += OnSupplierChangedEvent;
        }
        /// <summary>
        /// Replaces the supplier table with a fresh one from DbManager whenever a supplier change
        /// is announced; the selected supplier row view is not remapped here.
        /// </summary>
        private void OnSupplierChangedEvent(object sender, EventBusEventArgs<SupplierChangedEventObj> e)
        {
            Purchase.AvailableSuppliers = DbManager.GetAllSuppliers();
        }

        public override void Cleanup()
        {
            base.Cleanup();

            EventBus<SupplierChangedEventObj>.Instance.MessageHandler -= OnSupplierChangedEvent;
        }
        #endregion // Constructors

        #region Public methods
        /// <summary>
        /// Builds a new PurchaseDO with fresh supplier and product tables. A positive ID loads that
        /// purchase and its line items. Any ID not above 0 gets a single blank line item instead.
        /// Totals are recalculated at the end either way.
        /// </summary>
        public void Initialize(long purchaseID)
        {
            if (donotInitialize)
                return;

            Message = null;
            _inAddMode = (purchaseID == 0);

            Purchase = new PurchaseDO();
            Purchase.AvailableSuppliers = DbManager.GetAllSuppliers();
            Purchase.AvailableProducts = DbManager.GetAllProducts(true, 0, false, false, false);

            if (purchaseID > 0)
            {
                DataTable dtPurchase = DbManager.GetPurchaseByID(purchaseID);
                // An unknown ID restarts the editor as add mode. The error message is set after
                // the recursive call because Initialize clears Message on entry.
                if (dtPurchase == null || dtPurchase.Rows.Count == 0)
                {
                    Initialize(0);
                    Message = new ErrorMessageType("Invalid Purchase ID: " + purchaseID + ". Switching to Add mode.");
                    return;
                }

                DataRow drPurchase = dtPurchase.Rows[0];

                long supplierID = Convert.ToInt64(drPurchase["SupplierID"]);
                // Finds the supplier by a filter such as "SupplierID = 12". The found row's
                // position in Rows picks the matching DataRowView, which is the type
                // SelectedSupplier holds. If no row matches, the supplier stays null, and
                // SavePurchase rejects the purchase until one is chosen.
                DataRow[] foundRows = Purchase.AvailableSuppliers.Select(string.Format("SupplierID = {0}", supplierID));
                DataRowView supplierDRV = null;
                if (foundRows != null && foundRows.Length > 0)
                {
                    DataRow foundRow = foundRows[0];
                    int index = Purchase.AvailableSuppliers.Rows.IndexOf(foundRow);
                    supplierDRV = Purchase.AvailableSuppliers.AsDataView()[index];
                }

                Purchase.PurchaseID = purchaseID;
                Purchase.SelectedSupplier = supplierDRV;
                Purchase.PurchaseDate = Convert.ToDateTime(drPurchase["PurchaseDate"]);
                Purchase.TotalAmount = Convert.ToDecimal(drPurchase["TotalAmount"]);
                Purchase.InvoiceNbr = drPurchase["InvoiceNbr"] as string;

                DataTable dtPurchaseTransaction = DbManager.GetAllPurchaseTransactions(purchaseID);
                foreach (DataRow row in dtPurchaseTransaction.Rows)
                {
                    long productID = Convert.ToInt64(row["ProductID"]);
                    DataRowView productDRV = null;
                    // Each product is resolved the same way as the supplier; a product missing
                    // from the available list leaves SelectedProduct null on that line.
                    foundRows = Purchase.AvailableProducts.Select(string.Format("ProductID = {0}", productID));
                    if (foundRows != null && foundRows.Length > 0)
                    {
                        DataRow foundRow = foundRows[0];
                        int index = Purchase.AvailableProducts.Rows.IndexOf(foundRow);
                        productDRV = Purchase.AvailableProducts.AsDataView()[index];
                    }
                    PurchaseTransactionDO purchaseTransactionDO = new PurchaseTransactionDO(Purchase);

                    purchaseTransactionDO.Sno = Convert.ToInt32(row["Sno"]);
                    purchaseTransactionDO.SelectedProduct = productDRV;
                    purchaseTransactionDO.Quantity = Convert.ToInt32(row["Quantity"]);
                    purchaseTransactionDO.SubTotal = Convert.ToDecimal(row["SubTotal"]);

                    // The add runs synchronously on the application dispatcher's thread, so each
                    // line item is in the collection before the loop moves on.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Purchase.PurchaseTransactions.Add(purchaseTransactionDO);
                    });
                }
            }
            else
            {
                Purchase.AddPurchaseTransactionRow();
            }
            Purchase.UpdateTotals();
        }

        /// <summary>
        /// Keeps a blank row at the end of the line items. A row is added when the list is empty or
        /// when the last row already has a product (ProductID above 0). If the last row still has
        /// no product, nothing is added.
        /// </summary>
        internal void AddPurchaseTransactionIfNeeded()
        {
            if (Purchase.PurchaseTransactions.Count == 0)
            {
                Purchase.AddPurchaseTransactionRow();
            }
            else
            {
                PurchaseTransactionDO purchaseTransactionDO = Purchase.PurchaseTransactions[Purchase.PurchaseTransactions.Count - 1];
                if (purchaseTransactionDO.ProductID > 0)
                    Purchase.AddPurchaseTransactionRow();
            }
        }

        internal void DeletePurchaseTransaction(int sno)
        {
            Purchase.DeletePurchaseTransaction(sno);
        }

        #endregion // Public methods

        #region Private methods
        /// <summary>
        /// Validation stops at the first failed rule and leaves its message in Message. Header
        /// rules, in order: supplier selected, date not after now, total above 0, total not below
        /// the sum of line subtotals. Each line then needs a product, a quantity above 0 and a
        /// subtotal above 0. Example: a total of 100 with line subtotals 60 and 50 (sum 110) fails
        /// the fourth rule, and nothing is saved.
        /// </summary>
        private void SavePurchase()
        {
            Message = null;

            if (Purchase.SelectedSupplier == null)
            {
                Message = new ErrorMessageType("Supplier must be selected.");
                return;
            }
            if (Purchase.PurchaseDate > DateTime.Now)
            {
                Message = new ErrorMessageType("Date of purchase can not be in the future.");
                return;
            }
            if (Purchase.TotalAmount <= 0)
            {
                Message = new ErrorMessageType("Total purchase amount must be positive.");
                return;
            }
            if (Purchase.TotalAmount < Purchase.TotalSubTotal)
            {
                Message = new ErrorMessageType("Total purchase amount can not be less than the total of all individual purchase line item amount.");
                return;
            }

            bool hasErrorInPurchaseItems = false;

            foreach (PurchaseTransactionDO pt in Purchase.PurchaseTransactions)
            {
                if (pt.SelectedProduct == null)
                {
                    Message = new ErrorMessageType("Not all purchase line items have a product seelcted.");
                    hasErrorInPurchaseItems = true;
                    break;
                }
                if (pt.Quantity <= 0)
                {
                    Message = new ErrorMessageType("Each purchase line item Quantity must be positive.");
                    hasErrorInPurchaseItems = true;
                    break;
                }
                if (pt.SubTotal <= 0)
                {
                    Message = new ErrorMessageType("Each purchase line item SubTotal amount must be positive.");
                    hasErrorInPurchaseItems = true;
                    break;
                }
            }

            if (hasErrorInPurchaseItems)
                return;

            // The ID is read before saving so that ADD versus UPDATE reflects whether the purchase
            // was new. The event itself carries Purchase.PurchaseID as it stands after
            // DbManager.SavePurchase.
            long purchaseID = Purchase.PurchaseID;
            DbManager.SavePurchase(Purchase);

            Message = new InfoMessageType("Updating Inventory Counts. Please stand by...");
            // Recalculates inventory for every line's product. Each line has a SelectedProduct
            // here because the validation above rejects any line without one.
            foreach (PurchaseTransactionDO pt in Purchase.PurchaseTransactions)
            {
                DataRow drProduct = pt.SelectedProduct.Row;
                long lProductID = (drProduct["ProductID"] as long?).Value;
                BLManager.CalculateInventoryForLatestVersionOfProduct(lProductID, false);
            }

            Message = new InfoMessageType("Purchase successfully saved.");

            donotInitialize = true;
            // Exceptions thrown while the event is sent are ignored, so the editor still resets;
            // the finally block clears the flag even then.
            try
            {
                FirePurchaseChangedEvent(Purchase.PurchaseID, purchaseID == 0 ? OperationTypeEnum.ADD : OperationTypeEnum.UPDATE);
            }
            catch (Exception)
            {
            }
            finally
            {
                donotInitialize = false;
            }

            // Leaves the editor in add mode with a new empty purchase and one blank line item.
            Initialize(0);
        }
        private bool CanDeletePurchase()
        {
            return (Purchase.PurchaseID > 0);
        }
        /// <summary>
        /// The ID is captured first because Initialize(0) replaces Purchase. The success message is
        /// set after Initialize because Initialize clears Message.
        /// </summary>
        private void DeletePurchase()
        {
            long purchaseID = Purchase.PurchaseID;
            DbManager.DeletePurchase(Purchase.PurchaseID);
            Initialize(0);
            Message = new InfoMessageType("Purchase successfully deleted.");
            FirePurchaseChangedEvent(purchaseID, OperationTypeEnum.DELETE);
        }
        /// <summary>
        /// Opens a supplier editor with this view model as its owner.
        /// </summary>
        private void AddSupplier()
        {
            SupplierEditorViewModel vm = new SupplierEditorViewModel(this);
            BaseViewModel.AddViewModel(vm);
        }

        /// <summary>
        /// Publishes the purchase ID and operation type on the PurchaseChangedEventObj bus, with
        /// this view model as the sender.
        /// </summary>
        private void FirePurchaseChangedEvent(long purchaseID, OperationTypeEnum operationType)
        {
            PurchaseChangedEventObj purchaseChangedEventObj = new PurchaseChangedEventObj(purchaseID, operationType);
            EventBus<PurchaseChangedEventObj>.Instance.SendMessage(this, purchaseChangedEventObj);
        }
        #endregion // Private methods
    } // End of class PurchaseEditorViewModel
} // End of namespace
