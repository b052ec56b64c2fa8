/*
 * Upserts one buyer-requirements row per listing in the ListingBRD table. The outer overload
 * creates the response object, times the call and turns any exception into a false result via
 * HandleException; the inner overload does the work. For each data object it loads the listing's
 * existing rows, reuses the first one or creates a new row, and copies every field with null
 * values stored as DBNull. It then saves that listing with SaveChanges, stopping at the first save
 * that fails.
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
        /// mySqlResponse is assigned before the try, so the out value exists even when an exception
        /// occurs. The elapsed time is written in finally on both the success and exception paths.
        /// </summary>
        private bool SaveListingBRDs(
            out MySqlResponseType mySqlResponse,
            MyObservableCollection<DataObject.eBayListingBRDDOType> listingBRDs,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.ListingBRD;

            DateTime startTime = DateTime.UtcNow;
            try
            {
                return SaveListingBRDs(listingBRDs, mapOfeBayItemIDToListingID, dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
            // Reached only when the inner call threw and HandleException returned.
            return false;
        }

        private bool SaveListingBRDs(
            MyObservableCollection<DataObject.eBayListingBRDDOType> listingBRDs,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            bool retVal = true;
            foreach (DataObject.eBayListingBRDDOType listingBRD in listingBRDs)
            {
                string sql = "SELECT * FROM " + TableNamesEnum.ListingBRD.ToString() + " WHERE ListingID = @p1";

                DbParameter[] dbParameters = GetDbParameters(1);
                // The item ID must be a key in the map; under the IDictionary contract a missing
                // key throws, and the outer overload's catch absorbs it.
                dbParameters[0].Value = mapOfeBayItemIDToListingID[listingBRD.eBayItemId];

                DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                // General
                bool isNewRow = false;

                DataRow row;
                // If a listing somehow has several rows, only the first is updated.
                if (data.Rows.Count > 0)
                {
                    row = data.Rows[0];
                }
                else
                {
                    row = data.NewRow();
                    isNewRow = true;
                }

                row["ListingID"] = mapOfeBayItemIDToListingID[listingBRD.eBayItemId];
                // The cast to object lets both branches of the conditional share a type. A
                // value-less nullable is stored as DBNull rather than a default such as 0.
                row["LinkedPayPalAccount"] = (listingBRD.LinkedPayPalAccount.HasValue ? (object)listingBRD.LinkedPayPalAccount : DBNull.Value);
                row["MaximumBuyerPolicyViolationsCount"] = (listingBRD.MaximumBuyerPolicyViolationsCount.HasValue ? (object)listingBRD.MaximumBuyerPolicyViolationsCount: DBNull.Value);
                row["MaximumBuyerPolicyViolationsPeriod"] = (listingBRD.MaximumBuyerPolicyViolationsPeriod == null ? DBNull.Value : (object)listingBRD.MaximumBuyerPolicyViolationsPeriod);
                row["MaximumItemRequirements_ItemCount"] = (listingBRD.MaximumItemRequirements_ItemCount.HasValue ? (object)listingBRD.MaximumItemRequirements_ItemCount : DBNull.Value);
                row["MaximumItemRequirements_MinFeedbackScore"] = (listingBRD.MaximumItemRequirements_MinFeedbackScore.HasValue ? (object)listingBRD.MaximumItemRequirements_MinFeedbackScore : DBNull.Value);
                row["MaximumUnpaidItemStrikes_Count"] = (listingBRD.MaximumUnpaidItemStrikes_Count.HasValue ? (object)listingBRD.MaximumUnpaidItemStrikes_Count: DBNull.Value);
                row["MaximumUnpaidItemStrikes_Period"] = (listingBRD.MaximumUnpaidItemStrikes_Period == null ? DBNull.Value : (object)listingBRD.MaximumUnpaidItemStrikes_Period);
                row["MinimumFeedbackScore"] = (listingBRD.MinimumFeedbackScore.HasValue ? (object)listingBRD.MinimumFeedbackScore: DBNull.Value);
                row["ShipToRegistrationCountry"] = (listingBRD.ShipToRegistrationCountry.HasValue ? (object)listingBRD.ShipToRegistrationCountry : DBNull.Value);
                row["VerifiedUserRequirements_MinimumFeedbackScore"] = (listingBRD.VerifiedUserRequirements_MinimumFeedbackScore.HasValue ? (object)listingBRD.VerifiedUserRequirements_MinimumFeedbackScore: DBNull.Value);
                row["VerifiedUserRequirements_VerifiedUser"] = (listingBRD.VerifiedUserRequirements_VerifiedUser.HasValue ? (object)listingBRD.VerifiedUserRequirements_VerifiedUser : DBNull.Value);
                row["ZeroFeedbackScore"] = (listingBRD.ZeroFeedbackScore.HasValue ? (object)listingBRD.ZeroFeedbackScore : DBNull.Value);

                if (isNewRow)
                {
                    // NewRow only creates a detached row, so a new row must be added to the table
                    // or SaveChanges would not see it.
                    data.Rows.Add(row);
                }

                // Each listing is saved separately. The returned value is the last save's result,
                // and an empty collection returns true.
                retVal = SaveChanges(data, TableNamesEnum.ListingBRD.ToString(), dbConnection, dbTransaction);
                if (!retVal)
                {
                    break;
                }
            }

            return retVal;
        }
    }
}
