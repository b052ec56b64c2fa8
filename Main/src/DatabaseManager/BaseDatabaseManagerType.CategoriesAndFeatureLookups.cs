/*
 * Reads and writes the local copies of marketplace category and category-feature data, plus
 * lookups for queue-processor sessions, consignors, consignor policies and disputes, as one part
 * of the database manager class. Every query goes through GetDbParameters and ExecuteSelectSQL,
 * and each takes an optional connection and transaction that it passes straight on. The category
 * methods that return a MySqlResponseType fill its performance data with the entity name, the
 * inputs and the elapsed time, and return null or false once HandleException has dealt with a
 * failure. Feature lookups climb from a category through its parents to the "0" row until they
 * find a value. SaveCategories merges incoming category records into the loaded table before
 * saving it back.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows;
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        // Return empty string if there is no current valid queue processor
        public string GetCurrentQueueProcessorSessionID(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // A session counts as the current queue processor only if it is flagged and has pinged
            // within the last 15 minutes.
            string sql = "SELECT SessionID FROM " + TableNamesEnum.ClientComputerSessions.ToString() + " WHERE IsQueueProcessor = 'True' AND LastPingAt >= @p1";
            DbParameter[] parameters = GetDbParameters(1);
            // The cutoff is in UTC, so LastPingAt must be stored in UTC too; at 12:00 UTC a ping
            // at 11:44 no longer counts, but one at 11:46 does.
            parameters[0].Value = DateTime.UtcNow.AddMinutes(-15);
            DataTable dtSessionID = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            string sessionID = string.Empty;
            if (dtSessionID != null && dtSessionID.Rows.Count > 0)
            {
                // The query has no ORDER BY, so if several sessions match, the row taken here is
                // whichever the database returns first; a DBNull value turns into null through the
                // as cast.
                sessionID = dtSessionID.Rows[0]["SessionID"] as string;
            }

            return sessionID;
        }

        // Return empty string if there is no current valid queue processor
        public string GetCurrentQueueProcessorComputerName(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Same 15-minute freshness rule as GetCurrentQueueProcessorSessionID, but this returns
            // the machine name of the matching session.
            string sql = "SELECT ComputerName FROM " + TableNamesEnum.ClientComputerSessions.ToString() + " WHERE IsQueueProcessor = 'True' AND LastPingAt >= @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = DateTime.UtcNow.AddMinutes(-15);
            DataTable dtSessions = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            string computerName = string.Empty;
            // Empty string rather than null is the "no processor" result unless the stored
            // ComputerName is DBNull, in which case the as cast yields null.
            if (dtSessions != null && dtSessions.Rows.Count > 0)
            {
                computerName = dtSessions.Rows[0]["ComputerName"] as string;
            }

            return computerName;
        }

        // Return empty table if no consignors
        public DataTable GetAllConsignors(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string rawSQL = "SELECT * FROM " + TableNamesEnum.Consignors + " ORDER BY ConsignorName";
            DataTable datatable = ExecuteSelectSQL(rawSQL, null, dbConnection, dbTransaction, true);
            // The returned table is named after the enum member, so callers can tell it apart by
            // TableName.
            datatable.TableName = TableNamesEnum.Consignors.ToString();

            return datatable;
        }

        // Return empty table if consignor not found
        public DataTable GetConsignorByID(long ConsignorID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string rawSQL = "SELECT * FROM " + TableNamesEnum.Consignors + " WHERE ConsignorID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = ConsignorID;
            DataTable datatable = ExecuteSelectSQL(rawSQL, parameters, dbConnection, dbTransaction, true);
            // The name is set the same way as in GetAllConsignors, so both lookups give tables
            // named alike.
            datatable.TableName = TableNamesEnum.Consignors.ToString();

            return datatable;
        }

        // Return empty table if consignor not found
        internal DataTable GetConsignorByBTConsignorID(long btConsignorID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string rawSQL = "SELECT * FROM " + TableNamesEnum.Consignors + " WHERE BTConsignorID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = btConsignorID;
            // Unlike GetConsignorByID, the table keeps whatever name ExecuteSelectSQL gave it.
            DataTable datatable = ExecuteSelectSQL(rawSQL, parameters, dbConnection, dbTransaction, true);

            return datatable;
        }

        // Return empty table if no consignor policies
        public DataTable GetAllConsignorPolicies(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string rawSQL = "SELECT * FROM " + TableNamesEnum.ConsignorPolicies + " ORDER BY PolicyName";
            DataTable datatable = ExecuteSelectSQL(rawSQL, null, dbConnection, dbTransaction, true);
            // The table is named after the policies enum member, matching GetConsignorPolicyByID.
            datatable.TableName = TableNamesEnum.ConsignorPolicies.ToString();

            return datatable;
        }

        // Return empty table if consignor not found
        public DataTable GetConsignorPolicyByID(long ConsignorPolicyID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string rawSQL = "SELECT * FROM " + TableNamesEnum.ConsignorPolicies + " WHERE ConsignorPolicyID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = ConsignorPolicyID;
            DataTable datatable = ExecuteSelectSQL(rawSQL, parameters, dbConnection, dbTransaction, true);
            datatable.TableName = TableNamesEnum.ConsignorPolicies.ToString();

            return datatable;
        }

        // Return empty table if there are no dispute
        public DataTable GetDisputeSummary(SiteCodeType siteCode, string eBayUserID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Filters on both site and account; SiteID is stored as the enum name, as in all
            // queries in this class.
            string rawSQL = "SELECT * FROM " + TableNamesEnum.DisputeSummary + " WHERE SiteID = @p1 AND eBayUserID = @p2";
            DbParameter[] parameters = GetDbParameters(2);
            // The site is compared by its enum name text, not its numeric value.
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = eBayUserID;
            DataTable datatable = ExecuteSelectSQL(rawSQL, parameters, dbConnection, dbTransaction, true);

            return datatable;
        }

        // Return empty table if dispute was not found
        public DataTable GetDisputeByID(SiteCodeType siteCode, string disputeID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // A dispute ID is matched only within the given site, so the same ID under another
            // site is not returned.
            string rawSQL = "SELECT * FROM " + TableNamesEnum.Disputes + " WHERE SiteID = @p1 AND DisputeID = @p2";
            DbParameter[] parameters = GetDbParameters(2);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = disputeID; ;
            DataTable datatable = ExecuteSelectSQL(rawSQL, parameters, dbConnection, dbTransaction, true);

            return datatable;
        }

        // Return empty table if dispute message was not found
        public DataTable GetDisputeMessageByID(SiteCodeType siteCode, string disputeID, int messageID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // All three keys must match; a message is identified by site, dispute and message
            // number together.
            string rawSQL = "SELECT * FROM " + TableNamesEnum.DisputeMessages + " WHERE SiteID = @p1 AND DisputeID = @p2 AND MessageID = @p3";
            DbParameter[] parameters = GetDbParameters(3);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = disputeID; ;
            parameters[2].Value = messageID; ;
            DataTable datatable = ExecuteSelectSQL(rawSQL, parameters, dbConnection, dbTransaction, true);

            return datatable;
        }

        // Return empty table if no categories for selected site
        public DataTable GetCategoriesForSite(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The response object is created before the try so the out parameter is set even when
            // the query fails.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCategoriesForSite;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // Returns every category row of the site, including expired and non-leaf ones.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategories.ToString() + " WHERE SiteID = @p1";
                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = siteCode.ToString();
                // The finally block still runs after this return, so the elapsed time also covers
                // successful calls.
                return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            }
            catch (Exception ex)
            {
                // After HandleException, control falls through to return null, so callers must
                // tell a null (failure) from an empty table (no rows).
                HandleException(ex);
            }
            finally
            {
                // Elapsed time is measured from just before the query, so it includes time spent
                // in HandleException when the query fails.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return null;
        }

        // Does not return expired (but visible) categories
        // Return empty table if no root categories for selected site
        public DataTable GetAllRootCategoriesForSite(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string orderBy = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetAllRootCategoriesForSite;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // A root category is a row whose CategoryID equals its own CategoryParentID;
                // expired rows are left out, but a NULL Expired counts as not expired.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategories.ToString() + " WHERE SiteID = @p1 AND CategoryID = CategoryParentID AND (Expired IS NULL OR Expired = 'FALSE')";
                // The caller's orderBy is spliced into the SQL text only if IsSafeOrderBy accepts
                // it; "CategoryLevel DESC, CategoryName" passes, while "CategoryName;x" fails on
                // the ';' and falls back to CategoryName.
                if (string.IsNullOrWhiteSpace(orderBy) || !IsSafeOrderBy(orderBy))
                {
                    sql += " ORDER BY CategoryName";
                }
                else
                {
                    sql += " ORDER BY " + orderBy;
                }
                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = siteCode.ToString();
                return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return null;
        }

        public MyObservableCollection<string> GetAllLeafCategoriesForSpecifiedCategory(SiteCodeType siteCode, string categoryID)
        {
            // Walks the category tree breadth-first, using allCategories both as the queue of
            // nodes to visit and as the record of what was visited.
            MyObservableCollection<string> leafCategories = new MyObservableCollection<string>();
            MyObservableCollection<string> allCategories = new MyObservableCollection<string>();
            // The start category is the first queue entry; if it has no children it is itself
            // returned as the only leaf.
            allCategories.Add(categoryID);

            int index = -1;
            while (true)
            {
                index++;
                // The loop ends once the index passes the last queued ID; children appended during
                // the loop extend it.
                if (index >= allCategories.Count)
                {
                    break;
                }

                string categoryParentID = allCategories[index];
                // NOTE: Don't create a session here!
                MySqlResponseType mySqlResponse;
                // The children query leaves out a category's self-parent row, so a root does not
                // queue itself again.
                DataTable dataTableChildren = GetAllChildrenCategoriesForSite(out mySqlResponse, siteCode, categoryParentID);

                // A failed query (null) neither marks the category as a leaf nor queues any
                // children, so that branch is dropped.
                if (dataTableChildren == null)
                {
                }
                else if (dataTableChildren.Rows.Count == 0)
                {
                    // A category with no non-expired children counts as a leaf here, even if its
                    // LeafCategory flag says otherwise.
                    leafCategories.Add(categoryParentID);
                }
                else
                {
                    foreach (DataRow row in dataTableChildren.Rows)
                    {
                        // Example: A has children B and C, C has child D; the queue grows A, B, C,
                        // D and the result is B then D.
                        allCategories.Add(row["CategoryID"] as string);
                    }
                }
            }

            return leafCategories;
        }

        // Return empty table if no leaf categories for selected site
        public DataTable GetAllLeafCategories(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string orderByColumnName = "CategoryName", DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetAllLeafCategories;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            // The recorded input is the value the caller passed, before it is checked and possibly
            // replaced below.
            mySqlResponse.PerformanceDataObject.AddInput("OrderByColumnName", string.IsNullOrWhiteSpace(orderByColumnName) ? "Not specified" : orderByColumnName.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // A blank value or one with characters outside IsSafeOrderBy's set is replaced by
                // CategoryName before being spliced into the SQL.
                if (string.IsNullOrWhiteSpace(orderByColumnName) || !IsSafeOrderBy(orderByColumnName))
                {
                    orderByColumnName = "CategoryName";
                }
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategories.ToString() + " WHERE SiteID = @p1 AND LeafCategory = @p2";
                sql += " ORDER BY " + orderByColumnName;
                DbParameter[] parameters = GetDbParameters(2);
                // Types are set explicitly so the provider binds the site as text and the leaf
                // flag as a boolean.
                parameters[0].DbType = DbType.String;
                parameters[1].DbType = DbType.Boolean;
                parameters[0].Value = siteCode.ToString();
                // Only rows flagged as leaves are returned; unlike the root and children queries,
                // expired rows are not filtered out.
                parameters[1].Value = true;
                return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return null;
        }

        // Does not return expired (but visible) categories
        // Does not return the parent category itself
        // Return empty table if no children category for selected site and specified parent category
        public DataTable GetAllChildrenCategoriesForSite(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string categoryParentId, string orderBy = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetAllChildrenCategories;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            // ToString here runs before the try block, so anything it throws is not passed to
            // HandleException.
            mySqlResponse.PerformanceDataObject.AddInput("CategoryParentId", categoryParentId.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // The CategoryParentID != CategoryID test drops the root row, whose parent is
                // itself, so a root is never listed as its own child.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategories.ToString() + " WHERE SiteID = @p1 AND CategoryParentID = @p2 AND CategoryParentID != CategoryID AND (Expired IS NULL OR Expired = 'FALSE')";
                // The order clause is chosen by the same rule as in GetAllRootCategoriesForSite.
                if (string.IsNullOrWhiteSpace(orderBy) || !IsSafeOrderBy(orderBy))
                {
                    sql += " ORDER BY CategoryName";
                }
                else
                {
                    sql += " ORDER BY " + orderBy;
                }
                DbParameter[] parameters = GetDbParameters(2);
                parameters[0].Value = siteCode.ToString();
                parameters[1].Value = categoryParentId;
                return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return null;
        }

        // Only plain column lists (letters, digits, underscores, spaces, commas, dots) may be used for ordering
        private static bool IsSafeOrderBy(string orderBy)
        {
            // Every character must be a letter, digit, underscore, space, comma or dot; any other
            // character rejects the whole string.
            foreach (char c in orderBy)
            {
                // char.IsLetterOrDigit accepts Unicode letters and digits as well as ASCII ones.
                if (!char.IsLetterOrDigit(c) && c != '_' && c != ' ' && c != ',' && c != '.')
                {
                    return false;
                }
            }

            // An empty string reaches here and returns true, which is why callers test for blank
            // values first.
            return true;
        }

        // Return empty table if no categories for selected site and specified category ID
        // Return null if no category ID is specified
        public DataTable GetCategoryDetailsForSite(SiteCodeType siteCode, string categoryId, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            MySqlResponseType mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCategoryDetailsForSite;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("CategoryId", string.IsNullOrWhiteSpace(categoryId) ? "Not specified" : categoryId.ToString());

            // A blank ID returns null before any timing starts, so null here means either no ID
            // given or a failed query.
            if (string.IsNullOrWhiteSpace(categoryId))
            {
                return null;
            }

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // SiteID and CategoryID together pick out at most one row when they form the key,
                // as SaveCategories treats them.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategories.ToString() + " WHERE SiteID = @p1 AND CategoryID = @p2";
                DbParameter[] parameters = GetDbParameters(2);
                parameters[0].Value = siteCode.ToString();
                parameters[1].Value = categoryId;
                return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return null;
        }

        // Return false if errors occured.
        public bool SaveCategories(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, CategoryType[] categories, CategoryType[] category2CSCategories, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveCategories;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Number of categories to save", categories.Length.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // All existing categories of the site are loaded so incoming records can be merged
                // into them in memory and saved in one SaveChanges call.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategories + " WHERE SiteID = @p1";
                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = siteCode.ToString();
                DataTable dataTableCategories = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
                // The two-column key mirrors how UpdateCategoryData finds rows: one row per site
                // and category ID.
                dataTableCategories.PrimaryKey = new DataColumn[] { dataTableCategories.Columns["SiteID"], dataTableCategories.Columns["CategoryID"] };
                // UpdateCategoryData sets this marker column to false on each category it
                // receives; the column exists only in memory.
                DataColumn deleted = AddDeletedColumnToTable(dataTableCategories);

                // Regular categories must be merged first, because UpdateCategoryData2 only
                // touches rows that already exist and skips any ID not found.
                foreach (CategoryType category in categories)
                {
                    UpdateCategoryData(siteCode, dataTableCategories, category);
                }

                foreach (CategoryType category in category2CSCategories)
                {
                    UpdateCategoryData2(siteCode, dataTableCategories, category);
                }

                // The marker column is taken off before saving, so only the columns loaded from
                // the table are passed to SaveChanges.
                RemoveDeletedColumnFromTable(dataTableCategories, deleted);
                // The result of SaveChanges becomes this method's result; false is also returned
                // if any step above throws.
                return SaveChanges(dataTableCategories, TableNamesEnum.eBayCategories.ToString(), dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return false;
        }

        // Use Category2CS flag to address Category2CS data in the category table
        private void UpdateCategoryData(SiteCodeType siteCode, DataTable dtCategories, CategoryType category)
        {
            string categoryId = category.CategoryID;
            // The filter is built by string formatting, so the site name and category ID are
            // placed in the expression as quoted text literals.
            DataRow[] result = dtCategories.Select(string.Format("SiteID = '{0}' AND CategoryID = '{1}'", siteCode.ToString(), categoryId));
            DataRow row;
            bool addRow = false;
            if (result.Length > 0)
            {
                row = result[0];
            }
            else
            {
                // A new row is only created here; it joins the table at the end, after its fields
                // are set.
                row = dtCategories.NewRow();
                addRow = true;
            }

            // Marks the row as present in the incoming data, for the marker column added by
            // SaveCategories.
            row["IsDeleted"] = false;
            row["SiteID"] = siteCode.ToString();
            row["CategoryID"] = category.CategoryID;

            // Each optional field is written only when its Specified flag is set; otherwise an
            // existing row keeps its old value and a new row leaves it unset.
            if (category.AutoPayEnabledSpecified)
            {
                row["AutoPayEnabled"] = category.AutoPayEnabled;
            }
            if (category.B2BVATEnabledSpecified)
            {
                row["B2BVATEnabled"] = category.B2BVATEnabled;
            }
            if (category.BestOfferEnabledSpecified)
            {
                row["BestOfferEnabled"] = category.BestOfferEnabled;
            }
            if (category.CategoryLevelSpecified)
            {
                row["CategoryLevel"] = category.CategoryLevel;
            }
            // The name is always overwritten, even when the incoming value is null.
            row["CategoryName"] = category.CategoryName;
            // Only the first parent ID is stored; an empty or missing array keeps the row's
            // previous parent.
            if (category.CategoryParentID != null && category.CategoryParentID.Length > 0)
            {
                row["CategoryParentID"] = category.CategoryParentID[0];
            }
            if (category.CatalogEnabledSpecified)
            {
                row["CatalogEnabled"] = category.CatalogEnabled;
            }
            if (category.ExpiredSpecified)
            {
                row["Expired"] = category.Expired;
            }
            if (category.IntlAutosFixedCatSpecified)
            {
                row["IntlAutosFixedCat"] = category.IntlAutosFixedCat;
            }
            if (category.LeafCategorySpecified)
            {
                row["LeafCategory"] = category.LeafCategory;
            }
            if (category.LSDSpecified)
            {
                row["LSD"] = category.LSD;
            }
            if (category.ORPASpecified)
            {
                row["ORPA"] = category.ORPA;
            }
            if (category.ORRASpecified)
            {
                row["ORRA"] = category.ORRA;
            }
            if (category.SellerGuaranteeEligibleSpecified)
            {
                row["SellerGuaranteeEligible"] = category.SellerGuaranteeEligible;
            }
            if (category.VirtualSpecified)
            {
                row["Virtual"] = category.Virtual;
            }

            // Adding happens last so the row enters the table with its key columns already filled.
            if (addRow)
            {
                dtCategories.Rows.Add(row);
            }
        }

        // Only use for Category2CS flag to address Category2CS data in the category table
        // Addref category flags need to be dealt with when regular categories are also merged in and this method should not be used as it will not set some columns correctly
        private void UpdateCategoryData2(SiteCodeType siteCode, DataTable dtCategories, CategoryType category)
        {
            string categoryId = category.CategoryID;
            // Looks the category up the same way as UpdateCategoryData.
            DataRow[] result = dtCategories.Select(string.Format("SiteID = '{0}' AND CategoryID = '{1}'", siteCode.ToString(), categoryId));
            DataRow row;
            if (result.Length > 0)
            {
                row = result[0];
            }
            else
            {
                // An ID not already present, from the database or from the first pass, is skipped,
                // so this pass never creates rows.
                return;
            }

            // CatalogEnabled is the only column this pass updates.
            if (category.CatalogEnabledSpecified)
            {
                row["CatalogEnabled"] = category.CatalogEnabled;
            }
        }

        // Return empty array if no categories
        public eBayAPIManager.ebaySvc.SiteCodeType[] GetSitesForExistingCategories(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Lists each site that has at least one stored category row.
            string sql = "SELECT DISTINCT SiteID FROM " + TableNamesEnum.eBayCategories;
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction, true);
            eBayAPIManager.ebaySvc.SiteCodeType[] siteCodes = new eBayAPIManager.ebaySvc.SiteCodeType[dt.Rows.Count];
            int index = 0;
            foreach (DataRow row in dt.Rows)
            {
                // Works because sites are stored as enum names; a stored "US" parses back to
                // SiteCodeType.US, while a name that is not a member makes Enum.Parse throw.
                siteCodes[index++] = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), row["SiteID"] as string);
            }

            return siteCodes;
        }

        // Return empty table if nothing found
        public DataTable GetAllCategoriesSupportingCompatibilities(SiteCodeType siteCode, string compatibleVehicleType, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Joins features to categories on site and category ID, returning only the category
            // columns of categories whose feature row lists the given vehicle type.
            string sql = "SELECT c.* FROM " + TableNamesEnum.eBayCategoryFeatures + " f, " + TableNamesEnum.eBayCategories + " c WHERE c.SiteID = f.SiteID AND c.CategoryID = f.CategoryID AND f.SiteID = @p1 AND f.CompatibleVehicleType = @p2";
            DbParameter[] parameters = GetDbParameters(2);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = compatibleVehicleType;
            return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
        }

        // If the feature value isn't defined for this category, go up in the chain until you find it
        public string GetFeatureValueAsString(SiteCodeType siteCode, string categoryId, string featureName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Stays empty only if the very first lookup finds no feature row; a later failed step
            // returns the last value read, which may be null.
            string featureValue = string.Empty;
            if (string.IsNullOrWhiteSpace(categoryId))
            {
                // A blank category is treated as the site-wide "0" row, so the default value for
                // the site is returned.
                categoryId = "0";
            }

            while (true)
            {
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategoryFeatures + " WHERE SiteID = @p1 AND CategoryID = @p2";
                DbParameter[] parameters = GetDbParameters(2);
                parameters[0].Value = siteCode.ToString();
                parameters[1].Value = categoryId;
                // Each step of the climb reads the feature row for the current category afresh.
                DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
                if ((dt == null) || (dt.Rows.Count == 0))
                {
                    break;
                }

                DataRow row = dt.Rows[0];
                // A DBNull column becomes null through the as cast; a featureName that is not a
                // column makes the row indexer throw.
                featureValue = row[featureName] as string;

                // If a value was specified for this category and feature then use it
                if (!string.IsNullOrWhiteSpace(featureValue))
                {
                    break;
                }

                // If we are already at the root, stop
                if (categoryId.Equals("0"))
                {
                    break;
                }

                // Parent lookups go through GetCategoryDetailsForSite without passing the
                // connection or transaction given to this method.
                DataTable dataTableForCategory = GetCategoryDetailsForSite(siteCode, categoryId);
                if ((dataTableForCategory == null) || (dataTableForCategory.Rows.Count == 0))
                {
                    break;
                }

                string categoryParentId = dataTableForCategory.Rows[0]["CategoryParentID"] as string;
                // A category that is its own parent is a root, so the next step goes to the "0"
                // row instead of repeating it.
                if (categoryParentId.Equals(categoryId))
                {
                    categoryId = "0";
                }
                else
                {
                    // Example: leaf 123 has an empty value and parent 45; the loop moves to 45 and
                    // returns its value if set, else goes on to 45's parent and finally "0".
                    categoryId = categoryParentId;
                }
            }

            return featureValue;
        }

        // If payment methods aren't specified for this category, go up in the chain until found
        public string GetPaymentMethods(SiteCodeType siteCode, string categoryId)
        {
            // The feature column name is passed as text and must match a column of the features
            // table.
            return GetFeatureValueAsString(siteCode, categoryId, "PaymentMethod");
        }

        public string GetCompatibleVehicleType(SiteCodeType siteCode, string categoryId)
        {
            // Used by GetLeafCategorySupportingCompatibleVehicleType to get each leaf's inherited
            // vehicle type.
            return GetFeatureValueAsString(siteCode, categoryId, "CompatibleVehicleType");
        }

        // If the best offer isn't enabled for this category, go up in the chain until it is found to be enabled
        public bool IsBestOfferEnabled(SiteCodeType siteCode, string categoryId)
        {
            // Returns the first stored true or false found while climbing; a stored false stops
            // the climb just as a true does.
            return IsFeatureEnabled(siteCode, categoryId, "BestOfferEnabled");
        }

        // If the best offer auto accpet isn't enabled for this category, go up in the chain until it is found to be enabled
        public bool IsBestOfferAutoAcceptEnabled(SiteCodeType siteCode, string categoryId)
        {
            return IsFeatureEnabled(siteCode, categoryId, "BestOfferAutoAcceptEnabled");
        }

        // If the best offer auto decline isn't enabled for this category, go up in the chain until it is found to be enabled
        public bool IsBestOfferAutoDeclineEnabled(SiteCodeType siteCode, string categoryId)
        {
            return IsFeatureEnabled(siteCode, categoryId, "BestOfferAutoDeclineEnabled");
        }

        // If the variations isn't enabled for this category, go up in the chain until it is found to be enabled
        public bool IsVariationsEnabled(SiteCodeType siteCode, string categoryId)
        {
            return IsFeatureEnabled(siteCode, categoryId, "VariationsEnabled");
        }

        // If the feature  isn't enabled for this category, go up in the chain until it is found to be enabled
        public bool IsFeatureEnabled(SiteCodeType siteCode, string categoryId, string featureName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // False is the result when no category up the chain has a non-null value for the
            // feature.
            bool isFeatureEnabled = false;

            // Unlike GetFeatureValueAsString, a blank categoryId is not replaced with "0" before
            // the climb starts.
            while (true)
            {
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategoryFeatures + " WHERE SiteID = @p1 AND CategoryID = @p2";
                DbParameter[] parameters = GetDbParameters(2);
                parameters[0].Value = siteCode.ToString();
                parameters[1].Value = categoryId;
                DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
                if ((dt == null) || (dt.Rows.Count == 0))
                {
                    break;
                }

                DataRow row = dt.Rows[0];
                // A DBNull or non-boolean value gives a null bool?, which means "not set here" and
                // continues the climb to the parent.
                if ((row[featureName] as bool?).HasValue)
                {
                    isFeatureEnabled = (row[featureName] as bool?).Value;
                    break;
                }

                // If we are already at the root, stop
                if (categoryId.Equals("0"))
                {
                    break;
                }

                DataTable dataTableForCategory = GetCategoryDetailsForSite(siteCode, categoryId);
                if ((dataTableForCategory == null) || (dataTableForCategory.Rows.Count == 0))
                {
                    break;
                }

                string categoryParentId = dataTableForCategory.Rows[0]["CategoryParentID"] as string;
                // A self-parented category is a root, so the climb moves on to the site-wide "0"
                // row.
                if (categoryParentId.Equals(categoryId))
                {
                    categoryId = "0";
                }
                else
                {
                    categoryId = categoryParentId;
                }
            }

            return isFeatureEnabled;
        }

        // Return null if nothing found
        public string[] GetAllCompatibleVehicleTypesSupported(SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // NULL vehicle types are excluded, so each returned entry is one distinct value set on
            // some category of the site.
            string sql = "SELECT DISTINCT CompatibleVehicleType FROM " + TableNamesEnum.eBayCategoryFeatures + " WHERE SiteID = @p1 AND CompatibleVehicleType IS NOT NULL";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = siteCode.ToString();
            DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                // Null, not an empty array, signals that no vehicle types exist for the site.
                return null;
            }

            string[] vehicleTypes = new string[dt.Rows.Count];
            int index = 0;
            foreach (DataRow row in dt.Rows)
            {
                // Convert.ToString turns each cell into text for the result array.
                vehicleTypes[index++] = Convert.ToString(row["CompatibleVehicleType"]);
            }

            return vehicleTypes;
        }

        // If not children return empty string
        public string GetLeafCategorySupportingCompatibleVehicleType(SiteCodeType siteCode, string compatibleVehicleType, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Picks candidate top categories whose own feature row names the vehicle type and does
            // not mark compatibility as "Disabled"; a NULL setting is accepted.
            string sql = "SELECT * FROM " + TableNamesEnum.eBayCategoryFeatures + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 AND (ItemCompatibilityEnabled IS NULL OR ItemCompatibilityEnabled != 'Disabled')";
            DbParameter[] parameters = GetDbParameters(2);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = compatibleVehicleType;
            DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);

            MyObservableCollection<string> leafCategories = new MyObservableCollection<string>();
            string leafCategoryID = string.Empty;
            // Candidates are tried in the order the query returns them, which has no ORDER BY.
            foreach (DataRow row in dt.Rows)
            {
                string mainCategoryID = row["CategoryID"] as string;
                // Each candidate is expanded into its leaves by the breadth-first walk, one query
                // per visited category.
                MyObservableCollection<string> leafCategoriesOfMainCategoryID = GetAllLeafCategoriesForSpecifiedCategory(siteCode, mainCategoryID);
                foreach (string thisLeafCategoryID in leafCategoriesOfMainCategoryID)
                {
                    // GetCompatibleVehicleType returns an empty string or null when nothing is
                    // found up the chain. Such leaves never match here. The comparison is ordinal
                    // and case-sensitive.
                    if (!string.Equals(GetCompatibleVehicleType(siteCode, thisLeafCategoryID), compatibleVehicleType))
                    {
                        continue;
                    }

                    // An empty or null result here means compatibility is not disabled, so such a
                    // leaf is accepted.
                    string enabled = GetFeatureValueAsString(siteCode, thisLeafCategoryID, "ItemCompatibilityEnabled");
                    if (string.Equals(enabled, "Disabled"))
                    {
                        continue;
                    }

                    // The first leaf that passes both inherited checks is the answer.
                    leafCategoryID = thisLeafCategoryID;
                    break;
                }

                // The inner break only leaves the leaf loop, so this check is what stops trying
                // further candidates once a leaf is found.
                if (!string.IsNullOrWhiteSpace(leafCategoryID))
                {
                    break;
                }
            }

            // Empty string when no candidate has a qualifying leaf.
            return leafCategoryID;
        }

        // Return empty table if no categories for selected site and specified category ID
        public DataTable GetCategoryFeatures(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string categoryId, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCategoryFeatures;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            // ToString runs before the try block, so anything it throws is not passed to
            // HandleException.
            mySqlResponse.PerformanceDataObject.AddInput("CategoryId", categoryId.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // Reads only the feature row stored for this exact category; unlike the feature
                // lookups above, it does not climb to parents.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategoryFeatures.ToString() + " WHERE SiteID = @p1 AND CategoryID = @p2";
                DbParameter[] parameters = GetDbParameters(2);
                parameters[0].Value = siteCode.ToString();
                parameters[1].Value = categoryId;
                return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }

            return null;
        }
    }
}
