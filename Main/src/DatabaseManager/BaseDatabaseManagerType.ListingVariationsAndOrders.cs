/*
 * Writes eBay listing variations and variation pictures into their tables, manages orders (delete,
 * buyer lookups, a join query for unpaid unshipped orders, bulk save), and builds the column list
 * for the transactions view. The save helpers all follow the same pattern. They load the listing's
 * existing rows with ExecuteSelectSQL and add a temporary Deleted column. They then update or add
 * rows in memory, remove the temporary column, and push the DataTable back with SaveChanges. Every
 * method takes an optional DbConnection and DbTransaction so callers can run several of them
 * inside one transaction. The dictionary overloads go through each eBay item in turn and stop at
 * the first failure.
 */
using Main.DataObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using eBayAPIManager.ebaySvc;
using Common;
using Common.DataObject;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Private Helper Functions

        /// <summary>
        /// Saves variation pictures for many listings at once, keyed by eBay item ID, and returns
        /// false at the first failed picture insert or SaveChanges. mapOfeBayItemIDToListingID must
        /// hold every dictionary key and every picture's own eBayItemID, or the indexer throws
        /// KeyNotFoundException. Items saved before a failure have already gone through SaveChanges
        /// on the given connection and transaction.
        /// </summary>
        private bool SaveListingsVariationsPictures(
            IDictionary<string, MyObservableCollection<ListingVariationPicturesDOType>> listingsVariationsPictures,
            IDictionary<string, long> mapOfeBayItemIDToListingID, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // Starts true, so an empty dictionary returns true without touching the database.
            bool success = true;

            //get all lst var pic
            foreach (string eBayItemID in listingsVariationsPictures.Keys)
            {
                // Loads every existing picture link for this listing so that rows already stored
                // can be matched and updated instead of duplicated.
                string getQueryStr = "SELECT * FROM " + TableNamesEnum.ListingVariationPictures + " WHERE ListingID = @p1";
                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = mapOfeBayItemIDToListingID[eBayItemID];
                // The select's result is edited in place, and that same DataTable is what
                // SaveChanges later writes back.
                DataTable dtListingVaiationsForDB = ExecuteSelectSQL(getQueryStr, parameters, dbConnection, dbTransaction, true);

                //add a 'Deleted' column to the data table
                DataColumn deletedCol = AddDeletedColumnToTable(dtListingVaiationsForDB);

                //insert all picture for this listing
                //if some exist already
                MyObservableCollection<ListingVariationPicturesDOType> listingVariationsPictures = listingsVariationsPictures[eBayItemID];
                // Each picture is first stored in the pictures table, and the returned ID then
                // links it to the listing and variation value.
                foreach (ListingVariationPicturesDOType listingVariationsPicture in listingVariationsPictures)
                {
                    //insert into the pictures table
                    PictureDOType pictureDO = new PictureDOType();
                    pictureDO.UploadedPath = listingVariationsPicture.PictureURL;
                    MySqlResponseType mySqlResponse;
                    // The insert's response object is not used here; only the returned ID decides
                    // success.
                    long pictureID = InsertPicture(out mySqlResponse, pictureDO, dbConnection, dbTransaction);
                    // An ID of zero or less counts as a failed insert and stops the loop. Pictures
                    // already inserted for this item stay written, but this item's link rows never
                    // reach SaveChanges.
                    if (pictureID <= 0)
                    {
                        success = false;
                        break; //break the inner loop for pictures
                    }

                    //insert into listing variations picture
                    DataRow[] rows = dtListingVaiationsForDB.Select(string.Format("VariationSpecificValue = '{0}' AND PictureID = {1}",
                        listingVariationsPicture.VariationSpecificValue.Replace("'", "''"), pictureID)); //make sure it doesnt exist
                    // The Select above finds an existing row with the same variation value and
                    // picture ID. Single quotes are doubled so that a value such as Men's becomes
                    // Men''s and does not end the filter string early.
                    DataRow row;
                    bool isNewItem = false;
                    if (rows.Length > 0)
                    {
                        row = rows[0];
                    }
                    else
                    {
                        row = dtListingVaiationsForDB.NewRow();
                        isNewItem = true;
                    }
                    // Sets the temporary Deleted column to false on every row this pass creates or
                    // reuses.
                    row[deletedCol] = false;
                    // Uses the picture's own eBayItemID rather than the outer key, so the map
                    // lookup must succeed for that ID as well.
                    row["ListingID"] = mapOfeBayItemIDToListingID[listingVariationsPicture.eBayItemID];
                    row["VariationSpecificValue"] =
                        listingVariationsPicture.VariationSpecificValue == null ? (object)DBNull.Value :
                        listingVariationsPicture.VariationSpecificValue;
                    row["PictureID"] = pictureID;
                    if (isNewItem)
                    {
                        dtListingVaiationsForDB.Rows.Add(row);
                    }
                }
                if (!success)
                {
                    break; // break the loop for ebay Items
                }

                // The temporary column has to be gone before SaveChanges, because the real table
                // has no such column.
                RemoveDeletedColumnFromTable(dtListingVaiationsForDB, deletedCol);
                // Each listing's table is saved separately, so one failed save leaves earlier
                // listings written.
                success = SaveChanges(dtListingVaiationsForDB, TableNamesEnum.ListingVariationPictures.ToString(), dbConnection, dbTransaction);
                if (!success)
                {
                    break; // break the loop for ebay Items
                }
            }

            // True only if every picture insert and every SaveChanges succeeded; false from the
            // first failure on.
            return success;
        }

        /// <summary>
        /// Single-listing version of the dictionary overload, keyed directly by listingID. It also
        /// copies LocalPicturePath into the picture record. When connection and transaction are
        /// left null, they are handed on as null to ExecuteSelectSQL, InsertPicture and
        /// SaveChanges.
        /// </summary>
        public bool SaveListingsVariationsPictures(long listingID, MyObservableCollection<ListingVariationPicturesDOType> listingVariationsPictures, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            bool success = true;
            string getQueryStr = "SELECT * FROM " + TableNamesEnum.ListingVariationPictures + " WHERE ListingID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = listingID;
            // Existing link rows for this listing are loaded, given a temporary Deleted column,
            // and then matched against each incoming picture by variation value and picture ID.
            DataTable dtListingVaiationsForDB = ExecuteSelectSQL(getQueryStr, parameters, dbConnection, dbTransaction, true);

            //add a 'Deleted' column to the data table
            DataColumn deletedCol = AddDeletedColumnToTable(dtListingVaiationsForDB);

            //insert all picture for this listing
            //if some exist already
            foreach (ListingVariationPicturesDOType listingVariationsPicture in listingVariationsPictures)
            {
                //insert into the pictures table
                PictureDOType pictureDO = new PictureDOType();
                pictureDO.UploadedPath = listingVariationsPicture.PictureURL;
                // The dictionary overload sets only the uploaded path, while this one also stores
                // the local file path.
                pictureDO.LocalPath = listingVariationsPicture.LocalPicturePath;
                MySqlResponseType mySqlResponse;
                long pictureID = InsertPicture(out mySqlResponse, pictureDO, dbConnection, dbTransaction);
                if (pictureID <= 0)
                {
                    success = false;
                    break; //break the inner loop for pictures
                }

                //insert into listing variations picture
                DataRow[] rows = dtListingVaiationsForDB.Select(string.Format("VariationSpecificValue = '{0}' AND PictureID = {1}",
                    listingVariationsPicture.VariationSpecificValue.Replace("'", "''"), pictureID)); //make sure it doesnt exist
                DataRow row;
                bool isNewItem = false;
                if (rows.Length > 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = dtListingVaiationsForDB.NewRow();
                    isNewItem = true;
                }
                row[deletedCol] = false;
                row["ListingID"] = listingID;
                row["VariationSpecificValue"] =
                    listingVariationsPicture.VariationSpecificValue == null ? (object)DBNull.Value :
                    listingVariationsPicture.VariationSpecificValue;
                row["PictureID"] = pictureID;
                if (isNewItem)
                {
                    dtListingVaiationsForDB.Rows.Add(row);
                }
            }
            // A failed picture insert returns false before SaveChanges, so none of this listing's
            // link rows are written.
            if (!success)
            {
                return false;
            }

            RemoveDeletedColumnFromTable(dtListingVaiationsForDB, deletedCol);
            // The result of SaveChanges becomes the method's result.
            success = SaveChanges(dtListingVaiationsForDB, TableNamesEnum.ListingVariationPictures.ToString(), dbConnection, dbTransaction);
            return success;
        }

        /// <summary>
        /// Returns every variation row for the listing as a raw DataTable, or an empty table when
        /// the listing has none.
        /// </summary>
        public DataTable GetListingVariations(long listingID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string queryStr = "SELECT * FROM " + TableNamesEnum.ListingVariations + " WHERE ListingID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = listingID;
            DataTable dtListingVaiationsForDB = ExecuteSelectSQL(queryStr, parameters, dbConnection, dbTransaction, true);
            return dtListingVaiationsForDB;
        }
        /// <summary>
        /// Saves variations for many listings keyed by eBay item ID. Unlike pictures, each incoming
        /// variation is always added as a new row, so rows already stored for the listing are
        /// loaded but never matched or changed here.
        /// </summary>
        private bool SaveListingsVariations(IDictionary<string, MyObservableCollection<eBayListingVariationDOType>> listingsVariations,
            IDictionary<string, long> mapOfeBayItemIDToListingID, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            bool success = true;

            //get all lst var
            foreach (string eBayItemID in listingsVariations.Keys)
            {
                string getQueryStr = "SELECT * FROM " + TableNamesEnum.ListingVariations + " WHERE ListingID = @p1";
                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = mapOfeBayItemIDToListingID[eBayItemID];
                DataTable dtListingVaiationsForDB = ExecuteSelectSQL(getQueryStr, parameters, dbConnection, dbTransaction, true);

                //add a 'Deleted' column to the data table
                DataColumn deletedCol = AddDeletedColumnToTable(dtListingVaiationsForDB);

                // Like the picture version, ListingID comes from the variation's own eBayItemID,
                // which must be present in mapOfeBayItemIDToListingID.
                MyObservableCollection<eBayListingVariationDOType> listingVariations = listingsVariations[eBayItemID];
                foreach (eBayListingVariationDOType listingVariation in listingVariations)
                {
                    //insert into listing variations
                    //we need to insert a new record each time, since its hard to dedup properly
                    bool isNewItem = false;
                    // A fresh row is created for each variation with no lookup, so saving the same
                    // variation twice gives two rows.
                    DataRow row = dtListingVaiationsForDB.NewRow();
                    isNewItem = true;

                    row[deletedCol] = false;
                    row["ListingID"] = mapOfeBayItemIDToListingID[listingVariation.eBayItemID];
                    row["SKU"] =
                        listingVariation.SKU == null ? (object)DBNull.Value :
                        listingVariation.SKU;
                    // Each nullable property is stored as DBNull when empty. The (object) cast
                    // lets the two branches of the conditional share one type.
                    row["StartPrice"] = listingVariation.StartPrice == null ? DBNull.Value : (object)listingVariation.StartPrice;
                    row["Quantity"] = listingVariation.Quantity == null ? DBNull.Value : (object)listingVariation.Quantity;
                    row["VariationSpecifics"] =
                        listingVariation.VariationSpecifics == null ? (object)DBNull.Value :
                        listingVariation.VariationSpecifics;
                    row["QuantitySold"] = listingVariation.QuantitySold == null ? DBNull.Value : (object)listingVariation.QuantitySold;
                    if (isNewItem)
                    {
                        dtListingVaiationsForDB.Rows.Add(row);
                    }
                }

                RemoveDeletedColumnFromTable(dtListingVaiationsForDB, deletedCol);
                // VariationID is passed to SaveChanges as an extra argument alongside the table
                // name. A failure stops the loop, leaving the listings already saved written.
                success = SaveChanges(dtListingVaiationsForDB, TableNamesEnum.ListingVariations.ToString(), dbConnection, dbTransaction, "VariationID");
                if (!success)
                {
                    break; // break the loop for ebay Items
                }
            }

            return success;
        }

        /// <summary>
        /// Single-listing version of the variations save: each variation becomes a new row under
        /// listingID, and the SaveChanges result is returned.
        /// </summary>
        public bool SaveListingsVariations(long listingID, MyObservableCollection<eBayListingVariationDOType> listingVariations,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            bool success = true;

            string getQueryStr = "SELECT * FROM " + TableNamesEnum.ListingVariations + " WHERE ListingID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = listingID;
            DataTable dtListingVaiationsForDB = ExecuteSelectSQL(getQueryStr, parameters, dbConnection, dbTransaction, true);

            //add a 'Deleted' column to the data table
            DataColumn deletedCol = AddDeletedColumnToTable(dtListingVaiationsForDB);

            // Each loop pass adds one row, so N incoming variations give exactly N added rows and
            // leave the loaded rows untouched.
            foreach (eBayListingVariationDOType listingVariation in listingVariations)
            {
                //insert into listing variations
                //we need to insert a new record each time, since its hard to dedup properly
                bool isNewItem = false;
                DataRow row = dtListingVaiationsForDB.NewRow();
                isNewItem = true;

                row[deletedCol] = false;
                row["ListingID"] = listingID;
                row["SKU"] =
                    listingVariation.SKU == null ? (object)DBNull.Value :
                    listingVariation.SKU;
                row["StartPrice"] = listingVariation.StartPrice == null ? DBNull.Value : (object)listingVariation.StartPrice;
                row["Quantity"] = listingVariation.Quantity == null ? DBNull.Value : (object)listingVariation.Quantity;
                row["VariationSpecifics"] =
                    listingVariation.VariationSpecifics == null ? (object)DBNull.Value :
                    listingVariation.VariationSpecifics;
                row["QuantitySold"] = listingVariation.QuantitySold == null ? DBNull.Value : (object)listingVariation.QuantitySold;
                if (isNewItem)
                {
                    dtListingVaiationsForDB.Rows.Add(row);
                }
            }

            RemoveDeletedColumnFromTable(dtListingVaiationsForDB, deletedCol);
            // VariationID is passed to SaveChanges just as in the dictionary overload.
            success = SaveChanges(dtListingVaiationsForDB, TableNamesEnum.ListingVariations.ToString(), dbConnection, dbTransaction, "VariationID");
            return success;
        }

        /// <summary>
        /// Wraps the dictionary overload with timing. It records the number of listings, not the
        /// number of variations, as its input, and turns any exception into a false return after
        /// HandleException.
        /// </summary>
        private bool SaveListingsVariations(out MySqlResponseType mySqlResponse, IDictionary<string, MyObservableCollection<eBayListingVariationDOType>> listingsVariations,
            IDictionary<string, long> mapOfeBayItemIDToListingID, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveListingsVariations;
            // Count is the number of eBay item keys. For example, three listings with five
            // variations each are recorded as 3.
            mySqlResponse.PerformanceDataObject.AddInput("Number of Listing Variations", listingsVariations.Count.ToString());
            DateTime datetimeStart = DateTime.UtcNow;
            try
            {
                // A return inside try still runs the finally block, so the elapsed time is
                // recorded on success, failure and exception alike.
                return SaveListingsVariations(listingsVariations, mapOfeBayItemIDToListingID, dbConnection, dbTransaction);
            }
            catch (Exception e)
            {
                // The exception is not rethrown; callers see only false.
                HandleException(e);
                return false;
            }
            finally
            {
                // Elapsed wall-clock time in milliseconds, measured in UTC so that local clock
                // changes do not affect it.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - datetimeStart).TotalMilliseconds;
            }
        }

        #endregion Private Helper Functions

        public void SaveMessage(MessageDOType messageDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
        }

        /// <summary>
        /// Deletes every message whose CreationDate is more than seven days before the current UTC
        /// time. CreationDate must therefore be stored in UTC for the cutoff to line up.
        /// </summary>
        public void ClearOldMessages(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string deleteStr = "DELETE FROM " + TableNamesEnum.Messages + " WHERE CreationDate < @p1";
            DbParameter[] deleteParams = GetDbParameters(1);
            // The cutoff is recomputed on each call; for example, a message created eight days ago
            // is removed and one created six days ago is kept.
            deleteParams[0].Value = DateTime.UtcNow.AddDays(-7);
            ExecuteSQL(deleteStr, deleteParams, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Converts the five stored UTC timestamp columns of an orders table to local time in
        /// place. A null table is ignored.
        /// </summary>
        public void ProcessDateColumnsForOrdersTable(DataTable dtOrders)
        {
            if (dtOrders == null)
            {
                return;
            }
            // Each call handles one named column, so adding a new date column to the orders table
            // means adding another line here.
            UtilsType.ConvertUtcToLocalDate(dtOrders, "ShippedTime");
            UtilsType.ConvertUtcToLocalDate(dtOrders, "CreatedTime");
            UtilsType.ConvertUtcToLocalDate(dtOrders, "PaidTime");
            UtilsType.ConvertUtcToLocalDate(dtOrders, "CheckoutStatus_LastModifiedTime");
            UtilsType.ConvertUtcToLocalDate(dtOrders, "PaymentHoldDetails_ExpectedReleaseDate");            
        }

        /// <summary>
        /// Get DO that has a list of the available columns for the view columns
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public MyObservableCollection<ViewColumnDO> GetListOfAvailableColumnsForTransactionsView(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Builds one ViewColumnDO for every column of the Transactions, Orders and Listing
            // tables, in that order, and marks a fixed set of them hidden by default.
            MyObservableCollection<ViewColumnDO> listOfAvailableColumns = new MyObservableCollection<ViewColumnDO>();
            // One counter runs across all three tables, so DisplayIndex keeps rising without gaps.
            // If Transactions has 40 columns, the first Orders column gets index 40.
            int count = 0;

            //add transactions columns
            {
                string whereClauseForTransactions = "OrderLineItemID IS NULL"; //we dont need any data for the transaction row
                // Only the column schema of this table is read; none of its rows are used.
                DataTable dummyTransactions = GetEmptyDataTable(TableNamesEnum.Transactions, whereClauseForTransactions, dbConnection, dbTransaction);
                string tablePrefix = GetTablePrefix(TableNamesEnum.Transactions);

                //hide columns by default
                List<string> defaultHiddenColumns = new List<string>();
                // Names are stored in lower case, and the check below lowercases the column name
                // too, so matching ignores case.
                defaultHiddenColumns.Add("IsMultiLegShipping".ToLower());
                defaultHiddenColumns.Add("OrderID".ToLower());
                defaultHiddenColumns.Add("TransactionSiteID".ToLower());
                defaultHiddenColumns.Add("TotaleBayFees".ToLower());
                defaultHiddenColumns.Add("ActualHandlingCost".ToLower());
                defaultHiddenColumns.Add("ActualShippingCost".ToLower());
                defaultHiddenColumns.Add("AdjustmentAmount".ToLower());
                defaultHiddenColumns.Add("AmountPaid".ToLower());
                defaultHiddenColumns.Add("BuyerCheckoutMessage".ToLower());
                defaultHiddenColumns.Add("CFNamesAndValues".ToLower());

                // Columns are added in the order the query returns them, and that order becomes
                // their display order.
                foreach (DataColumn dataColumn in dummyTransactions.Columns)
                {
                    ViewColumnDO viewColumn = new ViewColumnDO();
                    viewColumn.TableName = TableNamesEnum.Transactions;
                    viewColumn.ColumnName = dataColumn.ColumnName;
                    // The post-increment gives the current value and then bumps the shared
                    // counter.
                    viewColumn.DisplayIndex = count++;
                    listOfAvailableColumns.Add(viewColumn);

                    //some column are default hidden
                    string columnName = dataColumn.ColumnName.ToLower();
                    // Hidden columns are still added to the list; they are only flagged, so a user
                    // can show them later.
                    if (defaultHiddenColumns.Contains(columnName.ToLower()))
                    {
                        viewColumn.IsHidden = true;
                    }
                }
            }

            //add orders columns
            {
                string whereClauseForOrders = "OrderID IS NULL"; //we dont need any data for the orders row
                // Same schema-only read as for transactions, here for the Orders table.
                DataTable dummyOrders = GetEmptyDataTable(TableNamesEnum.Orders, whereClauseForOrders, dbConnection, dbTransaction);
                string tablePrefix = GetTablePrefix(TableNamesEnum.Orders);
                List<string> hiddenOrdersColumns = new List<string>();
                // Only one Orders column is hidden by default.
                hiddenOrdersColumns.Add("IsPureBTImported".ToLower());
                foreach (DataColumn dataColumn in dummyOrders.Columns)
                {
                    ViewColumnDO viewColumn = new ViewColumnDO();
                    viewColumn.TableName = TableNamesEnum.Orders;
                    viewColumn.ColumnName = dataColumn.ColumnName;
                    // The shared counter continues from where the Transactions columns stopped.
                    viewColumn.DisplayIndex = count++;
                    listOfAvailableColumns.Add(viewColumn);

                    //some column are default hidden
                    string columnName = dataColumn.ColumnName.ToLower();
                    if (hiddenOrdersColumns.Contains(columnName.ToLower()))
                    {
                        viewColumn.IsHidden = true;
                    }
                }
            }

            //add listing columns
            {
                // ListingID = -1 is used as a filter only to get the column schema of Listing.
                string whereClauseForListings = "ListingID = -1"; //we dont need any data for the listing row
                DataTable listingDummy = GetEmptyDataTable(TableNamesEnum.Listing, whereClauseForListings, dbConnection, dbTransaction);
                string tablePrefix = GetTablePrefix(TableNamesEnum.Listing);
                List<string> hiddenListingColumns = new List<string>();
                // Columns hidden by default in the listing part of the view.
                hiddenListingColumns.Add("ApplicationData".ToLower());
                hiddenListingColumns.Add("CFNamesAndValues".ToLower());
                hiddenListingColumns.Add("Currency".ToLower());
                hiddenListingColumns.Add("FeeXML".ToLower());
                hiddenListingColumns.Add("GalleryURL".ToLower());
                hiddenListingColumns.Add("IntegratedMerchantCreditCardEnabled".ToLower());
                hiddenListingColumns.Add("ListingCheckoutRedirectPreference_ProStoresStoreName".ToLower());
                hiddenListingColumns.Add("ListingCheckoutRedirectPreference_SellerThirdPartyUserName".ToLower());
                hiddenListingColumns.Add("PaymentMethods".ToLower());
                hiddenListingColumns.Add("PaypalEmailAddress".ToLower());
                hiddenListingColumns.Add("QuantitySold".ToLower());
                hiddenListingColumns.Add("Site".ToLower());
                hiddenListingColumns.Add("ViewItemURL".ToLower());
                hiddenListingColumns.Add("ConsignorID".ToLower());
                hiddenListingColumns.Add("ConsignorPolicyID".ToLower());
                hiddenListingColumns.Add("FolderID".ToLower());
                hiddenListingColumns.Add("IsArchived".ToLower());

                // Listing columns come last and take the highest display indexes.
                foreach (DataColumn dataColumn in listingDummy.Columns)
                {
                    ViewColumnDO viewColumn = new ViewColumnDO();
                    viewColumn.TableName = TableNamesEnum.Listing;
                    viewColumn.ColumnName = dataColumn.ColumnName;
                    viewColumn.DisplayIndex = count++;
                    listOfAvailableColumns.Add(viewColumn);

                    //some column are default hidden
                    string columnName = dataColumn.ColumnName.ToLower();
                    if (hiddenListingColumns.Contains(columnName.ToLower()))
                    {
                        viewColumn.IsHidden = true;
                    }
                }
            }

            // The total count equals the sum of the three tables' column counts.
            return listOfAvailableColumns;
        }

        /// <summary>
        /// Returns a new, empty collection on every call.
        /// </summary>
        private MyObservableCollection<string> GetListOfTransactionColumnsToExclude()
        {
            MyObservableCollection<string> listOfIgnoredTransactionColumns = new MyObservableCollection<string>();
            return listOfIgnoredTransactionColumns;
        }

        /// <summary>
        /// Returns a new, empty collection on every call.
        /// </summary>
        private MyObservableCollection<string> GetListOfOrdersColumnsToExclude()
        {
            MyObservableCollection<string> listOfIgnoredOrdersColumns = new MyObservableCollection<string>();
            return listOfIgnoredOrdersColumns;
        }

        /// <summary>
        /// Deletes an order's transactions and then the order row, and returns the number of order
        /// rows removed, such as 1 for an existing order or 0 for an unknown ID.
        /// </summary>
        public int DeleteOrder(string orderID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // With no connection given, the method opens its own connection and transaction and is
            // then responsible for commit, rollback and close. With a connection given, the caller
            // owns the transaction.
            bool needToCreateTransaction = (dbConnection == null);
            if (needToCreateTransaction)
            {
                dbConnection = GetConnection();
                dbTransaction = dbConnection.BeginTransaction();
            }
            // The transactions are removed first so that no line items are left pointing at an
            // order that no longer exists.
            int resultTotalRows = 0;
            try
            {
                //Transactions
                DeleteAllTransactionsForOrder(orderID, dbConnection, dbTransaction);

                //Orders
                string deleteQueryStr = "DELETE " + TableNamesEnum.Orders + " WHERE OrderID = @p1";
                DbParameter[] deleteParams = GetDbParameters(1);
                deleteParams[0].Value = orderID;
                // Only the order delete's row count is returned; the deleted transaction rows are
                // not counted.
                resultTotalRows = ExecuteSQL(deleteQueryStr, deleteParams, dbConnection, dbTransaction);

                // Commits only the transaction this method began. A caller's transaction is left
                // for the caller to commit.
                if (needToCreateTransaction)
                {
                    dbTransaction.Commit();
                }
            }
            catch (Exception)
            {
                // The exception is not rethrown. A transaction this method owns is rolled back,
                // and the return value keeps whatever count it had reached.
                if (needToCreateTransaction)
                {
                    dbTransaction.Rollback();
                }
            }
            finally
            {
                if (needToCreateTransaction)
                {
                    // Closes only a connection this method opened itself.
                    dbConnection.Close();
                }
            }
            return resultTotalRows;
        }

        public DataTable GetAllUniqueBuyerIDs(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Returns one row per distinct buyer across all sellers and sites, sorted by
            // BuyerUserID.
            string queryStr = "SELECT DISTINCT BuyerUserID FROM "
                + TableNamesEnum.Orders
                + " ORDER BY BuyerUserID";

            return ExecuteSelectSQL(queryStr, null, dbConnection, dbTransaction, true);
        }

        public DataTable GetAllUniqueBuyerIDsThatHasUnpaidUnshippedOrders(string sellerUserID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // GROUP BY gives one row per buyer who has at least one order for this seller that is
            // both unpaid and unshipped.
            string queryStr = "SELECT BuyerUserID FROM "
                + TableNamesEnum.Orders
                + " WHERE PaidTime IS NULL AND ShippedTime IS NULL AND SellerUserID = @p1 GROUP BY BuyerUserID";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = sellerUserID;

            return ExecuteSelectSQL(queryStr, parameters, dbConnection, dbTransaction, true);
        }

        public string GetAllUnpaidUnshippedOrdersForBuyerWhereClause(SiteCodeType siteCode, string sellerUserID, string buyerUserID)
        {
            // Each table gets an alias from GetTablePrefix, and the alias is used both to name the
            // table and to qualify its columns in the join.
            string orderPrefix = GetTablePrefix(TableNamesEnum.Orders);
            string transactionPrefix = GetTablePrefix(TableNamesEnum.Transactions);
            string listingPrefix = GetTablePrefix(TableNamesEnum.Listing);
            // Joins each order to its transactions and then to the listing by eBay item ID. It
            // keeps only rows where the order's ID equals the line item ID, and filters by site,
            // seller and buyer.
            string query = "SELECT " + transactionPrefix + ".*, " + orderPrefix + ".*, " + listingPrefix + ".* FROM " + TableNamesEnum.Orders + " " + orderPrefix + " "
                + "INNER JOIN " + TableNamesEnum.Transactions + " " + transactionPrefix + " ON " + transactionPrefix + ".OrderID = " + orderPrefix + ".OrderID "
                + "INNER JOIN " + TableNamesEnum.Listing + " " + listingPrefix + " ON " + listingPrefix + ".eBayItemID = " + transactionPrefix + ".ItemID "
                + "WHERE " + orderPrefix + ".OrderID = " + transactionPrefix + ".OrderLineItemID "
                + "AND " + transactionPrefix + ".TransactionSiteID = @p1 "
                + "AND " + orderPrefix + ".PaidTime IS NULL AND " + orderPrefix + ".ShippedTime IS NULL AND " + orderPrefix + ".SellerUserID = @p2 "
                + "AND " + orderPrefix + ".BuyerUserID = @p3";

            DbParameter[] parameters = GetDbParameters(3);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = sellerUserID;
            parameters[2].Value = buyerUserID;

            // Returns only the SQL text; the caller must bind the site code string, seller ID and
            // buyer ID to @p1, @p2 and @p3 in that order.
            return query;
        }

        /// <summary>
        /// Saves each order's addresses, then the order, then its line items, and merges every
        /// timing response into one. Null or empty input returns true at once. Any exception is
        /// passed on through HandleException. Work done before the exception stays saved.
        /// </summary>
        public bool SaveOrders(out MySqlResponseType mySqlResponse, OrderType[] orders, SiteCodeType siteCode, string sellerUserID)
        {
            // The merged response gathers timing from every order and transaction save below.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveOrders;
            // A null array is recorded as 0 orders so that the input log line does not throw.
            mySqlResponse.PerformanceDataObject.AddInput("Number of Orders", orders == null ? "0" : orders.Length.ToString());
            DateTime dateTimeStart = DateTime.UtcNow;
            bool success = true;
            try
            {
                // The finally block still runs on this early return, so an empty call is timed and
                // saved as performance data too.
                if (orders == null || orders.Length == 0)
                {
                    return true; //no new orders, so successful
                }

                foreach (OrderType order in orders)
                {
                    // An ID of 0 stands for no saved address and is passed on as such when the
                    // order has no address ID.
                    long shippingAddressID = 0;
                    long shippingDetailsAddressID = 0;
                    // An address is saved only when it carries a non-blank AddressID.
                    if (order.ShippingAddress != null && !string.IsNullOrWhiteSpace(order.ShippingAddress.AddressID))
                    {
                        shippingAddressID = SaveAddress(order.ShippingAddress, 0);
                    }
                    // Every level of the multi-leg shipping path is checked for null before the
                    // nested address ID is read.
                    if (order.MultiLegShippingDetails != null
                        && order.MultiLegShippingDetails.SellerShipmentToLogisticsProvider != null
                        && order.MultiLegShippingDetails.SellerShipmentToLogisticsProvider.ShipToAddress != null
                        && !string.IsNullOrWhiteSpace(order.MultiLegShippingDetails.SellerShipmentToLogisticsProvider.ShipToAddress.AddressID))
                    {
                        shippingDetailsAddressID = SaveAddress(order.MultiLegShippingDetails.SellerShipmentToLogisticsProvider.ShipToAddress, 0);
                    }

                    //make sure there is an order, and save it and gather the resulted ID
                    MySqlResponseType orderQueryResponse;
                    // The address IDs must be saved before the order so that the order can refer
                    // to them.
                    SaveOrder(out orderQueryResponse, order, siteCode, shippingAddressID, shippingDetailsAddressID);
                    mySqlResponse.MergeResponse(orderQueryResponse);

                    MySqlResponseType transactionQueryResponse;
                    // Line items are saved after their order.
                    SaveTransactions(out transactionQueryResponse, order, siteCode);
                    mySqlResponse.MergeResponse(transactionQueryResponse);
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - dateTimeStart).TotalMilliseconds;
                // The performance data is saved after the total time is set, whether the loop
                // finished or an exception stopped it.
                SavePerformanceData(mySqlResponse.PerformanceDataObject);
            }
            return success;
        }
    }
}
