/*
 * Represents one line of a PurchaseDO: a chosen product row, a quantity and a subtotal, with the
 * unit cost derived from them. It keeps a reference to its owning purchase and calls UpdateTotals
 * there whenever quantity or subtotal changes, so the purchase's totals are re-announced.
 */
using System;
using System.Data;

namespace Main.DataObject
{
	public class PurchaseTransactionDO : Common.DataObject.BaseDOType
	{
		/// <summary>
		/// Set in the constructor before Quantity is assigned, because the Quantity and SubTotal
		/// setters dereference it.
		/// </summary>
		private PurchaseDO _ownerPurchaseDO;

		private int _sno;
		public int Sno
		{
			get { return _sno; }
			set
			{
				if (_sno != value)
				{
					_sno = value;
					OnPropertyChanged("Sno");
				}
			}
		}

        public long ProductID
        {
            get
            {
                if (SelectedProduct == null)
                {
                    return 0;
                }
                else
                {
                    // Reads the ProductID column of the selected row; Convert.ToInt64 throws on
                    // DBNull or a non-numeric value.
                    return Convert.ToInt64(SelectedProduct["ProductID"]);
                }
            }
        }

		private int _quantity;
		public int Quantity
		{
			get { return _quantity; }
			set
			{
				if (_quantity != value)
				{
					_quantity = value;                    
                    OnPropertyChanged("Quantity");
                    // UnitCost depends on Quantity and SubTotal, so both setters announce it too.
                    OnPropertyChanged("UnitCost");
                    _ownerPurchaseDO.UpdateTotals();
                }
			}
		}

		private decimal _subTotal;
		public decimal SubTotal
		{
			get { return _subTotal; }
			set
			{
				if (_subTotal != value)
				{
					_subTotal = value;
					OnPropertyChanged("SubTotal");
                    OnPropertyChanged("UnitCost");
					_ownerPurchaseDO.UpdateTotals();
				}
			}
		}

		public decimal UnitCost
		{
			get
			{
				// A zero or negative quantity yields 0 instead of dividing by zero.
				if (Quantity <= 0)
				{
					return 0;
				}
				else
				{
					// Uses Math.Round's default banker's rounding: subtotal 10 and quantity 3 give
					// 3.33, while subtotal 0.25 and quantity 2 give 0.125, which becomes 0.12.
					return Math.Round(SubTotal / Quantity, 2);
				}
			}
		}

		private DataTable _availableProducts;
		public DataTable AvailableProducts
		{
			get { return _availableProducts; }
			set { _availableProducts = value; }
		}

        private DataRowView _selectedProduct;
        public DataRowView SelectedProduct
        {
            get { return _selectedProduct; }
            set
            {
                if (_selectedProduct != value)
                {
                    _selectedProduct = value;
                    OnPropertyChanged("SelectedProduct");
                    OnPropertyChanged("ProductID");
                }
            }
        }

        public PurchaseTransactionDO(PurchaseDO ownerPurchaseDO)
		{
			_ownerPurchaseDO = ownerPurchaseDO;
            // Copies the owner's table reference at this moment; later assignments to the owner's
            // AvailableProducts do not reach this row.
            AvailableProducts = ownerPurchaseDO.AvailableProducts;
            // Must follow storing the owner, because the Quantity setter calls the owner's
            // UpdateTotals; since _quantity starts at 0, this assignment always raises the
            // notifications.
            Quantity = 1;
		}
	}
}
