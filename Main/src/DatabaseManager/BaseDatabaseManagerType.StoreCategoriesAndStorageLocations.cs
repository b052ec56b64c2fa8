/*
 * Reads and writes the shipping service option, storage location, store category and supplier
 * tables, and adds two helpers for transaction data. Write paths share one pattern: find a
 * matching row or create a new one, copy fields from a data object into a DataRow, and pass the
 * table to SaveChanges with the identity column name so a generated key can be read back into the
 * object. Queries are parameterized, and the parameter array is filled in the same order as the @p
 * placeholders appear in the SQL text. Store categories come in as a nested tree and are stored as
 * flat rows linked by ParentCategoryID. Reading them back rebuilds each leaf's full path as one
 * name. Every method passes its optional connection and transaction through to the shared
 * execution helpers.
 */
using Main.DataObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Common;
using Common.DataObject;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Shipping Service Option

        private bool InsertShippingServiceOption(ShippingServiceOptionDOType shippingServiceOptionDO, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // When an identical option already exists, GetSameShippingServiceOption has already
            // copied its ID into the object. The method then returns true without inserting, so
            // equal options share one row.
            if (GetSameShippingServiceOption(shippingServiceOptionDO, dbConnection, dbTransaction))
            {
                return true;
            }

            // This filter is passed to GetEmptyDataTable. The table it returns is used only for
            // its columns, because the method adds exactly one new row to it and saves that row.
            string sqlRollbackString = "ShippingServiceOptionID = -1";
            DataTable dt = GetEmptyDataTable(TableNamesEnum.ShippingServiceOptions, sqlRollbackString, dbConnection, dbTransaction);
            DataRow dr = dt.NewRow();

            // Each nullable field is written as DBNull when it has no value, so the column is
            // stored as SQL NULL. ShippingService and ShipToLocation are reference values, so they
            // are copied directly without .Value.
            dr["IsDomestic"] = shippingServiceOptionDO.IsDomestic == null ? DBNull.Value : (object)shippingServiceOptionDO.IsDomestic.Value;
            dr["ExpeditedService"] = shippingServiceOptionDO.ExpeditedService == null ? DBNull.Value : (object)shippingServiceOptionDO.ExpeditedService.Value;
            dr["FreeShipping"] = shippingServiceOptionDO.FreeShipping == null ? DBNull.Value : (object)shippingServiceOptionDO.FreeShipping.Value;
            dr["ShippingInsuranceCost"] = shippingServiceOptionDO.ShippingInsuranceCost == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingInsuranceCost.Value;
            dr["ShippingService"] = shippingServiceOptionDO.ShippingService == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingService;
            dr["ShippingServiceAdditionalCost"] = shippingServiceOptionDO.ShippingServiceAdditionalCost == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingServiceAdditionalCost.Value;
            dr["ShippingServiceCost"] = shippingServiceOptionDO.ShippingServiceCost == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingServiceCost.Value;
            dr["ShippingServicePriority"] = shippingServiceOptionDO.ShippingServicePriority == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingServicePriority.Value;
            dr["ShippingSurcharge"] = shippingServiceOptionDO.ShippingSurcharge == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingSurcharge.Value;
            dr["ShippingTimeMax"] = shippingServiceOptionDO.ShippingTimeMax == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingTimeMax.Value;
            dr["ShippingTimeMin"] = shippingServiceOptionDO.ShippingTimeMin == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingTimeMin.Value;
            dr["ShipToLocation"] = shippingServiceOptionDO.ShipToLocation == null ? DBNull.Value : (object)shippingServiceOptionDO.ShipToLocation;

            dt.Rows.Add(dr);

            // Passing "ShippingServiceOptionID" as the key column lets SaveChanges return the
            // generated identity into the new row, which the next line reads.
            bool success = SaveChanges(dt, TableNamesEnum.ShippingServiceOptions.ToString(), dbConnection, dbTransaction, "ShippingServiceOptionID");

            // The ID is read back even when success is false. If the column is still DBNull, the
            // as-cast yields null and the conversion to long throws InvalidOperationException.
            shippingServiceOptionDO.ShippingServiceOptionID = (long)(dr["ShippingServiceOptionID"] as long?);

            return success;
        }

        /// <summary>
        /// Looks for a stored row whose twelve columns all equal the object's fields. If one is
        /// found, the method returns true after copying that row's ID into the object.
        /// </summary>
        private bool GetSameShippingServiceOption(ShippingServiceOptionDOType shippingServiceOptionDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // SQL "col = NULL" is never true, so a null field also adds "OR col IS NULL". For
            // example, a null IsDomestic gives "(IsDomestic = @p1 OR IsDomestic IS NULL)", which
            // matches only NULL rows. A value of true gives "(IsDomestic = @p1)", which never
            // matches a NULL row.
            string sqlSelectShippingServiceOption =
                "SELECT * FROM " + TableNamesEnum.ShippingServiceOptions.ToString() +
                " WHERE (IsDomestic = @p1" + (shippingServiceOptionDO.IsDomestic == null ? " OR IsDomestic IS NULL" : "") + ")" +
                " AND (ExpeditedService = @p2" + (shippingServiceOptionDO.ExpeditedService == null ? " OR ExpeditedService IS NULL" : "") + ")" +
                " AND (FreeShipping = @p3" + (shippingServiceOptionDO.FreeShipping == null ? " OR FreeShipping IS NULL" : "") + ")" +
                " AND (ShippingInsuranceCost = @p4" + (shippingServiceOptionDO.ShippingInsuranceCost == null ? " OR ShippingInsuranceCost IS NULL" : "") + ")" +
                " AND (ShippingService = @p5" + (shippingServiceOptionDO.ShippingService == null ? " OR ShippingService IS NULL" : "") + ")" +
                " AND (ShippingServiceAdditionalCost = @p6" + (shippingServiceOptionDO.ShippingServiceAdditionalCost == null ? " OR ShippingServiceAdditionalCost IS NULL" : "") + ")" +
                " AND (ShippingServiceCost = @p7" + (shippingServiceOptionDO.ShippingServiceCost == null ? " OR ShippingServiceCost IS NULL" : "") + ")" +
                " AND (ShippingServicePriority = @p8" + (shippingServiceOptionDO.ShippingServicePriority == null ? " OR ShippingServicePriority IS NULL" : "") + ")" +
                " AND (ShippingSurcharge = @p9" + (shippingServiceOptionDO.ShippingSurcharge == null ? " OR ShippingSurcharge IS NULL" : "") + ")" +
                " AND (ShippingTimeMax = @p10" + (shippingServiceOptionDO.ShippingTimeMax == null ? " OR ShippingTimeMax IS NULL" : "") + ")" +
                " AND (ShippingTimeMin = @p11" + (shippingServiceOptionDO.ShippingTimeMin == null ? " OR ShippingTimeMin IS NULL" : "") + ")" +
                " AND (ShipToLocation = @p12" + (shippingServiceOptionDO.ShipToLocation == null ? " OR ShipToLocation IS NULL" : "") + ")";

            // The twelve values below must stay in the same order as @p1 through @p12 in the
            // query. Adding a column means updating the query, this count and the fill order
            // together.
            int numParameters = 12;
            DbParameter[] parameters = GetDbParameters(numParameters);
            int counter = 0;

            parameters[counter++].Value = shippingServiceOptionDO.IsDomestic == null ? DBNull.Value : (object)shippingServiceOptionDO.IsDomestic.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ExpeditedService == null ? DBNull.Value : (object)shippingServiceOptionDO.ExpeditedService.Value;
            parameters[counter++].Value = shippingServiceOptionDO.FreeShipping == null ? DBNull.Value : (object)shippingServiceOptionDO.FreeShipping.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingInsuranceCost == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingInsuranceCost.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingService == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingService;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingServiceAdditionalCost == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingServiceAdditionalCost.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingServiceCost == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingServiceCost.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingServicePriority == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingServicePriority.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingSurcharge == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingSurcharge.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingTimeMax == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingTimeMax.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShippingTimeMin == null ? DBNull.Value : (object)shippingServiceOptionDO.ShippingTimeMin.Value;
            parameters[counter++].Value = shippingServiceOptionDO.ShipToLocation == null ? DBNull.Value : (object)shippingServiceOptionDO.ShipToLocation;

            DataTable dtSelect = ExecuteSelectSQL(sqlSelectShippingServiceOption, parameters, dbConnection, dbTransaction);

            // A null or empty result means no match. The object's ID is left unchanged and the
            // caller inserts a new row.
            if (dtSelect == null || dtSelect.Rows.Count == 0)
            {
                return false;
            }

            // If several rows match, only the first returned row's ID is used.
            ShippingServiceOptionDOType selectedShippingServiceOptionDO = CreateDO<ShippingServiceOptionDOType>(dtSelect.Rows[0]);
            shippingServiceOptionDO.ShippingServiceOptionID = selectedShippingServiceOptionDO.ShippingServiceOptionID;

            return true;
        }

        /// <summary>
        /// Returns every shipping service option row with no filter and no ordering.
        /// </summary>
        public DataTable GetAllShippingServiceOptions(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ShippingServiceOptions;
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            return dt;
        }
        #endregion

        #region Storage Location
        /// <summary>
        /// Finds the row to update by LocationID first, then by the Country, PostalCode and
        /// Location combination. If neither finds a row, a new one is inserted. Both lookups are
        /// called without the connection and transaction arguments, so they run with those
        /// parameters' defaults.
        /// </summary>
        public void SaveStorageLocation(StorageLocationDO storageLocationDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            DataTable dtRetrievedStorageLocation = GetStorageLocationByID(storageLocationDO.LocationID);
            if (dtRetrievedStorageLocation == null || dtRetrievedStorageLocation.Rows.Count == 0)
            {
                dtRetrievedStorageLocation = GetStorageLocation(storageLocationDO.Country, storageLocationDO.PostalCode, storageLocationDO.Location);
            }

            DataRow dr;
            bool isNew = false;
            // A match found by either lookup supplies the stored LocationID. The object therefore
            // carries the existing key even when it was matched only by its address fields.
            if (dtRetrievedStorageLocation != null && dtRetrievedStorageLocation.Rows.Count > 0)
            {
                dr = dtRetrievedStorageLocation.Rows[0];
                storageLocationDO.LocationID = (long)(dr["LocationID"] as long?);
            }
            else
            {
                // With no match, the new row is created from the empty result of the second
                // lookup, which already has the StorageLocations columns.
                dr = dtRetrievedStorageLocation.NewRow();
                isNew = true;
            }

            dr["LocationName"] = storageLocationDO.LocationName;
            dr["Country"] = storageLocationDO.Country;
            dr["PostalCode"] = storageLocationDO.PostalCode;
            dr["Location"] = storageLocationDO.Location;

            if (isNew)
            {
                dtRetrievedStorageLocation.Rows.Add(dr);
            }

            // The generated LocationID is copied back only for an inserted row whose save
            // succeeded. An updated row already had its ID set above.
            if (SaveChanges(dtRetrievedStorageLocation, TableNamesEnum.StorageLocations.ToString(), dbConnection, dbTransaction, "LocationID") &&
                isNew)
                storageLocationDO.LocationID = (long)(dr["LocationID"] as long?);
        }


        public DataTable GetAllStorageLocations(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Rows are sorted by LocationName, and the table is named StorageLocations before it
            // is returned.
            string sql = "SELECT * FROM " + TableNamesEnum.StorageLocations + " ORDER BY LocationName";
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            dt.TableName = TableNamesEnum.StorageLocations.ToString();
            return dt;
        }

        /// <summary>
        /// Returns zero or one row for the given LocationID, in a table named StorageLocations.
        /// </summary>
        public DataTable GetStorageLocationByID(long locationID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.StorageLocations + " WHERE LocationID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = locationID;

            DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            dt.TableName = TableNamesEnum.StorageLocations.ToString();
            return dt;
        }

        public DataTable GetStorageLocation(string country, string postalCode, string location, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.StorageLocations + " WHERE Country = @p1";
            int numParameters = 1;
            if (postalCode != null)
            {
                // The placeholder number is computed before the count increases. Placeholders
                // therefore stay consecutive whichever arguments are null: @p2 belongs to the
                // first non-null optional argument.
                sql += " AND PostalCode = @p" + (numParameters + 1);
                numParameters++;
            }
            else
            {
                sql += " AND (PostalCode IS NULL OR PostalCode = '')";
            }

            if (location != null)
            {
                sql += " AND Location = @p" + (numParameters + 1);
                numParameters++;
            }
            else
            {
                sql += " AND (Location IS NULL OR Location = '')";
            }

            DbParameter[] parameters = GetDbParameters(numParameters);

            // The fill order mirrors the order in which placeholders were appended. A skipped
            // argument consumes no slot.
            int counter = 0;
            parameters[counter++].Value = country;
            if (postalCode != null)
            {
                parameters[counter++].Value = postalCode;
            }
            if (location != null)
            {
                parameters[counter++].Value = location;
            }

            DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);

            dt.TableName = TableNamesEnum.StorageLocations.ToString();
            return dt;
        }
        #endregion

        #region Store Category

        /// <summary>
        /// Only rows for the given eBayUserID are read and flattened together.
        /// </summary>
        public DataTable GetStoreCategories(string eBayUserID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // All of the user's category rows are loaded first, because the path walk below looks
            // up parents within this same table.
            string sql = "SELECT * FROM " + TableNamesEnum.StoreCategories + " WHERE eBayUserID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = eBayUserID;
            DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            dt.TableName = TableNamesEnum.StoreCategories.ToString();

            // Ancestor rows are collected here and removed only after the loop. Removing rows from
            // dt.Rows while it is being enumerated would throw InvalidOperationException.
            HashSet<DataRow> drsToDelete = new HashSet<DataRow>();
            foreach (DataRow dr in dt.Rows)
            {
                long categoryID = (long)(dr["CategoryID"] as long?);
                // A row with any child is skipped. Only leaves are renamed and kept, and a
                // top-level category with no children keeps its plain name.
                DataRow[] childDrs = dt.Select(String.Format("ParentCategoryID = {0}", categoryID));
                if (childDrs != null && childDrs.Length > 0)
                {
                    continue;
                }

                DataRow curDr = dr;
                // Walks from the leaf up to its root and prefixes each ancestor's name. Example: 1
                // "Tools" (no parent), 2 "Hand" (parent 1), 3 "Saws" (parent 2) leaves only row 3,
                // named "Tools -> Hand -> Saws". Rows 1 and 2 are removed.
                while (curDr["ParentCategoryID"] != DBNull.Value)
                {
                    long parentCategoryID = (long)(curDr["ParentCategoryID"] as long?);
                    // Every ParentCategoryID must have a row among this user's rows. Otherwise the
                    // Select returns an empty array and indexing [0] throws.
                    DataRow parentDr = dt.Select(String.Format("CategoryID = {0}", parentCategoryID))[0];
                    // Parent names are never renamed themselves, because non-leaf rows are
                    // skipped. The prefixes therefore always use the original stored names.
                    dr["Name"] = parentDr["Name"] + " -> " + dr["Name"];
                    if (!drsToDelete.Contains(parentDr))
                    {
                        // An ancestor shared by several leaves is collected only once, so it is
                        // removed only once.
                        drsToDelete.Add(parentDr);
                    }
                    curDr = parentDr;
                }
            }

            foreach (DataRow dr in drsToDelete)
            {
                dt.Rows.Remove(dr);
            }

            return dt;
        }

        /// <summary>
        /// Merges a nested category tree for one user into the StoreCategories rows. Existing rows
        /// are matched by CategoryID and updated, and unknown categories are added. Timing and
        /// input details are recorded in mySqlResponse. The method returns false if any step
        /// throws.
        /// </summary>
        public bool SaveStoreCategories(out MySqlResponseType mySqlResponse, string eBayUserID, eBayAPIManager.ebaySvc.StoreCustomCategoryType[] storeCategories, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveStoreCategories;
            mySqlResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID);
            // This runs before the try block. A null storeCategories array therefore throws
            // NullReferenceException to the caller instead of reaching HandleException.
            mySqlResponse.PerformanceDataObject.AddInput("Number of Categories to save", storeCategories.Length.ToString());
            DateTime startTime = DateTime.UtcNow;
            bool success = false;
  
            try
            {
                string sqlSelectStoreCategories = "SELECT * FROM " + TableNamesEnum.StoreCategories + " WHERE eBayUserID = @p1";
                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = eBayUserID;

                DataTable dtStoreCategories = ExecuteSelectSQL(sqlSelectStoreCategories, parameters, dbConnection, dbTransaction);
                // Adds a working marker column to the loaded rows. Every category present in the
                // input, at any depth, has it set to false.
                DataColumn dcIsDeleted = AddDeletedColumnToTable(dtStoreCategories);

                foreach (eBayAPIManager.ebaySvc.StoreCustomCategoryType storeCategory in storeCategories)
                {
                    // Top-level categories are matched only within this user's loaded rows.
                    DataRow[] drs = dtStoreCategories.Select(String.Format("CategoryID = {0}", storeCategory.CategoryID));

                    bool isNew = false;
                    DataRow dr;
                    if (drs != null && drs.Length > 0)
                    {
                        dr = drs[0];
                    }
                    else
                    {
                        dr = dtStoreCategories.NewRow();
                        isNew = true;
                    }

                    dr[dcIsDeleted] = false;
                    dr["eBayUserID"] = eBayUserID;
                    dr["CategoryID"] = storeCategory.CategoryID;
                    dr["Name"] = storeCategory.Name;
                    if (storeCategory.OrderSpecified)
                    {
                        dr["Order"] = storeCategory.Order;
                    }
                    else
                    {
                        dr["Order"] = DBNull.Value;
                    }

                    // Input categories at this level are roots, so any previous parent link is
                    // cleared. The child pass below sets the links for nested categories.
                    dr["ParentCategoryID"] = DBNull.Value;

                    if (isNew)
                    {
                        dtStoreCategories.Rows.Add(dr);
                    }
                }

                // Children are processed in a second pass. ProcessStoreChildCategories looks up
                // its parent row with Select(...)[0], and that lookup only works once every
                // top-level row has been added.
                foreach (eBayAPIManager.ebaySvc.StoreCustomCategoryType storeCategory in storeCategories)
                {
                    if (storeCategory.ChildCategory != null)
                    {
                        ProcessStoreChildCategories(dtStoreCategories, storeCategory.CategoryID, storeCategory.ChildCategory);
                    }
                }

                // The marker column is removed before saving so that only real table columns reach
                // SaveChanges.
                RemoveDeletedColumnFromTable(dtStoreCategories, dcIsDeleted);
                // No identity column is named because every CategoryID is taken from the input
                // rather than generated. There is nothing to read back.
                success = SaveChanges(dtStoreCategories, TableNamesEnum.StoreCategories.ToString(), dbConnection, dbTransaction, "");
            }
            catch (Exception ex)
            {
                // The exception is passed to HandleException and not rethrown. success stays
                // false, so the caller sees the failure only through the return value.
                HandleException(ex);
            }
            finally
            {
                // Runs in finally so the elapsed time is recorded whether the save succeeded or
                // threw.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }

            return success;
        }

        /// <summary>
        /// Walks the child tree depth first and creates or updates one row per child linked to
        /// parentCategoryID. The parent's row must already be in dataTable, or the [0] lookup
        /// throws. A new child is added before recursing so that its own children can find it.
        /// </summary>
        private void ProcessStoreChildCategories(DataTable dataTable, long parentCategoryID, eBayAPIManager.ebaySvc.StoreCustomCategoryType[] storeChildCategories)
        {
            DataRow drParentCategory = dataTable.Select(String.Format("CategoryID = {0}", parentCategoryID))[0];

            foreach (eBayAPIManager.ebaySvc.StoreCustomCategoryType childCategory in storeChildCategories)
            {
                // Children are matched by CategoryID across the whole table, so a category that
                // moved under a different parent reuses its existing row.
                DataRow[] childDrs = dataTable.Select(String.Format("CategoryID = {0}", childCategory.CategoryID));

                DataRow dr;
                if (childDrs == null || childDrs.Length == 0)
                {
                    dr = dataTable.NewRow();
                    // A new child row copies eBayUserID from its parent row, because this method
                    // does not receive the user ID. Existing rows keep their stored value.
                    dr["eBayUserID"] = drParentCategory["eBayUserID"];
                    dr["CategoryID"] = childCategory.CategoryID;
                    dr["Name"] = childCategory.Name;
                    if (childCategory.OrderSpecified)
                    {
                        dr["Order"] = childCategory.Order;
                    }
                    else
                    {
                        dr["Order"] = DBNull.Value;
                    }

                    dataTable.Rows.Add(dr);
                }
                else
                {
                    dr = childDrs[0];
                    dr["Name"] = childCategory.Name;
                    dr["Order"] = childCategory.OrderSpecified ? (object)childCategory.Order : DBNull.Value;
                }

                // Set in both branches so that a moved category gets its new parent.
                dr["ParentCategoryID"] = parentCategoryID;
                // Relies on the marker column added in SaveStoreCategories being named IsDeleted.
                // Setting an unknown column name would throw ArgumentException.
                dr["IsDeleted"] = false;

                if (childCategory.ChildCategory != null)
                {
                    ProcessStoreChildCategories(dataTable, childCategory.CategoryID, childCategory.ChildCategory);
                }
            }
        }
        #endregion
        #region Supplier

        /// <summary>
        /// Returns every supplier row, sorted by SupplierName.
        /// </summary>
        public DataTable GetAllSuppliers(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Suppliers + " ORDER BY SupplierName";
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            return dt;
        }

        /// <summary>
        /// Returns zero or one row matching the given SupplierID.
        /// </summary>
        public DataTable GetSupplierByID(long supplierID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Suppliers + " WHERE SupplierID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = supplierID;

            DataTable dt = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            return dt;
        }

        /// <summary>
        /// Finds suppliers by BTSupplierID rather than by SupplierID. An empty table means there is
        /// no match.
        /// </summary>
        internal DataTable GetSupplierByBTSupplierID(long btSupplierID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Suppliers + " WHERE BTSupplierID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = btSupplierID;

            DataTable dtSelect = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            return dtSelect;
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// A null table is ignored. Otherwise the three timestamp columns named below are passed to
        /// the shared UTC-to-local conversion, and other columns are untouched.
        /// </summary>
        public void ProcessDateColumnsForTransactionsTable(DataTable dtTransactions)
        {
            if (dtTransactions == null)
            {
                return;
            }

            HashSet<string> columnsToConvert = new HashSet<string>();
            columnsToConvert.Add("InvoiceSentTime");
            columnsToConvert.Add("CreatedDate");
            columnsToConvert.Add("Status_LastTimeModified");
            Common.UtilsType.ConvertUtcToLocalDate(dtTransactions, columnsToConvert);
        }

        /// <summary>
        /// Returns -1 when the query yields no table or no row. It returns 0 when SUM gives NULL,
        /// which happens when no transaction has this ItemID. Otherwise it returns the total: rows
        /// purchasing 2 and 3 give 5.
        /// </summary>
        public int GetQuantitySoldForItem(string eBayItemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSQLForSum = "SELECT SUM(QuantityPurchased) FROM " + TableNamesEnum.Transactions + " WHERE ItemID = @p1";
            DbParameter[] parametersForSum = GetDbParameters(1);
            parametersForSum[0].Value = eBayItemID;
            DataTable result = ExecuteSelectSQL(sqlSQLForSum, parametersForSum, dbConnection, dbTransaction);

            if (result == null || result.Rows.Count == 0)
            {
                return -1;
            }

            if (result.Rows[0][0] != DBNull.Value)
            {
                // Convert.ToInt32 throws OverflowException if the database returns a total outside
                // the int range.
                return Convert.ToInt32(result.Rows[0][0]);
            }

            return 0;
        }
        #endregion
    }
}
