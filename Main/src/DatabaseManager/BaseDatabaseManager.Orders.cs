/*
 * Reads and writes the Orders table and records timing data. SaveOrder uses GetOrderByID to choose
 * between updating the stored row and adding a new one. It then copies the eBay OrderType fields
 * into that row and hands the table to SaveChanges. Each save path times itself into the
 * PerformanceDataObject of a MySqlResponseType. SavePerformanceData writes such a timing record
 * and all records below it as a flat set of PerformanceData rows, each parent before its children.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Orders

        public DataTable GetOrderByID(string orderID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The table name comes from the enum; the order ID is passed as parameter @p1 rather
            // than joined into the text.
            string sql = "SELECT * FROM " + TableNamesEnum.Orders + " WHERE OrderID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = orderID;
            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// The buyer's orders, newest first, with their times in local time.
        /// </summary>
        public DataTable GetOrdersForBuyer(string buyerUserID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Orders + " WHERE BuyerUserID = @p1 ORDER BY CreatedTime DESC";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = buyerUserID;
            DataTable dtOrders = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            ProcessDateColumnsForOrdersTable(dtOrders);
            return dtOrders;
        }

        /// <summary>
        /// Inserts or updates the order's row in Orders. Times are stored in UTC; an address ID of
        /// 0 means no address.
        /// </summary>
        public void SaveOrder(out MySqlResponseType mySqlResponse, OrderType order, SiteCodeType siteCode, long shippingAddressID, long shippingDetailsAddressID)
        {
            // The response is created before the try, so the out parameter is set even when the
            // save throws.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveOrder;
            mySqlResponse.PerformanceDataObject.AddInput("OrderID", order.OrderID);

            // Timing starts here and is stored in the finally block, so a failed save still
            // reports how long it ran.
            DateTime startTime = DateTime.UtcNow;
            try
            {
                // This read uses no connection or transaction of a caller, since SaveOrder takes
                // none.
                DataTable dtOrder = GetOrderByID(order.OrderID);
                // When no row is stored, the order is new; the fresh row comes from the same
                // table, so its columns match Orders.
                bool isNew = dtOrder.Rows.Count == 0;
                DataRow dr = isNew ? dtOrder.NewRow() : dtOrder.Rows[0];

                dr["OrderID"] = order.OrderID;
                dr["SellerUserID"] = order.SellerUserID;
                dr["SiteID"] = siteCode.ToString();
                // The (object) cast lets ?? combine a string with DBNull, so null text is stored
                // as a database NULL rather than as an empty string.
                dr["BuyerUserID"] = (object)order.BuyerUserID ?? DBNull.Value;
                dr["BuyerCheckoutMessage"] = (object)order.BuyerCheckoutMessage ?? DBNull.Value;
                // Missing amounts are stored as 0, not NULL, so a missing amount and a zero amount
                // look the same in the table.
                dr["AdjustmentAmount"] = order.AdjustmentAmount != null ? order.AdjustmentAmount.Value : 0;
                dr["AmountPaid"] = order.AmountPaid != null ? order.AmountPaid.Value : 0;
                dr["Subtotal"] = order.Subtotal != null ? order.Subtotal.Value : 0;
                dr["Total"] = order.Total != null ? order.Total.Value : 0;
                // Currency is written only when Total exists; on an update without Total, the row
                // keeps its earlier currency.
                if (order.Total != null)
                {
                    dr["Currency"] = order.Total.currencyID.ToString();
                }
                // No Specified flag is checked here, so CreatedTime is written on every save,
                // converted to UTC.
                dr["CreatedTime"] = order.CreatedTime.ToUniversalTime();
                // Each *Specified flag tells whether the enum value was sent. When a flag is
                // unset, the column keeps its stored value, or its default on a new row.
                if (order.CreatingUserRoleSpecified)
                {
                    dr["CreatingUserRole"] = order.CreatingUserRole.ToString();
                }
                if (order.OrderStatusSpecified)
                {
                    dr["OrderStatus"] = order.OrderStatus.ToString();
                }
                // Unlike the enum fields, paid and shipped times become NULL when they are not
                // specified, so an update can clear them.
                dr["PaidTime"] = order.PaidTimeSpecified ? (object)order.PaidTime.ToUniversalTime() : DBNull.Value;
                dr["ShippedTime"] = order.ShippedTimeSpecified ? (object)order.ShippedTime.ToUniversalTime() : DBNull.Value;
                // IsPaid and IsShipped follow only the time flags: an order with a paid time
                // counts as paid whatever its status says.
                dr["IsPaid"] = order.PaidTimeSpecified;
                dr["IsShipped"] = order.ShippedTimeSpecified;
                if (order.PaymentMethods != null)
                {
                    // The methods are joined with commas: two methods A and B are stored as "A,B",
                    // and an empty array gives an empty string.
                    dr["PaymentMethods"] = string.Join(",", order.PaymentMethods.Select(m => m.ToString()));
                }
                if (order.CheckoutStatus != null)
                {
                    if (order.CheckoutStatus.StatusSpecified)
                    {
                        dr["CheckoutStatus_Status"] = order.CheckoutStatus.Status.ToString();
                    }
                    if (order.CheckoutStatus.PaymentMethodSpecified)
                    {
                        dr["CheckoutStatus_PaymentMethod"] = order.CheckoutStatus.PaymentMethod.ToString();
                    }
                }
                // When no shipping service is selected, both shipping columns keep their stored
                // values.
                if (order.ShippingServiceSelected != null)
                {
                    dr["ShippingServiceSelected"] = (object)order.ShippingServiceSelected.ShippingService ?? DBNull.Value;
                    dr["ShippingServiceCost"] = order.ShippingServiceSelected.ShippingServiceCost != null ? order.ShippingServiceSelected.ShippingServiceCost.Value : 0;
                }
                // Both ShippingDetails and SalesTax are checked for null before any tax field is
                // read.
                if (order.ShippingDetails != null && order.ShippingDetails.SalesTax != null)
                {
                    if (order.ShippingDetails.SalesTax.SalesTaxPercentSpecified)
                    {
                        dr["SalesTaxPercent"] = order.ShippingDetails.SalesTax.SalesTaxPercent;
                    }
                    dr["SalesTaxState"] = (object)order.ShippingDetails.SalesTax.SalesTaxState ?? DBNull.Value;
                    if (order.ShippingDetails.SalesTax.ShippingIncludedInTaxSpecified)
                    {
                        dr["ShippingIncludedInTax"] = order.ShippingDetails.SalesTax.ShippingIncludedInTax;
                    }
                }
                // IDs of 0 or less become NULL; ML_ShipToAddressID is written as text, while
                // ShippingAddressID stays a number.
                dr["ShippingAddressID"] = shippingAddressID > 0 ? (object)shippingAddressID : DBNull.Value;
                dr["ML_ShipToAddressID"] = shippingDetailsAddressID > 0 ? (object)shippingDetailsAddressID.ToString() : DBNull.Value;
                // This is true whenever MultiLegShippingDetails is present, whatever it contains.
                dr["IsMultiLegShipping"] = order.MultiLegShippingDetails != null;
                // Only a new row needs adding; an existing row is already in dtOrder, and the
                // table tracks the edits made to it.
                if (isNew)
                {
                    dtOrder.Rows.Add(dr);
                }

                SaveChanges(dtOrder, TableNamesEnum.Orders.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions go to HandleException; SaveOrder returns void, so it gives no success
                // or failure value of its own.
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
        }

        #endregion Orders

        #region Performance data

        /// <summary>
        /// Adds one PerformanceData row for the record and one for each record below it.
        /// </summary>
        public void SavePerformanceData(PerformanceDataDOType performanceData, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The filter PerformanceDataID = -1 gives a table with the PerformanceData columns
            // that holds no row as long as no record has ID -1; the new rows are added to it.
            DataTable dt = GetEmptyDataTable(TableNamesEnum.PerformanceData, "PerformanceDataID = -1", dbConnection, dbTransaction);
            AddPerformanceDataRows(dt, performanceData);
            // One SaveChanges call writes the whole tree of rows, on the caller's connection and
            // transaction when they are given.
            SaveChanges(dt, TableNamesEnum.PerformanceData.ToString(), dbConnection, dbTransaction);
        }

        /// <summary>
        /// Works depth-first: each record's row is added before its children's. For example, a
        /// parent with two children, the first of which has one child, gives four rows in the order
        /// parent, first child, grandchild, second child.
        /// </summary>
        private void AddPerformanceDataRows(DataTable dt, PerformanceDataDOType performanceData)
        {
            DataRow dr = dt.NewRow();
            dr["ReferenceID"] = performanceData.ReferenceID;
            dr["EntityType"] = performanceData.EntityType.ToString();
            dr["EntityName"] = performanceData.EntityName.ToString();
            dr["TotalNumInvocations"] = performanceData.TotalNumInvocations;
            // The time is rounded to whole milliseconds, so 12.6 ms is stored as 13.
            dr["TotalExecutionTimeInMS"] = Math.Round(performanceData.TotalExecutionTimeInMS);
            dr["StartTime"] = performanceData.StartTime.ToUniversalTime();
            dr["Input"] = (object)performanceData.Input ?? DBNull.Value;
            dt.Rows.Add(dr);
            // Every record must have a non-null ChildrenPerformanceDataDOs, which is empty when
            // the record has no children.
            foreach (PerformanceDataDOType child in performanceData.ChildrenPerformanceDataDOs)
            {
                AddPerformanceDataRows(dt, child);
            }
        }

        #endregion Performance data
    }
}
