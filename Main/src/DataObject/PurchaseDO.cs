/*
 * Models one purchase being edited: a supplier chosen from a supplier table, a date, an amount, an
 * invoice number and a list of line items. Lines are created by AddPurchaseTransactionRow and
 * removed by DeletePurchaseTransaction, which number each line's Sno by its zero-based position
 * and change the collection on the application dispatcher with Invoke. Each line keeps a
 * back-reference to this object and calls UpdateTotals when its quantity or subtotal changes, so
 * TotalQuantity and TotalSubTotal, recomputed on every read, are re-announced to listeners.
 * AvailableProducts should be set before rows are added, because each row copies it when
 * constructed.
 */
using System;
using System.Data;
using System.Linq;
using Main.DataObject;
using Common.DataObject;
using Common;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Controls;

namespace Main.DataObject
{
    public class PurchaseDO : BaseDOType
    {
        public long PurchaseID { get; set; }
        private DataTable _availableSuppliers;
        public DataTable AvailableSuppliers
        {
            get { return _availableSuppliers; }
            set
            {
                if (_availableSuppliers != value)
                {
                    _availableSuppliers = value;
                    // When a selection existed, the SelectedSupplier setter below also announces
                    // SupplierID, so bound views see the ID drop to 0 after a new table arrives.
                    OnPropertyChanged("AvailableSuppliers");
                    SelectedSupplier = null;// reset the selection each time the collection changes
                }
            }
        }

        private System.Data.DataRowView _selectedSupplier;
        public System.Data.DataRowView SelectedSupplier
        {
            get { return _selectedSupplier; }
            set
            {
                if (_selectedSupplier != value)
                {
                    _selectedSupplier = value;
                    OnPropertyChanged("SelectedSupplier");
                    // SupplierID is derived from the selected row, so it is announced whenever the
                    // selection changes.
                    OnPropertyChanged("SupplierID");
                }
            }
        }

        private DateTime _purchaseDate;
        public DateTime PurchaseDate
        {
            get { return _purchaseDate; }
            set
            {
                if (_purchaseDate != value)
                {
                    _purchaseDate = value;
                    OnPropertyChanged("PurchaseDate");
                }
            }
        }

        private decimal _totalAmount;
        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                if (_totalAmount != value)
                {
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
        }

        private string _invoiceNbr;
        public string InvoiceNbr
        {
            get { return _invoiceNbr; }
            set
            {
                SetNotifyingProperty(() => InvoiceNbr, ref _invoiceNbr, value);
            }
        }

        private MyObservableCollection<PurchaseTransactionDO> purchaseTransactions;
        public MyObservableCollection<PurchaseTransactionDO> PurchaseTransactions
        {
            get { return purchaseTransactions; }
            // Assigning a new collection raises no change notification, unlike the other
            // properties.
            set { if (purchaseTransactions != value) { purchaseTransactions = value; } }
        }

        public long SupplierID
        {
            get
            {
                if (SelectedSupplier != null)
                {
                    
                    // Reads the SupplierID column of the selected row; Convert.ToInt64 throws if
                    // that cell holds DBNull or a non-numeric value.
                    return Convert.ToInt64(SelectedSupplier["SupplierID"]);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Recomputed from all lines on each read, e.g. quantities 1, 3 and 2 give 6; listeners
        /// hear of changes only through UpdateTotals.
        /// </summary>
        public int TotalQuantity
        {
            get
            {
                int totalQuantity = 0;
                foreach (var purchaseTransaction in PurchaseTransactions)
                {
                    totalQuantity = totalQuantity + purchaseTransaction.Quantity;
                }
                return totalQuantity;
            }
        }

        /// <summary>
        /// Recomputed from all lines on each read; listeners hear of changes only through
        /// UpdateTotals.
        /// </summary>
        public decimal TotalSubTotal
        {
            get
            {
                decimal totalSubtotal = 0;
                foreach (var purchaseTransaction in PurchaseTransactions)
                {
                    totalSubtotal = totalSubtotal + purchaseTransaction.SubTotal;
                }
                return totalSubtotal;
            }
        }

        private DataTable _availableProducts;
        public DataTable AvailableProducts
        {
            get { return _availableProducts; }
            // Setting this raises no notification and does not reach existing lines, which keep
            // the table they copied when constructed.
            set { _availableProducts = value; }
        }

        public PurchaseDO()
        {
            PurchaseDate = DateTime.Now;
            // Invoke runs the delegate synchronously on the dispatcher thread, so
            // PurchaseTransactions is set when the constructor returns; it needs a running WPF
            // Application, since Application.Current is otherwise null.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate ()
            {
                PurchaseTransactions = new MyObservableCollection<PurchaseTransactionDO>();
            });
        }

        public void AddPurchaseTransactionRow()
        {
            // The row's constructor sets Quantity to 1, which already calls UpdateTotals before
            // the row is in the collection; the call below repeats it once the row is counted.
            PurchaseTransactionDO purchaseTransactionDO = new PurchaseTransactionDO(this);
            // Sno is taken from Count before the add, so numbering is zero-based: the first row
            // gets 0, the third gets 2.
            purchaseTransactionDO.Sno = PurchaseTransactions.Count;
            System.Windows.Application.Current.Dispatcher.Invoke(delegate ()
            {
                PurchaseTransactions.Add(purchaseTransactionDO);
            });
            UpdateTotals();
        }

        public void DeletePurchaseTransaction(int sno)
        {
            // Out-of-range positions are ignored without any signal to the caller.
            if (sno < 0 || sno >= PurchaseTransactions.Count)
                return;
            bool found = false;
            int counter = 0;
            PurchaseTransactionDO purchaseTransactionDOToRemove = null;
            // Before the match, counter equals the position, so the row is chosen by position
            // rather than by its stored Sno; afterwards counter advances only for kept rows, so
            // later rows shift down by one. For Snos 0,1,2,3 and sno 1, the kept rows end up
            // numbered 0,1,2.
            foreach (var purchaseTransaction in PurchaseTransactions)
            {
                if (!found && sno == counter)
                {
                    found = true;
                    purchaseTransactionDOToRemove = purchaseTransaction;
                }
                else
                {
                    purchaseTransaction.Sno = counter++;
                }
            }
            // Removal happens after renumbering, on the dispatcher thread like the add.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate ()
            {
                PurchaseTransactions.Remove(purchaseTransactionDOToRemove);
            });
            UpdateTotals();
        }

        public void UpdateTotals()
        {
            // Only raises notifications; the values themselves are recomputed by the total
            // getters.
            OnPropertyChanged("TotalQuantity");
            OnPropertyChanged("TotalSubTotal");
        }

    }
}
