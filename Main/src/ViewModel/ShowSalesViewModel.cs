/*
 * Shows sales from a transaction view's SQL, optionally narrowed by a condition, together with an
 * order panel for the sale selected in the grid. Choosing a view or calling Initialize runs
 * ShowSales. Choosing a sale builds a new OrderViewModel after cleaning up the previous one.
 * Edited item, handling and shipping costs are written back row by row in SaveChangesToRow, and
 * the multi-selection feeds pick tickets by OrderLineItemID. Views choose their own columns, so
 * each feature first checks that the current view has the column it needs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Lists the sales (transactions with their orders and listings) that satisfy a SQL condition,
    /// in the columns of the selected transaction view, and shows the order of the selected sale.
    /// </summary>
    public class ShowSalesViewModel : BaseViewModel
    {
        private RelayCommand _printPickTicketsCommand;
        private RelayCommand _showOrdersForBuyerCommand;
        private MyObservableCollection<string> _availableViewNames;
        private string _selectedViewName;
        private DataView _availableTransactions;
        private DataRowView _selectedTransaction;
        private OrderViewModel _orderViewModelObj;
        private string _sqlCondition = string.Empty;
        private List<object> _parameterValues;

        public ShowSalesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Show Sales";

            // Only the field is set, so no query runs until Initialize supplies the condition.
            _availableViewNames = DbManager.GetListOfViewNamesForType(ViewTypeEnum.TransactionView);
            if (_availableViewNames.Count > 0)
                _selectedViewName = _availableViewNames[0];
        }

        #region Commands
        public RelayCommand PrintPickTicketsCommand
        {
            get
            {
                if (_printPickTicketsCommand == null)
                    _printPickTicketsCommand = new RelayCommand(p => PrintPickTickets());
                return _printPickTicketsCommand;
            }
        }

        public RelayCommand ShowOrdersForBuyerCommand
        {
            get
            {
                if (_showOrdersForBuyerCommand == null)
                    _showOrdersForBuyerCommand = new RelayCommand(p => ShowOrdersForBuyer());
                return _showOrdersForBuyerCommand;
            }
        }
        #endregion

        #region Properties
        public MyObservableCollection<string> AvailableViewNames
        {
            get { return _availableViewNames; }
        }

        /// <summary>
        /// Changing the view reloads the sales in its columns.
        /// </summary>
        public string SelectedViewName
        {
            get { return _selectedViewName; }
            set
            {
                SetNotifyingProperty(() => SelectedViewName, ref _selectedViewName, value);
                ShowSales();
            }
        }

        public DataView AvailableTransactions
        {
            get { return _availableTransactions; }
            private set { SetNotifyingProperty(() => AvailableTransactions, ref _availableTransactions, value); }
        }

        /// <summary>
        /// A plain list with no change notification. ShowSales replaces it with an empty list after
        /// each load.
        /// </summary>
        public List<DataRowView> SelectedTransactions { get; set; }

        public DataRowView SelectedTransaction
        {
            get { return _selectedTransaction; }
            set
            {
                SetNotifyingProperty(() => SelectedTransaction, ref _selectedTransaction, value);
                ShowOrderDetails();
            }
        }

        public OrderViewModel OrderViewModelObj
        {
            get { return _orderViewModelObj; }
            private set { SetNotifyingProperty(() => OrderViewModelObj, ref _orderViewModelObj, value); }
        }
        #endregion

        /// <summary>
        /// sqlCondition is appended with " AND " to the view's SQL; parameterValues bind its @p1,
        /// @p2 ... and are kept for later reloads.
        /// </summary>
        internal void Initialize(string sqlCondition, List<object> parameterValues = null)
        {
            _sqlCondition = string.IsNullOrWhiteSpace(sqlCondition) ? string.Empty : sqlCondition.Trim();
            _parameterValues = parameterValues;

            ShowSales();
        }

        private void ShowSales()
        {
            // Cleared first so that an earlier message does not outlive the reload.
            Message = null;
            string sql = DbManager.GetTransactionsViewSQL(SelectedViewName);
            if (_sqlCondition.Length > 0)
                sql = sql + " AND " + _sqlCondition;

            DataTable dt = DbManager.ExecuteSelectSQLWithParameterValues(sql, _parameterValues);
            AvailableTransactions = dt.AsDataView();
            SelectedTransactions = new List<DataRowView>();

            if (dt.Rows.Count == 0)
                Message = new InfoMessageType("No sales found satisfying the specified criterion.");
        }

        private void ShowOrderDetails()
        {
            DataRow order = null;
            // A view without an OrderID column, or an order missing from the database, leaves no
            // order panel.
            if (SelectedTransaction != null && SelectedTransaction.Row.Table.Columns.Contains("OrderID"))
            {
                DataTable dt = DbManager.GetOrderByID(SelectedTransaction["OrderID"] as string);
                if (dt != null && dt.Rows.Count > 0)
                    order = dt.Rows[0];
            }

            if (OrderViewModelObj != null)
                OrderViewModelObj.Cleanup();
            OrderViewModelObj = order == null ? null : new OrderViewModel(this, order);
        }

        /// <summary>
        /// Saves the costs edited in a row: the item cost to its transaction, the actual handling
        /// and shipping costs to its order.
        /// </summary>
        internal void SaveChangesToRow(DataRowView row)
        {
            if (row == null)
                return;
            DataColumnCollection columns = row.Row.Table.Columns;

            // The item cost is saved only when the view shows it, the row can be matched by
            // OrderLineItemID and the cell is not empty.
            if (columns.Contains("ItemCost") && columns.Contains("OrderLineItemID") && row["ItemCost"] != DBNull.Value)
            {
                decimal itemCost = Convert.ToDecimal(row["ItemCost"]);
                if (itemCost < 0)
                {
                    Message = new ErrorMessageType("Item Cost can not be negative.");
                    return;
                }
                // Rounded to two places with the default to-even rounding, so 12.345 is stored as
                // 12.34 and 12.355 as 12.36.
                if (!DbManager.UpdateItemCostForTransaction(row["OrderLineItemID"] as string, Math.Round(itemCost, 2)))
                {
                    Message = new ErrorMessageType("Database error: Could not update Item Cost for this transaction. Please try again later.");
                    return;
                }
            }

            string[] orderCostColumns = { "ActualHandlingCost", "ActualShippingCost" };
            if (columns.Contains("OrderID") && orderCostColumns.Any(c => columns.Contains(c)))
            {
                // The stored order row is loaded and patched, so order columns the view does not
                // show keep their stored values.
                DataTable dtOrder = DbManager.GetOrderByID(row["OrderID"] as string);
                if (dtOrder == null || dtOrder.Rows.Count == 0)
                {
                    Message = new ErrorMessageType("Order not found in database.");
                    return;
                }
                foreach (string column in orderCostColumns.Where(c => columns.Contains(c)))
                {
                    // An empty cell passes this check and is copied, which clears that cost. A
                    // negative cost stops the method before the order is saved, but an item cost
                    // already saved above stays saved.
                    if (row[column] != DBNull.Value && Convert.ToDecimal(row[column]) < 0)
                    {
                        Message = new ErrorMessageType("Costs can not be negative.");
                        return;
                    }
                    dtOrder.Rows[0][column] = row[column];
                }
                if (!DbManager.SaveChanges(dtOrder, TableNamesEnum.Orders.ToString()))
                {
                    Message = new ErrorMessageType("Database error: Could not update handling / shipping costs. Please try again later.");
                    return;
                }
            }

            // Reached only when every step that applied succeeded. This includes the case where
            // the view shows none of the cost columns.
            Message = new InfoMessageType("Sale updated.");
        }

        private void PrintPickTickets()
        {
            // Without an OrderLineItemID column the tickets cannot be keyed, so that case is
            // treated as no selection.
            if (SelectedTransactions == null || SelectedTransactions.Count == 0 || !AvailableTransactions.Table.Columns.Contains("OrderLineItemID"))
            {
                Message = new ErrorMessageType("Please select at least one sale.");
                return;
            }

            PickTicketReportViewModel pickTicketReportViewModel = new PickTicketReportViewModel(this);
            pickTicketReportViewModel.Initialize(SelectedTransactions.Select(r => r["OrderLineItemID"] as string).ToList());
            AddViewModel(pickTicketReportViewModel);
        }

        private void ShowOrdersForBuyer()
        {
            if (SelectedTransaction == null || !SelectedTransaction.Row.Table.Columns.Contains("BuyerUserID"))
            {
                Message = new ErrorMessageType("Please select a sale.");
                return;
            }

            // The buyer is taken from the single selected sale, not from the multi-selection.
            AddViewModel(new OrdersForBuyerViewModel(this, SelectedTransaction["BuyerUserID"] as string, null, null));
        }

        public override void Cleanup()
        {
            // The order panel created in ShowOrderDetails is cleaned up here as well as each time
            // it is replaced.
            if (OrderViewModelObj != null)
                OrderViewModelObj.Cleanup();
            base.Cleanup();
        }
    }
}
