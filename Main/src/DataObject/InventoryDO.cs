/*
 * Holds one product's stock counts and derives the units to ship, the units in stock and the units
 * free to list, recomputing them on every read. Only the QtyOpening setter raises change
 * notifications, for itself and for the two totals built on it.
 */
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using System;

namespace Main.DataObject
{
    public class InventoryDO : BaseDOType
    {
        #region Constructors
        public InventoryDO(Int64 productID)
        {
            this.ProductID = productID;
        }
        #endregion Constructors


        private Int32 _qtyOpening;
        public Int64 ProductID { get; set; }

        public String Title { get; set; }

        public Int32 NumListings { get; set; }

        public Int32 QtyOpening
        {
            get
            {
                return this._qtyOpening;
            }
            set
            {
                // Skipping an unchanged value avoids firing three notifications when nothing
                // moved.
                if (this._qtyOpening != value)
                {
                    this._qtyOpening = value;
                    OnPropertyChanged("QtyOpening");
                    OnPropertyChanged("QtyInStock");
                    OnPropertyChanged("QtyAvailableToList");
                }
            }
        }
        public Int32 QtyInwards { get; set; }

        public Int32 QtyScheduled { get; set; }
        public Int32 QtyActive { get; set; }
        public Int32 QtySold { get; set; }

        public Int32 QtySoldAndShipped { get; set; }
        public Int32 QtyShippedReturned { get; set; }

        public Int32 QtyToShip
        {
            get
            {
                return this.QtySold - this.QtySoldAndShipped;
            }
        }

        public Int32 QtyInStock
        {
            get
            {
                // Example: opening 10, inwards 5, returned 1, sold and shipped 3 gives 10 + 5 + 1
                // - 3 = 13.
                return this.QtyOpening + this.QtyInwards + this.QtyShippedReturned - this.QtySoldAndShipped;
            }
        }

        public Int32 QtyAvailableToList
        {
            get
            {
                // Continuing that example with 2 scheduled, 4 active and 6 sold (so 3 to ship)
                // gives 13 - (2 + 4 + 3) = 4; the result can go negative.
                return this.QtyInStock - (this.QtyScheduled + this.QtyActive + this.QtyToShip);
            }
        }

        public DateTime UpdatedOn { get; set; }
    }
}
