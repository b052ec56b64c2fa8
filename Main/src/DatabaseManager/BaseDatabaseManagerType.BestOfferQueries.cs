/*
 * Reads best-offer rows from the ListingBestOffers table, either filtered by optional criteria, by
 * offer ID, by eBay item ID, or as active non-automatic offers awaiting a response. Each getter
 * runs its SQL through ExecuteSelectSQL with the caller's connection and transaction. It then
 * names the result table after ListingBestOffers and passes it through
 * ProcessDateColumnsForListingBestOffersTable before returning it. SQLGetBestOffersToRespondTo
 * differs: it only builds and returns SQL text selecting distinct item IDs, leaving execution to
 * the caller.
 */
using System;
using System.Data;
using System.Data.Common;

using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;

using DataObject = Main.DataObject;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Every filter is optional. The defaults keep only unexpired offers with Active status; a
        /// null or Custom status drops the status filter, and a null, empty or whitespace itemId
        /// drops the item filter. Results are always ordered by ExpirationTime.
        /// </summary>
        public DataTable GetAllBestOffersAsSpecified(
            bool includeExpired = false,
            BestOfferStatusCodeType? bestOfferStatus = BestOfferStatusCodeType.Active,
            string itemId = null,
            float? bestOfferStartPrice = null,
            float? bestOfferEndPrice = null,
            DateTime? bestOfferExpirationTimeStart = null,
            DateTime? bestOfferExpirationTimeEnd = null,
            DbConnection dbConnection = null,
            DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingBestOffers;

            MyObservableCollection<string> whereConditions = new MyObservableCollection<string>();

            // Counts the conditions added so far, so each placeholder gets the next number: @p1,
            // @p2 and so on, in the order the conditions are appended below.
            int numParameters = 0;

            if (!includeExpired)
            {
                // The pre-increment makes the first placeholder @p1 rather than @p0. The value
                // bound to it later is the current UTC time.
                whereConditions.Add("ExpirationTime > @p" + ++numParameters);
            }

            // Custom is treated the same as null, so no Status condition is added.
            if ((bestOfferStatus != null) && (bestOfferStatus != BestOfferStatusCodeType.Custom))
            {
                whereConditions.Add("Status = @p" + ++numParameters);
            }

            if (!string.IsNullOrWhiteSpace(itemId))
            {
                whereConditions.Add("eBayItemID = @p" + ++numParameters);
            }

            if (bestOfferStartPrice != null)
            {
                whereConditions.Add("Price >= @p" + ++numParameters);
            }

            if (bestOfferEndPrice != null)
            {
                whereConditions.Add("Price <= @p" + ++numParameters);
            }

            if (bestOfferExpirationTimeStart != null)
            {
                whereConditions.Add("ExpirationTime >= @p" + ++numParameters);
            }

            if (bestOfferExpirationTimeEnd != null)
            {
                whereConditions.Add("ExpirationTime <= @p" + ++numParameters);
            }

            // Example: with the defaults plus itemId "123", this yields " WHERE ExpirationTime >
            // @p1 AND Status = @p2 AND eBayItemID = @p3".
            if (whereConditions.Count > 0)
            {
                sql += " WHERE ";

                bool isFirstIteration = true;
                // The isFirstIteration flag puts " AND " only between conditions, never before the
                // first one.
                foreach (string whereCondition in whereConditions)
                {
                    if (!isFirstIteration)
                    {
                        sql += " AND ";
                    }
                    sql += whereCondition;

                    if (isFirstIteration)
                    {
                        isFirstIteration = false;
                    }
                }
            }

            sql += " ORDER BY ExpirationTime";

            // Stays null when there are no conditions, so ExecuteSelectSQL receives no parameters
            // for an unfiltered query.
            DbParameter[] dbParameters = null;
            if (whereConditions.Count > 0)
            {
                // The counter is reused as a zero-based array index. The checks below must repeat
                // the condition checks above in exactly the same order, so that slot i holds the
                // value for @p(i+1); reordering one block without the other binds values to the
                // wrong conditions.
                numParameters = 0;
                // The array is sized to the number of conditions, which gives exactly one
                // parameter per placeholder added above.
                dbParameters = GetDbParameters(whereConditions.Count);
                if (!includeExpired)
                {
                    // Offers whose ExpirationTime is later than this moment, in UTC, count as
                    // unexpired.
                    dbParameters[numParameters++].Value = DateTime.UtcNow;
                }

                if ((bestOfferStatus != null) && (bestOfferStatus != BestOfferStatusCodeType.Custom))
                {
                    // The status is bound as the enum member's name, e.g. "Active".
                    dbParameters[numParameters++].Value = bestOfferStatus.ToString();
                }

                if (!string.IsNullOrWhiteSpace(itemId))
                {
                    dbParameters[numParameters++].Value = itemId;
                }

                if (bestOfferStartPrice != null)
                {
                    dbParameters[numParameters++].Value = bestOfferStartPrice;
                }

                if (bestOfferEndPrice != null)
                {
                    dbParameters[numParameters++].Value = bestOfferEndPrice;
                }

                if (bestOfferExpirationTimeStart != null)
                {
                    dbParameters[numParameters++].Value = bestOfferExpirationTimeStart.Value;
                }

                if (bestOfferExpirationTimeEnd != null)
                {
                    dbParameters[numParameters++].Value = bestOfferExpirationTimeEnd.Value;
                }
            }

            DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.ListingBestOffers.ToString();

            ProcessDateColumnsForListingBestOffersTable(data);

            return data;
        }

        /// <summary>
        /// Matches on the BestOfferID column alone, with no status or expiry filter.
        /// </summary>
        public DataTable GetBestOfferByID(string bestOfferID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingBestOffers + " WHERE BestOfferID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = bestOfferID;

            DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.ListingBestOffers.ToString();

            ProcessDateColumnsForListingBestOffersTable(data);

            return data;
        }

        /// <summary>
        /// Returns every offer for the item, whatever its status or expiry, ordered by
        /// ExpirationTime.
        /// </summary>
        public DataTable GetAllBestOffersForeBayItemID(string eBayItemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingBestOffers + " WHERE eBayItemID = @p1 ORDER BY ExpirationTime";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = eBayItemID;

            DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.ListingBestOffers.ToString();

            ProcessDateColumnsForListingBestOffersTable(data);

            return data;
        }

        /// <summary>
        /// Builds SQL text without running it. It selects distinct best-offer item IDs, left-joined
        /// to Listing on eBayItemID, with table aliases from GetTablePrefix. The condition comes
        /// from GetCountOfBestOffersToRespondToWhereClause for the given site code and false.
        /// </summary>
        public string SQLGetBestOffersToRespondTo(SiteCodeType? siteCode)
        {
            string listingTablePrefix = GetTablePrefix(TableNamesEnum.Listing);
            string listingBestOfferTablePrefix = GetTablePrefix(TableNamesEnum.ListingBestOffers);
            string sql =
                "SELECT DISTINCT " + listingBestOfferTablePrefix + ".eBayItemID FROM " + TableNamesEnum.ListingBestOffers + " " + listingBestOfferTablePrefix + 
                " LEFT JOIN " + TableNamesEnum.Listing + " " + listingTablePrefix + " ON " + listingTablePrefix + ".eBayItemID = " + listingBestOfferTablePrefix + ".eBayItemID" +
                SharedNonUIConstantsType.WHERE + GetCountOfBestOffersToRespondToWhereClause(siteCode, false);

            return sql;
        }

        public DataTable GetBestOffersToRespondTo(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Expiry is not checked here, so any row whose Status is still Active is returned even
            // after its ExpirationTime.
            string sql = "SELECT * FROM " + TableNamesEnum.ListingBestOffers + " WHERE Status = @p1 AND BestOfferCodeType != @p2";

            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = BestOfferStatusCodeType.Active.ToString();
            dbParameters[1].Value = BestOfferTypeCodeType.Automatic.ToString();       // Auto bids get responded to by eBay automatically, so no point in trying to respond to them

            DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.ListingBestOffers.ToString();

            // This runs the best-offers date processing on a best-offers table, as the other
            // getters here do.
            ProcessDateColumnsForListingBestOffersTable(data);

            return data;
        }
    }
}
