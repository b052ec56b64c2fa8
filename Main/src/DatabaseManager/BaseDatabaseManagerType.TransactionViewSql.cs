/*
 * Builds SQL text as strings for the product and transaction views: FROM clauses that join tables
 * under the short aliases from GetTablePrefix, and bare condition fragments, without the WHERE
 * keyword, that callers join with AND. The transaction FROM clause ends in the always-true
 * condition "1 = 1". This lets GetTransactionsViewSQL and GetTransactionsViewCountSQL append " AND
 * " plus GetCountOfTransactionsWhereClause, which is also where every order filter here starts.
 * That site filter refers to the placeholder @p1, so whoever runs the finished SQL must bind @p1
 * whenever a site code was passed. The class also holds lock objects and a command timeout
 * setting.
 */
namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region GetProductsViewCount
        /// <summary>
        /// GetProductsViewCountSQL
        /// </summary>
        /// <returns></returns>
        public string GetProductsViewCountSQL()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);

            // COUNT on ProductID counts only rows whose ProductID is not NULL. The FROM part comes
            // from GetProductsViewSQLFromClause, so this count covers the same rows as the product
            // view.
            string sql = "SELECT COALESCE(COUNT(" + productsTablePrefix + ".ProductID),0) " + GetProductsViewSQLFromClause();

            return sql;
        }

        public string GetCountOfProductsWhereClause()
        {
            // A condition that is true for every row, so "count all products" can be passed around
            // and combined with AND like the narrower conditions below.
            return "1 = 1";
        }

        public string GetCountOfProductsWithQtyAvailableToListEqualsToZeroWhereClause()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            // This and the next two methods split rows by the sign of QtyAvailableToList (= 0, <
            // 0, > 0). Rows where that column is NULL match none of the three.
            string sql = inventoryTablePrefix + ".QtyAvailableToList = 0";
            return sql;
        }

        public string GetCountOfProductsWithQtyAvailableToListLessThanZeroWhereClause()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            string sql = inventoryTablePrefix + ".QtyAvailableToList < 0";
            return sql;
        }

        public string GetCountOfProductsWithQtyAvailableToListMoreThanZeroWhereClause()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            string sql = inventoryTablePrefix + ".QtyAvailableToList > 0";
            return sql;
        }

        public string GetCountOfProductsNoyYetListedWhereClause()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            // Matches inventory rows whose NumListings is exactly zero.
            string sql = inventoryTablePrefix + ".NumListings = 0";
            return sql;
        }

        public string GetCountOfProductsMarkedObsoleteWhereClause()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            // The flag is compared with the string 'true', the same style used for the order flags
            // IsPaid, IsShipped, IsArchived and IsReimbursed below.
            string sql = productsTablePrefix + ".IsObsolete = 'true'";
            return sql;
        }
        #endregion

        #region GetTransactionsViewCountSQL
        /// <summary>
        /// GetTransactionsViewSQLFromClause
        /// </summary>
        /// <returns></returns>
        public string GetTransactionsViewSQLFromClause()
        {
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);
            string listingsTablePrefix = GetTablePrefix(TableNamesEnum.Listing);

            // Inner joins keep a transaction only when it has a matching order (by OrderID) and a
            // matching listing (transaction itemID equal to listing eBayItemID). The enum values
            // are concatenated, so their string forms serve as the table names.
            string sql = "FROM " + TableNamesEnum.Transactions + " " + transactionsTablePrefix + " INNER JOIN " + TableNamesEnum.Orders + " " + ordersTablePrefix + " ON " + ordersTablePrefix + ".OrderID = " + transactionsTablePrefix + ".OrderID " +
                          "INNER JOIN " + TableNamesEnum.Listing + " " + listingsTablePrefix + " ON " + transactionsTablePrefix + ".itemID = " + listingsTablePrefix + ".eBayItemID" +
                          Common.SharedNonUIConstantsType.WHERE + "1 = 1";

            return sql;
        }

        /// <summary>
        /// GetTransactionsViewSQL
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="siteCode"></param>
        /// <returns></returns>
        public string GetTransactionsViewSQL(string viewName, eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null)
        {
            // Gets the column list configured for the named transaction view as comma-separated
            // text.
            string transactionsSelectCsvColumns = GetViewColumnsAsCSV(DataObject.ViewTypeEnum.TransactionView, viewName, false, null, null);
            // CFNamesAndValues is appended only when the list has no "*". A list that already uses
            // a wildcard is left as it is.
            if (!transactionsSelectCsvColumns.Contains("*"))
            {
                // Add the CFNamesAndValues column
                string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);

                transactionsSelectCsvColumns = transactionsSelectCsvColumns + "," + transactionsTablePrefix + ".CFNamesAndValues";
            }

            string sql = "SELECT " + transactionsSelectCsvColumns + " " + GetTransactionsViewSQLFromClause();

            // Valid only because the FROM clause already ends in a WHERE condition, so this
            // fragment can follow with AND.
            sql = sql + " AND " + GetCountOfTransactionsWhereClause(siteCode);

            return sql;
        }
        #endregion

        #region GetTransactionsViewCount
        /// <summary>
        /// GetTransactionsViewCountSQL
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="groupByBuyerUserID"></param>
        /// <returns></returns>
        public string GetTransactionsViewCountSQL(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null, bool groupByBuyerUserID = false)
        {
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);
            string listingsTablePrefix = GetTablePrefix(TableNamesEnum.Listing);

            string sql = string.Empty;
            // In the grouped form, BuyerUserID is selected next to the count. This method adds no
            // GROUP BY itself; GetCountOfAllUnPaidUnshippedOrdersWhereClause appends one when its
            // own groupByBuyerUserID is true.
            if (groupByBuyerUserID)
            {
                sql = "SELECT " + ordersTablePrefix + ".BuyerUserID, COALESCE(COUNT(*),0) ";
            }
            else
            {
                sql = "SELECT COALESCE(COUNT(*),0) ";
            }

            sql = sql + GetTransactionsViewSQLFromClause();

            sql = sql + " AND " + GetCountOfTransactionsWhereClause(siteCode);

            return sql;
        }

        public string GetCountOfTransactionsWhereClause(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null)
        {
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);

            // Initial WHERE clause renders all Transactions
            string transactionsWhereClause = string.Empty;
            // Only whether siteCode has a value matters; the value itself is never written into
            // the SQL. For example, null gives "1 = 1", while any site gives "<orders
            // prefix>.SiteID = @p1", which needs @p1 bound at execution.
            transactionsWhereClause = transactionsWhereClause + (siteCode.HasValue ? ordersTablePrefix + ".SiteID = @p1" : "1 = 1");
            return transactionsWhereClause;
        }

        public string GetCountOfArchivedOrdersWhereClause(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null)
        {
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);

            // Same site filter as the transaction count, limited to orders flagged as archived.
            string ordersWhereClause = GetCountOfTransactionsWhereClause(siteCode) + " AND " + ordersTablePrefix + ".IsArchived = 'true'";

            return ordersWhereClause;
        }

        #region GetCountOfAllUnPaidUnshippedOrdersWhereClause
        /// <summary>
        /// GetCountOfAllUnPaidUnshippedOrdersWhereClause
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="unpaidDaysStart"></param>
        /// <param name="unpaidDaysEnd"></param>
        /// <param name="buyerUserID"></param>
        /// <param name="groupByBuyerUserID"></param>
        /// <returns></returns>
        public string GetCountOfAllUnPaidUnshippedOrdersWhereClause(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null, bool includeArchivedSales = false, bool onlyArchivedSales = false, int? unpaidDaysStart = null, int? unpaidDaysEnd = null, string buyerUserID = null, bool groupByBuyerUserID = false)
        {
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);

            string orderIDWhereClause = GetCountOfTransactionsWhereClause(siteCode);

            // Starts from the site filter and requires the order to be neither paid nor shipped.
            // Unlike the paid and reimbursed clauses below, this one does not filter on
            // IsArchived.
            string ordersWhereClause = orderIDWhereClause + " AND " + ordersTablePrefix + ".IsPaid = 'false' AND " + ordersTablePrefix + ".IsShipped = 'false'";

            // Each day bound is applied only when it is above zero, so null, 0 or negative values
            // add nothing. For example, start 3 and end 7 keep orders where DATEDIFF reports 3 to
            // 7 day boundaries between CreatedTime and the current UTC time.
            if (unpaidDaysStart != null && unpaidDaysStart > 0)
            {
                ordersWhereClause = ordersWhereClause + " AND DATEDIFF(day, " + ordersTablePrefix + ".CreatedTime, GETUTCDATE()) >= " + unpaidDaysStart;
            }

            if (unpaidDaysEnd != null && unpaidDaysEnd > 0)
            {
                ordersWhereClause = ordersWhereClause + " AND DATEDIFF(day, " + ordersTablePrefix + ".CreatedTime, GETUTCDATE()) <= " + unpaidDaysEnd;
            }

            if (!string.IsNullOrWhiteSpace(buyerUserID))
            {
                // Any single quote in the buyer ID is doubled before the value is placed inside
                // the quoted literal.
                ordersWhereClause = ordersWhereClause + " AND " + ordersTablePrefix + ".BuyerUserID = '" + buyerUserID.Replace("'", "''") + "'";
            }

            if (groupByBuyerUserID)
            {
                // GROUP BY is appended last, so nothing more can be joined to this fragment with
                // AND once grouping is on.
                ordersWhereClause = ordersWhereClause + " GROUP BY " + ordersTablePrefix + ".BuyerUserID";
            }

            return ordersWhereClause;
        }
        #endregion //GetCountOfAllUnPaidUnshippedOrdersWhereClause

        #region GetCountOfAllPaidUnshippedOrdersWhereClause
        /// <summary>
        /// GetCountOfAllPaidUnshippedOrdersWhereClause
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="paidDaysStart"></param>
        /// <param name="paidDaysEnd"></param>
        /// <returns></returns>
        public string GetCountOfAllPaidUnshippedOrdersWhereClause(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null, bool includeArchivedSales = false, bool onlyArchivedSales = false, int? paidDaysStart = null, int? paidDaysEnd = null)
        {
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);

            // The paid clauses and the reimbursed clause add IsArchived = 'false' to the site
            // filter, so archived orders are left out of these counts.
            string orderIDWhereClause = GetCountOfTransactionsWhereClause(siteCode) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";

            string ordersWhereClause = orderIDWhereClause + " AND " + ordersTablePrefix + ".IsPaid = 'true' AND " + ordersTablePrefix + ".IsShipped = 'false'";
            if (paidDaysStart != null && paidDaysStart > 0)
            {
                // Same day-bound rule as the unpaid clause, measured from PaidTime instead of
                // CreatedTime.
                ordersWhereClause = ordersWhereClause + " AND DATEDIFF(day, " + ordersTablePrefix + ".PaidTime, GETUTCDATE()) >= " + paidDaysStart;
            }

            if (paidDaysEnd != null && paidDaysEnd > 0)
            {
                ordersWhereClause = ordersWhereClause + " AND DATEDIFF(day, " + ordersTablePrefix + ".PaidTime, GETUTCDATE()) <= " + paidDaysEnd;
            }

            return ordersWhereClause;
        }
        #endregion //GetCountOfAllPaidUnshippedOrdersWhereClause

        #region GetCountOfAllPaidAndShippedOrdersWhereClause
        /// <summary>
        /// GetCountOfAllPaidAndShippedOrdersWhereClause
        /// </summary>
        /// <param name="siteCode"></param>
        /// <returns></returns>
        public string GetCountOfAllPaidAndShippedOrdersWhereClause(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null, bool includeArchivedSales = false, bool onlyArchivedSales = false)
        {
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);

            string orderIDWhereClause = GetCountOfTransactionsWhereClause(siteCode) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";

            // Requires both flags to be true on a non-archived order.
            string ordersWhereClause = orderIDWhereClause + " AND " + ordersTablePrefix + ".IsPaid = 'true' AND " + ordersTablePrefix + ".IsShipped = 'true'";

            return ordersWhereClause;
        }
        #endregion //GetCountOfAllPaidAndShippedOrdersWhereClause

        #region GetCountOfReimbursedOrdersWhereClause
        /// <summary>
        /// GetCountOfReimbursedOrdersWhereClause
        /// </summary>
        /// <param name="siteCode"></param>
        /// <returns></returns>
        public string GetCountOfReimbursedOrdersWhereClause(eBayAPIManager.ebaySvc.SiteCodeType? siteCode = null, bool includeArchivedSales = false, bool onlyArchivedSales = false)
        {
            string ordersTablePrefix = GetTablePrefix(TableNamesEnum.Orders);
            string transactionsTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);

            string orderIDWhereClause = GetCountOfTransactionsWhereClause(siteCode) + " AND " + ordersTablePrefix + ".IsArchived = 'false'";

            // Checks only the reimbursed flag on a non-archived order, whatever its paid or
            // shipped state.
            string ordersWhereClause = orderIDWhereClause + " AND " + ordersTablePrefix + ".IsReimbursed = 'true'";

            return ordersWhereClause;
        }
        #endregion //GetCountOfReimbursedOrdersWhereClause
        #endregion //GetTransactionsViewCount

        #region Constructors
        /// <summary>
        /// Protected, so only derived database manager types can create an instance of this
        /// abstract class.
        /// </summary>
        protected BaseDatabaseManagerType()
        {
        }
        #endregion //Constructors

        #region Database Lock Object Members
        /// <summary>
        /// Each instance gets its own lock objects, so they coordinate threads only within one
        /// manager instance.
        /// </summary>
        private object createListingLock = new object();
        private object saveProfilesLock = new object();
        private object mutex = new object();

        // Default specified by Microsoft as 30 sec
        int DEFAULT_COMMAND_TIMEOUT_IN_SECS = 60;
        #endregion
    }
}
