/*
 * Reads and writes eBay reference data for one site at a time: category mappings, category
 * specifics names and values, charities, and vehicle compatibility search names, values and their
 * data versions. Most save methods follow one sequence: select the site's stored rows into a
 * DataTable, add a temporary deletion column, upsert one row per incoming data object through a
 * key filter, drop the column and hand the table to SaveChanges. Every public save fills an out
 * MySqlResponseType with the entity name, its inputs and the elapsed milliseconds, set in a
 * finally block, and returns false after an exception reaches HandleException. The compatibility
 * names and values saves open their own connection and transaction and commit only when the inner
 * save reports success, while the other methods use the connection and transaction the caller
 * passes.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using Main;
using Main.DataObject;

#endregion

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region eBaySite

        #region Category Mappings

        /// <summary>
        /// Upserts the site's old-to-new category mappings. It loads every stored mapping for the
        /// site, keys the table on (SiteID, OldCategoryID) and applies each data object through
        /// UpdateDataTable_eBayCategoryMappings. It then passes the table to SaveChanges under the
        /// caller's connection and transaction, either of which may be null. The result is whatever
        /// SaveChanges returns, or false when any step throws.
        /// </summary>
        public bool SaveCategoryMappings(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, MyObservableCollection<eBayCategoryMappingsDOType> dataObjs,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            // Created before the try because the finally block writes the elapsed time into it,
            // whichever path the method takes.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCategoryMappings;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Number of Category Mappings", dataObjs.Count.ToString());
            // Timing starts after the inputs are recorded and is subtracted from UtcNow in the
            // finally block. The total therefore covers the select, the row updates and
            // SaveChanges, even when one of them throws.
            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            bool saveSucessfull = false;
            try
            {
                // The site code is bound as @p1 rather than joined into the SQL; only the table
                // name is concatenated.
                string commandText = "SELECT * FROM " + TableNamesEnum.eBayCategoryMappings + " WHERE SiteID = @p1";

                System.Data.Common.DbParameter[] dbParameters = GetDbParameters(1); /* Number of parameters required */
                dbParameters[0].Value = siteCode.ToString();

                DataTable datatable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

                // Set primary key for the DataTable so that these are returned as a collection of DataRows which we can work on
                DataColumn[] key = new DataColumn[2];
                // Assigning PrimaryKey requires the selected rows to be unique on (SiteID,
                // OldCategoryID). Duplicates make the assignment throw, which lands in the catch,
                // and the method then returns false.
                key[0] = datatable.Columns["SiteID"];
                key[1] = datatable.Columns["OldCategoryID"];
                datatable.PrimaryKey = key;

                // Add a column for deletion
                DataColumn dataColumnForDelete = AddDeletedColumnToTable(datatable);

                // Each data object either updates the row with the same OldCategoryID or appends a
                // new one. Two objects with the same OldCategoryID reach the same row, because
                // Select also sees rows added earlier in this loop, so the later NewCategoryID
                // wins.
                foreach (eBayCategoryMappingsDOType eBayCategoryMappingDO in dataObjs)
                {
                    UpdateDataTable_eBayCategoryMappings(siteCode, datatable, eBayCategoryMappingDO);
                }

                // Remove the deleted column
                RemoveDeletedColumnFromTable(datatable, dataColumnForDelete);

                // At this point every row matched or added by the loop has IsDeleted set to false.
                // Rows that no data object matched keep their original deletion-column value,
                // which RemoveDeletedColumnFromTable deals with before the table is written.
                saveSucessfull = SaveChanges(datatable, TableNamesEnum.eBayCategoryMappings.ToString(), dbConnection, dbTransaction);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }

            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }

            return (saveSucessfull);
        }

        /// <summary>
        /// Finds the row for this site and OldCategoryID with a DataTable.Select filter, or creates
        /// one, then writes SiteID, OldCategoryID and NewCategoryID and clears IsDeleted. The
        /// IsDeleted column must already exist, so callers add it first. Example: site US and
        /// OldCategoryID 123 give the filter SiteID = 'US' AND OldCategoryID = '123'; with no
        /// match, a new row is built and appended.
        /// </summary>
        private void UpdateDataTable_eBayCategoryMappings(SiteCodeType siteCode, DataTable dataTable, eBayCategoryMappingsDOType eBayCategoryMappingDO)
        {
            string oldCategoryID = eBayCategoryMappingDO.OldCategoryID;

            // This will return only one data row
            DataRow[] rows = dataTable.Select(String.Format("SiteID = '{0}' AND OldCategoryID = '{1}'", siteCode.ToString(), oldCategoryID));

            /* Update this row */
            DataRow row;
            // A new row is appended only after all its columns are set. This way the key columns
            // already hold the site and category when Rows.Add checks the primary key.
            bool isNewRow = false;
            if (rows.Length > 0)
            {
                row = rows[0];
            }
            else
            {
                /* Add a new row to the DataTable */
                row = dataTable.NewRow();
                isNewRow = true;
            }

            // Matched rows and new rows alike get false, which sets them apart from stored rows
            // that no incoming object touched.
            row["IsDeleted"] = false; // Ensure row is not marked for deletion

            row["SiteID"] = siteCode.ToString();
            row["OldCategoryID"] = eBayCategoryMappingDO.OldCategoryID;
            row["NewCategoryID"] = eBayCategoryMappingDO.NewCategoryID;

            if (isNewRow)
            {
                dataTable.Rows.Add(row);
            }
        }

        #endregion

        #region Category Specifics

        /// <summary>
        /// Writes caller-built names and values tables on one fresh connection: names first, then
        /// values only when the names save returned true. No transaction is passed to either save,
        /// so each SaveChanges call stands on its own. Both tables must carry an IsDeleted column,
        /// which the helpers read to delete flagged rows.
        /// </summary>
        public bool SaveCategorySpecifics(out MySqlResponseType mySqlResponse, System.Data.DataTable dtCategorySpecificsNames, System.Data.DataTable dtCategorySpecificsValues)
        {
            System.Data.Common.DbConnection dbConnection;
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCategorySpecifics;
            mySqlResponse.PerformanceDataObject.AddInput("Number of Names", dtCategorySpecificsNames.Rows.Count.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Number of Values", dtCategorySpecificsValues.Rows.Count.ToString());
            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            bool saveSucessfull = false;

            try
            {
                // The connection is disposed when the using block ends, before the return, while
                // the finally block still records the elapsed time.
                using (dbConnection = GetConnection())
                {
                    saveSucessfull = SaveCategorySpecificsNames(dtCategorySpecificsNames, dbConnection, null);

                    if (saveSucessfull)
                    {
                        saveSucessfull = SaveCategorySpecificsValues(dtCategorySpecificsValues, dbConnection, null);
                    }
                }

                // Returning inside the try still runs the finally block, so TotalExecutionTimeInMS
                // is set on success too. The trailing return false is reached only after an
                // exception.
                return (saveSucessfull);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }

            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }

            return (false);
        }

        /// <summary>
        /// Selects category specifics names for a site, narrowed to one category when categoryID is
        /// not blank, and runs LastUpdatedTime through ConvertUtcToLocalDate before returning.
        /// Returns null when the query or the conversion throws.
        /// </summary>
        public System.Data.DataTable GetCategorySpecificsNames(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string categoryID = null,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCategorySpecificsNames;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            // A blank category is recorded as Not specified, matching the branch below that then
            // filters on the site alone.
            mySqlResponse.PerformanceDataObject.AddInput("Category ID", string.IsNullOrWhiteSpace(categoryID) ? "Not specified" : categoryID.ToString());

            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            try
            {
                string commandText = string.Empty;
                System.Data.Common.DbParameter[] dbParameters = null;
                // If category ID is given, get only for this category
                if (string.IsNullOrWhiteSpace(categoryID))
                {
                    // Blank means null, empty or only whitespace, per string.IsNullOrWhiteSpace. A
                    // category made of spaces therefore returns every name for the site.
                    commandText = "SELECT * FROM " + TableNamesEnum.eBayCategorySpecificsNames + " WHERE SiteID = @p1";

                    dbParameters = GetDbParameters(1); /* Number of parameters required */
                    dbParameters[0].Value = siteCode.ToString();
                }
                else
                {
                    commandText = "SELECT * FROM " + TableNamesEnum.eBayCategorySpecificsNames + " WHERE SiteID = @p1 AND CategoryID = @p2";

                    dbParameters = GetDbParameters(2); /* Number of parameters required */
                    dbParameters[0].Value = siteCode.ToString();
                    dbParameters[1].Value = categoryID;
                }

                System.Data.DataTable dataTable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

                // Applied to the returned table in place. SaveCategorySpecificsNames calls
                // ConvertLocalToUtcDate on the same column before writing, so the two form a pair.
                Common.UtilsType.ConvertUtcToLocalDate(dataTable, "LastUpdatedTime");

                return (dataTable);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }

            return (null);
        }

        /// <summary>
        /// Turns every row whose IsDeleted value is true into a pending delete, then runs
        /// LastUpdatedTime through ConvertLocalToUtcDate and writes the table with SaveChanges.
        /// Every row must hold a value Convert.ToBoolean accepts, since DBNull makes it throw.
        /// </summary>
        private bool SaveCategorySpecificsNames(DataTable dtCategorySpecifics, System.Data.Common.DbConnection dbConnection, System.Data.Common.DbTransaction dbTransaction)
        {
            // Save Category Specifics
            DataColumn isDeletedColumn = dtCategorySpecifics.Columns["IsDeleted"];
            // Loops over a copied list because Delete on a row still in the Added state removes it
            // from Rows. Enumerating the live collection would then fail.
            foreach (DataRow dataRow in dtCategorySpecifics.Rows.Cast<DataRow>().ToList())
            {
                if (Convert.ToBoolean(dataRow[isDeletedColumn]))
                {
                    dataRow.Delete();
                }
            }
            Common.UtilsType.ConvertLocalToUtcDate(dtCategorySpecifics, "LastUpdatedTime");
            return (SaveChanges(dtCategorySpecifics, TableNamesEnum.eBayCategorySpecificsNames.ToString(), dbConnection, dbTransaction));
        }

        /// <summary>
        /// Selects category specifics values with one of three filters: site only when categoryID
        /// is blank, site and category when name is blank, and site, category and [Name] otherwise.
        /// A name given without a category is ignored. Every branch is sorted by [Name] then
        /// [Value], and the method returns null when the query throws.
        /// </summary>
        public DataTable GetCategorySpecificsValues(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string categoryID = null, string name = null,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCategorySpecificsValues;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            // Only the category is recorded as input; the name filter does not appear in the
            // performance data.
            mySqlResponse.PerformanceDataObject.AddInput("Category ID", string.IsNullOrWhiteSpace(categoryID) ? "Not specified" : categoryID.ToString());

            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            try
            {
                string commandText = string.Empty;
                System.Data.Common.DbParameter[] dbParameters = null;
                // If category ID is given, get only for this category
                if (string.IsNullOrWhiteSpace(categoryID))
                {
                    commandText = "SELECT * FROM " + TableNamesEnum.eBayCategorySpecificsValues + " WHERE SiteID = @p1";

                    dbParameters = GetDbParameters(1); /* Number of parameters required */
                    dbParameters[0].Value = siteCode.ToString();
                }
                else if (string.IsNullOrWhiteSpace(name))
                {
                    commandText = "SELECT * FROM " + TableNamesEnum.eBayCategorySpecificsValues + " WHERE SiteID = @p1 AND CategoryID = @p2";

                    dbParameters = GetDbParameters(2); /* Number of parameters required */
                    dbParameters[0].Value = siteCode.ToString();
                    dbParameters[1].Value = categoryID;
                }
                else
                {
                    commandText = "SELECT * FROM " +
                                  TableNamesEnum.eBayCategorySpecificsValues + " WHERE SiteID = @p1 AND CategoryID = @p2 AND [Name] = @p3";

                    dbParameters = GetDbParameters(3); /* Number of parameters required */
                    dbParameters[0].Value = siteCode.ToString();
                    dbParameters[1].Value = categoryID;
                    dbParameters[2].Value = name;
                }
                // Appended after the WHERE clause of whichever branch ran, so all three queries
                // share the same sort.
                commandText += " ORDER BY [Name], [Value]";
                System.Data.DataTable dataTable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

                return (dataTable);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }
            return (null);
        }

        /// <summary>
        /// Marks flagged rows for deletion the same way SaveCategorySpecificsNames does, but
        /// converts no dates before calling SaveChanges.
        /// </summary>
        private bool SaveCategorySpecificsValues(DataTable dtCategorySpecificsValues, System.Data.Common.DbConnection dbConnection, System.Data.Common.DbTransaction dbTransaction)
        {
            // Save Category Specifics
            DataColumn isDeletedColumn = dtCategorySpecificsValues.Columns["IsDeleted"];
            // The ToList copy keeps Delete from changing the collection being looped over when a
            // row is still in the Added state.
            foreach (DataRow dataRow in dtCategorySpecificsValues.Rows.Cast<DataRow>().ToList())
            {
                if (Convert.ToBoolean(dataRow[isDeletedColumn]))
                {
                    dataRow.Delete();
                }
            }
            return (SaveChanges(dtCategorySpecificsValues, TableNamesEnum.eBayCategorySpecificsValues.ToString(), dbConnection, dbTransaction));
        }

        /// <summary>
        /// Selects the values whose ParentName and ParentValue match a given parent within one site
        /// and category, ordered by Value. There is no try block and no performance data here, so
        /// exceptions from ExecuteSelectSQL reach the caller and its table is returned as is.
        /// </summary>
        public DataTable GetChildCISValues(SiteCodeType siteCode, string categoryID, string parentName, string parentValue,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            string commandText = "SELECT * FROM " + TableNamesEnum.eBayCategorySpecificsValues + 
                " WHERE SiteID = @p1 AND CategoryID = @p2 AND ParentName = @p3 AND ParentValue = @p4 ORDER BY Value";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(4); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = categoryID;
            dbParameters[2].Value = parentName;
            dbParameters[3].Value = parentValue;

            System.Data.DataTable dataTable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

            return (dataTable);
        }

        #endregion

        /// <summary>
        /// Upserts the site's charities keyed on (SiteID, CharityID). It follows the same select,
        /// flag, update and SaveChanges sequence as SaveCategoryMappings, with
        /// UpdateDataTable_Charities copying each data object's fields. Returns false when any step
        /// throws, including a PrimaryKey assignment over duplicate stored keys.
        /// </summary>
        public bool SaveCharities(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, MyObservableCollection<eBayCharityDOType> eBayCharityDOs,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCharities;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Number of Charities to save", eBayCharityDOs.Count.ToString());
            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            bool saveSucessfull = false;
            try
            {
                string commandText = "SELECT * FROM " + TableNamesEnum.eBayCharities + " WHERE SiteID = @p1";

                System.Data.Common.DbParameter[] dbParameters = GetDbParameters(1); /* Number of parameters required */
                dbParameters[0].Value = siteCode.ToString();

                DataTable datatable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

                // Set primary key for the DataTable so that these are returned as a collection of DataRows which we can work on
                DataColumn[] key = new DataColumn[2];
                key[0] = datatable.Columns["SiteID"];
                key[1] = datatable.Columns["CharityID"];
                datatable.PrimaryKey = key;

                // Add a column for deletion
                DataColumn dataColumnForDelete = AddDeletedColumnToTable(datatable);

                // Charities that share a CharityID resolve to one row, and the last one in the
                // collection sets its columns.
                foreach (eBayCharityDOType eBayCharityDO in eBayCharityDOs)
                {
                    UpdateDataTable_Charities(siteCode, datatable, eBayCharityDO);
                }

                // Remove the deleted column
                RemoveDeletedColumnFromTable(datatable, dataColumnForDelete);

                saveSucessfull = SaveChanges(datatable, TableNamesEnum.eBayCharities.ToString(), dbConnection, dbTransaction);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }

            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }

            return (saveSucessfull);
        }

        /// <summary>
        /// Locates or creates the row for this site and CharityID, then overwrites every charity
        /// column from the data object and clears IsDeleted. As with the mappings, a new row joins
        /// the table only after its key columns are filled.
        /// </summary>
        private void UpdateDataTable_Charities(SiteCodeType siteCode, DataTable dataTable, eBayCharityDOType eBayCharityDO)
        {
            string charityID = eBayCharityDO.CharityID;

            // This will return only one data row
            DataRow[] rows = dataTable.Select(String.Format("SiteID = '{0}' AND CharityID = '{1}'", siteCode.ToString(), charityID));

            /* Update this row */
            DataRow row;
            bool isNewRow = false;
            if (rows.Length > 0)
            {
                row = rows[0];
            }
            else
            {
                /* Add a new row to the DataTable */
                row = dataTable.NewRow();
                isNewRow = true;
            }

            row["IsDeleted"] = false; // Ensure row is not marked for deletion

            row["SiteID"] = siteCode;
            row["CharityID"] = eBayCharityDO.CharityID;
            row["CharityDomain1"] = eBayCharityDO.CharityDomain1;
            row["CharityDomain2"] = eBayCharityDO.CharityDomain2;
            row["CharityDomain3"] = eBayCharityDO.CharityDomain3;
            row["CharityRegion"] = eBayCharityDO.CharityRegion;
            row["Description"] = eBayCharityDO.Description;
            row["ExternalID"] = eBayCharityDO.ExternalID;
            row["LogoURL"] = eBayCharityDO.LogoURL;
            row["LogoURLSelling"] = eBayCharityDO.LogoURLSelling;
            row["Mission"] = eBayCharityDO.Mission;
            row["Name"] = eBayCharityDO.Name;
            row["ShowMultipleDonationAmountInCheckout"] = eBayCharityDO.ShowMultipleDonationAmountInCheckout;
            row["PopularityIndex"] = eBayCharityDO.PopularityIndex;
            row["EIN"] = eBayCharityDO.EIN;
            // ToUniversalTime shifts a local time to UTC and leaves a value whose Kind is Utc
            // unchanged. A value with Kind Unspecified is treated as local and shifted by the
            // machine's offset.
            row["LastUpdatedOn"] = eBayCharityDO.LastUpdatedOn.ToUniversalTime();

            if (isNewRow)
            {
                dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Records the names and values version strings for one site and vehicle type in a single
        /// row, inserting the row when absent. The table is keyed on (SiteID,
        /// CompatibleVehicleType), and no deletion column is added, so this save marks no rows for
        /// removal. Returns the SaveChanges result, or false after an exception.
        /// </summary>
        public bool SaveeBayCompatibilitySearchDataVersion(out MySqlResponseType mySqlResponse, SiteCodeType siteCode,
            string compatibleVehicleType, string namesVersionPerApi, string valuesVersionPerApi,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCompatibilitySearchDataVersion;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Compatible Vehicle Type", compatibleVehicleType);
            mySqlResponse.PerformanceDataObject.AddInput("Names Version Per Api", namesVersionPerApi);
            mySqlResponse.PerformanceDataObject.AddInput("Values Version Per Api", valuesVersionPerApi);
            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            bool saveSucessfull = false;
            try
            {
                string commandText = "SELECT * FROM " + TableNamesEnum.eBayCompatibilitySearchDataVersion + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2";

                System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
                dbParameters[0].Value = siteCode.ToString();
                dbParameters[1].Value = compatibleVehicleType;

                System.Data.DataTable datatable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

                // Set primary key for the DataTable so that these are returned as a collection of DataRows which we can work on
                DataColumn[] key = new DataColumn[2];
                key[0] = datatable.Columns["SiteID"];
                key[1] = datatable.Columns["CompatibleVehicleType"];
                datatable.PrimaryKey = key;

                UpdateDataTable_eBayCompatibilitySearchDataVersion(siteCode, compatibleVehicleType, datatable, namesVersionPerApi, valuesVersionPerApi);

                saveSucessfull = SaveChanges(datatable, TableNamesEnum.eBayCompatibilitySearchDataVersion.ToString(), dbConnection, dbTransaction);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }

            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }

            return (saveSucessfull);
        }

        /// <summary>
        /// Takes the first row because the select filters on both key columns, and the primary key
        /// set by the caller limits the result to at most one row. When there is none, a new row is
        /// built and appended after its columns are filled.
        /// </summary>
        private void UpdateDataTable_eBayCompatibilitySearchDataVersion(SiteCodeType siteCode, string compatibleVehicleType, DataTable dataTable, string namesVersionPerApi, string valuesVersionPerApi)
        {
            // This will return only one row row
            /* Update this row */
            DataRow row;
            bool isNewRow = false;
            if (dataTable.Rows.Count > 0)
            {
                row = dataTable.Rows[0];
            }
            else
            {
                /* Add a new row to the DataTable */
                row = dataTable.NewRow();
                isNewRow = true;
            }

            row["SiteID"] = siteCode.ToString();
            row["CompatibleVehicleType"] = compatibleVehicleType;

            row["NamesVersion"] = namesVersionPerApi;
            row["ValuesVersion"] = valuesVersionPerApi;

            if (isNewRow)
            {
                dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns NamesVersion and ValuesVersion for the site and vehicle type, or null when no
        /// table or no row comes back. Convert.ToString turns a DBNull column into an empty string
        /// rather than null.
        /// </summary>
        public string[] GetCompatibilitiesDataVersion(SiteCodeType siteCode, string compatibleVehicleType,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            string commandText = "SELECT * FROM " + TableNamesEnum.eBayCompatibilitySearchDataVersion + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            System.Data.DataTable datatable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

            if (datatable == null || datatable.Rows.Count == 0)
            {
                return (null);
            }
            else
            {
                // The order is fixed, NamesVersion at index 0 and ValuesVersion at index 1,
                // matching the parameter order of SaveeBayCompatibilitySearchDataVersion.
                string[] versions = new string[] { Convert.ToString(datatable.Rows[0]["NamesVersion"]), Convert.ToString(datatable.Rows[0]["ValuesVersion"]) };
                return (versions);
            }
        }

        /// <summary>
        /// Saves the compatibility search names for a site and vehicle type inside one transaction
        /// on a fresh connection. The inner catch turns any exception into false, and the finally
        /// then rolls back, so only a true result from the inner save commits. The outer try
        /// catches failures outside that block, such as getting the connection, and still times the
        /// call.
        /// </summary>
        public bool SaveeBayCompatibilitySearchNames(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string compatibleVehicleType, MyObservableCollection<eBayCompatibilitySearchNamesDOType> dataObjs)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCompatibilitySearchNames;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Compatible Vehicle Type", compatibleVehicleType.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Number of Compatibility Names", dataObjs.Count.ToString());
            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            bool saveSucessfull = false;
            try
            {
                saveSucessfull = false;
                using (System.Data.Common.DbConnection dbConnection = GetConnection())
                {
                    System.Data.Common.DbTransaction dbTransaction = null;
                    try
                    {
                        dbTransaction = dbConnection.BeginTransaction();
                        saveSucessfull = SaveeBayCompatibilitySearchNamesForCompatibleVehicleType(siteCode, compatibleVehicleType, dataObjs, dbConnection, dbTransaction);
                    }
                    catch (System.Exception ex)
                    {
                        saveSucessfull = false;
                        HandleException(ex);
                    }
                    finally
                    {
                        // dbTransaction is still null when BeginTransaction itself throws, so in
                        // that case nothing is rolled back or committed.
                        if (dbTransaction != null)
                        {
                            if (!saveSucessfull)
                            {
                                dbTransaction.Rollback();
                            }
                            else
                            {
                                dbTransaction.Commit();
                            }
                        }
                    }
                }

                return (saveSucessfull);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }

            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }
            return (false);
        }

        /// <summary>
        /// Loads all stored names for the site and vehicle type and adds the deletion column. For
        /// each data object it updates the row whose Name matches, or appends a new one, and sets
        /// DisplayName and DisplaySequence. No primary key is set, so matching rests on the Select
        /// filter alone. A second object with the same Name updates the row the first one created.
        /// </summary>
        private bool SaveeBayCompatibilitySearchNamesForCompatibleVehicleType(SiteCodeType siteCode,
            string compatibleVehicleType, MyObservableCollection<eBayCompatibilitySearchNamesDOType> dataObjs,
            System.Data.Common.DbConnection dbConnection, System.Data.Common.DbTransaction dbTransaction)
        {
            string commandText = "SELECT * FROM " + TableNamesEnum.eBayCompatibilitySearchNames + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            System.Data.DataTable datatable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

            // Add a column for deletion
            DataColumn dataColumnForDelete = AddDeletedColumnToTable(datatable);

            foreach (eBayCompatibilitySearchNamesDOType propertyDetailDO in dataObjs)
            {
                // This will return only one data row
                DataRow[] rows = datatable.Select(String.Format("Name = '{0}'", propertyDetailDO.Name));

                /* Update this row */
                DataRow row;
                bool isNewRow = false;
                if (rows != null && rows.Length > 0)
                {
                    row = rows[0];
                }
                else
                {
                    /* Add a new row to the DataTable */
                    row = datatable.NewRow();
                    isNewRow = true;
                }

                // Uses the column object returned by AddDeletedColumnToTable rather than looking
                // the column up by name.
                row[dataColumnForDelete] = false; // Ensure row is not marked for deletion

                row["SiteID"] = siteCode.ToString();
                row["CompatibleVehicleType"] = compatibleVehicleType;
                row["Name"] = propertyDetailDO.Name;
                row["DisplayName"] = propertyDetailDO.DisplayName;
                row["DisplaySequence"] = propertyDetailDO.DisplaySequence;

                if (isNewRow)
                {
                    datatable.Rows.Add(row);
                }
            }

            // Remove the deleted column
            RemoveDeletedColumnFromTable(datatable, dataColumnForDelete);

            return (SaveChanges(datatable, TableNamesEnum.eBayCompatibilitySearchNames.ToString(), dbConnection, dbTransaction));
        }

        /// <summary>
        /// Returns the stored names for one site and vehicle type ordered by DisplaySequence, the
        /// value the names save copies from each data object. Exceptions and the result of
        /// ExecuteSelectSQL pass straight through.
        /// </summary>
        public DataTable GetCompatibilitySearchNames(SiteCodeType siteCode, string compatibleVehicleType,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            string commandText = "SELECT * FROM " + TableNamesEnum.eBayCompatibilitySearchNames + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 ORDER BY DisplaySequence";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            return (ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction));
        }

        /// <summary>
        /// Wraps SaveeBayCompatibilitySearchValuesForCompatibleVehicleType in the same transaction
        /// handling as SaveeBayCompatibilitySearchNames. Each string in the list describes one
        /// value combination as name=value entries joined by ||.
        /// </summary>
        public bool SaveeBayCompatibilitySearchValues(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string compatibleVehicleType, MyObservableCollection<string> listOfPropertyNamesAndValues)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayCompatibilitySearchValues;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Compatible Vehicle Type", compatibleVehicleType.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("Number of Compatibility Values", listOfPropertyNamesAndValues.Count.ToString());
            System.DateTime startTimeUtc = System.DateTime.UtcNow;
            bool saveSucessfull = false;
            try
            {
                saveSucessfull = false;
                using (System.Data.Common.DbConnection dbConnection = GetConnection())
                {
                    System.Data.Common.DbTransaction dbTransaction = null;
                    try
                    {
                        dbTransaction = dbConnection.BeginTransaction();
                        saveSucessfull = SaveeBayCompatibilitySearchValuesForCompatibleVehicleType(siteCode, compatibleVehicleType, listOfPropertyNamesAndValues, dbConnection, dbTransaction);
                    }
                    catch (System.Exception ex)
                    {
                        saveSucessfull = false;
                        HandleException(ex);
                    }
                    finally
                    {
                        // The commit or rollback runs before the using block disposes the
                        // connection, so the outcome is settled while the connection is still
                        // open.
                        if (dbTransaction != null)
                        {
                            if (!saveSucessfull)
                            {
                                dbTransaction.Rollback();
                            }
                            else
                            {
                                dbTransaction.Commit();
                            }
                        }
                    }
                }

                return (saveSucessfull);
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }

            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (System.DateTime.UtcNow - startTimeUtc).TotalMilliseconds;
            }

            return (false);
        }

        /// <summary>
        /// Keys the site's stored value rows on PropertyValues, a string made of the site code, the
        /// vehicle type and every value in entry order, with the names dropped. Existing
        /// combinations are only unflagged. New ones get PropertyValue1, PropertyValue2 and so on
        /// filled in order, plus the combined key. Example: a site rendering as US, type Car and
        /// the string P=a||Q=b give the key USCarab, PropertyValue1 a and PropertyValue2 b.
        /// </summary>
        private bool SaveeBayCompatibilitySearchValuesForCompatibleVehicleType(SiteCodeType siteCode,
            string compatibleVehicleType, MyObservableCollection<string> listOfPropertyNamesAndValues,
            System.Data.Common.DbConnection dbConnection, System.Data.Common.DbTransaction dbTransaction)
        {
            string commandText = "SELECT * FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            System.Data.DataTable datatable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

            // Add a column for deletion
            DataColumn dataColumnForDelete = AddDeletedColumnToTable(datatable);

            DataColumn dataColumnPropertyValues = datatable.Columns["PropertyValues"];
            // Setting this key requires the stored PropertyValues to be unique. Duplicates throw,
            // the caller's inner catch turns that into false, and the transaction rolls back.
            datatable.PrimaryKey = new DataColumn[] { dataColumnPropertyValues };

            foreach (string propertyNamesAndValueDO in listOfPropertyNamesAndValues)
            {
                string newCombinedPropertyValues = siteCode.ToString();
                newCombinedPropertyValues += compatibleVehicleType;

                // RemoveEmptyEntries drops empty pieces, so a trailing or doubled || adds no
                // entry.
                string[] namesAndValues = propertyNamesAndValueDO.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string nameAndValue in namesAndValues)
                {
                    // Each entry needs a non-empty value after the equals sign. An entry such as
                    // P= or P splits into one piece, so indexing [1] throws and the whole save
                    // fails. A value that itself contains = keeps only the text between the first
                    // and second equals sign.
                    string[] nameAndValueArray = nameAndValue.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                    // Names are not part of the key, so two strings with the same values in the
                    // same order but different names map to one row.
                    newCombinedPropertyValues += nameAndValueArray[1];
                }

                // Single quotes are doubled because the key sits inside a quoted DataTable.Select
                // literal. The unescaped string is what gets stored in PropertyValues.
                string escapedNewCombinedPropertyValues = newCombinedPropertyValues.Replace("'", "''");

                // This will return only one data row
                DataRow[] existingrows = datatable.Select(String.Format("PropertyValues = '{0}'", escapedNewCombinedPropertyValues));

                /* Update this row */
                DataRow row;
                bool isNewRow = false;
                if (existingrows.Length > 0)
                {
                    row = existingrows[0];
                    row["IsDeleted"] = false; // Ensure row is not marked for deletion
                    // AcceptChanges returns the matched row to the Unchanged state, so the
                    // IsDeleted edit alone does not make the row count as modified when
                    // SaveChanges runs.
                    row.AcceptChanges();
                }
                else
                {
                    /* Add a new row to the DataTable */
                    row = datatable.NewRow();
                    isNewRow = true;

                    row["IsDeleted"] = false; // Ensure row is not marked for deletion

                    row["SiteID"] = siteCode.ToString();
                    row["CompatibleVehicleType"] = compatibleVehicleType;

                    int propertyValueCounter = 1;
                    foreach (string nameAndValue in namesAndValues)
                    {
                        string[] nameAndValueArray = nameAndValue.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                        // Column names are built from PropertyValue plus a counter starting at 1.
                        // A string with more entries than the table has PropertyValue columns
                        // fails on the missing column.
                        row["PropertyValue" + (propertyValueCounter++)] = nameAndValueArray[1];
                    }

                    row["PropertyValues"] = newCombinedPropertyValues;
                    if (isNewRow)
                    {
                        datatable.Rows.Add(row);
                    }
                }
            }

            // Remove the deleted column
            RemoveDeletedColumnFromTable(datatable, dataColumnForDelete);

            return (SaveChanges(datatable, TableNamesEnum.eBayCompatibilitySearchValues.ToString(), dbConnection, dbTransaction));
        }

        /// <summary>
        /// Returns the distinct PropertyValue2 entries for the site and vehicle type in sorted
        /// order, that is, the second name=value entry of each saved combination. A DBNull entry
        /// becomes null in the list through the as cast.
        /// </summary>
        public MyObservableCollection<string> GetAllMakes(SiteCodeType siteCode, string compatibleVehicleType,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            string commandText = "SELECT DISTINCT PropertyValue2 FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 ORDER BY PropertyValue2";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            System.Data.DataTable dataTable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

            MyObservableCollection<string> policies = new MyObservableCollection<string>();
            foreach (DataRow row in dataTable.Rows)
            {
                policies.Add(row[0] as string);
            }

            return (policies);
        }

        /// <summary>
        /// Works like GetAllMakes but reads PropertyValue1, the first entry of each saved
        /// combination, distinct and sorted.
        /// </summary>
        public MyObservableCollection<string> GetAllMakesForUSBoats(SiteCodeType siteCode, string compatibleVehicleType,
            System.Data.Common.DbConnection dbConnection = null, System.Data.Common.DbTransaction dbTransaction = null)
        {
            string commandText = "SELECT DISTINCT PropertyValue1 FROM " + TableNamesEnum.eBayCompatibilitySearchValues + " WHERE SiteID = @p1 AND CompatibleVehicleType = @p2 ORDER BY PropertyValue1";

            System.Data.Common.DbParameter[] dbParameters = GetDbParameters(2); /* Number of parameters required */
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = compatibleVehicleType;

            System.Data.DataTable dataTable = ExecuteSelectSQL(commandText, dbParameters, dbConnection, dbTransaction);

            MyObservableCollection<string> policies = new MyObservableCollection<string>();
            foreach (DataRow row in dataTable.Rows)
            {
                policies.Add(row[0] as string);
            }

            return (policies);
        }

        #endregion

    }
}
