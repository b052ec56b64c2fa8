/*
 * Exposes one sale transaction row to bindings as read-only typed properties. The row is fixed at
 * construction. Each getter reads its column when accessed and returns null when no row was given
 * or when the stored value is not exactly the property's type.
 */
using System.Data;

namespace Main.ViewModel
{
    using Common;

    /// <summary>
    /// There are no setters and no change notifications after construction, so later edits to the
    /// row show only when a binding reads a property again.
    /// </summary>
    public class TransactionViewModel : BaseViewModel
    {
        #region Constructors
        /// <summary>
        /// Chains to the main constructor with a null row, so every property returns null.
        /// </summary>
        public TransactionViewModel(BaseViewModel owner)
            : this(owner, null)
        {
        }

        public TransactionViewModel(BaseViewModel owner, DataRow drTransaction)
            : base(owner)
        {
            Header = "Sale Transactions";
            this.drTransaction = drTransaction;

            // Each property is notified once the row is stored, so any listener already attached
            // reads it again; the list covers all ten properties.
            OnPropertyChanged("ItemID");
            OnPropertyChanged("TransactionID");
            OnPropertyChanged("TransactionPrice");
            OnPropertyChanged("ActualHandlingCost");
            OnPropertyChanged("ActualShippingCost");
            OnPropertyChanged("AdjustmentAmount");
            OnPropertyChanged("AmountPaid");
            OnPropertyChanged("QuantityPurchased");
            OnPropertyChanged("Taxes_TotalTaxAmount");
            OnPropertyChanged("TotalPrice");
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Indexing the row by a column name it lacks throws ArgumentException, while a DBNull
        /// value becomes null through the as conversion.
        /// </summary>
        public string ItemID
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["ItemID"] as string;
            }
        }

        public string TransactionID
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["TransactionID"] as string;
            }
        }

        /// <summary>
        /// The as decimal? form only unboxes an exact decimal and performs no numeric conversion; a
        /// column holding the double 12.5 yields null rather than 12.5.
        /// </summary>
        public decimal? TransactionPrice
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["TransactionPrice"] as decimal?;
            }
        }

        public decimal? ActualHandlingCost
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["ActualHandlingCost"] as decimal?;
            }
        }

        public decimal? ActualShippingCost
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["ActualShippingCost"] as decimal?;
            }
        }

        public decimal? AdjustmentAmount
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["AdjustmentAmount"] as decimal?;
            }
        }

        public decimal? AmountPaid
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["AmountPaid"] as decimal?;
            }
        }

        /// <summary>
        /// A column stored as long or short yields null here, because as int? only unboxes an exact
        /// int.
        /// </summary>
        public int? QuantityPurchased
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["QuantityPurchased"] as int?;
            }
        }

        public decimal? Taxes_TotalTaxAmount
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["Taxes_TotalTaxAmount"] as decimal?;
            }
        }

        public decimal? TotalPrice
        {
            get
            {
                if (drTransaction == null)
                {
                    return null;
                }
                else
                    return drTransaction["TotalPrice"] as decimal?;
            }
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Set only by the constructor; it is null when the instance is built through the
        /// owner-only constructor.
        /// </summary>
        DataRow drTransaction;
        #endregion
    }
}
