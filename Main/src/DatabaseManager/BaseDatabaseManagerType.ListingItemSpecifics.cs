/*
 * Synchronises the item-specific name/value rows of listings in ListingItemSpecifics. The public
 * out-parameter overload records the input count, delegates, and in finally hands the performance
 * data to SavePerformanceData. The dictionary overload resolves each item ID to its listing ID and
 * calls the per-listing overload, stopping at the first failure. The per-listing overload loads
 * existing rows and adds a temporary deleted column. It matches incoming entries on Name plus
 * Value, marks matched or new rows false, removes the helper column and saves.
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
        /// Unlike the similar wrappers in this class, no elapsed time is measured here. The
        /// performance data is saved in finally whether the call succeeds or throws.
        /// </summary>
        public bool SaveListingsItemSpecifics(
            out MySqlResponseType mySqlResponse,
            IDictionary<string, MyObservableCollection<DataObject.eBayListingItemSpecificsDOType>> listingItemSpecifics,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.ListingItemSpecifics;
            mySqlResponse.PerformanceDataObject.AddInput("Number of Item Specifics", listingItemSpecifics.Count.ToString());

            try
            {
                return SaveListingsItemSpecifics(listingItemSpecifics, mapOfeBayItemIDToListingID, dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                SavePerformanceData(mySqlResponse.PerformanceDataObject);
            }
            return false;
        }

        private bool SaveListingsItemSpecifics(
            IDictionary<string, MyObservableCollection<DataObject.eBayListingItemSpecificsDOType>> listingsItemSpecifics,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            bool retVal = true;
            foreach (string eBayItemID in listingsItemSpecifics.Keys)
            {
                // The lookup happens before any database work for this item, so an unmapped item
                // ID throws before its select runs.
                long listingID = mapOfeBayItemIDToListingID[eBayItemID];
                MyObservableCollection<DataObject.eBayListingItemSpecificsDOType> listingItemSpecifics = listingsItemSpecifics[eBayItemID];

                retVal = SaveListingsItemSpecifics(listingID, listingItemSpecifics, dbConnection, dbTransaction);
                if (!retVal)
                {
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Public, so it can be called directly with a known listing ID; the return value is the
        /// SaveChanges result.
        /// </summary>
        public bool SaveListingsItemSpecifics(
            long listingID,
            MyObservableCollection<DataObject.eBayListingItemSpecificsDOType> listingItemSpecifics,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            bool retVal = true;

            string sql = "SELECT * FROM " + TableNamesEnum.ListingItemSpecifics + 
                " WHERE ListingID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = listingID;

            DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            DataColumn deletedColumn = AddDeletedColumnToTable(data);

            // Save details for new row
            foreach (DataObject.eBayListingItemSpecificsDOType newRowData in listingItemSpecifics)
            {
                // Rows are matched on Name and Value together, with single quotes doubled for the
                // filter syntax. A matched row keeps its identity and only its Source and
                // IsUsedByVariations can change.
                DataRow[] rows = data.Select(string.Format("Name = '{0}' AND Value = '{1}'",
                    new object[] { newRowData.Name.Replace("'", "''"), newRowData.Value.Replace("'", "''") }));

                bool isNewRow = false;

                DataRow row;
                if (rows.Length > 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = data.NewRow();
                    isNewRow = true;
                }
                row[deletedColumn] = false;

                row["ListingID"] = listingID;
                row["Name"] = (newRowData.Name == null ? DBNull.Value : (object)newRowData.Name);
                row["Value"] = (newRowData.Value == null ? DBNull.Value : (object)newRowData.Value);
                row["Source"] = (newRowData.Source == null ? DBNull.Value : (object)newRowData.Source);
                // A missing IsUsedByVariations is stored as false, not DBNull, unlike the other
                // optional fields.
                row["IsUsedByVariations"] = (newRowData.IsUsedByVariations.HasValue ? newRowData.IsUsedByVariations : false);

                if (isNewRow)
                {
                    data.Rows.Add(row);
                }
            }

            // Runs before SaveChanges so that the helper column is not written. Rows never marked
            // false are those absent from the incoming list.
            RemoveDeletedColumnFromTable(data, deletedColumn);

            retVal = SaveChanges(data, TableNamesEnum.ListingItemSpecifics.ToString(), dbConnection, dbTransaction);
            return retVal;
        }

        /// <summary>
        /// A plain read by listing ID with no ordering or date conversion.
        /// </summary>
        public DataTable GetListingItemSpecifics(long listingID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingItemSpecifics + " WHERE ListingID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = listingID;

            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }
    }
}
