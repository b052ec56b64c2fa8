/*
 * Reads and synchronises the vehicle-style compatibility rows for listings in
 * ListingCompatibilities. The save path works per eBay item ID. It loads the listing's existing
 * rows and adds a temporary deleted column via AddDeletedColumnToTable. Each incoming entry is
 * matched on the pair of CompatibilityNamesAndValues and CompatibilityNotes, and every matched or
 * newly added row has that column set to false. RemoveDeletedColumnFromTable then handles the rows
 * left unmarked and drops the helper column before SaveChanges. The out-parameter wrapper times
 * the call and converts exceptions into a false result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Common;
using Common.DataObject;
using DataObject = Main.DataObject;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Returns the raw rows ordered by CompatibilityID, with no date processing.
        /// </summary>
        public DataTable GetListingCompatibilitiesByListingID(long listingID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingCompatibilities + 
                " WHERE ListingID = @p1 ORDER BY CompatibilityID";

            DbParameter[] dbParameters = GetDbParameters(1);

            dbParameters[0].Value = listingID;

            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        private bool SaveListingsCompatibilities(
            out MySqlResponseType mySqlResponse,
            IDictionary<string, MyObservableCollection<DataObject.eBayListingCompatibilityDOType>> listingsCompatibilities,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.ListingCompatibility;
            // The recorded count is the number of item IDs, i.e. dictionary keys, not the total
            // number of compatibility entries.
            mySqlResponse.PerformanceDataObject.AddInput("Number of Listing Compatibilities", listingsCompatibilities.Count.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                return SaveListingsCompatibilities(listingsCompatibilities, mapOfeBayItemIDToListingID, dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
            return false;
        }
        private bool SaveListingsCompatibilities(
            IDictionary<string, MyObservableCollection<DataObject.eBayListingCompatibilityDOType>> listingsCompatibilities,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            bool retVal = true;
            // Each item ID gets one select and one SaveChanges, and the loop stops at the first
            // failed save; an empty dictionary returns true.
            foreach (string eBayItemID in listingsCompatibilities.Keys)
            {
                string sql = "SELECT * FROM " + TableNamesEnum.ListingCompatibilities + 
                    " WHERE ListingID = @p1";

                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = mapOfeBayItemIDToListingID[eBayItemID];

                DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
                // Rows loaded from the database start without a false mark. Any still unmarked
                // after the loop below are those with no matching incoming entry.
                DataColumn deletedColumn = AddDeletedColumnToTable(data);

                // Save details for new row
                MyObservableCollection<DataObject.eBayListingCompatibilityDOType> listingCompatibilities = listingsCompatibilities[eBayItemID];
                foreach (DataObject.eBayListingCompatibilityDOType newRowData in listingCompatibilities)
                {
                    DataRow[] rows;
                    // Four branches are needed because a DataTable filter must use IS NULL to
                    // match nulls; "= value" never matches a null column. Single quotes are
                    // doubled so that a value like O'Brien becomes the literal 'O''Brien' inside
                    // the filter.
                    if (newRowData.CompatibilityNamesAndValues != null)
                    {
                        if (newRowData.CompatibilityNotes != null)
                        {
                            rows = data.Select(string.Format("CompatibilityNamesAndValues = '{0}' AND CompatibilityNotes = '{1}'", new object[] { newRowData.CompatibilityNamesAndValues.Replace("'", "''"),
                                newRowData.CompatibilityNotes.Replace("'", "''") }));
                        }
                        else
                        {
                            rows = data.Select(string.Format("CompatibilityNamesAndValues = '{0}' AND CompatibilityNotes IS NULL", new object[] { newRowData.CompatibilityNamesAndValues.Replace("'", "''") }));
                        }
                    }
                    else
                    {
                        if (newRowData.CompatibilityNotes != null)
                        {
                            rows = data.Select(string.Format("CompatibilityNamesAndValues IS NULL AND CompatibilityNotes = '{0}'", new object[] { newRowData.CompatibilityNotes.Replace("'", "''") }));
                        }
                        else
                        {
                            rows = data.Select("CompatibilityNamesAndValues IS NULL AND CompatibilityNotes IS NULL");
                        }
                    }

                    bool isNewRow = false;

                    DataRow row;
                    if (rows.Length > 0)
                    {
                        // Only the first match is reused, so duplicate incoming entries collapse
                        // onto the same row.
                        row = rows[0];
                    }
                    else
                    {
                        row = data.NewRow();
                        isNewRow = true;
                    }
                    row[deletedColumn] = false;

                    // ListingID comes from the entry's own eBayItemID, not from the dictionary key
                    // being iterated, so the two are expected to agree.
                    row["ListingID"] = mapOfeBayItemIDToListingID[newRowData.eBayItemID];
                    row["CompatibilityNamesAndValues"] = (newRowData.CompatibilityNamesAndValues == null ? DBNull.Value : (object)newRowData.CompatibilityNamesAndValues);
                    row["CompatibilityNotes"] = (newRowData.CompatibilityNotes == null ? DBNull.Value : (object)newRowData.CompatibilityNotes);

                    if (isNewRow)
                    {
                        data.Rows.Add(row);
                    }
                }

                // This must run before SaveChanges so that the helper column is not part of the
                // table being written.
                RemoveDeletedColumnFromTable(data, deletedColumn);

                retVal = SaveChanges(data, TableNamesEnum.ListingCompatibilities.ToString(), dbConnection, dbTransaction);
                if (!retVal)
                {
                    break;
                }
            }

            return retVal;
        }
    }
}
