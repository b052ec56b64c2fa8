/*
 * Builds and runs the SQL COUNT queries behind dashboard counters and returns each total as a
 * DashboardDO tagged with a CountIDEnum value. Most count methods pair with a public WhereClause
 * method. The count method writes SELECT COUNT with its table joins, appends the clause after
 * SharedNonUIConstantsType.WHERE, and then fills positional parameters in the order the clause
 * names @p1, @p2 and @p3. With a site code, the last placeholder is bound to the code's enum name.
 * Without one, the clauses here fall back to 1 = 1 and one fewer parameter is bound. The optional
 * connection and transaction are passed to ExecuteSelectSQL or ExecuteCountSQL so that a count can
 * share the caller's connection and transaction.
 */
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using System.Data.Common;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
       
        #region Common Method
        //this function return condition for count method call that also depends on condition for Transaction
        public string GetCountOfTransactionsForWhichToReceiveFeedbackWhereClause(SiteCodeType? siteCode)
        {
            // The prefix is the alias the FROM clause gives the Transactions table, so the
            // returned condition only works inside a query that uses the same alias.
            String tPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // Matches transactions still flagged FeedbackReceived = 0. With a site code, the
            // single placeholder @p1 must be bound by the caller. Without one, 1 = 1 keeps the AND
            // valid and no parameter is needed.
            return tPrefix + ".FeedbackReceived = 0 AND " + (siteCode != null ? tPrefix + ".TransactionSiteID = @p1" : "1 = 1");
        }

        //this function return count if orders which are paid and not shipped
        public DashboardDO GetCountOfAllPaidUnshippedOrders(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // Each order is joined to its transactions on OrderID, so COUNT(*) counts
            // order-transaction rows: an order with two transactions that both match the condition
            // adds 2.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Orders + " " + ordersPrefix + " INNER JOIN " + TableNamesEnum.Transactions + " " + transPrefix + " ON " + transPrefix + ".OrderID = " + ordersPrefix + ".OrderID" + SharedNonUIConstantsType.WHERE + GetCountOfAllPaidUnshippedOrdersWhereClause(siteCode);

            // The parameter array stays null when no site is given, so the query runs without
            // parameters. Otherwise one slot is created for the site code.
            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(1);

            if (siteCode != null)
            {
                // The site is bound as the SiteCodeType enum name through Nullable.ToString, which
                // returns the wrapped value's text.
                parameters[0].Value = siteCode.ToString();
            }

            // logSQL asks ExecuteSelectSQL to log the statement. The caller's connection and
            // transaction, when supplied, are used instead of a default one.
            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            // COUNT without GROUP BY yields exactly one row, so the first cell of the first row
            // holds the total, converted to int.
            int value = table.Rows[0] != null ? Convert.ToInt32(table.Rows[0][0]) : 0;
            return new DashboardDO(CountIDEnum.AllPaidUnshippedOrders, value);
        }

        //this function return count if orders which are not paid and not shipped
        public DashboardDO GetCountOfAllUnPaidUnshippedOrders(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // Same Orders-to-Transactions join and row counting as the paid case; only the
            // condition from GetCountOfAllUnPaidUnshippedOrdersWhereClause differs.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Orders + " " + ordersPrefix + " INNER JOIN " + TableNamesEnum.Transactions + " " + transPrefix + " ON " + transPrefix + ".OrderID = " + ordersPrefix + ".OrderID" + SharedNonUIConstantsType.WHERE + GetCountOfAllUnPaidUnshippedOrdersWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(1);

            if (siteCode != null)
            {
                // With a site code, the only slot is index 0, which is the first positional
                // parameter.
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            // Reads the single aggregate row the same way as the paid-unshipped count.
            int value = table.Rows[0] != null ? Convert.ToInt32(table.Rows[0][0]) : 0; ;
            return new DashboardDO(CountIDEnum.AllUnPaidUnshippedOrders, value);
        }

        //this function return count if orders of current month
        public DashboardDO GetCountOfOrdersThisMonth(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // The condition comes from GetCountOfOrdersThisMonthWhereClause below, which uses @p1
            // for the month start and @p2 for the site.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Orders + " " + ordersPrefix + " INNER JOIN " + TableNamesEnum.Transactions + " " + transPrefix + " ON " + transPrefix + ".OrderID = " + ordersPrefix + ".OrderID" + SharedNonUIConstantsType.WHERE + GetCountOfOrdersThisMonthWhereClause(siteCode);

            // Midnight on the 1st of the current month in local time, shifted to UTC. In a zone
            // two hours ahead of UTC, that is 22:00 UTC on the last day of the previous month, so
            // the month boundary follows the local calendar.
            DateTime startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).ToUniversalTime();

            DbParameter[] parameters = null;
            // Two slots when filtering by site (start time and site), one otherwise. This matches
            // the placeholders GetCountOfOrdersThisMonthWhereClause emits in each case.
            if (siteCode != null)
                parameters = GetDbParameters(2);
            else
                parameters = GetDbParameters(1);

            // Index 0 binds @p1, which the where clause compares with CreatedTime, so the start
            // time must stay first.
            parameters[0].Value = startTime;

            if (siteCode != null)
            {
                // Index 1 binds @p2, the SiteID placeholder, which the where clause adds only when
                // a site code is given.
                parameters[1].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;

            // A null table or an empty result leaves the count at 0 instead of throwing.
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.OrdersThisMonth, value);
        }

        //this function return where clause for coun method call to get count of orders when update occur to either TransactionTable or OrderTable like create or delete
        public string GetCountOfOrdersThisMonthWhereClause(SiteCodeType? siteCode)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // There is only a lower bound on CreatedTime, so every order from the month start
            // onward counts, including any stamped later than now.
            string whereClause = ordersPrefix + ".CreatedTime >= @p1" + " AND ";
            // The site filter reads SiteID from the Orders alias. 1 = 1 keeps the trailing AND
            // valid when no site is given.
            if (siteCode != null)
                whereClause += ordersPrefix + ".SiteID = @p2";
            else
                whereClause += "1 = 1";

            return whereClause;
        }

        //this function return count if orders of current month for which payment was received
        public DashboardDO GetCountOfOrdersForWhichPaymentReceivedThisMonth(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // Same join and row counting as the monthly order count, with the payment condition
            // added by GetCountOfOrdersForWhichPaymentReceivedThisMonthWhereClause.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Orders + " " + ordersPrefix + " INNER JOIN " + TableNamesEnum.Transactions + " " + transPrefix + " ON " + transPrefix + ".OrderID = " + ordersPrefix + ".OrderID" + SharedNonUIConstantsType.WHERE + GetCountOfOrdersForWhichPaymentReceivedThisMonthWhereClause(siteCode);

            // Local start of the month converted to UTC, computed the same way as in
            // GetCountOfOrdersThisMonth.
            DateTime startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).ToUniversalTime();

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(2);
            else
                parameters = GetDbParameters(1);

            // @p1 takes the month start and @p2 the site, matching the placeholder order in the
            // where clause below.
            parameters[0].Value = startTime;

            if (siteCode != null)
            {
                parameters[1].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;

            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.OrdersForWhichPaymentReceivedThisMonth, value);
        }

        //this function return where clause for coun method call to get count of orders for which payment was received
        public string GetCountOfOrdersForWhichPaymentReceivedThisMonthWhereClause(SiteCodeType? siteCode)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            // An order counts as paid when AmountPaid is above zero, so a partial payment counts
            // and a zero or null amount does not.
            string whereClause = ordersPrefix + ".CreatedTime >= @p1" + " AND " + ordersPrefix + ".AmountPaid" + " > 0 AND ";
            if (siteCode != null)
                whereClause += ordersPrefix + ".SiteID = @p2";
            else
                whereClause += "1 = 1";

            return whereClause;
        }

        //this function return count of orders that have disputes
        public DashboardDO GetCountOfOrdersWithDisputes(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            String disputesPrefix = GetTablePrefix(TableNamesEnum.Disputes);
            // Transactions are joined to their orders and to disputes sharing the same
            // OrderLineItemID. COUNT(*) counts one row per transaction-dispute pair, so a line
            // item with two dispute rows adds 2.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Transactions + " " + transPrefix + " INNER JOIN Orders o ON o.OrderID = t.OrderID INNER JOIN Disputes d ON d.OrderLineItemID = t.OrderLineItemID " + SharedNonUIConstantsType.WHERE + GetCountOfOrdersWithDisputesWhereClause(siteCode);

            DbParameter[] parameters = null;
            // With a site code, the single slot feeds the Orders SiteID placeholder that
            // GetCountOfOrdersWithDisputesWhereClause writes as @p1.
            if (siteCode != null)
                parameters = GetDbParameters(1);

            if (siteCode != null)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);

            int value = 0;
            // A missing result or an empty table gives 0.
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.OrdersWithDisputes, value);
        }

        //this function return where clause for coun method call to get count of orders that have disputed
        public string GetCountOfOrdersWithDisputesWhereClause(SiteCodeType? siteCode)
        {
            String ordersPrefix = GetTablePrefix(TableNamesEnum.Orders);
            // Starts empty because this clause has no fixed condition: it is either the site
            // filter or 1 = 1.
            string whereClause = String.Empty;

            // The site filter uses the Orders alias, so the calling query must join Orders under
            // that alias.
            if (siteCode != null)
                whereClause += ordersPrefix + ".SiteID = @p1";
            else
                whereClause += "1 = 1";

            return whereClause;
        }

        //this function return count of orders that have open disputed
        public DashboardDO GetCountOfOrdersWithOpenDisputes(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String disputesPrefix = GetTablePrefix(TableNamesEnum.Disputes);
            // Counts rows of the Disputes table alone, so each open dispute adds one whether or
            // not its order is stored.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Disputes + " " + disputesPrefix + SharedNonUIConstantsType.WHERE + GetCountOfOrdersWithOpenDisputesWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(1);

            if (siteCode != null)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.OrdersWithOpenDisputes, value);
        }

        //this function return where clause for coun method call to get count of orders that have open disputed
        public string GetCountOfOrdersWithOpenDisputesWhereClause(SiteCodeType? siteCode)
        {
            String disputesPrefix = GetTablePrefix(TableNamesEnum.Disputes);
            // Builds the quoted SQL list of the two closed states from the enum names, for example
            // 'CLOSED','CLOSED_AS_LOST'.
            String notCondition = "'" + DisputeStateCodeType.CLOSED.ToString() + "','" + DisputeStateCodeType.CLOSED_AS_LOST.ToString() + "'";
            // Any state other than the two closed ones counts as open. A row whose DisputeState is
            // NULL fails NOT IN under SQL three-valued logic and is not counted.
            string whereClause = disputesPrefix + ".DisputeState NOT IN (" + notCondition + ") AND ";

            if (siteCode != null)
                whereClause += disputesPrefix + ".SiteID = @p1";
            else
                whereClause += "1 = 1";

            return whereClause;
        }

        //this function return count of listings
        public DashboardDO GetCountOfListings(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            int value = 0;
            // Counts Listing rows that match the clause from GetCountOfListingsWhereClause, with
            // no join.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + " " + SharedNonUIConstantsType.WHERE + GetCountOfListingsWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
            {
                parameters = GetDbParameters(1);
                // The cast unwraps the nullable to reach the enum name. The result is the same
                // text as calling ToString on the nullable when it has a value.
                parameters[0].Value = ((SiteCodeType)siteCode).ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.Listings, value);
        }

        //this function return count of active listings
        public DashboardDO GetCountOfActiveListings(SiteCodeType? siteCode = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            int value = 0;

            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            // The active-listing condition from GetCountOfActiveListingsWhereClause takes two time
            // placeholders, plus a third for the site when one is given.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + " " + SharedNonUIConstantsType.WHERE + GetCountOfActiveListingsWhereClause(siteCode);

            DbParameter[] parameters = null;
            // Three slots with a site and two without. The site code is always last, so the time
            // values keep positions 0 and 1.
            if (siteCode != null)
                parameters = GetDbParameters(3);
            else
                parameters = GetDbParameters(2);

            // Both time slots get the current UTC time. They come from separate DateTime.UtcNow
            // calls, so they can differ by a few ticks.
            parameters[0].Value = DateTime.UtcNow;
            parameters[1].Value = DateTime.UtcNow;
            if (siteCode != null)
            {
                // The site goes in index 2, the third placeholder.
                parameters[2].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ActiveListings, value);
        }

        //this function return count of ended listings
        public DashboardDO GetCountOfEndedListings(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            int value = 0;
            // The ended-listing condition takes one time placeholder, followed by the site
            // placeholder when filtering.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + " " + SharedNonUIConstantsType.WHERE + GetCountOfEndedListingsWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(2);
            else
                parameters = GetDbParameters(1);

            // @p1 is the current UTC time the where clause compares listing times with.
            parameters[0].Value = DateTime.UtcNow;
            if (siteCode != null)
            {
                parameters[1].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.EndedListings, value);
        }

        //this function return count of scheduled listings
        public DashboardDO GetCountOfScheduledListings(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            int value = 0;
            // The scheduled-listing condition uses the same layout as the ended count: current
            // time at @p1 and the site at @p2.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + " " + SharedNonUIConstantsType.WHERE + GetCountOfScheduledListingsWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(2);
            else
                parameters = GetDbParameters(1);

            // Current UTC time in the first slot, with the site, if any, following in the second.
            parameters[0].Value = DateTime.UtcNow;
            if (siteCode != null)
            {
                parameters[1].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ScheduledListings, value);
        }

        // count aggregate of listings between 1900 and current date time with wl scheduling errors
        public DashboardDO GetCountOfWLSchedulingErrorsSoFar(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // A fixed early start date makes the range cover every stored listing up to now. new
            // DateTime gives an Unspecified kind, which the callee's ToUniversalTime treats as
            // local time.
            DateTime startTime = new DateTime(1900, 1, 1); ;

            // The connection and transaction parameters of this method are not passed on, so the
            // range count runs with the callee's defaults.
            int value = GetCountOfWLSchedulingErrorsBetwwenDates(siteCode, startTime, DateTime.Now);
            return new DashboardDO(CountIDEnum.WLSchedulingErrorsSoFar, value);
        }

        // Gets count of aggregate of listings between given dates with wl scheduling errors
        public int GetCountOfWLSchedulingErrorsBetwwenDates(SiteCodeType? siteCode, DateTime startTime, DateTime endTime, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            // The date-range condition uses @p1 and @p2 for start and end, and @p3 for the site
            // when one is given.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + SharedNonUIConstantsType.WHERE + GetCountOfWLSchedulingErrorsBetwwenDatesWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(3);
            else
                parameters = GetDbParameters(2);

            // Both bounds are converted to UTC before binding, so callers pass local or
            // unspecified times. A value that is already UTC is left unchanged.
            parameters[0].Value = startTime.ToUniversalTime();
            parameters[1].Value = endTime.ToUniversalTime();

            if (siteCode != null)
            {
                // The site code takes the last slot, after the two range bounds.
                parameters[2].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return value;
        }

        //this function return count of active listings with bids 
        public DashboardDO GetCountOfActiveListingsWithBids(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            // Only the site placeholder is bound here, so the active-with-bids condition has no
            // time parameter.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + SharedNonUIConstantsType.WHERE + GetCountOfActiveListingsWithBidsWhereClause(siteCode);

            DbParameter[] parameters = null;
            // No site leaves the parameter array null, and the query then runs with no parameters.
            if (siteCode != null)
                parameters = GetDbParameters(1);

            if (siteCode != null)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ActiveListingsWithBids, value);
        }

        //this function return count of listings ended this month with sale
        public DashboardDO GetCountOfListingsEndedThisMonthWithSale(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Local start of the month converted to UTC, bound to @p1 for the where clause.
            DateTime startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).ToUniversalTime();
            String transPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            int value = 0;
            // Counts distinct ItemID values in Transactions, so several sales of one item count
            // once: three transactions on two items give 2.
            string query = "SELECT COALESCE(COUNT(DISTINCT ItemID),0) FROM " + TableNamesEnum.Transactions + " " + transPrefix + " " + SharedNonUIConstantsType.WHERE + GetCountOfListingsEndedThisMonthWithSaleWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(2);
            else
                parameters = GetDbParameters(1);

            // The month start takes index 0 and the site, when given, index 1.
            parameters[0].Value = startTime;
            if (siteCode != null)
            {
                parameters[1].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ListingsEndedThisMonthWithSale, value);
        }

        //this function return count of listings with best offer
        public DashboardDO GetCountOfListingsWithBestOffer(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            String listingBestOffersPrefix = GetTablePrefix(TableNamesEnum.ListingBestOffers);
            DateTime startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).ToUniversalTime();
            int value = 0;
            // The inner join keeps only best offers whose eBayItemID matches a Listing row.
            // DISTINCT counts each such item once, however many offers it has.
            string query = "SELECT COALESCE(COUNT(DISTINCT " + listingBestOffersPrefix + ".eBayItemID),0) FROM " + TableNamesEnum.ListingBestOffers + " " + listingBestOffersPrefix + " INNER JOIN " + TableNamesEnum.Listing + " " + listingPrefix + " ON " + listingPrefix + ".eBayItemID = " + listingBestOffersPrefix + ".eBayItemID " + SharedNonUIConstantsType.WHERE + GetCountOfListingsWithBestOfferWhereClause(siteCode);

            DbParameter[] parameters = null;
            // Only the site placeholder is used, so without a site the query runs with no
            // parameters.
            if (siteCode != null)
                parameters = GetDbParameters(1);
            else
                parameters = null;

            if (siteCode != null)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ListingsWithBestOffer, value);
        }

        //this function return count of listings that are are hidden from Search Results
        public DashboardDO GetCountOfActiveListingsHiddenFromeBaySearch(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            // Counts Listing rows that match the hidden-from-search condition; only the site is
            // parameterised.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + SharedNonUIConstantsType.WHERE + GetCountOfActiveListingsHiddenFromeBaySearchWhereClause(siteCode);

            DbParameter[] parameters = null;
            // One slot for the site code, or none.
            if (siteCode != null)
                parameters = GetDbParameters(1);
            else
                parameters = null;

            if (siteCode != null)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ActiveListingsHiddenFromeBaySearch, value);
        }

        //this function return count of listings with pending automation rules
        public DashboardDO GetCountOfListingsWithPendingAutomationRules(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            String listingsRulePrefix = GetTablePrefix(TableNamesEnum.ListingRules);
            // LEFT JOIN keeps every rule row even when no Listing matches its ListingID. COUNT(*)
            // counts rule rows, so a listing with two pending rules adds 2.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.ListingRules + " " + listingsRulePrefix + " LEFT JOIN " + TableNamesEnum.Listing + " " + listingPrefix + " ON " + listingPrefix + ".ListingID = " + listingsRulePrefix + ".ListingID " + SharedNonUIConstantsType.WHERE + GetCountOfListingsWithPendingAutomationRulesWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode != null)
                parameters = GetDbParameters(1);
            else
                parameters = null;

            if (siteCode != null)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ListingsWithPendingAutomationRules, value);
        }

        //this function return count of listings with outdated product descriptions
        public DashboardDO GetCountOfListingsWithOutdatedProductDescription(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            String productPrefix = GetTablePrefix(TableNamesEnum.Products);
            // Joins each listing to its product through ProductID so the where clause can compare
            // listing and product fields.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.Listing + " " + listingPrefix + " INNER JOIN " + TableNamesEnum.Products + " p ON " + productPrefix + ".ProductID = " + listingPrefix + ".ProductID " + SharedNonUIConstantsType.WHERE + GetCountOfListingsWithOutdatedProductDescriptionWhereClause(siteCode);

            DbParameter[] parameters = null;
            // Two time slots come first and the site, when given, is third, matching the
            // three-slot or two-slot layout used for active listings.
            if (siteCode != null)
                parameters = GetDbParameters(3);
            else
                parameters = GetDbParameters(2);

            // Both time placeholders get the current UTC time from separate calls.
            parameters[0].Value = DateTime.UtcNow;
            parameters[1].Value = DateTime.UtcNow;
            if (siteCode != null)
            {
                parameters[2].Value = siteCode.ToString();
            }

            DataTable table = ExecuteSelectSQL(query, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            int value = 0;
            if (table != null && table.Rows.Count > 0)
                value = Convert.ToInt32(table.Rows[0][0]);

            return new DashboardDO(CountIDEnum.ListingsWithOutdatedProductDescription, value);
        }

        //this function return count of products
        public DashboardDO GetCountOfProducts(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // GetProductsViewCountSQL must return SQL that already ends in a complete condition,
            // because the clause here is joined with AND. No site or parameters apply to product
            // counts.
            string query = GetProductsViewCountSQL() + " AND " + GetCountOfProductsWhereClause();
            // ExecuteCountSQL returns the integer count directly, so there is no table to unpack.
            int value = ExecuteCountSQL(query, null, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            return new DashboardDO(CountIDEnum.Products, value);
        }

        //this function return count of products with quantity available to list equals to zero
        public DashboardDO GetCountOfProductsWithQtyAvailableToListEqualsToZero(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Same product-view base query, restricted to products whose quantity available to
            // list is exactly zero.
            string query = GetProductsViewCountSQL() + " AND " + GetCountOfProductsWithQtyAvailableToListEqualsToZeroWhereClause();
            int value = ExecuteCountSQL(query, null, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            return new DashboardDO(CountIDEnum.ProductsWithQtyAvailableToListEqualsToZero, value);
        }

        //this function return count of products with quantity available to list less than zero
        public DashboardDO GetCountOfProductsWithQtyAvailableToListLessThanZero(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Same base query, restricted to products whose quantity available to list is below
            // zero.
            string query = GetProductsViewCountSQL() + " AND " + GetCountOfProductsWithQtyAvailableToListLessThanZeroWhereClause();
            int value = ExecuteCountSQL(query, null, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            return new DashboardDO(CountIDEnum.ProductsWithQtyAvailableToListLessThanZero, value);
        }

        //this function return count of products with quantity available to list more than zero
        public DashboardDO GetCountOfProductsWithQtyAvailableToListMoreThanZero(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Same base query, restricted to products whose quantity available to list is above
            // zero.
            string query = GetProductsViewCountSQL() + " AND " + GetCountOfProductsWithQtyAvailableToListMoreThanZeroWhereClause();
            int value = ExecuteCountSQL(query, null, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            return new DashboardDO(CountIDEnum.ProductsWithQtyAvailableToListMoreThanZero, value);
        }

        //this function return count of products not yet listed
        public DashboardDO GetCountOfProductsNoyYetListed(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Same base query, restricted by GetCountOfProductsNoyYetListedWhereClause.
            string query = GetProductsViewCountSQL() + " AND " + GetCountOfProductsNoyYetListedWhereClause();
            int value = ExecuteCountSQL(query, null, dbConnection: dbConnection, dbTransaction: dbTransaction, logSQL: true);
            return new DashboardDO(CountIDEnum.ProductsNoyYetListed, value);
        }
        #endregion
    }
}
