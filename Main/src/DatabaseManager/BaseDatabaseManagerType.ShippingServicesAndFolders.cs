/*
 * Reads and writes cached eBay shipping services and site properties, along with folder, inventory
 * and listing rows, through the partial class's shared ExecuteSelectSQL, GetDbParameters,
 * ExecuteSQL and SaveChanges helpers. Reads build a parameterised SELECT and run it on the
 * optional connection and transaction. Where a table has date columns, the read hands them to
 * Common.UtilsType.ConvertUtcToLocalDate. Writes follow one upsert pattern: load the existing rows
 * into a DataTable, reuse the matching row or create a new one, fill its columns, add it only if
 * new, then pass the table to SaveChanges. The three methods with an out MySqlResponseType also
 * record an entity name and the elapsed milliseconds in it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Common;
using Common.DataObject;
using Main.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Returns the domestic services cached for a site, sorted by description. A service counts
        /// as domestic only when its InternationalService column is NULL.
        /// UpdateDataTable_eBayShippingServices writes NULL when eBay leaves
        /// InternationalServiceSpecified false. Rows must also have ValidForSellingFlow = 'true'.
        /// </summary>
        public DataTable GetDomesticShippingServices(SiteCodeType siteCode, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // workaround to handle UK site shipping (UK site is new but it uses the same services as GB site)
            if (siteCode == SiteCodeType.UK)
            {
                // The reassignment comes before the parameter is filled, so a UK request queries
                // the "GB" rows. SaveeBayShippingServices applies no such mapping and stores rows
                // under whatever site code it is given.
                siteCode = SiteCodeType.GB;
            }

            // query for services applicable for domestic shipping only
            string selectStatement = "SELECT * FROM " + TableNamesEnum.eBayShippingService + " WHERE SiteID = @p1 " +
                "AND InternationalService IS NULL AND ValidForSellingFlow = 'true' ORDER BY Description";

            // GetDbParameters(1) yields the single parameter bound to @p1. The site is passed as
            // its enum name, so SiteCodeType.GB becomes "GB", the same text written to SiteID on
            // save.
            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = siteCode.ToString();

            return ExecuteSelectSQL(selectStatement, sqlParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Counterpart of GetDomesticShippingServices that matches only rows whose
        /// InternationalService is 'True'. Rows whose flag was unspecified (NULL) go to the
        /// domestic list instead. Rows stored with the flag false appear in neither list.
        /// </summary>
        public DataTable GetInternationalShippingServices(SiteCodeType siteCode, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // workaround to handle UK site shipping (UK site is new but it uses the same services as GB site)
            if (siteCode == SiteCodeType.UK)
            {
                siteCode = SiteCodeType.GB;
            }

            // query for services applicable for international shipping only
            string selectStatement = "SELECT * FROM " + TableNamesEnum.eBayShippingService + 
                " WHERE SiteID = @p1 AND InternationalService = 'True' AND ValidForSellingFlow = 'true' ORDER BY Description";

            // Same single-parameter binding as the domestic query; only the InternationalService
            // condition differs.
            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = siteCode.ToString();
            return ExecuteSelectSQL(selectStatement, sqlParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Synchronises the cached services of one site with the array eBay returned. It loads
        /// every stored row for the site and keys the table on SiteID plus ShippingServiceID. It
        /// then upserts each incoming service through UpdateDataTable_eBayShippingServices and
        /// writes all changes in one SaveChanges call. It returns SaveChanges' result, true for a
        /// null array, and false when an exception reaches the catch and HandleException returns.
        /// </summary>
        public bool SaveeBayShippingServices(out MySqlResponseType mySqlResponse, SiteCodeType siteCode,
            ShippingServiceDetailsType[] shippingServiceDetails, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.ShippingService;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            // The start time is taken before the try so the finally block records elapsed
            // milliseconds on every path: success, the early return for null input, and after an
            // exception.
            DateTime startTime = DateTime.UtcNow;
            bool result = false;
            try
            {
                // A null array means nothing to save and reports success. An empty array still
                // runs the load and the save, but the loop changes no rows.
                if (shippingServiceDetails == null) return true;

                // build a dataset containing currently cached shipping services
                string selectStatement = "SELECT * FROM " + TableNamesEnum.eBayShippingService + " WHERE SiteID = @p1";
                DbParameter[] sqlParameters = GetDbParameters(1);
                sqlParameters[0].Value = siteCode.ToString();
                DataTable dtsShippingService = ExecuteSelectSQL(selectStatement, sqlParameters, dbConnection, dbTransaction);

                // set primary key(s)
                dtsShippingService.PrimaryKey = new DataColumn[] { dtsShippingService.Columns["SiteID"], 
                    dtsShippingService.Columns["ShippingServiceID"] };
                
                // The primary key is set before this point so that a second Rows.Add with the same
                // site and ID would be rejected. IsDeleted is written for every incoming service,
                // so this column has to exist before the loop. The returned column object is
                // passed back to RemoveDeletedColumnFromTable afterwards.
                DataColumn dcDeleted = AddDeletedColumnToTable(dtsShippingService);

                // iterate through the shipping services returned by eBay and either add a new service or update an existing one
                // in cached version
                foreach (ShippingServiceDetailsType shippingServiceDetail in shippingServiceDetails)
                {
                    // If the array lists the same ShippingServiceID twice, the second call finds
                    // the row the first call added through Select and overwrites it. The last
                    // entry wins and no key violation occurs.
                    UpdateDataTable_eBayShippingServices(siteCode, dtsShippingService, shippingServiceDetail);
                }

                // Runs after the loop, which writes IsDeleted on every pass, and before
                // SaveChanges. It is paired with AddDeletedColumnToTable through the same column
                // object.
                RemoveDeletedColumnFromTable(dtsShippingService, dcDeleted);
                
                // result stays false unless this call completes.
                result = SaveChanges(dtsShippingService, TableNamesEnum.eBayShippingService.ToString(), 
                    dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                // HandleException decides whether the exception propagates. If it returns, the
                // method falls through and returns false.
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }
            return result;
        }


        /// <summary>
        /// Upserts one eBay service into the in-memory table. It looks the row up by SiteID and
        /// ShippingServiceID, or creates a detached row, and fills every column. A new row is added
        /// only after it is fully populated, so the key columns hold real values when the
        /// primary-key check runs.
        /// </summary>
        private void UpdateDataTable_eBayShippingServices(SiteCodeType siteCode, DataTable dataTable, ShippingServiceDetailsType shippingServiceDetails)
        {
            // The filter is built as text, with SiteID quoted as a string and ShippingServiceID
            // inserted bare as a number, e.g. "SiteID = 'GB' AND ShippingServiceID = 1". Only the
            // first match is used; the primary key keeps matches to at most one.
            DataRow[] drSelected = dataTable.Select(string.Format(
                "SiteID = '{0}' AND ShippingServiceID = {1}", siteCode.ToString(), shippingServiceDetails.ShippingServiceID));

            DataRow dataRow;
            bool isNew = false;
            if (drSelected.Length > 0)
            {
                dataRow = drSelected[0];
            }
            else
            {
                dataRow = dataTable.NewRow();
                isNew = true;
            }

            // Marks the row as seen in this sync, whether it was found or newly created.
            dataRow["IsDeleted"] = false;        // mark this record as active

            // Key columns are rewritten even on existing rows. They receive the same values used
            // in the filter, so the key never changes.
            dataRow["SiteID"] = siteCode.ToString();
            dataRow["ShippingServiceID"] = shippingServiceDetails.ShippingServiceID;
            dataRow["Description"] = shippingServiceDetails.Description;
            // Each Specified flag tells whether eBay sent the optional value. When it is false the
            // column gets DBNull rather than the type's default, so an unset ShippingTimeMax
            // stores NULL, not 0. The cast to object lets both branches of the conditional share
            // one type.
            dataRow["ExpeditedService"] = shippingServiceDetails.ExpeditedServiceSpecified ? shippingServiceDetails.ExpeditedService : (object) DBNull.Value;
            dataRow["InternationalService"] = shippingServiceDetails.InternationalServiceSpecified ? shippingServiceDetails.InternationalService : (object) DBNull.Value;
            dataRow["ShippingService"] = shippingServiceDetails.ShippingService;
            dataRow["ShippingTimeMax"] = shippingServiceDetails.ShippingTimeMaxSpecified ? shippingServiceDetails.ShippingTimeMax : (object) DBNull.Value;
            dataRow["ShippingTimeMin"] = shippingServiceDetails.ShippingTimeMinSpecified ? shippingServiceDetails.ShippingTimeMin : (object) DBNull.Value;
            // ShippingServiceCode is stored as its enum name text, not as its numeric value.
            dataRow["ShippingServiceCode"] = shippingServiceDetails.ShippingServiceCodeSpecified ? shippingServiceDetails.ShippingServiceCode.ToString() : (object) DBNull.Value;
            dataRow["DimensionsRequired"] = shippingServiceDetails.DimensionsRequiredSpecified ? shippingServiceDetails.DimensionsRequired : (object) DBNull.Value;
            dataRow["ValidForSellingFlow"] = shippingServiceDetails.ValidForSellingFlowSpecified ? shippingServiceDetails.ValidForSellingFlow : (object) DBNull.Value;
            dataRow["SurchargeApplicable"] = shippingServiceDetails.SurchargeApplicableSpecified ? shippingServiceDetails.SurchargeApplicable : (object) DBNull.Value;
            dataRow["CODService"] = shippingServiceDetails.CODServiceSpecified ? shippingServiceDetails.CODService : (object) DBNull.Value;
            dataRow["MappedToShippingServiceID"] = shippingServiceDetails.MappedToShippingServiceIDSpecified ? shippingServiceDetails.MappedToShippingServiceID : (object) DBNull.Value;
            // Like Description, ShippingService and ShippingCategory, CostGroupFlat is copied
            // without any Specified check.
            dataRow["CostGroupFlat"] = shippingServiceDetails.CostGroupFlat;
            dataRow["WeightRequired"] = shippingServiceDetails.WeightRequiredSpecified ? shippingServiceDetails.WeightRequired : (object) DBNull.Value;
            dataRow["ShippingCategory"] = shippingServiceDetails.ShippingCategory;

            // ServiceType is an array
            StringBuilder sbServiceType = new StringBuilder();
            // Each array is flattened into comma-joined text with a trailing comma: two entries
            // give "A,B,". A null or empty array gives "", never DBNull, and splitting the text on
            // commas always yields an empty last item.
            if (shippingServiceDetails.ServiceType != null)
            {
                foreach (ShippingTypeCodeType serviceType in shippingServiceDetails.ServiceType)
                {
                    sbServiceType.Append(serviceType.ToString());
                    sbServiceType.Append(",");
                }
            }
            dataRow["ServiceTypes"] = sbServiceType.ToString();

             // ShippingPackage is an array
            sbServiceType = new StringBuilder();
            if (shippingServiceDetails.ShippingPackage != null)
            {
                foreach (ShippingPackageCodeType shippingPackage in shippingServiceDetails.ShippingPackage)
                {
                    sbServiceType.Append(shippingPackage.ToString());
                    sbServiceType.Append(",");
                }
            }
            dataRow["ShippingPackages"] = sbServiceType.ToString();

            // ShippingCarrier is an array
            sbServiceType = new StringBuilder();
            if (shippingServiceDetails.ShippingCarrier != null)
            {
                foreach (ShippingCarrierCodeType shippingCarrier in shippingServiceDetails.ShippingCarrier)
                {
                    sbServiceType.Append(shippingCarrier.ToString());
                    sbServiceType.Append(",");
                }
            }
            dataRow["ShippingCarriers"] = sbServiceType.ToString();

            // Only new rows are added. Found rows already belong to the table, and their edits are
            // tracked in place.
            if (isNew) dataTable.Rows.Add(dataRow);
        }


        /// <summary>
        /// Upserts the single eBaySiteProperties row for the site in sitePropertiesDO, keyed on
        /// SiteID. Optional values are copied only when present: on update a missing value keeps
        /// the stored one, and on insert it stays at the column default. The bool from SaveChanges
        /// is discarded, so callers get no success flag. The response is tagged
        /// EntityNameEnum.Category and records no inputs.
        /// </summary>
        public void SaveSiteProperties(out MySqlResponseType mySqlResponse, SitePropertiesDOType sitePropertiesDO,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.Category;

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // build a dataset containing currently cached site properties
                string selectStatement = "SELECT * FROM " + TableNamesEnum.eBaySiteProperties + " WHERE SiteID = @p1";
                DbParameter[] sqlParameters = GetDbParameters(1);
                // sitePropertiesDO is first dereferenced inside the try, so a null argument
                // becomes a NullReferenceException that goes to HandleException.
                sqlParameters[0].Value = sitePropertiesDO.SiteCode.ToString();
                DataTable dtsSiteProperties = ExecuteSelectSQL(selectStatement, sqlParameters, dbConnection, dbTransaction);

                // Keying on SiteID alone means one row per site.
                dtsSiteProperties.PrimaryKey = new DataColumn[] { dtsSiteProperties.Columns["SiteID"] };
                
                // Repeats the SQL filter on the loaded rows, so this yields the site's row or
                // nothing.
                DataRow[] selectedRows = dtsSiteProperties.Select(string.Format("SiteID = '{0}'", sitePropertiesDO.SiteCode.ToString()));
                DataRow dataRow;
                bool isNew = false;
                if (selectedRows.Length > 0)
                {
                    dataRow = selectedRows[0];
                }
                else
                {
                    dataRow = dtsSiteProperties.NewRow();
                    isNew = true;
                }

                dataRow["SiteID"] = sitePropertiesDO.SiteCode.ToString();
                // Always written, even when unchanged; GetCategoriesVersion reads this column
                // back.
                dataRow["LatestCategoryVersion"] = sitePropertiesDO.LatestCategoryVersion;
                if (sitePropertiesDO.MinimumReservePrice.HasValue)
                {
                    dataRow["MinimumReservePrice"] = sitePropertiesDO.MinimumReservePrice.Value;
                }
                if (sitePropertiesDO.ReduceReserveAllowed.HasValue)
                {
                    dataRow["ReduceReserveAllowed"] = sitePropertiesDO.ReduceReserveAllowed.Value;
                }
                if (sitePropertiesDO.ReservePriceAllowed.HasValue)
                {
                    dataRow["ReservePriceAllowed"] = sitePropertiesDO.ReservePriceAllowed.Value;
                }
                if (sitePropertiesDO.LastUpdatedOn.HasValue)
                {
                    // ToUniversalTime shifts a Local or Unspecified value from local time and
                    // keeps a Utc value as is. The stored time is therefore UTC, like the UtcNow
                    // stamps elsewhere in this class.
                    dataRow["LastUpdatedOn"] = sitePropertiesDO.LastUpdatedOn.Value.ToUniversalTime();
                }
                // Null, empty or whitespace-only text is ignored, leaving any stored version
                // unchanged.
                if (!string.IsNullOrWhiteSpace(sitePropertiesDO.AttributeSystemVersion))
                {
                    dataRow["AttributeSystemVersion"] = sitePropertiesDO.AttributeSystemVersion;
                }

                // Added only when new; a second row for the same SiteID would break the key.
                if (isNew) dtsSiteProperties.Rows.Add(dataRow);

                // save changes to database
                SaveChanges(dtsSiteProperties, TableNamesEnum.eBaySiteProperties.ToString(), dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Returns LatestCategoryVersion for the site. It returns -1 when no row exists, when the
        /// query returns null, or when an exception is caught and HandleException returns. The
        /// return inside try still runs the finally block, so timing is recorded on every path.
        /// </summary>
        public long GetCategoriesVersion(out MySqlResponseType mySqlResponse, SiteCodeType siteCode,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.CategoryVersion;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                string selectStatement = "SELECT * FROM " + TableNamesEnum.eBaySiteProperties + " WHERE SiteID = @p1";
                
                DbParameter[] sqlParameters = GetDbParameters(1);
                sqlParameters[0].Value = siteCode.ToString();

                DataTable dtsSiteProperties = ExecuteSelectSQL(selectStatement, sqlParameters, dbConnection, dbTransaction);
                if (dtsSiteProperties != null && dtsSiteProperties.Rows.Count > 0)
                {
                    // Convert.ToInt64 throws InvalidCastException on DBNull, so a row with a NULL
                    // version also ends at -1 through the catch. A stored 117 returns 117.
                    return Convert.ToInt64(dtsSiteProperties.Rows[0]["LatestCategoryVersion"]);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }
            // Not-found marker that callers must test for before using the value as a version.
            return -1;
        }

        /// <summary>
        /// DateCreated is the only folder column converted. A null table is ignored.
        /// </summary>
        private static void ProcessDateColumnsForFoldersTable(DataTable dtFolders)
        {
            if (dtFolders == null) return;
            Common.UtilsType.ConvertUtcToLocalDate(dtFolders, "DateCreated");
        }

        /// <summary>
        /// Returns zero or one folder row; SaveFolder uses it to load an existing folder for
        /// update. data is dereferenced before the null-tolerant helper runs, so this relies on
        /// ExecuteSelectSQL returning a table.
        /// </summary>
        public DataTable GetFolderByID(long folderID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Folders + " WHERE FolderID = @p1";
                
            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = folderID;

            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            // Every folder getter sets the same table name, so results look alike whichever query
            // produced them.
            data.TableName = TableNamesEnum.Folders.ToString();
            ProcessDateColumnsForFoldersTable(data);
            return data;
        }

        /// <summary>
        /// Matches type and exact title together. The type is compared as its enum name text, the
        /// form SaveFolder writes.
        /// </summary>
        public DataTable GetFolderByTitle(FolderTypeEnum folderType, string folderTitle,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Folders + " WHERE FolderType = @p1 AND Title = @p2";
            
            DbParameter[] sqlParameters = GetDbParameters(2);
            sqlParameters[0].Value = folderType.ToString();
            sqlParameters[1].Value = folderTitle;
            
            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Folders.ToString();
            ProcessDateColumnsForFoldersTable(data);
            return data;
        }

        /// <summary>
        /// With no folder type the statement has no WHERE clause and a null parameter array is
        /// passed. With a type, ToString on the nullable gives the enum name, the same text
        /// SaveFolder stores.
        /// </summary>
        public DataTable GetAllFolders(FolderTypeEnum? folderType = null, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Folders;

            DbParameter[] sqlParameters = null;

            if (folderType.HasValue)
            {
                sqlStatement += " WHERE FolderType = @p1";
                sqlParameters = GetDbParameters(1);
                sqlParameters[0].Value = folderType.ToString();
            }

            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Folders.ToString();
            ProcessDateColumnsForFoldersTable(data);
            return data;
        }

        /// <summary>
        /// BTFolderID is always matched together with FolderType, so the lookup does not treat
        /// BTFolderID as unique across types.
        /// </summary>
        public DataTable GetFolderByBTFolderID(long btFolderID, FolderTypeEnum folderType, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Folders +  
                                  " WHERE BTFolderID = @p1 AND FolderType = @p2";
                
            DbParameter[] sqlParameters = GetDbParameters(2);
            sqlParameters[0].Value = btFolderID;
            sqlParameters[1].Value = folderType.ToString();

            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Folders.ToString();
            ProcessDateColumnsForFoldersTable(data);
            return data;
        }

        /// <summary>
        /// Returns direct children only, one level deep, ordered by DisplayOrder.
        /// </summary>
        public DataTable GetAllSubFoldersByParentFolderID(long parentFolderID, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Folders +
                                  " WHERE ParentFolderID = @p1 ORDER BY DisplayOrder";

            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = parentFolderID;

            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Folders.ToString();
            ProcessDateColumnsForFoldersTable(data);
            return data;
        }

        /// <summary>
        /// Root folders are those with NULL ParentFolderID, which is what SaveFolder leaves when it
        /// inserts a folder without a parent.
        /// </summary>
        public DataTable GetAllRootFoldersByFolderType(FolderTypeEnum folderType,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Folders +
                                  " WHERE FolderType = @p1 AND ParentFolderID IS NULL ORDER BY DisplayOrder";
            
            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = folderType.ToString();

            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Folders.ToString();
            ProcessDateColumnsForFoldersTable(data);
            return data;
        }


        /// <summary>
        /// Inserts or updates one folder row and returns SaveChanges' result. A positive FolderID
        /// loads that row; zero or negative gets an empty table with the Folders columns. If a
        /// positive ID finds no row, a new row is inserted instead. After a successful insert, the
        /// FolderID that SaveChanges leaves in the row is copied into folder, so the same object
        /// saves as an update next time.
        /// </summary>
        public bool SaveFolder(FolderDO folder, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // code to check if the record already exists - we do an update, otherwise an insert
            DataTable dtFolder = null;

            if (folder.FolderID > 0)
            {
                dtFolder = GetFolderByID(folder.FolderID, dbConnection, dbTransaction);
            }
            else
            {
                string whereClause = "FolderID = -1";        // force the query to return no rows so that is just returns the DataTable object
                dtFolder = GetEmptyDataTable(TableNamesEnum.Folders, whereClause, dbConnection, dbTransaction);
            }

            bool insert = false;
            DataRow drFolder = null;
            if (dtFolder.Rows.Count == 0)
            {
                drFolder = dtFolder.NewRow();
                insert = true;
            }
            else
            {
                drFolder = dtFolder.Rows[0];
            }

            drFolder["Title"] = folder.Title;
            drFolder["FolderType"] = folder.FolderType.ToString();

            // Without a value the column is untouched: NULL on insert, which makes a root folder,
            // and on update the old parent is kept.
            if (folder.ParentFolderID.HasValue)
            {
                drFolder["ParentFolderID"] = folder.ParentFolderID;
            }

            drFolder["IsSystem"] = folder.IsSystem;
            drFolder["IsRuleBased"] = folder.IsRuleBased;
            drFolder["DisplayOrder"] = folder.DisplayOrder;
            drFolder["SQLStatement"] = folder.SQLStatement;
            drFolder["CountSQLStatement"] = folder.CountSQLStatement;

            if (insert)
            {
                // Set only on insert, in UTC; updates keep the original, and the folder getters
                // pass it through ProcessDateColumnsForFoldersTable.
                drFolder["DateCreated"] = DateTime.UtcNow;
            }

            if (insert) dtFolder.Rows.Add(drFolder);

            bool res = SaveChanges(dtFolder, TableNamesEnum.Folders.ToString(), dbConnection, dbTransaction, "FolderID");

            if (res && insert)
            {
                // Requires FolderID to hold a long after SaveChanges. Any other value turns the
                // as-cast into null and makes the (long) cast throw InvalidOperationException.
                // Skipped on update because the ID is already known.
                folder.FolderID = (long) (drFolder["FolderID"] as long?);
            }

            return res;
        }

        /// <summary>
        /// Removes one folder by ID and returns what ExecuteSQL returns. It takes no connection or
        /// transaction, so it cannot join a caller's transaction. Subfolders pointing at this ID
        /// are not touched by this statement.
        /// </summary>
        public int DeleteFolder(long folderID)
        {
            // construct the delete statement
            string deleteStatement = "DELETE FROM " + TableNamesEnum.Folders + " WHERE FolderID = @p1";
            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = folderID;
            return ExecuteSQL(deleteStatement, sqlParameters);
        }

        /// <summary>
        /// Converts UpdatedOn, which SaveInventory stamps with DateTime.UtcNow. A null table is
        /// ignored.
        /// </summary>
        private void ProcessDateColumnsForInventoryTable(DataTable dtInventory)
        {
            if (dtInventory == null) return;

            Common.UtilsType.ConvertUtcToLocalDate(dtInventory, "UpdatedOn");
        }

        /// <summary>
        /// Joins every inventory row to its product under aliases from GetTablePrefix, ordered by
        /// product title. If those prefixes were i and p, the text would read "... Inventory i LEFT
        /// OUTER JOIN Products p ON p.ProductID = i.ProductID ORDER BY p.Title". The outer join
        /// keeps inventory rows with no product, whose product columns come back NULL.
        /// </summary>
        public DataTable GetAllInventoryRecords(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // query for inventory
            string tablePrefixForProductsTable = GetTablePrefix(TableNamesEnum.Products);
            string tablePrefixForInventoryTable = GetTablePrefix(TableNamesEnum.Inventory);
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Inventory + " " + tablePrefixForInventoryTable + " LEFT OUTER JOIN " + 
                                   TableNamesEnum.Products + " " + tablePrefixForProductsTable + " ON " + tablePrefixForProductsTable + 
                                   ".ProductID = " + tablePrefixForInventoryTable + ".ProductID" + " ORDER BY " + tablePrefixForProductsTable + ".Title";

            DataTable data = ExecuteSelectSQL(sqlStatement, null, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Inventory.ToString();
            ProcessDateColumnsForInventoryTable(data);
            return data;
        }

        /// <summary>
        /// SaveInventory and DeleteInventoryForProduct both use this lookup, and both act only on
        /// the first row it returns.
        /// </summary>
        public DataTable GetInventoryByProductID(long productID,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // query for inventory
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Inventory + " WHERE ProductID = @p1";

            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = productID;

            DataTable data = ExecuteSelectSQL(sqlStatement, sqlParameters, dbConnection, dbTransaction);
            data.TableName = TableNamesEnum.Inventory.ToString();
            ProcessDateColumnsForInventoryTable(data);
            return data;
        }

        public void DeleteInventoryForProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            DataTable dtInventory = GetInventoryByProductID(productID, dbConnection, dbTransaction);
            // A product with no inventory row is a no-op. If several rows exist, only the first is
            // marked for deletion.
            if (dtInventory == null || dtInventory.Rows.Count == 0) return;

            // Delete only marks the row as Deleted in the table; nothing reaches the database
            // until SaveChanges.
            dtInventory.Rows[0].Delete();

            SaveChanges(dtInventory, TableNamesEnum.Inventory.ToString(), dbConnection, dbTransaction);
        }

        /// <summary>
        /// Upserts the inventory row for inventory.ProductID, overwriting the first existing row or
        /// adding a new one. Every quantity is copied as given, with no values derived here, and
        /// UpdatedOn gets the current UTC time. A null table ends the method silently, and
        /// SaveChanges' result is ignored.
        /// </summary>
        public void SaveInventory(InventoryDO inventory, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            DataTable dtInventory = GetInventoryByProductID(inventory.ProductID, dbConnection, dbTransaction);
            if (dtInventory == null) return;

            bool insert = false;
            DataRow drInventory = null;
            if (dtInventory.Rows.Count > 0)
            {
                drInventory = dtInventory.Rows[0];
            }
            else
            {
                drInventory = dtInventory.NewRow();
                insert = true;
            }

            drInventory["ProductID"] = inventory.ProductID;
            drInventory["QtyOpening"] = inventory.QtyOpening;
            drInventory["QtyInwards"] = inventory.QtyInwards;
            drInventory["QtySold"] = inventory.QtySold;
            drInventory["QtySoldAndShipped"] = inventory.QtySoldAndShipped;
            drInventory["QtyShippedReturned"] = inventory.QtyShippedReturned;
            drInventory["QtyInStock"] = inventory.QtyInStock;
            drInventory["QtyScheduled"] = inventory.QtyScheduled;
            drInventory["QtyActive"] = inventory.QtyActive;
            drInventory["QtyToShip"] = inventory.QtyToShip;
            drInventory["QtyAvailableToList"] = inventory.QtyAvailableToList;
            drInventory["NumListings"] = inventory.NumListings;
            drInventory["UpdatedOn"] = DateTime.UtcNow;

            if (insert) dtInventory.Rows.Add(drInventory);

            SaveChanges(dtInventory, TableNamesEnum.Inventory.ToString(), dbConnection, dbTransaction);
        }


        /// <summary>
        /// Converts the four listing date columns named in the set in one helper call. A null table
        /// is ignored. All three listing getters below call it.
        /// </summary>
        public void ProcessDateColumnsForListingTable(DataTable dtListings)
        {
            if (dtListings == null) return;

            var dateTimeColumnNamesOfInterest = new HashSet<string>();
            dateTimeColumnNamesOfInterest.Add("StartTime");
            dateTimeColumnNamesOfInterest.Add("EndTime");
            dateTimeColumnNamesOfInterest.Add("ScheduleTime");
            dateTimeColumnNamesOfInterest.Add("WLScheduleProcessedOn");

            Common.UtilsType.ConvertUtcToLocalDate(dtListings, dateTimeColumnNamesOfInterest);
        }

        public DataTable GetListingByListingID(long listingID, string viewName = null,
            bool generateColumnListOnlyForPrimaryTable = false, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // build the sql statement to fetch the listing
            string sqlStatement = GetListingsViewSQL(viewName, generateColumnListOnlyForPrimaryTable) +
                " AND " + GetTablePrefix(TableNamesEnum.Listing) + ".ListingID = @p1";

            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = listingID;

            DataTable dt = ExecuteSelectSQL(sqlStatement, sqlParameters,
                dbConnection, dbTransaction);

            ProcessDateColumnsForListingTable(dt);
            return dt;
        }

        /// <summary>
        /// Reads the Listing table directly with SELECT *, rather than the view text that
        /// GetListingByListingID builds.
        /// </summary>
        public DataTable GetListingByBTListingID(long btListingID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // build the sql statement to fetch the listing
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Listing + " WHERE BTListingID = @p1";

            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = btListingID;

            DataTable dt = ExecuteSelectSQL(sqlStatement, sqlParameters,
                dbConnection, dbTransaction);

            ProcessDateColumnsForListingTable(dt);
            return dt;
        }

        /// <summary>
        /// The eBay item ID is bound as a string. Like GetListingByBTListingID, this queries the
        /// plain Listing table and converts the listing date columns of the result.
        /// </summary>
        public DataTable GetListingByeBayItemID(string eBayItemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // build the sql statement to fetch the listing
            string sqlStatement = "SELECT * FROM " + TableNamesEnum.Listing + " WHERE eBayItemID = @p1";

            DbParameter[] sqlParameters = GetDbParameters(1);
            sqlParameters[0].Value = eBayItemID;

            DataTable dt = ExecuteSelectSQL(sqlStatement, sqlParameters,
                dbConnection, dbTransaction);

            ProcessDateColumnsForListingTable(dt);
            return dt;
        }
    }
}
