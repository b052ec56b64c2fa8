/*
 * Stores products and their pictures in the database. Imported products go through SaveProduct. It
 * first looks for a stored match with GetSameProduct; otherwise it cleans the description and
 * writes a new row through SaveProductRow, which also writes ProductsDescription. Edits made by
 * the user go straight to SaveProductRow. Pictures of imported listings are matched by uploaded
 * path, inserted when new, and linked through ProductPictures. SaveProducts and
 * SaveProductPictures work on dictionaries keyed by the same eBay item ID, and the pictures step
 * reads the ProductID that each product got when it was saved, so products must be saved first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Common;
using Common.DataObject;
using Main.DataObject;
using Main.ViewModel;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Products

        public DataTable GetProductByID(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Products + " WHERE ProductID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = productID;
            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Products ordered by Title. Active products are the latest versions (neither revised nor
        /// merged into another) that are not obsolete. The price filter keeps products whose
        /// average unit cost reaches the threshold; the eBay version keeps products linked to an
        /// eBay catalog product; with pictures, the first linked PictureID is added to each row.
        /// </summary>
        public DataTable GetAllProducts(bool activeProductsOnly = false, decimal priceThresholdInUSDollars = 0, bool filterByPriceThreshold = false,
            bool isEbayVersion = false, bool includePictures = false, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The query is built step by step; "WHERE 1 = 1" lets each optional filter below begin
            // with AND, whichever filters are chosen.
            string sql = "SELECT p.*";
            if (includePictures)
            {
                // This correlated subquery gives the lowest PictureID linked to the product, or
                // NULL when it has none. So "first" means the lowest ID: pictures 42 and 17 give
                // 17.
                sql += ", (SELECT MIN(pp.PictureID) FROM " + TableNamesEnum.ProductPictures + " pp WHERE pp.ProductID = p.ProductID) AS PictureID";
            }
            sql += " FROM " + TableNamesEnum.Products + " p WHERE 1 = 1";
            // Values are collected in order, and each filter names its placeholder by the list's
            // count. With both filters on, IsObsolete uses @p1 and AverageUnitCost uses @p2; with
            // only the price filter on, it uses @p1.
            List<object> parameterValues = new List<object>();
            if (activeProductsOnly)
            {
                // false is bound to IsObsolete, so this filter keeps only products that are not
                // obsolete.
                parameterValues.Add(false);
                sql += " AND p.RevisedIntoProductID IS NULL AND p.MergedIntoProductID IS NULL AND p.IsObsolete = @p" + parameterValues.Count;
            }
            if (filterByPriceThreshold)
            {
                // When filterByPriceThreshold is false, the threshold is ignored, even if it is
                // not zero.
                parameterValues.Add(priceThresholdInUSDollars);
                sql += " AND p.AverageUnitCost >= @p" + parameterValues.Count;
            }
            if (isEbayVersion)
            {
                sql += " AND p.eBayProductID IS NOT NULL";
            }
            sql += " ORDER BY p.Title";

            return ExecuteSelectSQLWithParameterValues(sql, parameterValues, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Saves a product that comes from outside the program (an import). When a stored product
        /// matches it (GetSameProduct), that product is used and productDO takes its ID. Otherwise
        /// a new product is added; when GetSameProduct found a product with the same title, the new
        /// one is recorded as its revision.
        /// </summary>
        public bool SaveProduct(ProductDOType productDO, bool areUpdatesToProductDOPermitted, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // When a match is found, nothing is written here and the stored product stands.
            if (GetSameProduct(productDO, areUpdatesToProductDOPermitted, dbConnection, dbTransaction))
            {
                return true;
            }

            // Resetting ProductID makes SaveProductRow look up ID 0 and insert, so the import is
            // not saved over the row whose ID productDO may have carried.
            productDO.ProductID = 0;
            // Stored in the form CompareProducts compares incoming descriptions in.
            if (!string.IsNullOrWhiteSpace(productDO.Description))
            {
                // For non-blank text, the description is first extracted from the eBay
                // description, and the footers are then removed from what is left.
                productDO.Description = RemovePoweredByBanners(BLManager.ExtractDescriptionFromeBayDescription(productDO.Description));
            }
            // On failure the method returns before the revision link, so the older product is not
            // marked as revised.
            if (!SaveProductRow(productDO, dbConnection, dbTransaction))
            {
                return false;
            }

            // Links the older product forward to the new one by setting its RevisedIntoProductID.
            // This needs the ID assigned just above, which is why it runs after the row is saved.
            // An ID of 0 or less counts as having no predecessor.
            if (productDO.RevisedFromProductID.HasValue && productDO.RevisedFromProductID.Value > 0)
            {
                string sql = "UPDATE " + TableNamesEnum.Products + " SET RevisedIntoProductID = @p1 WHERE ProductID = @p2";
                DbParameter[] dbParameters = GetDbParameters(2);
                dbParameters[0].Value = productDO.ProductID;
                dbParameters[1].Value = productDO.RevisedFromProductID.Value;
                ExecuteSQL(sql, dbParameters, dbConnection, dbTransaction);
            }
            return true;
        }

        /// <summary>
        /// Saves each product in turn and stops at the first that fails.
        /// </summary>
        private bool SaveProducts(out MySqlResponseType mySqlResponse, IDictionary<string, ProductDOType> productDOs, bool areUpdatesToProductDOPermitted,
            DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // The response is created before the try, so the out parameter is set even when the
            // batch throws.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveProducts;
            mySqlResponse.PerformanceDataObject.AddInput("Number of Products", productDOs.Count.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // Products are saved in the dictionary's enumeration order. Products saved before
                // a failure stay written unless the caller rolls back its transaction.
                foreach (ProductDOType productDO in productDOs.Values)
                {
                    if (!SaveProduct(productDO, areUpdatesToProductDOPermitted, dbConnection, dbTransaction))
                    {
                        // Returning from inside the try still runs the finally block, so the
                        // timing is recorded.
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
            // Reached only after an exception; false tells the caller that the batch did not
            // finish.
            return false;
        }

        /// <summary>
        /// Saves the user's edits of a product as they are: the product's own row is updated, or a
        /// new product is added when its ProductID is 0 (productDO then holds the new ID). Returns
        /// null on success, otherwise the error to show.
        /// </summary>
        public string SaveProductChangesDoneInWL(ProductDOType productDO)
        {
            // When validation fails, the product's own message is returned and the database is not
            // touched.
            if (!productDO.Validate())
            {
                return productDO.Message.Content;
            }

            try
            {
                // Called with a null connection and transaction, the same defaults the public
                // methods get when a caller passes none.
                if (SaveProductRow(productDO, null, null))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            // Reached both when SaveProductRow returns false and after an exception, so the user
            // sees one message for either case.
            return "An error occurred while saving the product. Please try again later.";
        }

        /// <summary>
        /// Inserts or updates the product's own row (by ProductID) and its description.
        /// </summary>
        private bool SaveProductRow(ProductDOType productDO, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // A ProductID of 0, or any ID without a row, gives an empty table, which selects the
            // insert branch.
            DataTable dtProduct = GetProductByID(productDO.ProductID, dbConnection, dbTransaction);
            DataRow dr;
            bool isNew = dtProduct.Rows.Count == 0;
            dr = isNew ? dtProduct.NewRow() : dtProduct.Rows[0];

            // Every column is written on each save, so a null in productDO clears the stored value
            // on an update.
            dr["RevisedIntoProductID"] = (object)productDO.RevisedIntoProductID ?? DBNull.Value;
            dr["RevisedFromProductID"] = (object)productDO.RevisedFromProductID ?? DBNull.Value;
            dr["MergedIntoProductID"] = (object)productDO.MergedIntoProductID ?? DBNull.Value;
            dr["Title"] = productDO.Title;
            dr["SubTitle"] = (object)productDO.SubTitle ?? DBNull.Value;
            dr["ConditionDescription"] = (object)productDO.ConditionDescription ?? DBNull.Value;
            dr["LotSize"] = (object)productDO.LotSize ?? DBNull.Value;
            dr["MeasurementSystem"] = (object)productDO.MeasurementSystem ?? DBNull.Value;
            dr["PackageLength"] = (object)productDO.PackageLength ?? DBNull.Value;
            dr["PackageWidth"] = (object)productDO.PackageWidth ?? DBNull.Value;
            dr["PackageHeight"] = (object)productDO.PackageHeight ?? DBNull.Value;
            dr["WeightMajor"] = (object)productDO.WeightMajor ?? DBNull.Value;
            dr["WeightMinor"] = (object)productDO.WeightMinor ?? DBNull.Value;
            dr["MetricPackageLength"] = (object)productDO.MetricPackageLength ?? DBNull.Value;
            dr["MetricPackageWidth"] = (object)productDO.MetricPackageWidth ?? DBNull.Value;
            dr["MetricPackageHeight"] = (object)productDO.MetricPackageHeight ?? DBNull.Value;
            dr["MetricWeightMajor"] = (object)productDO.MetricWeightMajor ?? DBNull.Value;
            dr["MetricWeightMinor"] = (object)productDO.MetricWeightMinor ?? DBNull.Value;
            dr["UPC"] = (object)productDO.UPC ?? DBNull.Value;
            dr["ISBN"] = (object)productDO.ISBN ?? DBNull.Value;
            dr["ISBN_13"] = (object)productDO.ISBN_13 ?? DBNull.Value;
            dr["EAN"] = (object)productDO.EAN ?? DBNull.Value;
            dr["Brand"] = (object)productDO.Brand ?? DBNull.Value;
            dr["MPN"] = (object)productDO.MPN ?? DBNull.Value;
            dr["eBayProductReferenceID"] = (object)productDO.eBayProductReferenceID ?? DBNull.Value;
            dr["eBayProductID"] = (object)productDO.eBayProductID ?? DBNull.Value;
            dr["eBayProductDetailsURL"] = (object)productDO.eBayProductDetailsURL ?? DBNull.Value;
            dr["TrackInventory"] = productDO.TrackInventory;
            dr["SKU"] = (object)productDO.SKU ?? DBNull.Value;
            dr["OpeningQty"] = productDO.OpeningQty;
            dr["AverageUnitCost"] = productDO.AverageUnitCost;
            dr["IsObsolete"] = productDO.IsObsolete;
            dr["ConsignorID"] = (object)productDO.ConsignorID ?? DBNull.Value;
            dr["ConsignorPolicyID"] = (object)productDO.ConsignorPolicyID ?? DBNull.Value;
            dr["FolderID"] = (object)productDO.FolderID ?? DBNull.Value;
            dr["AdTemplateID"] = (object)productDO.AdTemplateID ?? DBNull.Value;
            dr["CISNameValueGroupID"] = (object)productDO.CISNameValueGroupID ?? DBNull.Value;
            dr["CFNamesAndValues"] = (object)productDO.CFNamesAndValues ?? DBNull.Value;
            dr["StorageLocationBin"] = (object)productDO.StorageLocationBin ?? DBNull.Value;

            if (isNew)
            {
                dtProduct.Rows.Add(dr);
            }
            // ProductID is passed as the key column; the next line relies on the row holding the
            // saved ID afterwards.
            if (!SaveChanges(dtProduct, TableNamesEnum.Products.ToString(), dbConnection, dbTransaction, "ProductID"))
            {
                return false;
            }
            // The value is read as long? and then cast, so if the column holds no long, such as
            // DBNull, the cast throws instead of storing a wrong ID.
            productDO.ProductID = (long)(dr["ProductID"] as long?);

            // The description is saved only after the ID is known, because its row is keyed by
            // that ID.
            return SaveProductDescription(productDO, dbConnection, dbTransaction);
        }

        public bool SaveProductDescription(ProductDOType productDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ProductsDescription + " WHERE ProductID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = productDO.ProductID;
            DataTable dt = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            // Reuses the stored description row or makes a new one; a null description is stored
            // as NULL.
            DataRow dr = dt.Rows.Count > 0 ? dt.Rows[0] : dt.NewRow();
            dr["ProductID"] = productDO.ProductID;
            dr["Description"] = (object)productDO.Description ?? DBNull.Value;
            if (dt.Rows.Count == 0)
            {
                dt.Rows.Add(dr);
            }
            return SaveChanges(dt, TableNamesEnum.ProductsDescription.ToString(), dbConnection, dbTransaction);
        }

        /// <summary>
        /// Takes out the "Powered by" footers that this program and Jalrerix add to descriptions.
        /// </summary>
        private string RemovePoweredByBanners(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return description;
            }
            // The first footer is a fixed string removed wherever it appears; the second has
            // varying content between a start marker and an end marker.
            description = description.Replace(SharedUIConstantsType.POWERED_BY_WONDERLISTER, string.Empty);
            int start = description.IndexOf(SharedUIConstantsType.POWERED_BY_JALRERIX_START);
            if (start >= 0)
            {
                // The end marker is searched for from the start marker on. For example, a start at
                // 100 and an end marker of length 6 found at 150 remove 56 characters, positions
                // 100 to 155. Only the first such block is removed, and without an end marker the
                // text is left as it is.
                int end = description.IndexOf(SharedUIConstantsType.POWERED_BY_JALRERIX_END, start);
                if (end >= 0)
                {
                    description = description.Remove(start, end + SharedUIConstantsType.POWERED_BY_JALRERIX_END.Length - start);
                }
            }
            return description;
        }

        #endregion Products

        #region Pictures

        /// <summary>
        /// The ProductPictures rows (ProductID, PictureID) of one product.
        /// </summary>
        public DataTable GetProductPictures(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ProductPictures + " WHERE ProductID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = productID;
            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// The Pictures rows linked to one product, in PictureID order.
        /// </summary>
        public DataTable GetAllPicturesForProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT p.* FROM " + TableNamesEnum.Pictures + " p, " + TableNamesEnum.ProductPictures +
                " pp WHERE pp.PictureID = p.PictureID AND pp.ProductID = @p1 ORDER BY p.PictureID";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = productID;
            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        public DataTable GetPictureByID(long pictureID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Pictures + " WHERE PictureID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = pictureID;
            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// The stored picture with this local path, or null.
        /// </summary>
        public PictureDOType GetPictureByLocalPath(string localPath, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Rows are ordered by PictureID, so when several pictures share the path, the one with
            // the lowest ID is returned.
            string sql = "SELECT * FROM " + TableNamesEnum.Pictures + " WHERE LocalPath = @p1 ORDER BY PictureID";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = localPath;
            DataTable dt = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            PictureDOType pictureDO = new PictureDOType();
            pictureDO.UpdateLocalFromDataRow(dt.Rows[0]);
            return pictureDO;
        }

        /// <summary>
        /// Adds a Pictures row and returns its new PictureID (also set on pictureDO), or -1 when
        /// the insert fails.
        /// </summary>
        public long InsertPicture(out MySqlResponseType mySqlResponse, PictureDOType pictureDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.InsertPicture;

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // Fetching ID -1 gives the Pictures columns in a table that holds no row as long
                // as no picture has ID -1; the new row is built in it.
                DataTable dt = GetPictureByID(-1, dbConnection, dbTransaction);
                DataRow dr = dt.NewRow();
                dr["LocalComputerName"] = (object)pictureDO.LocalComputerName ?? DBNull.Value;
                dr["LocalPath"] = (object)pictureDO.LocalPath ?? DBNull.Value;
                dr["UploadedPath"] = (object)pictureDO.UploadedPath ?? DBNull.Value;
                dr["Title"] = (object)pictureDO.PictureTitle ?? DBNull.Value;
                // The creation date is set here, in UTC, and is not taken from pictureDO.
                dr["CreationDate"] = DateTime.UtcNow;
                dt.Rows.Add(dr);
                if (SaveChanges(dt, TableNamesEnum.Pictures.ToString(), dbConnection, dbTransaction, "PictureID"))
                {
                    // Reads back the key that the saved row now holds, in the same way
                    // SaveProductRow does.
                    pictureDO.PictureID = (long)(dr["PictureID"] as long?);
                    return pictureDO.PictureID;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
            // Returns -1 both when SaveChanges returns false and after an exception; callers treat
            // any value of 0 or less as a failure.
            return -1;
        }

        /// <summary>
        /// Links each of productPictureDO.PictureIDs to its ProductID, skipping links that exist.
        /// </summary>
        public bool InsertPicturesForProduct(ProductPictureDOType productPictureDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The existing links are loaded once, so duplicates can be found in memory.
            DataTable dt = GetProductPictures(productPictureDO.ProductID, dbConnection, dbTransaction);
            foreach (long pictureID in productPictureDO.PictureIDs)
            {
                // Select also sees rows added earlier in this loop, so a PictureID listed twice is
                // linked only once.
                if (dt.Select("PictureID = " + pictureID).Length > 0)
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                dr["ProductID"] = productPictureDO.ProductID;
                dr["PictureID"] = pictureID;
                dt.Rows.Add(dr);
            }
            return SaveChanges(dt, TableNamesEnum.ProductPictures.ToString(), dbConnection, dbTransaction);
        }

        /// <summary>
        /// Stores the pictures of imported listings for their products: a picture the product
        /// already has (same uploaded path) is reused, any other is inserted, and all are linked
        /// to the product. Stops at the first failure.
        /// </summary>
        private bool SaveProductPictures(out MySqlResponseType mySqlResponse, IDictionary<string, ProductPictureDOType> productPictureDOs,
            IDictionary<string, ProductDOType> productDOs, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveProductPictures;
            mySqlResponse.PerformanceDataObject.AddInput("Number of Products", productPictureDOs.Count.ToString());

            DateTime startTime = DateTime.UtcNow;
            try
            {
                // Both dictionaries are keyed by eBay item ID. Each key here must also be in
                // productDOs, or the indexer throws KeyNotFoundException, which goes to the catch.
                foreach (string eBayItemID in productPictureDOs.Keys)
                {
                    ProductPictureDOType productPictureDO = productPictureDOs[eBayItemID];
                    // Uses the ID that the product got when it was saved, so SaveProducts has to
                    // run first.
                    productPictureDO.ProductID = productDOs[eBayItemID].ProductID;
                    DataTable dtPictures = GetAllPicturesForProduct(productPictureDO.ProductID, dbConnection, dbTransaction);

                    // PictureIDs is rebuilt to match UploadedPaths index for index; LocalPaths
                    // must be at least as long as UploadedPaths.
                    productPictureDO.PictureIDs = new long[productPictureDO.UploadedPaths.Length];
                    for (int i = 0; i < productPictureDO.UploadedPaths.Length; i++)
                    {
                        // Quotes are doubled for the DataTable filter syntax, so a path a'b.jpg
                        // becomes the filter UploadedPath = 'a''b.jpg'.
                        DataRow[] rows = dtPictures.Select("UploadedPath = '" + productPictureDO.UploadedPaths[i].Replace("'", "''") + "'");
                        if (rows.Length > 0)
                        {
                            productPictureDO.PictureIDs[i] = Convert.ToInt64(rows[0]["PictureID"]);
                            continue;
                        }
                        PictureDOType pictureDO = new PictureDOType();
                        pictureDO.UploadedPath = productPictureDO.UploadedPaths[i];
                        // A blank local path leaves LocalPath unset, so InsertPicture stores NULL.
                        if (!string.IsNullOrWhiteSpace(productPictureDO.LocalPaths[i]))
                        {
                            pictureDO.LocalPath = productPictureDO.LocalPaths[i];
                        }
                        MySqlResponseType insertResponse;
                        productPictureDO.PictureIDs[i] = InsertPicture(out insertResponse, pictureDO, dbConnection, dbTransaction);
                        // A non-positive ID stops the whole batch; pictures inserted before it
                        // stay unless the caller rolls back its transaction.
                        if (productPictureDO.PictureIDs[i] <= 0)
                        {
                            return false;
                        }
                    }

                    // Links are made only after every path of the product has a PictureID.
                    if (!InsertPicturesForProduct(productPictureDO, dbConnection, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTime).TotalMilliseconds;
            }
            // Reached only after an exception, so the caller gets false.
            return false;
        }

        #endregion Pictures
    }
}
