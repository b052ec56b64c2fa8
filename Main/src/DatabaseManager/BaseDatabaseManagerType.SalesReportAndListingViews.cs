/*
 * Builds the SQL text and runs the queries behind dashboard counters, per-sale profit report rows,
 * and the listing and product grid views. Each message count method pairs with a public
 * where-clause builder, which writes a site condition with a numbered placeholder when a site code
 * is given and the literal 1 = 1 otherwise; the count method then binds the site code and runs one
 * COUNT query. GetSalesReport reads a transaction's order, listing and account entries, spreads
 * order-level amounts over the line by its share of the order, and sends consignor sales through
 * CalculateConsignorCommission. The view builders join a shared FROM clause to a column list from
 * GetViewColumnsAsCSV, and the listing where-clause builders return fragments whose @p
 * placeholders callers must bind in numbered order.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Common;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Dashboard Methods

        /// <summary>
        /// Counts stored messages, across all sites or for one site, and wraps the number in a
        /// dashboard entry tagged AllMessages.
        /// </summary>
        public DashboardDO GetCountOfAllMessages(SiteCodeType? siteCode, DbConnection dbConnection = null,
                                                 DbTransaction dbTransaction = null)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);

            // The condition comes from the public builder below, so this count and any other query
            // using that builder filter the same rows.
            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.eBayMessages + " " + tableAlias +
                           SharedNonUIConstantsType.WHERE + GetCountOfAllMessagesWhereClause(siteCode);
            DbParameter[] parameters = null;
            // With no site code the clause holds no placeholder, so the parameter array stays null
            // and none is bound.
            if (siteCode != null)
            {
                parameters = GetDbParameters(1);
            }

            if (siteCode != null)
            {
                // The site code goes into the first parameter, which the clause names @p1;
                // ToString on the nullable gives the enum member's name, and that text is what
                // SiteID is compared with.
                parameters[0].Value = (siteCode.ToString());
            }

            DataTable dt = ExecuteSelectSQL(query, parameters, dbConnection, dbTransaction);
            // An aggregate with no GROUP BY returns exactly one row, so Rows[0] holds the count
            // even when no message matches.
            int count = dt.Rows[0] != null ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            return new DashboardDO(CountIDEnum.AllMessages, count);
        }

        /// <summary>
        /// The 1 = 1 branch gives the text after WHERE a valid condition when no site is chosen, so
        /// the caller needs no separate query shape.
        /// </summary>
        public string GetCountOfAllMessagesWhereClause(SiteCodeType? siteCode)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);
            string whereClause = siteCode != null ? tableAlias + ".SiteID = @p1" : "1 = 1";
            return whereClause;
        }

        /// <summary>
        /// Same steps as GetCountOfAllMessages, but only messages whose sender is eBay itself or
        /// ends in ebay.com are counted, tagged AllMessagesFromeBay.
        /// </summary>
        public DashboardDO GetCountOfAllMessagesFromeBay(SiteCodeType? siteCode, DbConnection dbConnection = null,
                                                         DbTransaction dbTransaction = null)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);

            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.eBayMessages + " " + tableAlias +
                           SharedNonUIConstantsType.WHERE + GetCountOfAllMessagesFromeBayWhereClause(siteCode);


            DbParameter[] parameters = null;
            if (siteCode != null)
            {
                parameters = GetDbParameters(1);
            }

            if (siteCode != null)
            {
                parameters[0].Value = (siteCode.ToString());
            }

            DataTable dt = ExecuteSelectSQL(query, parameters, dbConnection, dbTransaction);
            int count = dt.Rows[0] != null ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            return new DashboardDO(CountIDEnum.AllMessagesFromeBay, count);
        }

        public string GetCountOfAllMessagesFromeBayWhereClause(SiteCodeType? siteCode)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);
            // The sender test is bracketed so the OR cannot bind to the site condition that
            // follows the AND.
            string whereClause = "(" + tableAlias + ".Sender = 'eBay' OR " + tableAlias + ".Sender LIKE '%ebay.com') AND " +
                (siteCode != null ? tableAlias + ".SiteID = @p1" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Same steps as the other message counts, restricted to senders that fail both eBay tests,
        /// tagged AllMessagesFromMembers.
        /// </summary>
        public DashboardDO GetCountOfAllMessagesFromMembers(SiteCodeType? siteCode, DbConnection dbConnection = null,
                                                            DbTransaction dbTransaction = null)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);

            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.eBayMessages + " " + tableAlias +
                           SharedNonUIConstantsType.WHERE + GetCountOfAllMessagesFromMembersWhereClause(siteCode);


            DbParameter[] parameters = null;
            if (siteCode != null)
            {
                parameters = GetDbParameters(1);
            }

            if (siteCode != null)
            {
                parameters[0].Value = (siteCode.ToString());
            }

            DataTable dt = ExecuteSelectSQL(query, parameters, dbConnection, dbTransaction);
            int count = dt.Rows[0] != null ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            return new DashboardDO(CountIDEnum.AllMessagesFromMembers, count);
        }

        public string GetCountOfAllMessagesFromMembersWhereClause(SiteCodeType? siteCode)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);
            // Under SQL comparison rules a NULL Sender passes neither != 'eBay' nor NOT LIKE, so
            // such rows fall into neither this count nor the from-eBay count.
            string whereClause = "(" + tableAlias + ".Sender != 'eBay') AND (NOT " + tableAlias + ".Sender LIKE '%ebay.com') AND " +
                (siteCode != null ? tableAlias + ".SiteID = @p1" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Same steps as the other message counts, restricted to messages whose Read flag is false,
        /// tagged AllUnreadMessages.
        /// </summary>
        public DashboardDO GetCountOfAllUnreadMessages(SiteCodeType? siteCode, DbConnection dbConnection = null,
                                                       DbTransaction dbTransaction = null)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);

            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.eBayMessages + " " + tableAlias +
                           SharedNonUIConstantsType.WHERE + GetCountOfAllUnreadMessagesWhereClause(siteCode);


            DbParameter[] parameters = null;
            if (siteCode != null)
            {
                parameters = GetDbParameters(1);
            }

            if (siteCode != null)
            {
                parameters[0].Value = (siteCode.ToString());
            }

            DataTable dt = ExecuteSelectSQL(query, parameters, dbConnection, dbTransaction);
            int count = dt.Rows[0] != null ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            return new DashboardDO(CountIDEnum.AllUnreadMessages, count);
        }

        public string GetCountOfAllUnreadMessagesWhereClause(SiteCodeType? siteCode)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);
            // Read is written in brackets, keeping the column name as a plain identifier wherever
            // the word has a meaning of its own to the SQL parser.
            string whereClause = tableAlias + ".[Read] = 'false' AND " + (siteCode != null ? tableAlias + ".SiteID = @p1" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Same steps as the other message counts, restricted to unreplied messages that still
        /// accept a response, tagged AllUnrepliedMessages.
        /// </summary>
        public DashboardDO GetCountOfAllUnrepliedMessages(SiteCodeType? siteCode, DbConnection dbConnection = null,
                                                          DbTransaction dbTransaction = null)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);

            string query = "SELECT COALESCE(COUNT(*),0) FROM " + TableNamesEnum.eBayMessages + " " + tableAlias +
                           SharedNonUIConstantsType.WHERE + GetCountOfAllUnrepliedMessagesWhereClause(siteCode);


            DbParameter[] parameters = null;
            if (siteCode != null)
            {
                parameters = GetDbParameters(1);
            }

            if (siteCode != null)
            {
                parameters[0].Value = (siteCode.ToString());
            }

            DataTable dt = ExecuteSelectSQL(query, parameters, dbConnection, dbTransaction);
            int count = dt.Rows[0] != null ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            return new DashboardDO(CountIDEnum.AllUnrepliedMessages, count);
        }

        public string GetCountOfAllUnrepliedMessagesWhereClause(SiteCodeType? siteCode)
        {
            string tableAlias = GetTablePrefix(TableNamesEnum.eBayMessages);
            // Both flags must hold: a message with Replied false but ResponseEnabled false is not
            // counted.
            string whereClause = tableAlias + ".[Replied] = 'false' AND " + tableAlias + ".ResponseEnabled = 'true' AND " + (siteCode != null ? tableAlias + ".SiteID = @p1" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Counts scheduling errors from local midnight today up to the current moment. For
        /// example, called at 15:30 the window runs from 00:00 to 15:30 of the same day.
        /// </summary>
        public DashboardDO GetCountOfWLSchedulingErrorsForToday(SiteCodeType? siteCode, DbConnection dbConnection = null,
                                                                DbTransaction dbTransaction = null)
        {
            // Rebuilding the date from year, month and day drops the time of day, giving today's
            // midnight in local time.
            DateTime fromDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // Only the site code and the two bounds are passed on; the connection and transaction
            // arguments are not forwarded to this call.
            int count = GetCountOfWLSchedulingErrorsBetwwenDates(siteCode, fromDateTime, DateTime.Now);

            return new DashboardDO(CountIDEnum.WLSchedulingErrorsForToday, count);
        }

        /// <summary>
        /// Counts scheduling errors over the whole previous local day, from yesterday's midnight to
        /// today's midnight.
        /// </summary>
        public DashboardDO GetCountOfWLSchedulingErrorsForYesterday(SiteCodeType? siteCode,
                                                                    DbConnection dbConnection = null,
                                                                    DbTransaction dbTransaction = null)
        {
            // Subtracting one day from today's midnight also handles month and year boundaries: on
            // the first of March it gives the last day of February at 00:00.
            DateTime fromDateTime =
                new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(-1);
            DateTime toDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            int count = GetCountOfWLSchedulingErrorsBetwwenDates(siteCode, fromDateTime, toDateTime);

            return new DashboardDO(CountIDEnum.WLSchedulingErrorsForYesterday, count);
        }
        #endregion

        #region Get Sales Report

        /// <summary>
        /// This builds one report row for a single order line item. It expects the order lookup to
        /// return a row, since Rows[0] is read without checking. A sale whose listing is not stored
        /// gets no listing fees and an empty title.
        /// </summary>
        public SaleReportItemDO GetSalesReport(DataRow drTransaction)
        {
            string orderLineItemId = drTransaction["OrderLineItemID"] as string;
            string itemID = drTransaction["ItemID"] as string;
            string orderId = drTransaction["OrderID"] as string;

            // The first sale date gates label fees further down; when it is null, no label fee is
            // counted as shipping cost.
            DateTime? dateOfFirstSaleFromItem = GetDateOfFirstSaleFromItem(itemID);

            // All account entries for the item are read, including those tied to other line items
            // of the same listing; the loop below sorts them.
            DataTable dtAllAccountEntriesForItem = GetAllAccountEntriesForItem(itemID);
            DataTable dtListing = GetListingByeBayItemID(itemID);
            DataTable dtOrder = GetOrderByID(orderId);

            double totalBayFees = 0;
            double totalShippingCost = 0;
            double finalValueFee = 0;

            double HandlingCost = 0;

            // The order's payment fee or credit net of its refund fee or credit becomes the pool
            // that is later spread over the line as PaypalFeesForThisTransaction.
            if (dtOrder.Rows[0]["PaymentTotals_FeeOrCreditAmount"] != null)
                HandlingCost += Convert.ToDouble(dtOrder.Rows[0]["PaymentTotals_FeeOrCreditAmount"]) - Convert.ToDouble(dtOrder.Rows[0]["RefundTotals_FeeOrCreditAmount"]);


            // Each entry takes one of three paths: label fees with no line item add to shipping
            // cost, other entries with no line item add to listing-wide fees, and entries for this
            // exact line item add to the final value fee; entries for other line items are
            // skipped.
            foreach (DataRow dr in dtAllAccountEntriesForItem.Rows)
            {
                DateTime transDateTime = Convert.ToDateTime(dr["Date"]);
                DateTime drDateTime = transDateTime.ToLocalTime();
                string feeType = dr["EntryType"] as string;
                // A DBNull line item id marks a fee that belongs to the listing as a whole, not to
                // one sale.
                if (dr["OrderLineItemID"] == System.DBNull.Value) //Non-transaction specific Fee
                {
                    // The match is a case-sensitive substring test on the entry type text, so any
                    // type containing Label is treated as a shipping label fee.
                    if (feeType.Contains("Label"))
                    {

                        transDateTime = drDateTime;
                        // The entry date is converted to local time before comparison, so a label
                        // bought before the item's first sale is left out of shipping cost.
                        if (dateOfFirstSaleFromItem != null && transDateTime >= dateOfFirstSaleFromItem)
                        {
                            totalShippingCost += Convert.ToDouble(dr["NetDetailAmount"]); //Including the shipping cost assigned to seller
                        }
                    }
                    else
                        totalBayFees += Convert.ToDouble(dr["NetDetailAmount"]);
                }
                else if ((dr["OrderLineItemID"] as string).Equals(orderLineItemId))
                {
                    // Only entries whose line item id equals this transaction's id are summed
                    // here, so each sale of a multi-quantity listing gets only its own final value
                    // fees.
                    finalValueFee += Convert.ToDouble(dr["NetDetailAmount"]);
                }
            }
            // Creating a new sales item and populating base information
            SaleReportItemDO saleReportItemDO = new SaleReportItemDO();
            saleReportItemDO.OrderLineItemID = drTransaction["OrderLineItemID"] as string;
            saleReportItemDO.ItemID = drTransaction["ItemID"] as string;
            saleReportItemDO.TransactionID = drTransaction["TransactionID"] as string;
            saleReportItemDO.OrderID = drTransaction["OrderID"] as string;
            saleReportItemDO.SaleDate = Convert.ToDateTime(drTransaction["CreatedDate"]);
            saleReportItemDO.TransactionSiteID = drTransaction["TransactionSiteID"] as string;
            saleReportItemDO.TransactionCurrency = dtOrder.Rows[0]["Currency"] as string;
            saleReportItemDO.Quantity = Convert.ToInt32(drTransaction["QuantityPurchased"]);
            // Unit price times quantity bought: a price of 20 with quantity 2 gives 40.
            saleReportItemDO.TotalTransactionPrice = Convert.ToDouble(drTransaction["TransactionPrice"]) * saleReportItemDO.Quantity;
            saleReportItemDO.OrderSubTotal = Convert.ToDouble(dtOrder.Rows[0]["SubTotal"]);
            saleReportItemDO.ItemCost = Convert.ToDouble(drTransaction["ItemCost"]);
            saleReportItemDO.OriginalItemCost = saleReportItemDO.ItemCost;
            // Order shipping is shared in proportion to this line's value. With order shipping 10,
            // subtotal 100 and a line of 20 times 2, the share is 10 / 100 * 40 = 4.
            saleReportItemDO.ShippingServiceCost = (Convert.ToDouble(dtOrder.Rows[0]["ShippingServiceCost"]) / Convert.ToDouble(dtOrder.Rows[0]["SubTotal"])) * (Convert.ToDouble(drTransaction["TransactionPrice"]) * Convert.ToInt32(drTransaction["QuantityPurchased"]));
            saleReportItemDO.Taxes_TotalTaxAmount = Convert.ToDouble(drTransaction["Taxes_TotalTaxAmount"]);
            // Order adjustments are shared the same way as shipping: an adjustment of -5 on a
            // subtotal of 100 gives -5 / 100 * 40 = -2 for a 40 line.
            saleReportItemDO.AdjustmentAmount = (Convert.ToDouble(dtOrder.Rows[0]["AdjustmentAmount"]) / Convert.ToDouble(dtOrder.Rows[0]["SubTotal"])) * (Convert.ToDouble(drTransaction["TransactionPrice"]) * Convert.ToInt32(drTransaction["QuantityPurchased"]));
            saleReportItemDO.RefundAmount = Convert.ToDouble(drTransaction["RefundAmount"]);
            // Listing-wide fees are split by units: fees of 6 on a listing quantity of 3 give 2
            // per unit, so a sale of 2 units carries 4. When the listing row is missing this stays
            // unset.
            if (dtListing.Rows.Count > 0)
                saleReportItemDO.TotaleBayFeesAllocatedToThisSale = (totalBayFees / Convert.ToInt32(dtListing.Rows[0]["Quantity"])) * Convert.ToInt32(drTransaction["QuantityPurchased"]);

            // The Total > 0 guard keeps these order-level shares from dividing by zero; for a zero
            // total the three cost fields are left unset. Each share uses the item's TotalIn as it
            // reads at this point, after the price and allocation fields above are set.
            if (Convert.ToDouble(dtOrder.Rows[0]["Total"]) > 0)
                saleReportItemDO.PaypalFeesForThisTransaction = (HandlingCost / Convert.ToDouble(dtOrder.Rows[0]["Total"])) * saleReportItemDO.TotalIn;

            saleReportItemDO.FinalValueFee = finalValueFee;

            // Actual handling cost is spread by the line's part of the order total: 8 on a total
            // of 100 with a TotalIn of 50 gives 4.
            if (Convert.ToDouble(dtOrder.Rows[0]["Total"]) > 0)
                saleReportItemDO.HandlingCostToSeller = (Convert.ToDouble(dtOrder.Rows[0]["ActualHandlingCost"]) / Convert.ToDouble(dtOrder.Rows[0]["Total"])) * saleReportItemDO.TotalIn;

            // The Original* copies keep the computed value alongside the editable field, so later
            // changes to one leave the other intact.
            saleReportItemDO.OriginalHandlingCostToSeller = saleReportItemDO.HandlingCostToSeller;


            // Shipping cost to the seller combines the label fees gathered in the loop with the
            // order's actual shipping cost, then takes the line's share of the order total.
            if (Convert.ToDouble(dtOrder.Rows[0]["Total"]) > 0)
                saleReportItemDO.ShippingCostToSeller = ((totalShippingCost + Convert.ToDouble(dtOrder.Rows[0]["ActualShippingCost"])) / Convert.ToDouble(dtOrder.Rows[0]["Total"])) * (saleReportItemDO.TotalIn);

            saleReportItemDO.OriginalShippingCostToSeller = saleReportItemDO.ShippingCostToSeller;

            // A sale counts as a consignor sale only when both the consignor id and the policy id
            // are present; one without the other is treated as a normal sale.
            if (drTransaction["ConsignorID"] != System.DBNull.Value &&
                drTransaction["ConsignorPolicyID"] != System.DBNull.Value)
            {
                saleReportItemDO.IsConsignorSale = true;

                // Add Consignor and his Policy information
                long consignorId = Convert.ToInt64(drTransaction["ConsignorID"]);
                DataTable dtConsignors = GetConsignorByID(consignorId);

                // The consignor's id and name are filled only when the lookup finds a row, but the
                // commission is still worked out from the policy either way.
                if (dtConsignors != null && dtConsignors.Rows.Count > 0)
                {
                    saleReportItemDO.ConsignorID = consignorId;
                    saleReportItemDO.ConsignorName = dtConsignors.Rows[0]["ConsignorName"] as string;
                }

                long consignorPolicyId = Convert.ToInt64(drTransaction["ConsignorPolicyID"]);

                // Calculate the commission that needs to be paid to the consignor as per the commission policy
                // Calculate total expenses
                double totalExpenses = saleReportItemDO.TotaleBayFeesAllocatedToThisSale +
                                       saleReportItemDO.FinalValueFee + saleReportItemDO.PaypalFeesForThisTransaction +
                                       saleReportItemDO.HandlingCostToSeller + saleReportItemDO.ShippingCostToSeller;

                // Calculate amount shown on check
                double saleAmount = saleReportItemDO.TotalTransactionPrice + saleReportItemDO.ShippingServiceCost +
                                    saleReportItemDO.AdjustmentAmount - saleReportItemDO.RefundAmount;

                // Net coomission to pay 
                double commissionAmount = CalculateConsignorCommission(saleAmount, totalExpenses, consignorPolicyId,
                                                                       saleReportItemDO);

                // The amount payable is what is left of the sale amount after commission. For
                // example, a sale amount of 100 with expenses of 20 under a 10 percent plus
                // expenses policy gives a commission of 28 and pays 72 to the consignor.
                saleReportItemDO.ConsignorCommission = commissionAmount;
                saleReportItemDO.AmountPayableToConsignor = saleAmount - commissionAmount;
            }
            else
            {
                saleReportItemDO.IsConsignorSale = false;
            }

            saleReportItemDO.CheckoutStatus_Status = dtOrder.Rows[0]["CheckoutStatus_Status"] as string;
            // With no stored listing the title is an empty string and not null.
            saleReportItemDO.ItemTitle = dtListing.Rows.Count > 0 ? Convert.ToString(dtListing.Rows[0]["Title"]) : String.Empty;

            return saleReportItemDO;
        }

        /// <summary>
        /// Returns the commission kept on a consignor sale under the policy with the given id, and
        /// as a side effect copies the policy's id, name, type and rate into the report item when
        /// the policy is found.
        /// </summary>
        internal double CalculateConsignorCommission(double saleAmount, double totalExpenses,
                                                     long consignorPolicyID, SaleReportItemDO saleReportItemDO)
        {
            DataTable dtConsignorPolicy = GetConsignorPolicyByID(consignorPolicyID);

            // A missing policy yields zero commission, and the item's policy fields are left
            // untouched.
            if (dtConsignorPolicy == null || dtConsignorPolicy.Rows.Count == 0)
            {
                return 0;
            }
            else
            {
                DataRow drConsignorPolicy = dtConsignorPolicy.Rows[0];

                string policyType = drConsignorPolicy["PolicyType"] as string;
                double percentOrAmount = Convert.ToDouble(drConsignorPolicy["PercentOrAmount"]);

                // Add policy details to output
                saleReportItemDO.ConsignorPolicyID = consignorPolicyID;
                // The policy fields are set before the type is checked, so an unrecognised type
                // still records its details while returning zero.
                saleReportItemDO.PolicyName = drConsignorPolicy["PolicyName"] as string;
                saleReportItemDO.PolicyType = policyType;
                saleReportItemDO.PercentOrAmount = percentOrAmount;

                // Calculate comission as per policy
                if (policyType == PolicyTypeEnum.FixedAmount.ToString())
                {
                    // The policy type is matched by exact, case-sensitive comparison with enum
                    // member names. A fixed amount ignores both sale and expenses: a rate of 15
                    // returns 15.
                    return percentOrAmount;
                }
                else if (policyType == PolicyTypeEnum.FixedAmountPlusExpenses.ToString())
                {
                    // The fixed amount plus all expenses: 15 with expenses of 20 returns 35.
                    return percentOrAmount + totalExpenses;
                }
                else if (policyType == PolicyTypeEnum.FixedPercentage.ToString())
                {
                    // A percentage of the sale amount: 10 on a sale of 100 returns 10.
                    return (saleAmount * percentOrAmount / 100);
                }
                else if (policyType == PolicyTypeEnum.FixedPercentagePlusExpenses.ToString())
                {
                    // The percentage is taken from the sale after expenses, then the expenses are
                    // added back: (100 - 20) * 10 / 100 + 20 = 28.
                    return ((saleAmount - totalExpenses) * percentOrAmount / 100 + totalExpenses);
                }
            }

            // Reached when the policy type matches none of the four names, giving zero commission.
            return 0;
        }
        #endregion

        #region Listing Views

        /// <summary>
        /// Shared FROM clause for listing views and their count. The left joins keep listings with
        /// no product or no rule, and a listing with several rule rows appears once per rule.
        /// </summary>
        private static string GetListingsViewSQLFromClause()
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string productTableAlias = GetTablePrefix(TableNamesEnum.Products);
            string listingRulesTableAlias = GetTablePrefix(TableNamesEnum.ListingRules);

            // Ending with the WHERE constant followed by 1 = 1 lets extra conditions be added
            // after it, each starting with AND.
            string query = "FROM " + TableNamesEnum.Listing + " " + listingTableAlias +
                           " LEFT JOIN " + TableNamesEnum.Products + " " + productTableAlias + " ON " + productTableAlias + ".ProductID = " + listingTableAlias + ".ProductID" +
                           " LEFT JOIN " + TableNamesEnum.ListingRules + " " + listingRulesTableAlias + " ON " + listingRulesTableAlias + ".ListingID = " + listingTableAlias + ".ListingID" +
                           SharedNonUIConstantsType.WHERE + "1 = 1";
            return query;
        }

        /// <summary>
        /// Builds the listing grid query from the saved column list for the named view.
        /// </summary>
        public string GetListingsViewSQL(string viewName, bool generateColumnListOnlyForPrimaryTable = false)
        {
            string columns = GetViewColumnsAsCSV(ViewTypeEnum.ListingView, viewName, generateColumnListOnlyForPrimaryTable);
            // When the column list holds no wildcard, the listing's CFNamesAndValues column is
            // appended so it is always selected.
            if (!columns.Contains("*"))
            {
                string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
                columns = columns + "," + listingTableAlias + ".CFNamesAndValues";
            }
            return "SELECT " + columns + " " + GetListingsViewSQLFromClause();
        }

        /// <summary>
        /// Counts rows of the same joined FROM clause, so a listing with several rule rows adds
        /// more than one to the count.
        /// </summary>
        public string GetListingsViewCountSQL()
        {
            return "SELECT COALESCE(COUNT(*),0) " + GetListingsViewSQLFromClause();
        }

        public string GetCountOfListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'");

            whereClause += " AND " + (siteCode != null ? listingTableAlias + ".Site = @p1" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfScheduledListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            // A listing counts as scheduled if it starts after @p1, or if its item id starts with
            // WL- and its schedule has not yet been processed, whatever its start time.
            whereClause = whereClause + "(" + listingTableAlias + ".StartTime > @p1 OR (" + listingTableAlias + ".eBayItemID LIKE 'WL-%' AND " + listingTableAlias + ".WLScheduleProcessedOn IS NULL)) AND " + (siteCode != null ? listingTableAlias + ".Site = @p2" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfActiveListingsWhereClause(SiteCodeType? siteCode = null)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = listingTableAlias + ".StartTime <= @p1 AND " + listingTableAlias + ".EndTime > @p2 AND " + (siteCode != null ? listingTableAlias + ".Site = @p3" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfEndedListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            whereClause = whereClause + listingTableAlias + ".EndTime < @p1 AND " + (siteCode != null ? listingTableAlias + ".Site = @p2" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfSoldListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            whereClause = whereClause + listingTableAlias + ".EndTime < @p1 AND " + listingTableAlias + ".QuantitySold > 0 AND " + (siteCode != null ? listingTableAlias + ".Site = @p2" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Ended listings with no units sold; placeholders follow the same order as the sold
        /// clause.
        /// </summary>
        public string GetCountOfUnsoldListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            whereClause = whereClause + listingTableAlias + ".EndTime < @p1 AND " + listingTableAlias + ".QuantitySold = 0 AND " + (siteCode != null ? listingTableAlias + ".Site = @p2" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Narrows the unsold clause to auction listings, so its placeholders are those of the
        /// unsold clause.
        /// </summary>
        public string GetCountOfUnsoldAuctionListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string whereClause = GetCountOfUnsoldListingsWhereClause(siteCode, includeArchivedListings);
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            // The enum value is concatenated as its member name, and that text is compared with
            // the stored ListingType.
            whereClause += " AND " + listingTableAlias + ".ListingType = '" + (ListingTypeCodeType.Chinese) + "'";
            return whereClause;
        }

        public string GetCountOfUnsoldFixedPriceListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string whereClause = GetCountOfUnsoldListingsWhereClause(siteCode, includeArchivedListings);
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            whereClause += " AND " + listingTableAlias + ".ListingType = '" + (ListingTypeCodeType.FixedPriceItem) + "'";
            return whereClause;
        }

        /// <summary>
        /// Unsold auctions that have not been relisted and that ended in the window checked below.
        /// </summary>
        public string GetCountOfEligibleForRelistListingsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string whereClause = GetCountOfUnsoldAuctionListingsWhereClause(siteCode, includeArchivedListings);
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            // In SQL Server, subtracting a whole number from a datetime subtracts days, so this
            // keeps listings that ended within the last 45 days by the server's UTC clock.
            whereClause += " AND " + listingTableAlias + ".RelistedItemID IS NULL AND " + listingTableAlias + ".EndTime > GetUtcDate() - 45";
            return whereClause;
        }

        public string GetCountOfArchivedListingsWhereClause(SiteCodeType? siteCode)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = listingTableAlias + ".IsArchived = 'true' AND ";
            whereClause += siteCode != null ? listingTableAlias + ".Site = @p1" : "1 = 1";
            return whereClause;
        }

        public string GetCountOfWLSchedulingErrorsBetwwenDatesWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            // Unlike the other builders, setting the flag here drops the archive test, so archived
            // and unarchived listings are both counted.
            string whereClause = (includeArchivedListings ? "1 = 1" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            whereClause = whereClause + listingTableAlias + ".WLSchedulingError IS NOT NULL AND " + listingTableAlias + ".WLScheduleProcessedOn >= @p1 AND " + listingTableAlias + ".WLScheduleProcessedOn <= @p2 AND " + (siteCode != null ? listingTableAlias + ".Site = @p3" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfActiveListingsWithBidsWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND "; ;
            whereClause += listingTableAlias + ".BidCount > 0 AND " + listingTableAlias + ".ListingStatus = '" + (ListingStatusCodeType.Active) + "' AND " + (siteCode != null ? listingTableAlias + ".Site = @p1" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfListingsEndedThisMonthWithSaleWhereClause(SiteCodeType? siteCode)
        {
            string transactionTableAlias = GetTablePrefix(TableNamesEnum.Transactions);
            string whereClause = transactionTableAlias + ".CreatedDate >= @p1 AND " + (siteCode != null ? transactionTableAlias + ".TransactionSiteID = @p2" : "1 = 1");
            return whereClause;
        }

        public string GetCountOfListingsWithBestOfferWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            whereClause += siteCode != null ? listingTableAlias + ".Site = @p1" : "1 = 1";
            return whereClause;
        }

        public string GetCountOfActiveListingsHiddenFromeBaySearchWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND "; ;
            whereClause += listingTableAlias + ".HideFromSearch = 'true' AND " + listingTableAlias + ".ListingStatus = '" + (ListingStatusCodeType.Active) + "' AND " + (siteCode != null ? listingTableAlias + ".Site = @p1" : "1 = 1");
            return whereClause;
        }

        /// <summary>
        /// Uses the listing rules alias, so it relies on the rules join in the listing FROM clause.
        /// </summary>
        public string GetCountOfListingsWithPendingAutomationRulesWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string listingRuleTableAlias = GetTablePrefix(TableNamesEnum.ListingRules);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            // With the left join, a listing that has no rule row also shows a null ExecutionTime
            // and so passes this test.
            whereClause = whereClause + listingRuleTableAlias + ".ExecutionTime IS NULL AND ";
            if (siteCode != null)
            {
                whereClause = whereClause + listingTableAlias + ".Site = @p1";
            }
            else
            {
                whereClause += "1 = 1";
            }
            return whereClause;
        }

        /// <summary>
        /// Matches active listings whose product was merged, revised, or is the source of a later
        /// revision, which are exactly the products the product views below leave out.
        /// </summary>
        public string GetCountOfListingsWithOutdatedProductDescriptionWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string listingTableAlias = GetTablePrefix(TableNamesEnum.Listing);
            string productTableAlias = GetTablePrefix(TableNamesEnum.Products);
            string whereClause = (includeArchivedListings ? listingTableAlias + ".IsArchived = 'true'" : listingTableAlias + ".IsArchived = 'false'") + " AND ";
            // Filtering the subquery to RevisedFromProductID > 0 keeps NULLs out of the IN list.
            whereClause += "(" + productTableAlias + ".MergedIntoProductID > 0 OR " + productTableAlias + ".RevisedIntoProductID > 0 OR " + productTableAlias + ".ProductID IN (SELECT DISTINCT RevisedFromProductID FROM Products WHERE RevisedFromProductID > 0))";
            whereClause += " AND " + listingTableAlias + ".StartTime <= @p1 AND " + listingTableAlias + ".EndTime > @p2 AND " + (siteCode != null ? listingTableAlias + ".Site = @p3" : "1 = 1");
            return whereClause;
        }
        #endregion

        #region Product Views

        /// <summary>
        /// FROM clause for product views that also need description text, keeping only current
        /// products: not revised into another, not merged, and not the source of a revision.
        /// </summary>
        private static string GetProductsViewWithDescriptionSQLFromClause()
        {
            string productTableAlias = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTableAlias = GetTablePrefix(TableNamesEnum.Inventory);
            string descriptionTableAlias = GetTablePrefix(TableNamesEnum.ProductsDescription);
            // Filtering the NOT IN subquery to values above zero also drops NULLs, without which
            // NOT IN would match no product at all.
            string query = "FROM " + TableNamesEnum.Products + " " + productTableAlias +
                    " LEFT OUTER JOIN " + TableNamesEnum.Inventory + " " + inventoryTableAlias + " ON " + inventoryTableAlias + ".ProductID = " + productTableAlias + ".ProductID" +
                    " LEFT OUTER JOIN " + TableNamesEnum.ProductsDescription + " " + descriptionTableAlias + " ON " + descriptionTableAlias + ".ProductID = " + productTableAlias + ".ProductID" +
                    SharedNonUIConstantsType.WHERE + productTableAlias + ".RevisedIntoProductID IS NULL AND " + productTableAlias + ".MergedIntoProductID IS NULL AND " + productTableAlias + ".ProductID NOT IN (SELECT DISTINCT RevisedFromProductID FROM Products WHERE RevisedFromProductID > 0)";
            return query;
        }

        /// <summary>
        /// Passes the optional view name straight to the column lookup for product views.
        /// </summary>
        public string GetProductsViewWithDescriptionSQL(string viewName = null)
        {
            string columns = GetViewColumnsAsCSV(ViewTypeEnum.ProductView, viewName);
            return "SELECT " + columns + " " + GetProductsViewWithDescriptionSQLFromClause();
        }

        /// <summary>
        /// Counts non-null product ids over the description join, so a product with several
        /// inventory or description rows is counted once per joined row.
        /// </summary>
        public string GetProductsViewWithDescriptionCountSQL()
        {
            string productTableAlias = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTableAlias = GetTablePrefix(TableNamesEnum.Inventory);
            string query = "SELECT COALESCE(COUNT(" + productTableAlias + ".ProductID),0) " + GetProductsViewWithDescriptionSQLFromClause();
            return query;
        }

        /// <summary>
        /// Same current-product filter as the description variant, joined to inventory only.
        /// </summary>
        private static string GetProductsViewSQLFromClause()
        {
            string productTableAlias = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTableAlias = GetTablePrefix(TableNamesEnum.Inventory);
            string query = "FROM " + TableNamesEnum.Products + " " + productTableAlias + " LEFT OUTER JOIN " + TableNamesEnum.Inventory + " " + inventoryTableAlias + " ON " + inventoryTableAlias + ".ProductID = " + productTableAlias + ".ProductID" +
                SharedNonUIConstantsType.WHERE + productTableAlias + ".RevisedIntoProductID IS NULL AND " + productTableAlias + ".MergedIntoProductID IS NULL AND " + productTableAlias + ".ProductID NOT IN (SELECT DISTINCT RevisedFromProductID FROM Products WHERE RevisedFromProductID > 0)";
            return query;
        }

        /// <summary>
        /// Product grid query with the view's column list over the inventory join.
        /// </summary>
        public string GetProductsViewSQL(string viewName = null)
        {
            string columns = GetViewColumnsAsCSV(ViewTypeEnum.ProductView, viewName);
            return "SELECT " + columns + " " + GetProductsViewSQLFromClause();
        }

        #endregion
    }
}
