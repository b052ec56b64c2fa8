/*
 * Records feedback received from eBay on stored transactions and queues a one-time automatic
 * feedback request when the stored feedback state and the settings allow it. It also recomputes
 * fee totals for items, answers quantity and transaction queries for products and date ranges,
 * reads users, and saves or reads user-defined column views. Every database method takes an
 * optional connection and transaction and hands them on to ExecuteSQL, ExecuteSelectSQL,
 * SaveChanges or InsertQueueEntry, so a caller can group several of these calls into one unit of
 * work. Transaction and user reads pass their results through date post-processing before
 * returning. SaveView first appends mandatory columns to the view, then upserts its ViewColumns
 * rows and finally its Views row; GetViewColumnsAsCSV later turns those stored rows into a
 * qualified select list.
 */
using Common;
using Main.DataObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows;

namespace Main.DatabaseManager
{
    /// <summary>
    /// id:ms92TpmrN3
    /// </summary>
    public abstract partial class BaseDatabaseManagerType
    {
        #region BaseDatabaseManagerTypeSupportsThis_Methods

        #region UpdateTransaction

        /// <summary>
        /// 1. This method gets called when GetFeedback completes successfully
        /// 
        /// 2. As such sometimes we receive duplicate feedback (which is quite normal really)
        /// this code MUST not create an additional leave feedback request for the
        /// transaction. NOTE, the logic to determine whether or not to leave automatic
        /// feedback code gets called from a few places so we have this check here 
        /// (commented thoroughly) to ensure we don't repost a leave feedback request:
        /// @@id:ms92V+deBe
        /// </summary>
        private void UpdateFeedbackForTransaction(eBayAPIManager.ebaySvc.FeedbackDetailType feedbackDetail, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Only feedback details whose Role is present and equal to Seller are handled here;
            // any other detail passes through with no database write and no queue entry.
            if (feedbackDetail.RoleSpecified && feedbackDetail.Role == eBayAPIManager.ebaySvc.TradingRoleCodeType.Seller)
            {
                #region SaveFeedbackReceived
                
                // The received comment text, its type name and a numeric summary are written onto
                // the transaction row matched by OrderLineItemID, and the affected row count
                // decides whether the automatic feedback step runs at all.
                string sql = "UPDATE " + TableNamesEnum.Transactions + " SET FeedbackReceived_CommentText = @p1, FeedbackReceived_CommentType = @p2, FeedbackReceived = @p3 WHERE OrderLineItemID = @p4";

                // The array order follows the @p numbering in the SQL, so index 0 carries @p1 and
                // index 3 carries @p4; the same convention holds for every GetDbParameters call in
                // this file.
                DbParameter[] parameters = this.GetDbParameters(4);
                parameters[0].Value = feedbackDetail.CommentText;
                // When CommentTypeSpecified is false the type column gets an empty string instead
                // of an enum name, but the numeric summary below is still written.
                parameters[1].Value = feedbackDetail.CommentTypeSpecified ? feedbackDetail.CommentType.ToString() : string.Empty;

                // This chain does not check CommentTypeSpecified, so it maps whatever value
                // CommentType holds: Positive and Neutral map to their own
                // FeedbackReceivedTypeEnum values and every other value is stored as Negative.
                if (feedbackDetail.CommentType == eBayAPIManager.ebaySvc.CommentTypeCodeType.Positive)
                {
                    parameters[2].Value = (int)FeedbackReceivedTypeEnum.Positive;
                }
                else if (feedbackDetail.CommentType == eBayAPIManager.ebaySvc.CommentTypeCodeType.Neutral)
                {
                    parameters[2].Value = (int)FeedbackReceivedTypeEnum.Neutral;
                }
                else
                {
                    parameters[2].Value = (int)FeedbackReceivedTypeEnum.Negative;
                }

                parameters[3].Value = feedbackDetail.OrderLineItemID;

                // The return value is used as the affected row count; zero means no stored
                // transaction has this OrderLineItemID, and the method then ends without queueing
                // anything.
                int rowsAffected = this.ExecuteSQL(sql, parameters, dbConnection, dbTransaction);

                #endregion

                #region LeaveAutomaticFeedback

                // Because this branch runs only after the update matched a row, the row that
                // DetermineIfToLeaveAutomaticFeedback reads by the same OrderLineItemID is present
                // when it indexes Rows[0].
                if (rowsAffected > 0)
                {
                    // The decision is made after the received feedback is saved and uses the same
                    // connection and transaction, so it reads the stored FeedbackLeft columns as
                    // they stand inside that unit of work.
                    bool leaveAutomaticFeedback = this.DetermineIfToLeaveAutomaticFeedback(feedbackDetail, dbConnection, dbTransaction);
                    if (!leaveAutomaticFeedback)
                        return;

                    // A blank or whitespace OrderLineItemID gets no queue entry, even when the
                    // settings call for automatic feedback.
                    if (!string.IsNullOrWhiteSpace(feedbackDetail.OrderLineItemID))
                    {
                        //queue leave automatic feedback message
                        QueueEntryDOType qEntry = new QueueEntryDOType();
                        // The entry is a low-priority, one-time LeaveAutomaticFeedback request
                        // keyed only by OrderLineItemID; InsertQueueEntry gets the same connection
                        // and transaction, so when a transaction is given the queue row commits or
                        // rolls back together with the feedback update.
                        qEntry.RequestCode = RequestCodeType.LeaveAutomaticFeedback;
                        qEntry.Priority = PriorityCodeType.Low;
                        qEntry.IsOneTimeOnly = true;
                        qEntry.OrderLineItemID = feedbackDetail.OrderLineItemID;
                        this.InsertQueueEntry(qEntry, false, dbConnection, dbTransaction);
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Returns true only when no left feedback is stored for the transaction, AutomaticFeedback
        /// is true, and either the after-positive setting is off or the received type is Positive.
        /// Example: AutomaticFeedback True, after-positive True and a Neutral comment gives false;
        /// the same comment with the after-positive setting blank gives true.
        /// </summary>
        private bool DetermineIfToLeaveAutomaticFeedback(eBayAPIManager.ebaySvc.FeedbackDetailType feedbackDetail, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Transactions + " WHERE OrderLineItemID = @p1";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = feedbackDetail.OrderLineItemID;

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            // Rows[0] expects at least one row for the OrderLineItemID; the only caller shown
            // reaches here after its update matched a row.
            DataRow drowTransaction = dtTransactions.Rows[0];

            // Non-blank text in either FeedbackLeft column means feedback has already been left,
            // so the answer is false before any setting is read; a DBNull value becomes null
            // through the as-cast and counts as blank.
            if (!string.IsNullOrWhiteSpace(drowTransaction["FeedbackLeft_CommentText"] as string))
                return false;
            if (!string.IsNullOrWhiteSpace(drowTransaction["FeedbackLeft_CommentType"] as string))
                return false;

            string automaticFeedbackSetting = this.GetSettingValue(Main.DataObject.SettingNameEnum.AutomaticFeedback);
            // A missing or blank setting means off; a non-blank value goes to bool.Parse, which
            // accepts only True or False text, ignoring case and surrounding whitespace, and
            // throws FormatException on anything else.
            if (string.IsNullOrWhiteSpace(automaticFeedbackSetting) || !bool.Parse(automaticFeedbackSetting))
            {
                //do not leave any feedback
                return false;
            }

            // A blank after-positive setting leaves onlyAfterPositiveFeedback false, which means
            // feedback is left whatever the received comment type was.
            string afterPositiveFeedbackSetting = this.GetSettingValue(Main.DataObject.SettingNameEnum.AutomaticFeedback_AfterReceivingPositiveFeedback);
            bool onlyAfterPositiveFeedback = false;
            if (!string.IsNullOrWhiteSpace(afterPositiveFeedbackSetting))
            {
                onlyAfterPositiveFeedback = bool.Parse(afterPositiveFeedbackSetting);
            }

            bool leaveFeedback = false;
            if (onlyAfterPositiveFeedback)
            {
                //if received Positive comment
                if (feedbackDetail.CommentTypeSpecified && feedbackDetail.CommentType == eBayAPIManager.ebaySvc.CommentTypeCodeType.Positive)
                {
                    leaveFeedback = true;
                }
            }
            else
            {
                leaveFeedback = true;
            }
            return leaveFeedback;
        }

        /// <summary>
        /// 1. Unfortunately it is not possible to Update Total eBay Fees by PostFinalValue method call
        /// 
        /// 2. As such, loads all Listings & Transactions (by Item ID) and manually calculates and updates to Listing & Transaction tables
        /// 
        /// id:ms92VLUeWV
        /// id:msBkKZZJ9I
        /// </summary>
        public void UpdateTotaleBayFees(MyObservableCollection<string> itemIDs, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            //UpdateSalesFeeForListingAndTransactions to take care of 2 additional fees which are coming from
            //eBay, but you are not charged and hence do not see it on Ready to Post Page profit:
            //(Promotional Sale)eBay Sales: -US $t.tt
            //(Ad format fee)Fee: -US $0.30
            UpdateTotaleBayFeesForListingAndTransactions(itemIDs, dbConnection, dbTransaction);

            #region GetUniqueKeyForOrderLineItemIDs

            // After the listing and transaction fee totals are updated above, every
            // OrderLineItemID that belongs to the given items is gathered so each transaction's
            // FinalValueFee can be recomputed from its own entries.
            MyObservableCollection<string> orderLineItemIDs = new MyObservableCollection<string>();

            // Each item ID expands to all of its stored transactions. Example: item A with two
            // transactions and item B with one give three OrderLineItemIDs; an item ID present
            // twice in the input contributes its order lines twice, and they are simply recomputed
            // and rewritten twice.
            foreach (string itemID in itemIDs)
            {
                DataTable dtTransactions = this.GetAllTransactionsForItem(itemID, dbConnection, dbTransaction);
                foreach (DataRow drow in dtTransactions.Rows)
                {
                    // A DBNull OrderLineItemID becomes null through the as-cast and is added to
                    // the collection as null.
                    orderLineItemIDs.Add(drow["OrderLineItemID"] as string);
                }
            }

            #endregion

            // The same connection and transaction are passed on, so the recomputed fees and the
            // Processed flags land in the same unit of work as the fee totals updated at the
            // start.
            this.UpdateFinalValueFeeForTransactions(orderLineItemIDs, dbConnection, dbTransaction);
        }

        /// <summary>
        /// For each order line, writes the computed total into Transactions.FinalValueFee and then
        /// flags its AccountEntries rows as Processed; an empty collection leaves both tables
        /// untouched.
        /// </summary>
        private void UpdateFinalValueFeeForTransactions(MyObservableCollection<string> orderLineItemIDs, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            foreach (string orderLineItemID in orderLineItemIDs)
            {
                // If ComputeTotalFeesForTransaction throws, the loop stops: earlier order lines
                // keep their updates unless the caller's transaction rolls back, and this line's
                // entries stay unprocessed.
                decimal totalFees = this.ComputeTotalFeesForTransaction(orderLineItemID, dbConnection, dbTransaction);

                string sql = "UPDATE " + TableNamesEnum.Transactions + " SET FinalValueFee = @p1 WHERE OrderLineItemID = @p2";

                DbParameter[] parameters = this.GetDbParameters(2);
                parameters[0].Value = totalFees;
                parameters[1].Value = orderLineItemID;

                this.ExecuteSQL(sql, parameters, dbConnection, dbTransaction);

                //only once you process the ItemEntries and save the calculated FVF do we mark the entries as Processed
                sql = "UPDATE " + TableNamesEnum.AccountEntries + " SET Processed = @p1 WHERE OrderLineItemID = @p2";

                parameters = this.GetDbParameters(2);
                // Every AccountEntries row with this OrderLineItemID is flagged, however many
                // there are; a line with no entries matches zero rows and nothing changes.
                parameters[0].Value = true;
                parameters[1].Value = orderLineItemID;

                this.ExecuteSQL(sql, parameters, dbConnection, dbTransaction);
            }
        }
        
        #endregion

        #region Analysis

        /// <summary>
        /// id:ms92WMl0n2
        /// </summary>
        public int GetQtySold(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Sums QuantityPurchased over transactions whose ItemID belongs to any listing of the
            // product, skipping rows that carry an UnpaidItem_Status, so sales under every item ID
            // listed for the product add up into one figure.
            string sql = "SELECT SUM(QuantityPurchased) FROM " + TableNamesEnum.Transactions + " WHERE ItemID IN (SELECT eBayItemID FROM " + TableNamesEnum.Listing + " WHERE ProductID = @p1) AND UnpaidItem_Status IS NULL";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = productID;

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);

            // With no matching rows SUM yields NULL, which arrives as DBNull; Convert.ToInt32
            // throws on DBNull and the catch returns 0. Example: two transactions of 3 and 2 give
            // 5, a product with no sales gives 0, and any other failure here, such as an empty
            // result table, also gives 0.
            try
            {
                int qty = Convert.ToInt32(dtTransactions.Rows[0][0]);
                return qty;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        
        /// <summary>
        /// id:ms92WZYzGg
        /// </summary>
        public int GetQtySoldAndShipped(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Uses the same product-to-item mapping but counts only transactions whose order has a
            // ShippedTime; the inner join drops transactions with no matching Orders row, and
            // unpaid status is not filtered in this query.
            string sql = "SELECT SUM(t.QuantityPurchased) FROM " + TableNamesEnum.Transactions + " t INNER JOIN " + TableNamesEnum.Orders + " o ON o.OrderID = t.OrderID WHERE t.ItemID IN (SELECT eBayItemID FROM " + TableNamesEnum.Listing + " WHERE ProductID = @p1) AND o.ShippedTime IS NOT NULL";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = productID;

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);

            // No matching rows again means SUM is NULL, so the catch turns the conversion failure
            // into 0.
            try
            {
                int qty = Convert.ToInt32(dtTransactions.Rows[0][0]);
                return qty;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// id:ms92XeMhiY
        /// </summary>
        public DataTable GetAllSaleTransactionsForProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Only the Transactions columns are selected, so the result has the same shape as
            // other transaction reads; a transaction is returned once for every listing row that
            // shares its eBayItemID and has this ProductID.
            string sql = "SELECT t.* FROM " + TableNamesEnum.Transactions + " t INNER JOIN " + TableNamesEnum.Listing + " l " +
                " ON l.eBayItemID = t.ItemID WHERE l.ProductID = @p1";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = productID;

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            // Date columns are post-processed before returning, giving callers the same date
            // handling as the other transaction reads in this file.
            this.ProcessDateColumnsForTransactionsTable(dtTransactions);
            return dtTransactions;
        }

        #endregion

        #region BestOffer

        /// <summary>
        /// Only applicable for unsold listings
        /// 
        /// id:ms92Xp5nhW
        /// </summary>
        public string SQLGetCountOfListingsWithBestOffer(eBayAPIManager.ebaySvc.SiteCodeType? siteCode)
        {
            // Only SQL text is built and returned here; nothing is executed, and GetTablePrefix
            // supplies the aliases that the generated WHERE clause is joined against.
            string tableNameListing = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
            string tableNameListingBestOffers = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ListingBestOffers);

            // DISTINCT on eBayItemID makes a listing with several best offers appear once, so
            // counting the rows this query returns counts listings rather than offers; the
            // condition text comes from GetCountOfListingsWithBestOfferWhereClause with the site
            // code passed through.
            string strViewSQL = "SELECT DISTINCT " + tableNameListingBestOffers + ".eBayItemID FROM " + TableNamesEnum.ListingBestOffers + " " + tableNameListingBestOffers + 
                " INNER JOIN " + TableNamesEnum.Listing + " " + tableNameListing + 
                " ON " + tableNameListing + ".eBayItemID = " + tableNameListingBestOffers + ".eBayItemID " +
                SharedNonUIConstantsType.WHERE + GetCountOfListingsWithBestOfferWhereClause(siteCode, false);

            return strViewSQL;
        }

        #endregion BestOffer

        #region GetTransactionsForWhichToLeaveFeedback

        /// <summary>
        /// Post shipment
        /// id:ms92XB+wsH
        /// </summary>
        public DataTable GetTransactionsForWhichToLeaveFeedback(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            #region LoadTransactions
            
            // Selects every transaction with no left comment text, with no condition on received
            // feedback; GetAllTransactionsForWhichToLeaveFeedback below adds that condition.
            string sql = "SELECT * FROM " + TableNamesEnum.Transactions + " WHERE FeedbackLeft_CommentText IS NULL";

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            // The DataTable is named after the Transactions enum value so code that later reads
            // TableName sees the source table.
            dtTransactions.TableName = TableNamesEnum.Transactions.ToString();
            this.ProcessDateColumnsForTransactionsTable(dtTransactions);

            #endregion

            return dtTransactions;
        }

        /// <summary>
        /// When requesting feedback
        /// id:ms92XE3vs2
        /// </summary>
        public DataTable GetAllTransactionsForWhichToLeaveFeedback(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            #region LoadTransactions
            
            // Narrows the set above to transactions that also hold received comment text, so only
            // transactions whose feedback has already been received are returned.
            string sql = "SELECT * FROM " + TableNamesEnum.Transactions + " WHERE FeedbackLeft_CommentText IS NULL AND FeedbackReceived_CommentText IS NOT NULL";

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            dtTransactions.TableName = TableNamesEnum.Transactions.ToString();
            this.ProcessDateColumnsForTransactionsTable(dtTransactions);

            #endregion

            return dtTransactions;
        }

        #endregion

        #region Transactions

        /// <summary>
        /// id:msAJejvoCo
        /// </summary>
        public DataTable GetAllTransactionsBetweenDates(DateTime? startDate, DateTime? endDate, bool excludeTransactionsWithClosedDispute = true, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            #region LoadTransactions

            // The aliases come from GetTablePrefix; the LEFT JOIN keeps transactions with no
            // dispute row, and these carry NULL dispute columns that the closed-dispute filter
            // below keeps.
            string tableNameTransactions = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Transactions);
            string tableNameDisputes = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Disputes);
            // WHERE 1 = 1 lets each optional filter be appended with a leading AND whatever
            // combination of filters is active.
            string sql = "SELECT " + tableNameTransactions + ".* FROM " + TableNamesEnum.Transactions + " " + tableNameTransactions + " LEFT JOIN " + TableNamesEnum.Disputes + " " + tableNameDisputes + " ON " +
                tableNameDisputes + ".OrderLineItemID = " + tableNameTransactions + ".OrderLineItemID WHERE 1 = 1";
            // numParameters must equal the number of @p placeholders appended below, because
            // GetDbParameters sizes the array from it.
            int numParameters = 0;
            if (startDate != null)
            {
                // Both bounds are inclusive. Example: start and end both given adds two
                // placeholders; only endDate given makes endDate itself @p1; neither given adds no
                // date filter and returns all dates.
                if (endDate != null)
                {
                    sql += " AND " + tableNameTransactions + ".CreatedDate >= @p1 AND " + tableNameTransactions + ".CreatedDate <= @p2";
                    numParameters = 2;
                }
                else
                {
                    sql += " AND " + tableNameTransactions + ".CreatedDate >= @p1";
                    numParameters = 1;
                }
            }
            else
            {
                if (endDate != null)
                {
                    sql += " AND " + tableNameTransactions + ".CreatedDate <= @p1";
                    numParameters = 1;
                }
                else
                {
                    numParameters = 0;
                }
            }

            // Rows with no dispute pass through DisputeID IS NULL; rows whose dispute state text
            // equals the Closed enum name are dropped, and disputes in any other state are kept.
            if (excludeTransactionsWithClosedDispute)
            {
                sql += " AND (" + tableNameDisputes + ".DisputeID IS NULL OR " + tableNameDisputes + ".DisputeState != '" +
                  eBayAPIManager.ebaySvc.DisputeStateCodeType.Closed + "')";
            }

            // Assignment must mirror the placeholder branches above; for example, with startDate
            // null and endDate set, endDate goes to index 0 because the SQL used @p1 for it.
            DbParameter[] parameters = this.GetDbParameters(numParameters);
            if (startDate != null)
            {
                if (endDate != null)
                {
                    // ToUniversalTime treats Local and Unspecified values as local time and leaves
                    // Utc values unchanged, so the bounds are compared against CreatedDate in UTC.
                    parameters[0].Value = ((DateTime)startDate).ToUniversalTime();
                    parameters[1].Value = ((DateTime)endDate).ToUniversalTime();
                }
                else
                {
                    parameters[0].Value = ((DateTime)startDate).ToUniversalTime();
                }
            }
            else
            {
                if (endDate != null)
                {
                    parameters[0].Value = ((DateTime)endDate).ToUniversalTime();
                }
            }

            DataTable dtTransactions = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            this.ProcessDateColumnsForTransactionsTable(dtTransactions);
            return dtTransactions;

            #endregion
        }

        #endregion

        #region System

        /// <summary>
        /// Convert all Date columns to Local time and rename the columns appropriately (e.g. add Local to each column name)
        /// </summary>
        private void ProcessDateColumnsForUsersTable(DataTable dtUsers)
        {
            // A null table is accepted and returned from at once with no conversion.
            if (dtUsers == null)
                return;

            // Only CreationDateTime and LastLoginDateTime go through ConvertUtcToLocalDate; no
            // other user column is changed.
            UtilsType.ConvertUtcToLocalDate(dtUsers, "CreationDateTime");
            UtilsType.ConvertUtcToLocalDate(dtUsers, "LastLoginDateTime");
        }

        /// <summary>
        /// id:ms92XFAe3q
        /// </summary>
        public DataTable GetAllUsers(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            #region LoadUsers
            
            string sql = "SELECT * FROM " + TableNamesEnum.Users;

            DataTable dtUsers = this.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            // The table is named after the Users enum value for later consumers; GetUserByUserName
            // sets the name after date processing instead, which gives the same result.
            dtUsers.TableName = TableNamesEnum.Users.ToString();
            this.ProcessDateColumnsForUsersTable(dtUsers);

            #endregion

            return dtUsers;
        }

        /// <summary>
        /// id:ms92XFrxJv
        /// </summary>
        public DataTable GetUserByUserName(string userName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            #region LoadUsers

            // Every row with this UserName is returned; the method does not check how many there
            // are.
            string sql = "SELECT * FROM " + TableNamesEnum.Users + " WHERE UserName = @p1";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = userName;

            DataTable dtUsers = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            this.ProcessDateColumnsForUsersTable(dtUsers);
            dtUsers.TableName = TableNamesEnum.Users.ToString();

            #endregion

            return dtUsers;
        }

        #endregion

        #region Views

        /// <summary>
        /// @@id:ms92VBPTod if you modify any code please modify corresponding copy functionality (searching for tag above)
        /// </summary>
        public void SaveView(ViewDO viewDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            #region AddMandatoryColumnsToView
            
            // viewDO.ViewColumns is changed in place before anything is saved, so the caller's
            // object also ends up holding the appended mandatory columns.
            this.AddMandatoryColumnsToView(viewDO);

            #endregion

            #region UpdateViewColumns

            // The stored column rows for this view are loaded so each requested column updates its
            // existing row instead of inserting a second one.
            string sqlSelectViewColumns = "SELECT * FROM " + TableNamesEnum.ViewColumns + " WHERE ViewType = @p1 AND ViewName = @p2";

            DbParameter[] dbParametersSelectViewColumns = this.GetDbParameters(2);
            dbParametersSelectViewColumns[0].Value = viewDO.ViewType.ToString();
            dbParametersSelectViewColumns[1].Value = viewDO.ViewName;

            DataTable dTableViewColumns = this.ExecuteSelectSQL(sqlSelectViewColumns, dbParametersSelectViewColumns, dbConnection, dbTransaction);

            // The returned marker column separates rows the loop below touches from stored rows it
            // never matches.
            DataColumn dColumnDeleteViewColumns = this.AddDeletedColumnToTable(dTableViewColumns);

            // The stored DisplayIndex is the column's position in viewDO.ViewColumns counted from
            // 0, not the DisplayIndex held by each ViewColumnDO. Example: Title, Price and the
            // appended ListingID are stored as 0, 1 and 2.
            int displayIndex = 0;

            foreach (ViewColumnDO viewColumnDO in viewDO.ViewColumns)
            {
                // Rows are matched on TableName and ColumnName only; a pair that appears twice in
                // ViewColumns finds the same row again and its DisplayIndex ends up at the later
                // position.
                DataRow[] drows = dTableViewColumns.Select(string.Format("TableName = '{0}' AND ColumnName = '{1}'", viewColumnDO.TableName.ToString(), viewColumnDO.ColumnName));
                DataRow dRowUpdateViewColumns = null;
                if (drows != null && drows.Length > 0)
                {
                    dRowUpdateViewColumns = drows[0];
                }
                else
                {
                    // The new row joins the table at once, so later Select calls can find it and
                    // SaveChanges inserts it.
                    dRowUpdateViewColumns = dTableViewColumns.NewRow();
                    dTableViewColumns.Rows.Add(dRowUpdateViewColumns);
                }

                // Every row matched or created has its marker set to false; stored rows never
                // matched keep the value AddDeletedColumnToTable gave them when
                // RemoveDeletedColumnFromTable runs.
                dRowUpdateViewColumns[dColumnDeleteViewColumns] = false;

                dRowUpdateViewColumns["ViewType"] = viewDO.ViewType.ToString();
                dRowUpdateViewColumns["ViewName"] = viewDO.ViewName;
                dRowUpdateViewColumns["TableName"] = viewColumnDO.TableName;
                dRowUpdateViewColumns["ColumnName"] = viewColumnDO.ColumnName;
                dRowUpdateViewColumns["DisplayIndex"] = displayIndex++;
            }

            #region RemoveDeletedColumnFromTable

            this.RemoveDeletedColumnFromTable(dTableViewColumns, dColumnDeleteViewColumns);

            #endregion RemoveDeletedColumnFromTable

            // The ViewColumns rows are saved before the Views row, both through the caller's
            // connection and transaction.
            this.SaveChanges(dTableViewColumns, TableNamesEnum.ViewColumns.ToString(), dbConnection, dbTransaction);
            
            #endregion

            #region SaveView

            // Same upsert pattern for the single Views row keyed by ViewType and ViewName;
            // ViewType is stored as its enum name text, matching how the ViewColumns rows are
            // keyed.
            string sqlSelectView = "SELECT * FROM " + TableNamesEnum.Views + " WHERE ViewType = @p1 AND ViewName = @p2";

            DbParameter[] dbParametersSelectView = this.GetDbParameters(2);
            dbParametersSelectView[0].Value = viewDO.ViewType.ToString();
            dbParametersSelectView[1].Value = viewDO.ViewName;

            DataTable dTableView = this.ExecuteSelectSQL(sqlSelectView, dbParametersSelectView, dbConnection, dbTransaction);

            DataRow dRowUpdateView = null;
            if (dTableView != null && dTableView.Rows.Count > 0)
            {
                dRowUpdateView = dTableView.Rows[0];
            }
            else
            {
                dRowUpdateView = dTableView.NewRow();
                dTableView.Rows.Add(dRowUpdateView);
            }

            // Every save rewrites IsSystem, IsPublic and CreatedBy from viewDO, so an existing row
            // takes the caller's values for all of them, CreatedBy included.
            dRowUpdateView["ViewType"] = viewDO.ViewType.ToString();
            dRowUpdateView["ViewName"] = viewDO.ViewName;
            dRowUpdateView["IsSystem"] = viewDO.IsSystem;
            dRowUpdateView["IsPublic"] = viewDO.IsPublic;
            dRowUpdateView["CreatedBy"] = viewDO.CreatedBy;

            this.SaveChanges(dTableView, TableNamesEnum.Views.ToString(), dbConnection, dbTransaction);

            #endregion 
        }

        /// <summary>
        /// Only certain properties are mandatory for a view to function correctly, e.g. for ListingView - eBayItemID and ListingID, for TransactionView - OrderID, OrderLineItemID and ItemID ... etc.
        /// Add these mandatory fields if they are missing from what is in the viewDO
        /// 
        /// id:ms92W+XKV9
        /// </summary>
        private void AddMandatoryColumnsToView(ViewDO viewDO)
        {
            // Keys are built as table name, underscore and column name, all lower case, so
            // matching ignores case. Example: Listing and eBayItemID give listing_ebayitemid, and
            // a view holding LISTING and EBAYITEMID already has it.
            HashSet<string> dictionaryViewColumns = new HashSet<string>();

            foreach (ViewColumnDO vcDO in viewDO.ViewColumns)
            {
                dictionaryViewColumns.Add(vcDO.TableName.ToString().ToLower() + "_" + vcDO.ColumnName.ToLower());
            }

            // The key set is built once before any additions and never updated; each mandatory
            // pair below is distinct, so no column is appended twice.
            ViewColumnDO viewColumnDO = null;

            // A ListingView gets up to 17 Listing columns appended in this fixed order and a
            // TransactionView up to three Transactions columns; any other view type is left
            // unchanged.
            if (viewDO.ViewType == ViewTypeEnum.ListingView)
            {
                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ListingID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    // The current count places each appended column after the user's columns.
                    // Example: a five-column view missing ListingID and eBayItemID gets them at 5
                    // and 6, the same positions SaveView then stores by list order.
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "eBayItemID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ProductID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ListingType";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ListingStatus";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "eBayUserID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "StartPrice";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "BuyItNowPrice";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ReservePrice";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ListingDuration";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "Quantity";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "PrimaryCategoryID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "Site";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "PaymentProfileID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ShippingProfileID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "ReturnProfileID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Listing;
                viewColumnDO.ColumnName = "IsArchived";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }
            }
            else if (viewDO.ViewType == ViewTypeEnum.TransactionView)
            {
                // Transaction views only need OrderID, ItemID and OrderLineItemID from the
                // Transactions table; each is appended only when the view lacks it.
                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Transactions;
                viewColumnDO.ColumnName = "OrderID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Transactions;
                viewColumnDO.ColumnName = "ItemID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }

                viewColumnDO = new ViewColumnDO();
                viewColumnDO.TableName = TableNamesEnum.Transactions;
                viewColumnDO.ColumnName = "OrderLineItemID";
                if (!dictionaryViewColumns.Contains(viewColumnDO.TableName.ToString().ToLower() + "_" + viewColumnDO.ColumnName.ToLower()))
                {
                    viewColumnDO.DisplayIndex = viewDO.ViewColumns.Count;
                    viewDO.ViewColumns.Add(viewColumnDO);
                }
            }
        }

        /// <summary>
        /// id:ms92W/D93l
        /// </summary>
        private void DeleteViewColumns(ViewTypeEnum viewType, string viewName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Removes every ViewColumns row for this view type and name in one statement; the view
            // type is matched by its enum name text, just as SaveView stores it.
            string sqlDeleteViewColumns = "DELETE " + TableNamesEnum.ViewColumns + " WHERE ViewType = @p1 AND ViewName = @p2";

            DbParameter[] dbParametersDeleteViewColumns = this.GetDbParameters(2);
            dbParametersDeleteViewColumns[0].Value = viewType.ToString();
            dbParametersDeleteViewColumns[1].Value = viewName;

            this.ExecuteSQL(sqlDeleteViewColumns, dbParametersDeleteViewColumns, dbConnection, dbTransaction);
        }

        /// <summary>
        /// id:ms92XIOJS5
        /// </summary>
        public DataTable GetViewColumns(ViewTypeEnum viewType, string viewName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // ORDER BY DisplayIndex returns the columns in their saved display order, and
            // GetViewColumnsAsCSV emits them in this same order.
            string sql = "SELECT * FROM " + TableNamesEnum.ViewColumns + " WHERE ViewType = @p1 AND ViewName = @p2 ORDER BY DisplayIndex";

            DbParameter[] parameters = this.GetDbParameters(2);
            parameters[0].Value = viewType.ToString();
            parameters[1].Value = viewName;

            return this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// id:ms92W1r6G9
        /// </summary>
        public string GetViewColumnsAsCSV(ViewTypeEnum viewType, string viewName, 
            bool generateColumnListOnlyForPrimaryTable = false, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            DataTable dtViewColumns = null;

            // A blank view name skips the lookup; the lookup passes null as the connection, so it
            // does not use the dbConnection and dbTransaction given to this method.
            if (!string.IsNullOrWhiteSpace(viewName))
            {
                dtViewColumns = this.GetViewColumns(viewType, viewName, null);
            }

            // With no lookup done, the result is * normally, or the primary table alias followed
            // by .* when restricted to the primary table. Example: a restricted ListingView
            // returns the Listing alias followed by .*.
            if (dtViewColumns == null)
            {
                if (generateColumnListOnlyForPrimaryTable)
                {
                    if (viewType == ViewTypeEnum.ListingView)
                    {
                        string tableNameListing = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
                        return tableNameListing + ".*";
                    }
                    else if (viewType == ViewTypeEnum.TransactionView)
                    {
                        string tableNameTransactions = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Transactions);
                        return tableNameTransactions + ".*";
                    }
                }
                else
                {
                    return "*";
                }
            }

            StringBuilder sb = new StringBuilder();
            bool first = true;
            // Example: stored rows Listing/Title and Transactions/OrderID for a TransactionView
            // give only the Transactions-qualified OrderID when restricted, and both entries
            // joined by a comma with no spaces when not restricted.
            foreach (DataRow drow in dtViewColumns.Rows)
            {
                string tableName = drow["TableName"] as string;
                // Enum.Parse throws ArgumentException when the stored TableName is not a
                // TableNamesEnum member name; matching is case-sensitive with this overload.
                TableNamesEnum tNameEnum = (TableNamesEnum)(Enum.Parse(typeof(TableNamesEnum), tableName));
                if (generateColumnListOnlyForPrimaryTable)
                {
                    if (viewType == ViewTypeEnum.ListingView && tNameEnum != TableNamesEnum.Listing)
                    {
                        continue;
                    }
                    else if (viewType == ViewTypeEnum.TransactionView && tNameEnum != TableNamesEnum.Transactions)
                    {
                        continue;
                    }
                }

                // The first flag puts commas only between emitted entries, so skipped columns
                // leave no leading or doubled commas.
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(",");
                }
                
                // Each column is qualified with the alias from GetTablePrefix, so the list fits
                // queries that alias their tables the same way, as the other queries in this file
                // do.
                sb.Append(BaseDatabaseManagerType.GetTablePrefix(tNameEnum)+ ".");
                sb.Append(drow["ColumnName"] as string);
            }

            return sb.ToString();
        }
        #endregion Views
        #endregion BaseDatabaseManagerTypeSupportsThis_Methods
    }
}
