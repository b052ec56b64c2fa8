/*
 * Reads and writes listing data: existence and count queries on the Listing table, quantity sums
 * for scheduled and active stock, category and storage-location lookups, listing automation rule
 * reads and updates, and best-offer storage. Each method builds SQL with @pN placeholders, fills
 * the array from GetDbParameters in the same order, and runs it through ExecuteSelectSQL,
 * ExecuteSQL or SaveChanges, passing the optional connection and transaction through so callers
 * can group several calls. SaveListings turns eBay API ItemType objects into data objects through
 * builder types, then SaveListingsDataObjects writes products, pictures, charity profiles,
 * listings and listing details in that order on one connection under a lock. Times are written as
 * UTC, and several reads convert stored UTC columns to local time before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using Main.DataObject;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Checks if the itemID is in the database
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public bool IsItemInDb(string itemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // COUNT(*) always yields one row, even when nothing matches, so the result is a single
            // cell holding 0 or more.
            string select = "SELECT COALESCE(COUNT(*),0) FROM " +
                TableNamesEnum.Listing.ToString() + " WHERE eBayItemID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = itemID;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                dbConnection, dbTransaction);

            // A null or empty result is treated as "not stored" rather than raising an error.
            if (dt == null || dt.Rows.Count == 0)
                return false;

            // Any count above zero means the item is present, so duplicate rows for the same
            // eBayItemID still report true.
            long count = Convert.ToInt64(dt.Rows[0][0]);

            return count > 0;
        }

        /// <summary>
        /// Gets the count of listings for a given product ID
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public int GetCountOfListingsForProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // This is the same query as GetCntOfListingsUsingProduct, so both methods return the
            // same number for a given product.
            string select = "SELECT COALESCE(COUNT(*),0) FROM " +
                TableNamesEnum.Listing.ToString() + " WHERE ProductID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = productID;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                dbConnection, dbTransaction);

            // A null or empty result gives 0, matching the count of a product with no listings.
            if (dt == null || dt.Rows.Count == 0)
                return 0;

            int count = Convert.ToInt32(dt.Rows[0][0]);

            return count;
        }

        /// <summary>
        /// Recomputes each item's total fees, writes the total on its listing row, then spreads it
        /// across that item's transactions in proportion to the quantity each one bought.
        /// Everything runs on the caller's connection and transaction, so the listing update and
        /// the transaction saves can be grouped together.
        /// </summary>
        private void UpdateTotaleBayFeesForListingAndTransactions(MyObservableCollection<string> itemIDs,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            foreach (string itemID in itemIDs)
            {
                // The total comes from ComputeTotalFeesForItem and is written as-is to the
                // listing, overwriting any earlier value.
                decimal totaleBayFees = ComputeTotalFeesForItem(itemID, dbConnection, dbTransaction);

                // update listing
                string update = "UPDATE " + TableNamesEnum.Listing.ToString() + " SET TotaleBayFees = @p1 WHERE eBayItemID = @p2";
                // Parameter order must match the placeholders: @p1 is the fee total and @p2 the
                // item ID.
                DbParameter [] dbParameters = GetDbParameters(2);
                dbParameters[0].Value = totaleBayFees;
                dbParameters[1].Value = itemID;

                ExecuteSQL(update, dbParameters, dbConnection, dbTransaction);

                DataTable dtListing = GetListingByeBayItemID(itemID, dbConnection, dbTransaction);

                // An item whose listing is not stored (an older listing never imported) has no
                // quantity to spread its fees by, so its transactions are left as they are. The
                // listing is read back after the fee update, on the same connection and transaction.
                if (dtListing.Rows.Count == 0)
                    continue;
                // Quantity is the listing's full listed quantity, used as the divisor for the
                // per-unit fee; a zero quantity makes the decimal division below throw
                // DivideByZeroException.
                int quantity = Convert.ToInt32 (dtListing.Rows[0]["Quantity"]);

                // All transactions for the item are loaded so each row's share can be set before
                // one SaveChanges call writes them back.
                DataTable dtTransaction = GetAllTransactionsForItem(itemID, dbConnection, dbTransaction);

                // update transaction
                foreach (DataRow dr in dtTransaction.Rows)
                {
                    // QuantityPurchased is this transaction's share of the listing quantity.
                    int currentQuantity = Convert.ToInt32(dr["QuantityPurchased"]);
                    // Per-unit fee times units bought, rounded to cents; e.g. total 12.00, listing
                    // quantity 4, purchased 3 gives 12/4*3 = 9.00, and total 10.00, quantity 3,
                    // purchased 1 gives 3.333… rounded to 3.33. Math.Round on decimal uses
                    // banker's rounding, so the shares can differ from the total by a cent.
                    dr["TotaleBayFees"] = Math.Round((totaleBayFees / (decimal)quantity) * (decimal)currentQuantity, 2);
                }

                // Only the changed TotaleBayFees cells matter here; the table is saved back to the
                // Transactions table using the caller's connection and transaction.
                SaveChanges(dtTransaction, TableNamesEnum.Transactions.ToString(), dbConnection, dbTransaction, null);
            }
        }

        /// <summary>
        /// Updates the best offer count for the listing
        /// </summary>
        /// <param name="eBayItemID"></param>
        /// <param name="bestOfferCount"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        private void UpdateListingBestOfferCount(string eBayItemID, int bestOfferCount, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Overwrites the stored count with the value given; nothing is added to the old count.
            string update = "UPDATE " + TableNamesEnum.Listing.ToString() +
                    " SET BestOfferCount = @p1 WHERE eBayItemID = @p2";
            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = bestOfferCount;
            dbParameters[1].Value = eBayItemID;

            // Items with no matching listing row are updated in zero rows without error at this
            // level.
            ExecuteSQL(update, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// This gets all the categories stored in the Listing table
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCategoriesInUse(SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // UNION merges primary and secondary category IDs and drops duplicates, so a category
            // used in both columns or on many listings appears once; the single result column
            // takes the name CategoryID from the first SELECT.
            string select = "SELECT PrimaryCategoryID As CategoryID FROM Listing WHERE Site = @p1 AND PrimaryCategoryID IS NOT NULL" +
                            " UNION " +
                            "SELECT SecondaryCategory_CategoryID FROM Listing WHERE Site = @p2 AND SecondaryCategory_CategoryID IS NOT NULL";

            // The site is bound twice because each half of the UNION has its own placeholder.
            DbParameter[] dbParameters = GetDbParameters(2);
            // The site is stored and compared by its enum name text.
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = siteCode.ToString();

            return ExecuteSelectSQL(select, dbParameters,
                        dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns the qty of the listings that are scheduled (either WL or programmed in the future)
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public int GetQtyScheduled(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The current UTC time is taken once so every row in the query is compared against the
            // same instant.
            DateTime currDateTime = DateTime.UtcNow;
            // Counts quantity on WL- prefixed listings not yet processed, plus any listing whose
            // StartTime is still in the future; a row meeting both conditions is counted once
            // because they are joined with OR.
            string select = "SELECT SUM(Quantity) FROM " +
                TableNamesEnum.Listing.ToString() +
                " WHERE ProductID = @p1 AND ((eBayItemID LIKE 'WL-%' AND WLScheduleProcessedOn IS NULL)" +
                " OR (StartTime > @p2))";

            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = productID;
            dbParameters[1].Value = currDateTime;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                dbConnection, dbTransaction);

            // SUM returns NULL when no row matches, and Convert.ToInt32 on DBNull throws, so the
            // catch turns "no scheduled listings" into 0; a null table is also caught here and
            // gives 0.
            try
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This gets the current qty active for the product
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public int GetQtyActive(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Sums the unsold quantity of listings that are running now; e.g. one listing with
            // Quantity 10 and QuantitySold 3 plus another with 5 and 5 gives 7 + 0 = 7.
            string select = "SELECT SUM(Quantity - QuantitySold) FROM " +
                TableNamesEnum.Listing +
                " WHERE ProductID = @p1 AND StartTime <= @p2 AND EndTime >= @p3" +
                " AND ListingStatus = '" + ListingStatusCodeType.Active.ToString() + "'";

            // @p2 and @p3 both get the current UTC time to bound StartTime from above and EndTime
            // from below.
            DbParameter[] dbParameters = GetDbParameters(3);
            dbParameters[0].Value = productID;
            dbParameters[1].Value = DateTime.UtcNow;
            dbParameters[2].Value = DateTime.UtcNow;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                        dbConnection, dbTransaction);
            // As in GetQtyScheduled, a NULL SUM from no matching rows (or a null table) ends up as
            // 0 through the catch.
            try
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public string GetCountOfListingsWithStatusWhereClause(ListingStatusCodeType listingStatus, SiteCodeType? siteCode)
        {
            return "ListingStatus = @p1 AND " + (siteCode.HasValue ? "Site = @p2" : "1 = 1");
        }
        /// <summary>
        /// This gets the count of the listings with the given status
        /// </summary>
        /// <param name="listingStatus"></param>
        /// <param name="siteCode">If null, this does not include either condition; otherwise it adds another condition on site</param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public int GetCountOfListingsWithStatus(ListingStatusCodeType listingStatus, SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            int count = 0;
            // The WHERE keyword comes from a shared constant and the condition from
            // GetCountOfListingsWithStatusWhereClause, so the parameter layout below must follow
            // that clause.
            string select = "SELECT COALESCE(COUNT(*),0) FROM " +
                TableNamesEnum.Listing + Common.SharedNonUIConstantsType.WHERE +
                GetCountOfListingsWithStatusWhereClause(listingStatus, siteCode);

            // The array size follows the clause: two parameters with a site filter, one without.
            DbParameter[] dbParameters = null;
            if (siteCode.HasValue)
            {
                dbParameters = GetDbParameters(2);
            }
            else
            {
                dbParameters = GetDbParameters(1);
            }
            dbParameters[0].Value = listingStatus.ToString();
            if (siteCode.HasValue)
            {
                // On a nullable enum with a value, ToString gives the enum name, which is how
                // sites are stored.
                dbParameters[1].Value = siteCode.ToString();
            }

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                        dbConnection, dbTransaction);
            // Count stays 0 if the query yields no table or no rows.
            if (dt != null && dt.Rows.Count > 0)
            {
                count = Convert.ToInt32(dt.Rows[0][0]);
            }

            return count;
        }

        /// <summary>
        /// This gets the count of the WL scheduled listings
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        public int GetCountOfWLScheduledListings(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            int count = 0;
            // Counts WL- prefixed listings whose schedule has not been processed yet; the SQL text
            // contains no placeholders.
            string select = "SELECT COALESCE(COUNT(*),0) FROM " +
                TableNamesEnum.Listing +
                " WHERE (eBayItemID LIKE 'WL-%' AND WLScheduleProcessedOn IS NULL)";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = DateTime.UtcNow;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                        dbConnection, dbTransaction);
            // Count stays 0 if the query yields no table or no rows.
            if (dt != null && dt.Rows.Count > 0)
            {
                count = Convert.ToInt32(dt.Rows[0][0]);
            }

            return count;
        }

        /// <summary>
        /// Gets the total number of listings which use this product
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public int GetCntOfListingsUsingProduct(Int64 productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            int count = 0;
            // Counts every listing row for the product regardless of status or site.
            string select = "SELECT COALESCE(COUNT(*),0) FROM " +
                TableNamesEnum.Listing + " WHERE ProductID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = productID;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                        dbConnection, dbTransaction);
            // Count stays 0 if the query yields no table or no rows.
            if (dt != null && dt.Rows.Count > 0)
            {
                count = Convert.ToInt32(dt.Rows[0][0]);
            }

            return count;
        }

        /// <summary>
        /// This will update all the listings which  have the source product Id
        /// to the target product Id
        /// </summary>
        /// <param name="targetProductID"></param>
        /// <param name="sourceProductID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns>Returns true if operation is successful; otherwise,  false</returns>
        public bool UpdateListingsProductID(long targetProductID, long sourceProductID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Moves every listing from the source product to the target product in one statement;
            // if no listing uses the source, nothing changes.
            string update = "UPDATE " + TableNamesEnum.Listing +
                " SET ProductID = @p1 WHERE ProductID = @p2";
            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = targetProductID;
            dbParameters[1].Value = sourceProductID;

            ExecuteSQL(update, dbParameters, dbConnection, dbTransaction);

            // True is returned once ExecuteSQL returns; the number of rows changed is not checked.
            return true;
        }

        /// <summary>
        /// This gets all the listings that are ended but have the active status
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public DataTable GetAllListingsThatAreEndedButHaveActiveStatus(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The table is given an alias from GetTablePrefix and every column in the condition is
            // qualified with it.
            string prefix = GetTablePrefix(TableNamesEnum.Listing);
            // Selects listings whose EndTime has passed while ListingStatus still reads Active;
            // the status is written into the SQL as its enum name.
            string select = "SELECT * FROM " +
                TableNamesEnum.Listing + " " + prefix +
                " " + Common.SharedNonUIConstantsType.WHERE + prefix + ".EndTime < @p1 AND " +
                prefix + ".ListingStatus = '" + ListingStatusCodeType.Active + "'";
            // The site condition is appended only when a site is given, and it uses @p2, which
            // matches the two-element parameter array built below.
            if (siteCode.HasValue)
            {
                select = select + " AND " + prefix + ".Site = @p2";
            }

            DbParameter[] dbParameters = null;
            if (siteCode.HasValue)
            {
                dbParameters = GetDbParameters(2);
            }
            else
            {
                dbParameters = GetDbParameters(1);
            }
            // @p1 is the current UTC time that EndTime is compared against.
            dbParameters[0].Value = DateTime.UtcNow;
            if (siteCode.HasValue)
            {
                dbParameters[1].Value = siteCode.ToString();
            }

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                        dbConnection, dbTransaction);

            // The result is passed through ProcessDateColumnsForListingTable before the caller
            // sees it.
            ProcessDateColumnsForListingTable(dt);

            return dt;
        }

        #region Save
        /// <summary>
        /// Entry point for storing API items: it records performance inputs, builds every kind of
        /// data object from the same items array, and passes them all to SaveListingsDataObjects.
        /// Builder or save exceptions are handed to HandleException, and the response is returned
        /// with its timing either way.
        /// </summary>
        public MySqlResponseType SaveListings(ItemType[] items,
            IDictionary<string, long> itemIdsToProductIds = null)
        {
            MySqlResponseType mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.Listing;

            // Builds comma-separated lists for performance logging; e.g. items A and B with a map
            // {A:5, B:7} give "A,B" and "5,7".
            StringBuilder ebayItemIdsSb = new StringBuilder();
            StringBuilder productIdsSb = new StringBuilder();
            for (int i = 0; i < items.Length; i++)
            {
                ItemType item = items[i];
                if (i > 0)
                {
                    ebayItemIdsSb.Append(",");
                    // Product IDs are logged only when a non-empty map is given; otherwise the
                    // product list stays empty.
                    if (itemIdsToProductIds != null && itemIdsToProductIds.Count > 0)
                    {
                        productIdsSb.Append(",");
                    }
                }
                ebayItemIdsSb.Append(item.ItemID);

                if (itemIdsToProductIds != null &&
                    itemIdsToProductIds.Count > 0)
                {
                    // The indexer throws KeyNotFoundException if an item's ID is missing from a
                    // non-empty map; this runs before the try block, so the exception leaves the
                    // method.
                    productIdsSb.Append(itemIdsToProductIds[item.ItemID]);
                }
            }

            mySqlResponse.PerformanceDataObject.AddInput("Number of Items", items.Length.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Item Ids", ebayItemIdsSb.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Product Ids", productIdsSb.ToString());
            // Timing starts after the input strings are built, so only the build and save work is
            // measured.
            DateTime start = DateTime.UtcNow;
            try
            {
                // Every builder reads the same items array; the dictionaries it returns are keyed
                // by item ID strings, which is how the save steps match details to listings.
                MyObservableCollection<eBayListingDOType> listings = eBayListingBuilderType.CreateListingDOs(items, this);
                MyObservableCollection<eBayListingBRDDOType> listingBRDs = eBayListingBRDBuilderType.CreateListingBRDDOs(items);
                // The item-to-product map is passed on so the product builder can use IDs the
                // caller already knows.
                IDictionary<string, ProductDOType> mapOfProductDOByeBayItemID =
                    eBayListingProductBuilderType.CreateListingProductDOs(items, itemIdsToProductIds);
                IDictionary<string, eBayCharityProfileDOType> listingCharityProfiles =
                    eBayListingCharityProfileBuilderType.CreateListingCharityProfileDOs(items);
                IDictionary<string, MyObservableCollection<eBayListingItemSpecificsDOType>> listingsItemSpecifics =
                    eBayListingItemSpecificsBuilderType.CreateListingItemSpecificDOs(items);
                IDictionary<string, MyObservableCollection<eBayListingCompatibilityDOType>> listingsCompatibilities =
                    eBayListingCompatibilityBuilderType.CreateListingCompatibilityDOs(items);
                IDictionary<string, MyObservableCollection<eBayListingVariationDOType>> listingsVariations =
                    eBayListingVariationsBuilderType.CreateListingVariationDOs(items);
                IDictionary<string, ProductPictureDOType> mapOfPictureDOsByItemId =
                    ProductPicturesBuilderType.CreateProductPictureDOs(items);
                IDictionary<string, MyObservableCollection<ListingVariationPicturesDOType>> listingsVariationsPictures =
                    eBayListingVariationsPicturesBuilderType.CreateListingVariationPicturesDOs(items);

                // Nothing is written to the database before this call; all writes happen inside
                // SaveListingsDataObjects.
                MyMethodResponseType saveResponse = SaveListingsDataObjects(listings, listingBRDs,
                    mapOfProductDOByeBayItemID, listingCharityProfiles, listingsItemSpecifics,
                    listingsCompatibilities, listingsVariations, mapOfPictureDOsByItemId, listingsVariationsPictures);
                // Errors and performance data from the save are folded into this method's
                // response.
                mySqlResponse.MergeResponse(saveResponse);
            }
            catch (Exception exc)
            {
                HandleException(exc);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - start).TotalMilliseconds;
            }

            return mySqlResponse;
        }

        /// <summary>
        /// This saves the products, pictures, charity profiles, listings and all the listing details
        /// using a single connection; it stops at the first part that fails
        /// </summary>
        private MyMethodResponseType SaveListingsDataObjects(MyObservableCollection<eBayListingDOType> listings,
            MyObservableCollection<eBayListingBRDDOType> listingBRDs,
            IDictionary<string, ProductDOType> mapOfProductDOByeBayItemID,
            IDictionary<string, eBayCharityProfileDOType> listingCharityProfiles,
            IDictionary<string, MyObservableCollection<eBayListingItemSpecificsDOType>> listingsItemSpecifics,
            IDictionary<string, MyObservableCollection<eBayListingCompatibilityDOType>> listingsCompatibilities,
            IDictionary<string, MyObservableCollection<eBayListingVariationDOType>> listingsVariations,
            IDictionary<string, ProductPictureDOType> mapOfPictureDOsByItemId,
            IDictionary<string, MyObservableCollection<ListingVariationPicturesDOType>> listingsVariationsPictures)
        {
            // Writes the built objects part by part on one connection, passing a null transaction
            // to every step, and skips the remaining parts after the first part that reports
            // failure.
            MyMethodResponseType methodResponse = new MyMethodResponseType();
            methodResponse.PerformanceDataObject.EntityName = EntityNameEnum.ListingsDataObjects;
            DateTime start = DateTime.UtcNow;
            try
            {
                // createListingLock serializes this whole save across threads that share the lock
                // object.
                lock (createListingLock)
                {
                    DbTransaction dbTransaction = null;
                    // GetConnection is asked for a connection, which is opened here if it is not
                    // already open and is disposed when the using block ends.
                    using (DbConnection dbConnection = GetConnection(true))
                    {
                        if (dbConnection.State != ConnectionState.Open)
                        {
                            dbConnection.Open();
                        }

                        try
                        {
                            bool success = true;
                            if (success)
                            {
                                MySqlResponseType productsResponse;
                                // Products go first because SetProductID below copies their IDs
                                // onto the listings.
                                success = SaveProducts(out productsResponse, mapOfProductDOByeBayItemID, true, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(productsResponse);
                            }
                            if (success)
                            {
                                MySqlResponseType picturesResponse;
                                // Pictures are saved with the product map so each picture can be
                                // tied to its item's product.
                                success = SaveProductPictures(out picturesResponse, mapOfPictureDOsByItemId, mapOfProductDOByeBayItemID, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(picturesResponse);
                            }
                            if (success)
                            {
                                MySqlResponseType charityProfilesResponse;
                                success = SaveCharityProfiles(out charityProfilesResponse, listingCharityProfiles, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(charityProfilesResponse);
                            }
                            if (success)
                            {
                                // Product IDs are copied onto the listings before they are saved,
                                // so each listing row carries its product.
                                SetProductID(listings, mapOfProductDOByeBayItemID);
                                // This is the overload that saves listing objects on the given
                                // connection, not the public ItemType overload.
                                success = SaveListings(listings, dbConnection, dbTransaction);
                            }

                            // This map is built even when an earlier step failed; it reads
                            // ListingID from each listing after the listing save, and the detail
                            // saves use it to link their rows to listings. A repeated eBayItemID
                            // makes Add throw, which the catch below records as an error message.
                            IDictionary<string, long> listingIDsByItemID = new Dictionary<string, long>();
                            foreach (eBayListingDOType listing in listings)
                            {
                                listingIDsByItemID.Add(listing.eBayItemID, listing.ListingID);
                            }

                            if (success)
                            {
                                MySqlResponseType listingBRDsResponse;
                                // Detail tables are saved only after the listings, since they
                                // depend on the listing IDs in the map.
                                success = SaveListingBRDs(out listingBRDsResponse, listingBRDs, listingIDsByItemID, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(listingBRDsResponse);
                            }
                            if (success)
                            {
                                MySqlResponseType itemSpecificsResponse;
                                success = SaveListingsItemSpecifics(out itemSpecificsResponse, listingsItemSpecifics, listingIDsByItemID, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(itemSpecificsResponse);
                            }
                            if (success)
                            {
                                MySqlResponseType compatibilitiesResponse;
                                success = SaveListingsCompatibilities(out compatibilitiesResponse, listingsCompatibilities, listingIDsByItemID, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(compatibilitiesResponse);
                            }
                            if (success)
                            {
                                MySqlResponseType variationsResponse;
                                success = SaveListingsVariations(out variationsResponse, listingsVariations, listingIDsByItemID, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(variationsResponse);
                            }
                            if (success)
                            {
                                MySqlResponseType variationsPicturesResponse;
                                success = SaveListingsVariationsPictures(out variationsPicturesResponse, listingsVariationsPictures, listingIDsByItemID, dbConnection, dbTransaction);
                                methodResponse.MergeResponse(variationsPicturesResponse);
                            }
                        }
                        catch (Exception exc)
                        {
                            // The exception message is added to the response so the caller sees
                            // the failure as well as it being passed to HandleException.
                            methodResponse.AddErrorMessage(exc.Message);
                            HandleException(exc);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Catches failures outside the connection block, such as GetConnection or Open
                // throwing.
                HandleException(exc);
            }
            finally
            {
                // Timing is recorded in every case, including failures.
                methodResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - start).TotalMilliseconds;
            }

            return methodResponse;
        }

        /// <summary>
        /// This gets all the unique storage locations (adding null cols for locations that don't have them)
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllUniqueStorageLocations(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // DISTINCT gives one row per Country, PostalCode and Location combination; rows with
            // NULL in a column are grouped together.
            string select = "SELECT DISTINCT Country, PostalCode, Location FROM " + TableNamesEnum.Listing;
            DataTable dt = ExecuteSelectSQL(select, null, dbConnection, dbTransaction);
            // The table is named after Listing so later code can tell which table the rows came
            // from.
            dt.TableName = TableNamesEnum.Listing.ToString();

            return dt;
        }

        /// <summary>
        /// This does a mass update so that all the listings have the same storageLocationDO.LocationID associated
        /// with them
        /// </summary>
        /// <param name="storageLocationDO"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        public void UpdateListingsLocationID(StorageLocationDO storageLocationDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Finds every listing with the same country, postal code and location as the storage
            // location, then sets their StorageLocationID and saves them back.
            string select = "SELECT * FROM " + TableNamesEnum.Listing + " WHERE Country = @p1";
            // i counts bound parameters, and each optional condition uses placeholder @p(i+1);
            // e.g. a postal code with no location gives "Country = @p1 AND PostalCode = @p2 AND
            // Location IS NULL" and i ends at 2.
            int i = 1;
            if (storageLocationDO.PostalCode != null)
            {
                select += " AND PostalCode = @p" + (i + 1);
                i++;
            }
            else
            {
                // A null value is matched with IS NULL, since comparing with = NULL would match no
                // row.
                select += " AND PostalCode IS NULL";
            }
            if (storageLocationDO.Location != null)
            {
                select += " AND Location = @p" + (i + 1);
                i++;
            }
            else
            {
                select += " AND Location IS NULL";
            }
            // The array size is the final count, and values below are filled in the same order the
            // placeholders were added.
            DbParameter[] dbParameters = GetDbParameters(i);

            int indx = 0;
            // indx walks the array in step with the placeholders, so skipped null fields leave no
            // gaps.
            dbParameters[indx++].Value = storageLocationDO.Country;
            if (storageLocationDO.PostalCode != null)
            {
                dbParameters[indx++].Value = storageLocationDO.PostalCode;
            }
            if (storageLocationDO.Location != null)
            {
                dbParameters[indx++].Value = storageLocationDO.Location;
            }

            DataTable dt = ExecuteSelectSQL(select, dbParameters, dbConnection, dbTransaction);
            foreach (DataRow dr in dt.Rows)
            {
                // Every matching row is given the same location ID; a table with no rows leaves
                // nothing to change.
                dr["StorageLocationID"] = storageLocationDO.LocationID;
            }
            // Changed rows are written back to the Listing table on the caller's connection and
            // transaction.
            SaveChanges(dt, TableNamesEnum.Listing.ToString(), dbConnection, dbTransaction, "");
        }

        #endregion Save

        #region StorageLocations
        /// <summary>
        /// This returns the primary key of the storage location; if the storage location does not exist,
        /// then it inserts one and then retrieves the ID. If all the storage location arguments are null
        /// or empty, this returns 0
        /// </summary>
        /// <param name="country"></param>
        /// <param name="postalCode"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public long FindOrCreateStorageLocationID(string country, string postalCode, string location)
        {
            // get storage location
            DataTable dt = GetStorageLocation(country, postalCode, location);
            // When an existing storage location matches, the LocationID of its first row is
            // returned and nothing is written.
            if (dt != null && dt.Rows.Count > 0)
            {
                long locationID = Convert.ToInt64(dt.Rows[0]["LocationID"]);
                return locationID;
            }
            else
            { // create a new location
                // With no match, a new storage location is built from the three arguments as
                // given.
                StorageLocationDO storageLocationDO = new StorageLocationDO();
                storageLocationDO.Country = country;
                storageLocationDO.PostalCode = postalCode;
                storageLocationDO.Location = location;
                // The display name shows null parts as empty text; e.g. country "US", no postal
                // code and location "Shelf A" give "Country:US, PostalCode: , Location: Shelf A".
                storageLocationDO.LocationName = "Country:" + storageLocationDO.Country + ", PostalCode: " +
                    ((storageLocationDO.PostalCode != null) ? storageLocationDO.PostalCode : "") +
                    ", Location: " + ((storageLocationDO.Location != null) ? storageLocationDO.Location : string.Empty);
                SaveStorageLocation(storageLocationDO);

                // The returned ID is whatever SaveStorageLocation leaves on the object after
                // saving it.
                return storageLocationDO.LocationID;
            }
        }
        #endregion StorageLocations

        #region ListingAutomationRules
        /// <summary>
        /// This gets the listing automation rule with the given ID
        /// </summary>
        /// <param name="ruleID"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public DataTable GetListingAutomationRuleByID(long ruleID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Returns zero or one row in practice; the table is returned even when no rule
            // matches.
            string select = "SELECT * FROM " + TableNamesEnum.ListingAutomationRules +
                " WHERE RuleID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = ruleID;

            DataTable dt = ExecuteSelectSQL(select, dbParameters, dbConnection, dbTransaction);
            // CreatedOn is stored as UTC and converted to local time for display.
            UtilsType.ConvertUtcToLocalDate(dt, "CreatedOn");
            return dt;
        }

        /// <summary>
        /// Gets all listing automation rules
        /// </summary>
        /// <param name="excludeDisabledRules"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public DataTable GetAllListingAutomationRules(bool excludeDisabledRules = true, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // With excludeDisabledRules false there is no WHERE clause and no parameters, so every
            // rule is returned.
            string select = "SELECT * FROM " + TableNamesEnum.ListingAutomationRules;
            if (excludeDisabledRules)
            {
                select = select + " WHERE IsDisabled = @p1";
            }
            // Rules are ordered by RuleName in both cases.
            select = select + " ORDER BY RuleName";

            DbParameter[] dbParameters = null;
            if (excludeDisabledRules)
            {
                dbParameters = GetDbParameters(1);
                // Only rules with IsDisabled equal to false are kept when filtering.
                dbParameters[0].Value = false;
            }

            DataTable dt = ExecuteSelectSQL(select, dbParameters, dbConnection, dbTransaction);
            // CreatedOn is converted from UTC to local time, as in GetListingAutomationRuleByID.
            UtilsType.ConvertUtcToLocalDate(dt, "CreatedOn");
            return dt;
        }

        /// <summary>
        /// This toggles the boolean value of the isDisabled
        /// </summary>
        /// <param name="ruleID"></param>
        /// <param name="toDisable"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public int DisableListingAutomationRule(long ruleID, bool toDisable, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Sets IsDisabled to toDisable rather than flipping the stored value, so calling it
            // twice with true leaves the rule disabled.
            string update = "UPDATE " + TableNamesEnum.ListingAutomationRules + " SET " +
                "IsDisabled = @p1 WHERE RuleID = @p2";
            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = toDisable;
            dbParameters[1].Value = ruleID;

            // Returns whatever ExecuteSQL reports for the update.
            return ExecuteSQL(update, dbParameters, dbConnection, dbTransaction);
        }
        #endregion ListingAutomationRules

        #region BestOffers
        /// <summary>
        /// This ensures that the best offers datatable is processed with all the listings
        /// </summary>
        /// <param name="dtListingBestOffers"></param>
        private void ProcessDateColumnsForListingBestOffersTable(DataTable dtListingBestOffers)
        {
            // A null table is left alone so callers can pass query results without checking them
            // first.
            if (dtListingBestOffers == null)
                return;

            // ExpirationTime is saved as UTC by SaveBestOffers and converted back to local time
            // here.
            UtilsType.ConvertUtcToLocalDate(dtListingBestOffers, "ExpirationTime");
        }

        /// <summary>
        /// This saves the mammoth GetBestOffers for the parent item ID if it hasn't been
        /// already saved to the database and updates the best offer count of the listing
        /// </summary>
        /// <param name="mySqlResponse"></param>
        /// <param name="eBayItemID"></param>
        /// <param name="getBestOffersResponse"></param>
        /// <returns></returns>
        public bool SaveBestOffers(out MySqlResponseType mySqlResponse, string eBayItemID, GetBestOffersResponseType getBestOffersResponse)
        {
            // The response carries only performance data; the success flag is the return value.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.BestOffer;
            mySqlResponse.PerformanceDataObject.AddInput("ItemID", eBayItemID);
            // A response that holds no offer array is treated as holding no offers.
            BestOfferType[] bestOffers = getBestOffersResponse.BestOfferArray ?? new BestOfferType[0];
            // getBestOffersResponse must not be null, since it is read before the try block.
            mySqlResponse.PerformanceDataObject.AddInput("Number of Offers to save",
                bestOffers.Length.ToString());

            DateTime start = DateTime.UtcNow;
            bool result = true;

            try
            {
                // Offers are saved one at a time and the loop stops at the first one that fails to
                // save.
                foreach (BestOfferType bestOffer in bestOffers)
                {
                    result = SaveBestOffers(eBayItemID, bestOffer);
                    if (result == false)
                        break;
                }

                // The listing's count is set to the number of offers received, and this runs even
                // after a failed save ends the loop early.
                UpdateListingBestOfferCount(eBayItemID, bestOffers.Length);
            }
            catch (Exception exc)
            {
                HandleException(exc);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - start).TotalMilliseconds;
            }

            // The result is the last value set by the loop, so it is false only when a save
            // reported failure.
            return result;
        }


        /// <summary>
        /// This saves the best offer if it hasn't been already saved to the database
        /// </summary>
        /// <param name="eBayItemID"></param>
        /// <param name="bestOffer"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        private bool SaveBestOffers(string eBayItemID, BestOfferType bestOffer, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // check if it already exists in the database
            string select = "SELECT * FROM " + TableNamesEnum.ListingBestOffers.ToString() + " WHERE BestOfferID = @p1";
            // The offer is looked up by BestOfferID so a repeated call updates the stored row
            // instead of adding a duplicate.
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = bestOffer.BestOfferID;

            DataTable dt = ExecuteSelectSQL(select, dbParameters,
                dbConnection, dbTransaction);
            // Naming the table lets SaveChanges write it back to ListingBestOffers.
            dt.TableName = TableNamesEnum.ListingBestOffers.ToString();

            DataRow dr;
            bool isNewRow = false;
            // An existing row is reused; otherwise a new row with the table's columns is created
            // but not yet added.
            if (dt != null && dt.Rows.Count > 0)
            {
                dr = dt.Rows[0];
            }
            else
            {
                dr = dt.NewRow();
                isNewRow = true;
            }

            // populate the datarow
            dr["BestOfferID"] = bestOffer.BestOfferID;
            // Columns whose Specified flag is false are left untouched, so an existing row keeps
            // its older values for them.
            dr["eBayItemID"] = eBayItemID;
            if (bestOffer.ExpirationTimeSpecified)
            {
                // Expiration is stored as UTC; ProcessDateColumnsForListingBestOffersTable
                // converts it back for display.
                dr["ExpirationTime"] = bestOffer.ExpirationTime.ToUniversalTime();
            }
            if (bestOffer.Buyer != null)
            {
                dr["BuyerUserID"] = bestOffer.Buyer.UserID;
            }
            // Price is read without a null check, so an offer without a price makes this line
            // throw.
            dr["Price"] = bestOffer.Price.Value;
            if (bestOffer.StatusSpecified)
            {
                dr["Status"] = bestOffer.Status.ToString();
            }
            if (bestOffer.QuantitySpecified)
            {
                dr["Quantity"] = bestOffer.Quantity;
            }
            dr["BuyerMessage"] = bestOffer.BuyerMessage;
            if (bestOffer.BestOfferCodeTypeSpecified)
            {
                dr["BestOfferCodeType"] = bestOffer.BestOfferCodeType.ToString();
            }

            // The new row is added only after it is filled, so it reaches SaveChanges as a
            // complete insert.
            if (isNewRow)
            {
                dt.Rows.Add(dr);
            }

            // Inserts or updates the single row and returns SaveChanges' success flag to the loop
            // in the public SaveBestOffers.
            return SaveChanges(dt, TableNamesEnum.ListingBestOffers.ToString(), dbConnection, dbTransaction, "");
        }
        #endregion BestOffers
    }
}
