/*
 * Shows a sales ledger for a date range and lets the user edit the costs recorded against each
 * sale. ShowReport loads the ledger for SaleStartDate to SaleEndDate. Selecting a row can refresh
 * the product pictures, when images are switched on, and reloads the order-details view model only
 * when the selected order changes. SaveChangesToRow validates an edited row and writes the item
 * cost and the order's handling and shipping costs back to the database. The dates default to the
 * current month so far.
 */
using System;
using System.Data;
using System.Windows;
using Common;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// ViewModel that initiates "Sales Report" use case
    /// </summary>
    class SalesReportViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _showReportCommand;
        /// <summary>
        /// There is no CanExecute delegate and no setter, so the report can be requested at any
        /// time and the command is built once.
        /// </summary>
        public RelayCommand ShowReportCommand
        {
            get
            {
                if (_showReportCommand == null)
                    _showReportCommand = new RelayCommand(
                        param => this.ShowReport());
                return _showReportCommand;
            }
        }
        #endregion

        #region Public Properties

        OrderViewModel _orderViewModelObj;
        public OrderViewModel OrderViewModelObj
        {
            get { return _orderViewModelObj; }
            private set { SetNotifyingProperty(() => this.OrderViewModelObj, ref _orderViewModelObj, value); }
        }

        bool _showImagesSelected;
        /// <summary>
        /// Besides storing the flag, this drives the picture panel's visibility as the enum name
        /// text, Visible or Collapsed. Turning images on does not reload pictures for the sale
        /// already selected; that happens on the next selection change.
        /// </summary>
        public bool ShowImagesSelected
        {
            get { return _showImagesSelected; }
            set
            {
                SetNotifyingProperty(() => this.ShowImagesSelected, ref _showImagesSelected, value);
                if (value)
                    ShowProductPicturesViewModelObjVisibility = Visibility.Visible.ToString();
                else ShowProductPicturesViewModelObjVisibility = Visibility.Collapsed.ToString();
            }
        }

        string _showProductPicturesViewModelObjVisibility;
        public string ShowProductPicturesViewModelObjVisibility
        {
            get { return _showProductPicturesViewModelObjVisibility; }
            private set { SetNotifyingProperty(() => this.ShowProductPicturesViewModelObjVisibility,
                                               ref _showProductPicturesViewModelObjVisibility, value); }
        }

        ShowProductPicturesViewModel _showProductPicturesViewModelObj;
        public ShowProductPicturesViewModel ShowProductPicturesViewModelObj
        {
            get { return _showProductPicturesViewModelObj; }
            private set { SetNotifyingProperty(() => this.ShowProductPicturesViewModelObj, ref _showProductPicturesViewModelObj, value); }
        }

        DateTime? _saleStartDate;
        public DateTime? SaleStartDate
        {
            get { return _saleStartDate; }
            set
            {
                if (_saleStartDate != value)
                {
                    _saleStartDate = value;
                    OnPropertyChanged("SaleStartDate");
                }
            }
        }

        DateTime? _saleEndDate;
        public DateTime? SaleEndDate
        {
            get { return _saleEndDate; }
            set
            {
                if (_saleEndDate != value)
                {
                    _saleEndDate = value;
                    OnPropertyChanged("SaleEndDate");
                }
            }
        }

        MyObservableCollection<SaleReportItemDO> _salesLedger;
        public MyObservableCollection<SaleReportItemDO> SalesLedger
        {
            get { return _salesLedger; }
            set { if (_salesLedger != value) { _salesLedger = value; OnPropertyChanged("SalesLedger"); } }
        }

        SaleReportItemDO _selectedSale;
        public SaleReportItemDO SelectedSale
        {
            get { return _selectedSale; }
            // Records the outgoing row's OrderID before the new value is stored. previousOrderID
            // is empty when nothing was selected before.
            set
            {
                if (_selectedSale != null)
                    previousOrderID = _selectedSale.OrderID;
                else previousOrderID = string.Empty;

                SetNotifyingProperty(() => this.SelectedSale, ref _selectedSale, value);

                // Get product images if available
                if (ShowImagesSelected)
                {
                    // Only runs while images are shown. A cleared selection initializes the
                    // pictures with 0; otherwise the product ID is looked up from the new row's
                    // eBay item.
                    if (value == null)
                        ShowProductPicturesViewModelObj.Initialize(0);
                    else
                        ShowProductPicturesViewModelObj.Initialize(GetProductIDForFirstSelectedTransaction());
                }

                // Get order detail
                if (value != null)
                    currentOrderID = _selectedSale.OrderID;
                else
                    currentOrderID = string.Empty;
                if (currentOrderID != previousOrderID)
                    ShowOrderDetails(currentOrderID);
            }
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// These hold the OrderIDs of the previously and currently selected sale, set on every
        /// selection change and compared there.
        /// </summary>
        string previousOrderID;
        string currentOrderID;
        #endregion

        #region Constructor

        public SalesReportViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Sales Report";
            // Defaults the range to midnight on the first of this month through the current
            // moment. On the 17th, for example, it covers the 1st up to now.
            SaleStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1); //By default show for current month
            SaleEndDate = DateTime.Now;
            
            ShowProductPicturesViewModelObj = new ShowProductPicturesViewModel(this);
            // The picture panel starts hidden, matching ShowImagesSelected being false.
            ShowProductPicturesViewModelObjVisibility = Visibility.Collapsed.ToString();

            OrderViewModelObj = new OrderViewModel(this);
        }

        #endregion

        #region Private methods
        void ShowReport()
        {
            // The dates are passed as they are, null included; no range check is done here.
            SalesLedger = BLManager.GetSalesReport(SaleStartDate, SaleEndDate);
        }

        /// <summary>
        /// Returns 0 when the selected sale has a blank ItemID, when no listing matches that item,
        /// or when the first matching listing has no ProductID. Otherwise it returns that row's
        /// ProductID as a long. It is only called after a non-null selection has been stored.
        /// </summary>
        long GetProductIDForFirstSelectedTransaction()
        {
            string itemID = SelectedSale.ItemID;
            if (string.IsNullOrWhiteSpace(itemID))
                return 0;

            DataTable dt = DbManager.GetListingByeBayItemID(itemID);
            if (dt == null || dt.Rows.Count == 0)
                return 0;
            if (dt.Rows[0]["ProductID"] == DBNull.Value)
                return 0;

            return Convert.ToInt64(dt.Rows[0]["ProductID"]);
        }

        #endregion

        #region Internal methods
        /// <summary>
        /// Each validation failure sets one error message and returns before anything is saved, so
        /// only the first problem found is shown.
        /// </summary>
        internal void SaveChangesToRow(SaleReportItemDO saleLedgerItemDO)
        {
            if (saleLedgerItemDO == null)
                return;

            // Validate cost
            if (saleLedgerItemDO.ItemCost < 0)
            {
                Message = new ErrorMessageType("Item Cost can not be negative.");
                return;
            }
            if (saleLedgerItemDO.HandlingCostToSeller < 0)
            {
                Message = new ErrorMessageType("Handling cost can not be negative.");
                return;
            }
            if (saleLedgerItemDO.ShippingCostToSeller < 0)
            {
                Message = new ErrorMessageType("Shipping cost can not be negative.");
                return;
            }


            #region Save Item Cost
            // The item cost is written only when it differs from the original. It is rounded to
            // two decimals first, so 12.346 is saved as 12.35. A failed or throwing update returns
            // early, which also skips the handling and shipping save.
            if (saleLedgerItemDO.ItemCost != saleLedgerItemDO.OriginalItemCost)
            {
                try
                {
                    if (!DbManager.UpdateItemCostForTransaction(saleLedgerItemDO.OrderLineItemID,
                        Math.Round(Convert.ToDecimal(saleLedgerItemDO.ItemCost), 2)))
                    {
                        Message = new ErrorMessageType("Database error: Could not update Item Cost for this transaction. Please try again later.");
                        return;
                    }
                }
                catch (Exception)
                {
                    Message = new ErrorMessageType("Database error: Could not update Item Cost for this transaction. Please try again later.");
                    return;
                }
            }
            #endregion

            #region Save Handling and Shipping cost
            // If either cost changed, the order row is reloaded and both columns are overwritten
            // together, then saved as the Orders table. Failures here set a message but do not
            // return, because nothing follows.
            if (saleLedgerItemDO.HandlingCostToSeller != saleLedgerItemDO.OriginalHandlingCostToSeller ||
                saleLedgerItemDO.ShippingCostToSeller != saleLedgerItemDO.OriginalShippingCostToSeller)
            {
                try
                {
                    DataTable dtOrder = DbManager.GetOrderByID(saleLedgerItemDO.OrderID);
                    if (dtOrder == null || dtOrder.Rows.Count == 0)
                    {
                        Message = new ErrorMessageType("Order not found in database.");
                        return;
                    }

                    dtOrder.Rows[0]["ActualHandlingCost"] = saleLedgerItemDO.HandlingCostToSeller;
                    dtOrder.Rows[0]["ActualShippingCost"] = saleLedgerItemDO.ShippingCostToSeller;
                    if (!DbManager.SaveChanges(dtOrder, Main.DatabaseManager.TableNamesEnum.Orders.ToString()))
                    {
                        Message = new ErrorMessageType("Database error: Could not update handling / shipping costs. Please try again later.");
                    }
                }
                catch (Exception)
                {
                    Message = new ErrorMessageType("Database error: Could not update handling / shipping costs. Please try again later.");                    
                }
            }
            #endregion
            
        }

        /// <summary>
        /// A missing order, or an empty ID, passes a null row to OrderViewModel, which gives a
        /// fresh order view with no data.
        /// </summary>
        void ShowOrderDetails(string currentOrderID)
        {
            DataTable dt = DbManager.GetOrderByID(currentOrderID);
            DataRow order = null;

            if (dt != null && dt.Rows.Count > 0)
                order = dt.Rows[0];

            OrderViewModelObj = new OrderViewModel(this, order);
        }
        #endregion 
    }
}
