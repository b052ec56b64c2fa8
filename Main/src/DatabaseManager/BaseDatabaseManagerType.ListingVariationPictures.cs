/*
 * Reads a listing's variation pictures joined with their Pictures rows, and wraps the saving of
 * variation pictures with timing and exception handling that turns failures into a false result.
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
        public DataTable GetListingVariationPictures(long listingID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // An implicit inner join on PictureID, so SELECT * returns the columns of both tables
            // and omits variation rows with no matching picture.
            string sql = "SELECT * FROM " + TableNamesEnum.ListingVariationPictures +
                " v," + TableNamesEnum.Pictures +
                " p WHERE p.PictureID = v.PictureID AND v.ListingID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);

            dbParameters[0].Value = listingID;

            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        private bool SaveListingsVariationsPictures(
            out MySqlResponseType mySqlResponse,
            IDictionary<string, MyObservableCollection<DataObject.ListingVariationPicturesDOType>> listingVariationPicturesDOs,
            IDictionary<string, long> mapOfeBayItemIDToListingID,
            DbConnection dbConnection,
            DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.ListingVariationPicture;
            // The recorded count is the number of item-ID keys, not the total number of pictures.
            mySqlResponse.PerformanceDataObject.AddInput("Number of Listing Variation Pictures", listingVariationPicturesDOs.Count.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                return SaveListingsVariationsPictures(listingVariationPicturesDOs, mapOfeBayItemIDToListingID, dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                // Elapsed time is recorded in finally, so it is set even when the save throws.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
            // Reached only after an exception has been passed to HandleException.
            return false;
        }
    }
}
