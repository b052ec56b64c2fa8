/*
 * Traces product records through their revision and merge links, matches incoming product data
 * against stored products, and saves purchases. The revision walks loop over a DataTable or list
 * that grows while the loop runs, so the loop bound also works as a work queue. GetSameProduct
 * first tries the stored product with the same ID, then every product with the exact same title,
 * and uses CompareProducts to test each one field by field. A match writes some reference and
 * custom-field values back through SaveMiscProductFields, and a miss records the highest
 * same-title ID as the revision source. The remaining methods build SQL text for the bulk lister
 * view, count obsolete products, read a product's description, and write a purchase row before its
 * transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.ViewModel;
using MeasurementSystemCodeType = eBayAPIManager.ebaySvc.MeasurementSystemCodeType;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Methods

        #region Product Revision

        /// <summary>
        /// Walks forward from productID to the newest product in its chain. dt starts with the
        /// product's own row, and rows are merged into it during the loop; dt.Rows.Count is read on
        /// every pass, so merged rows are visited later, like a queue. The result is the first row
        /// that has no RevisedIntoProductID, no MergedIntoProductID and no row revised from it.
        /// Example: 10 was revised into 12, and 12 has no links. Row 10 merges in row 12, row 12
        /// passes all three tests, and 12 is returned.
        /// </summary>
        public long GetLatestRevisionOfProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // This is the default result: if productID has no row, or no visited row qualifies as
            // latest, the input ID comes back unchanged.
            long latestRevisedProductID = productID;

            string selectSQLForProduct = "SELECT * FROM " + TableNamesEnum.Products + " WHERE ProductID = @p1";
            string selectSQLForRevisedProducts = "SELECT * FROM " + TableNamesEnum.Products + " WHERE RevisedFromProductID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = productID;
            // This query and the revised-products query below both use the caller's connection and
            // transaction.
            DataTable dt = ExecuteSelectSQL(selectSQLForProduct, parameters, dbConnection, dbTransaction);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                bool isLatest = true;

                // ProductID is read with .Value, so the cell must be non-null and stored as a
                // 64-bit integer.
                long thisProductID = (dt.Rows[i]["ProductID"] as long?).Value;
                long revisedIntoProductID = 0;
                // Through as long?, a DBNull cell becomes null, which leaves the ID at 0; the
                // tests below treat 0 as no forward link.
                if ((dt.Rows[i]["RevisedIntoProductID"] as long?).HasValue)
	            {
		            revisedIntoProductID = (dt.Rows[i]["RevisedIntoProductID"] as long?).Value;
	            }

                long mergedIntoProductID = 0;
                if ((dt.Rows[i]["MergedIntoProductID"] as long?).HasValue)
                {
                    mergedIntoProductID = (dt.Rows[i]["MergedIntoProductID"] as long?).Value;
                }

                if (revisedIntoProductID > 0)
                {
                    // The target's row is appended to dt, so a later pass of this loop examines
                    // it.
                    dt.Merge(GetProductByID(revisedIntoProductID));
                    isLatest = false;
                }

                if (mergedIntoProductID > 0)
                {
                    dt.Merge(GetProductByID(mergedIntoProductID));
                    isLatest = false;
                }

                parameters = GetDbParameters(1);
                parameters[0].Value = thisProductID;

                // A row whose RevisedFromProductID points at this product is a later revision,
                // even when this row's own forward columns are empty.
                DataTable dtRevisedProducts = ExecuteSelectSQL(selectSQLForRevisedProducts, parameters, dbConnection, dbTransaction);
                if (dtRevisedProducts.Rows.Count > 0)
                {
                    isLatest = false;
                }

                if (isLatest)
                {
                    latestRevisedProductID = thisProductID;
                    // The loop stops at the first qualifying row, so when the chain branches, the
                    // end reached first wins.
                    break;
                }
                else
                {
                    // Only the rows revised from this product are merged here; the forward targets
                    // were already merged above.
                    dt.Merge(dtRevisedProducts);
                }
            }

            return latestRevisedProductID;
        }
        #endregion

        #region GetAllProductIDsBySomeConditions

        /// <summary>
        /// Breadth-first collection of every product linked to productID. Downward steps follow
        /// rows that revised or merged into the current one; the upward step follows its
        /// RevisedFromProductID. The list doubles as the work queue, because the loop bound grows
        /// as IDs are appended. An ID already in the list is not added again, so each product is
        /// visited once.
        /// </summary>
        public MyObservableCollection<long> GetAllProductIDsRevisedOrMergedThatLedToThisProduct(long productID, bool alsoIncludeSpecifiedProduct = true, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Both parameters get the same ID, so a row matches whether it was revised into or
            // merged into the current product.
            string selectSQLForRevisedMergedIntoProducts = "SELECT ProductID FROM " + TableNamesEnum.Products.ToString() + " WHERE RevisedIntoProductID = @p1 OR MergedIntoProductID = @p2";
            // The RevisedFromProductID > 0 filter means a zero source ID is never added to the
            // list.
            string selectSQLForRevisedUpFromProducts = "SELECT RevisedFromProductID FROM " + TableNamesEnum.Products.ToString() + " WHERE ProductID = @p1 AND RevisedFromProductID > 0";

            MyObservableCollection<long> productIDs = new MyObservableCollection<long>();
            productIDs.Add(productID);
            for (int j = 0; j < productIDs.Count; j++)
            {
                long productIDThis = productIDs[j];

                // Get revised/merged down
                DbParameter[] selectDbParameters = GetDbParameters(2);
                selectDbParameters[0].Value = productIDThis;
                selectDbParameters[1].Value = productIDThis;
                DataTable dtProductsRevisedMergedInto = ExecuteSelectSQL(selectSQLForRevisedMergedIntoProducts, selectDbParameters, dbConnection, dbTransaction);
                // A null or empty result adds nothing. The walk ends once j reaches the list's
                // length with no new IDs appended.
                if (dtProductsRevisedMergedInto != null && dtProductsRevisedMergedInto.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtProductsRevisedMergedInto.Rows)
                    {
                        long foundID = (dr["ProductID"] as long?).Value;
                        // Because no ID is queued twice, the walk also ends when the links form a
                        // cycle.
                        if (!productIDs.Contains(foundID))
                        {
                            productIDs.Add(foundID);
                        }
                    }
                }

                // Get revised/merged up
                selectDbParameters = GetDbParameters(1);
                selectDbParameters[0].Value = productIDThis;

                DataTable dtProductsRevisedMergedFrom = ExecuteSelectSQL(selectSQLForRevisedUpFromProducts, selectDbParameters, dbConnection, dbTransaction);
                if (dtProductsRevisedMergedFrom != null && dtProductsRevisedMergedFrom.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtProductsRevisedMergedFrom.Rows)
                    {
                        long foundID = (dr["RevisedFromProductID"] as long?).Value;
                        if (!productIDs.Contains(foundID))
                        {
                            productIDs.Add(foundID);
                        }
                    }
                }
            }

            // Each ID appears only once in the list, so Remove drops productID entirely.
            if (!alsoIncludeSpecifiedProduct)
            {
                productIDs.Remove(productID);
            }

            return productIDs;
        }
        #endregion
        /// <summary>
        /// The IDs are placed in the IN list as comma-separated text rather than as parameters.
        /// This method takes no connection or transaction arguments.
        /// </summary>
        internal DataTable GetAllProductIDsTitleAndeBayProdRefIDByIDsIn(MyObservableCollection<long> productIDs)
        {
            string csvIDs = UtilsType.CollectionToCSV(productIDs, false);
            string selectSQL = "SELECT ProductID, Title, eBayProductReferenceID FROM " + TableNamesEnum.Products + " WHERE ProductID IN (" + csvIDs + ")";
            DataTable dt = ExecuteSelectSQL(selectSQL);
            return dt;
        }

        /// <summary>
        /// Returns only direct predecessors, one level back, whose RevisedIntoProductID equals
        /// productID. The whole chain comes from
        /// GetAllProductIDsRevisedOrMergedThatLedToThisProduct.
        /// </summary>
        public DataTable GetAllProductsRevisedIntToThisProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLForRevisedIntoProducts = "SELECT * FROM " + TableNamesEnum.Products + " WHERE RevisedIntoProductID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = productID;
            DataTable dtProductsRevisedInto = ExecuteSelectSQL(selectSQLForRevisedIntoProducts, parameters, dbConnection, dbTransaction);
            return dtProductsRevisedInto;
        }

        /// <summary>
        /// This is the same one-level lookup as the revision query above, but over
        /// MergedIntoProductID.
        /// </summary>
        public DataTable GetAllProductsMergedIntToThisProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLForMergedIntoProducts = "SELECT * FROM " + TableNamesEnum.Products + " WHERE MergedIntoProductID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = productID;
            DataTable dtProductsMergedInto = ExecuteSelectSQL(selectSQLForMergedIntoProducts, parameters, dbConnection, dbTransaction);
            return dtProductsMergedInto;
        }

        #region Product manipulation methods

        /// <summary>
        /// Returns true when productDO matches a stored product, and leaves productDO.ProductID set
        /// to that product. On a miss, ProductID is left at 0 and RevisedFromProductID may be set,
        /// so the caller can store the data as a new revision.
        /// </summary>
        internal bool GetSameProduct(ProductDOType productDO, bool areUpdatesToProductDOPermitted = false, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // https://developer.ebay.com/Devzone/items/ds_api/TypeDetails/ProductType.html
            // Looking for existing product with same ProductID in db
            DataTable dtProducts = null;
            // A positive ProductID is first checked against its own stored row. If that row is
            // missing or differs, ProductID is reset to 0 and the title search below decides.
            if (productDO.ProductID > 0)
            {
                dtProducts = GetProductByID(productDO.ProductID);
                if (dtProducts != null && dtProducts.Rows.Count > 0)
                {
                    // Only the first row is compared. A match returns at once, with ProductID
                    // unchanged and no title search.
                    bool productsMatch = CompareProducts(productDO, dtProducts.Rows[0], areUpdatesToProductDOPermitted);
                    if (productsMatch)
                    {
                        return true;
                    }
                }
            }
            
            // Does not need to abort update because item could be approved to be revised anyway
            productDO.ProductID = 0;
            bool isSameProduct = false;

            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string selectSQL = string.Empty;
            // The text from GetProductsViewSQL(null) is followed by AND, so it must already end in
            // a WHERE condition. The title must match exactly.
            selectSQL = GetProductsViewSQL(null) + " AND Title = @p1";

            int numParameters = 1;
            DbParameter[] parameters = GetDbParameters(numParameters);
            int paramCounter = 0;
            // A blank title is sent as DBNull. In SQL, Title = NULL is never true, so no rows come
            // back and the method returns false without setting RevisedFromProductID.
            parameters[paramCounter++].Value = string.IsNullOrWhiteSpace(productDO.Title) ? (object)DBNull.Value : productDO.Title;
            dtProducts = ExecuteSelectSQL(selectSQL, parameters, dbConnection, dbTransaction);
            if (dtProducts == null || dtProducts.Rows.Count == 0)
            {
                return false;
            }
            // The result table is given the Products name before any of its rows is edited and
            // written back through SaveChanges.
            dtProducts.TableName = TableNamesEnum.Products.ToString();

            // maxProductID is the true maximum only when no row matches, because only then does
            // the loop scan every row, and that is the only case where it is used. Example:
            // same-title rows 5, 9 and 7 with no match give RevisedFromProductID 9.
            long maxProductID = 0;
            DataRow drProductThatMatched = null;
            foreach (DataRow dr in dtProducts.Rows)
            {
                long productIDInDB = Convert.ToInt64(dr["ProductID"]);
                if (productIDInDB > maxProductID)
                {
                    maxProductID = productIDInDB;
                }
                // On a match, CompareProducts also writes the misc fields and, if permitted,
                // copies stored values into productDO.
                isSameProduct = CompareProducts(productDO, dr, areUpdatesToProductDOPermitted);
                if (isSameProduct)
                {
                    drProductThatMatched = dr;
                    break;
                }
            }

            // No matching product was found, indicating a revision
            if (drProductThatMatched == null)
            {
                productDO.RevisedFromProductID = maxProductID;
                return false;
            }
            else
            {
                productDO.ProductID = Convert.ToInt64(drProductThatMatched["ProductID"]);
                    
                // Apply certain field values from ProductDO because those field values are not part of the comparison exercise
                SaveMiscProductFields(productDO, drProductThatMatched);
                
                return true;
            }
        }

        /// <summary>
        /// Copies non-blank reference values from productDO into the matched row, and saves only
        /// when something changed. Blank values in productDO never overwrite stored ones, except
        /// custom fields when CanClearCustomFields allows it.
        /// </summary>
        private void SaveMiscProductFields(ProductDOType productDO, DataRow drProductThatMatched)
        {
            bool isEditNeeded = false;
            if(!string.IsNullOrWhiteSpace(productDO.eBayProductReferenceID))
            {
                drProductThatMatched["eBayProductReferenceID"] = productDO.eBayProductReferenceID;
                isEditNeeded = true;
            }
            if(!string.IsNullOrWhiteSpace(productDO.eBayProductID))
            {
                drProductThatMatched["eBayProductID"] = productDO.eBayProductID;
                isEditNeeded = true;
            }
            if(!string.IsNullOrWhiteSpace(productDO.eBayProductDetailsURL))
            {
                drProductThatMatched["eBayProductDetailsURL"] = productDO.eBayProductDetailsURL;
                isEditNeeded = true;
            }

            // API cannot be used to clear out value, user has switched feature off
            if (!string.IsNullOrWhiteSpace(productDO.CFNamesAndValues) && drProductThatMatched["CFNamesAndValues"] != DBNull.Value)
            {
                // When both the stored and the new custom fields are present, the new value is
                // written only if the text differs.
                if (Convert.ToString(drProductThatMatched["CFNamesAndValues"]) != productDO.CFNamesAndValues)
                {
                    drProductThatMatched["CFNamesAndValues"] = productDO.CFNamesAndValues;
                    isEditNeeded = true;
                }
            }
            else if (!string.IsNullOrWhiteSpace(productDO.CFNamesAndValues) && drProductThatMatched["CFNamesAndValues"] == DBNull.Value)
            {
                // When nothing is stored yet, the new value is written.
                drProductThatMatched["CFNamesAndValues"] = productDO.CFNamesAndValues;
                isEditNeeded = true;
            }
            else if (string.IsNullOrWhiteSpace(productDO.CFNamesAndValues) && drProductThatMatched["CFNamesAndValues"] != DBNull.Value)
            {
                // When the new value is blank but a value is stored, it is cleared only if
                // productDO allows it; otherwise the stored value stays.
                if (productDO.CanClearCustomFields)
                {
                    drProductThatMatched["CFNamesAndValues"] = productDO.CFNamesAndValues;
                    isEditNeeded = true;
                }
            }

            if (isEditNeeded)
            {
                // The whole table that owns the row is passed, with null connection and
                // transaction and an empty identity column name.
                SaveChanges(drProductThatMatched.Table, TableNamesEnum.Products.ToString(), null, null, "");
            }
        }

        /// <summary>
        /// Returns true only when every populated field of productDO agrees with drProduct. A blank
        /// productDO field is skipped, so it matches anything. A populated field fails against a
        /// DBNull or unequal stored value, and string equality here is ordinal and case-sensitive.
        /// On success, the method may copy stored values into productDO and then calls
        /// SaveMiscProductFields, so a match can write to the database.
        /// </summary>
        private bool CompareProducts(ProductDOType productDO, DataRow drProduct, bool areUpdatesToProductDOPermitted = false)
        {
            LogManagerType.LogDebug(LogManager, "CompareProducts() -> started");

            if (!string.IsNullOrWhiteSpace(productDO.Title))
            {
                if (!(drProduct["Title"] != DBNull.Value && drProduct["Title"].Equals(productDO.Title)))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.SubTitle))
            {
                if (!(drProduct["SubTitle"] != DBNull.Value && drProduct["SubTitle"].Equals(productDO.SubTitle)))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.SKU))
            {
                if (!(drProduct["SKU"] != DBNull.Value && drProduct["SKU"].Equals(productDO.SKU)))
                {
                    return false;
                }
            }

            // Ignore LotSize if it is either null or 1
            if (drProduct["LotSize"] != DBNull.Value && Convert.ToInt32(drProduct["LotSize"]) > 1 && productDO.LotSize > 1 && Convert.ToInt32(drProduct["LotSize"]) != productDO.LotSize)
            {
                // Rejection needs both values above 1 and different. Stored 1 against new 5 still
                // matches; stored 3 against new 5 does not.
                return false;
            }
                        
            // MeasurementSystem must match exactly before any dimensions are checked, and its
            // value decides which set of columns is compared.
            if (!string.IsNullOrWhiteSpace(productDO.MeasurementSystem))
            {
                if (!(drProduct["MeasurementSystem"] != DBNull.Value && drProduct["MeasurementSystem"].Equals(productDO.MeasurementSystem)))
                {
                    return false;
                }

                // This function is typically called when drawing bulk lister Edit grid screen. And in that grid, there is no need to display package dimensions and weight
                // So, it is being skipped because the source of info is from basic product information....and could cause this function to return false incorrectly which could lead to a new listing created instead of user editing a listing
                // while still in edit mode.
                if (productDO.MeasurementSystem == MeasurementSystemCodeType.English.ToString())
                {
                    // Compare Dimensions
                    if (productDO.MappedPackageLength != null)
                    {
                        // Decimal equality is exact: stored 10.50 equals mapped 10.5, but 10.49
                        // does not. A null mapped value skips that measure.
                        if (!(drProduct["PackageLength"] != DBNull.Value && Convert.ToDecimal(drProduct["PackageLength"]) == productDO.MappedPackageLength))
                        {
                            return false;
                        }
                    }
                    if (productDO.MappedPackageWidth != null)
                    {
                        if (!(drProduct["PackageWidth"] != DBNull.Value && Convert.ToDecimal(drProduct["PackageWidth"]) == productDO.MappedPackageWidth))
                        {
                            return false;
                        }
                    }
                    if (productDO.MappedPackageHeight != null)
                    {
                        if (!(drProduct["PackageHeight"] != DBNull.Value && Convert.ToDecimal(drProduct["PackageHeight"]) == productDO.MappedPackageHeight))
                        {
                            return false;
                        }
                    }

                    // Compare Weight
                    if (productDO.MappedWeightMajor != null)
                    {
                        if (!(drProduct["WeightMajor"] != DBNull.Value && Convert.ToDecimal(drProduct["WeightMajor"]) == productDO.MappedWeightMajor))
                        {
                            return false;
                        }
                    }
                    if (productDO.MappedWeightMinor != null)
                    {
                        if (!(drProduct["WeightMinor"] != DBNull.Value && Convert.ToDecimal(drProduct["WeightMinor"]) == productDO.MappedWeightMinor))
                        {
                            return false;
                        }
                    }
                }
                else // Anything would map to Metric.  "MeasurementSystem.Metric -> uses centimeters and grams"
                {
                    // Compare Dimensions
                    if (productDO.MappedPackageLength != null)
                    {
                        // Any value other than English reads the Metric-prefixed columns.
                        if (!(drProduct["MetricPackageLength"] != DBNull.Value && Convert.ToDecimal(drProduct["MetricPackageLength"]) == productDO.MappedPackageLength))
                        {
                            return false;
                        }
                    }
                    if (productDO.MappedPackageWidth != null)
                    {
                        if (!(drProduct["MetricPackageWidth"] != DBNull.Value && Convert.ToDecimal(drProduct["MetricPackageWidth"]) == productDO.MappedPackageWidth))
                        {
                            return false;
                        }
                    }
                    if (productDO.MappedPackageHeight != null)
                    {
                        if (!(drProduct["MetricPackageHeight"] != DBNull.Value && Convert.ToDecimal(drProduct["MetricPackageHeight"]) == productDO.MappedPackageHeight))
                        {
                            return false;
                        }
                    }

                    // Compare Weight
                    if (productDO.MappedWeightMajor != null)
                    {
                        if (!(drProduct["MetricWeightMajor"] != DBNull.Value && Convert.ToDecimal(drProduct["MetricWeightMajor"]) == productDO.MappedWeightMajor))
                        {
                            return false;
                        }
                    }
                    if (productDO.MappedWeightMinor != null)
                    {
                        if (!(drProduct["MetricWeightMinor"] != DBNull.Value && Convert.ToDecimal(drProduct["MetricWeightMinor"]) == productDO.MappedWeightMinor))
                        {
                            return false;
                        }
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.UPC))
            {
                if (!(drProduct["UPC"] != DBNull.Value && drProduct["UPC"].Equals(productDO.UPC)))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.ISBN))
            {
                // A stored ISBN counts as a match when its length differs from the new one; only
                // values of the same length must be equal. Example: a stored 10-character value
                // passes against a new 13-character one, but two different 10-character values
                // fail.
                if (!(drProduct["ISBN"] != DBNull.Value && ((drProduct["ISBN"] as string).Length != productDO.ISBN.Length || drProduct["ISBN"].Equals(productDO.ISBN))))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.ISBN_13))
            {
                // This applies the same length-or-equal rule as ISBN above, to the 13-character
                // column.
                if (!(drProduct["ISBN_13"] != DBNull.Value && ((drProduct["ISBN_13"] as string).Length != productDO.ISBN_13.Length || drProduct["ISBN_13"].Equals(productDO.ISBN_13))))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.EAN))
            {
                if (!(drProduct["EAN"] != DBNull.Value && drProduct["EAN"].Equals(productDO.EAN)))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.Brand))
            {
                if (!(drProduct["Brand"] != DBNull.Value && drProduct["Brand"].Equals(productDO.Brand)))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.MPN))
            {
                if (!(drProduct["MPN"] != DBNull.Value && drProduct["MPN"].Equals(productDO.MPN)))
                {
                    return false;
                }
            }

            // When productDO carries no description, its own stored description is used instead,
            // so a product loaded by ID is compared on its saved text.
            string description = productDO.Description;
            if (string.IsNullOrWhiteSpace(description) && productDO.ProductID > 0)
            {
                description = GetProductDescription(productDO.ProductID);
            }
            // When both sides lack a description, this check passes. A blank new description
            // against a stored one fails.
            if (string.IsNullOrWhiteSpace(description))
            {
                string dbDescription = GetProductDescription((drProduct["ProductID"] as long?).Value);
                if (!string.IsNullOrWhiteSpace(dbDescription))
                {
                    return false;
                }
            }
            else
            {
                string dbDescription = GetProductDescription((drProduct["ProductID"] as long?).Value);
                {
                    if (dbDescription == null)
                    {
                        dbDescription = string.Empty;
                    }
                    if (description == null)
                    {
                        description = string.Empty;
                    }
                    // Only the incoming description goes through
                    // ExtractDescriptionFromeBayDescription and RemovePoweredByBanners; the stored
                    // text is compared exactly as read.
                    description = BLManager.ExtractDescriptionFromeBayDescription(description);
                    description = RemovePoweredByBanners(description);

                    // The length check is a quick early exit; the Equals below is the deciding
                    // test.
                    if (dbDescription.Length != description.Length)
                    {
                        return false;
                    }
                    if (!dbDescription.Equals(description))
                    {
                        return false;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(productDO.ConditionDescription))
            {
                string checkConditionDescription = drProduct["ConditionDescription"] as string;
                if (checkConditionDescription == null)
                {
                    checkConditionDescription = string.Empty;
                }

                // Because eBay would have removeA tabs and replaced with a space etc., we need to take that into account when comparing these values on db and from fetched data from eBay
                checkConditionDescription = checkConditionDescription.Replace("\r", ""); // Usually it is ignored. Other chars could similarly be ignored. If needed, more can be added
                string sourceConditionDescription = productDO.ConditionDescription;
                // Carriage returns are removed on both sides, so text with \r\n and text with \n
                // compare equal.
                sourceConditionDescription = sourceConditionDescription.Replace("\r", "");

                if(!checkConditionDescription.Equals(sourceConditionDescription))
                {
                    return false;
                }
            }

            // When updates are permitted, these stored values are copied onto productDO. A DBNull
            // cell leaves productDO's value as it was.
            if (areUpdatesToProductDOPermitted)
            {
                if (drProduct["ConsignorID"] != DBNull.Value)
                {
                    productDO.ConsignorID = Convert.ToInt64(drProduct["ConsignorID"]);
                }
                if (drProduct["ConsignorPolicyID"] != DBNull.Value)
                {
                    productDO.ConsignorPolicyID = Convert.ToInt64(drProduct["ConsignorPolicyID"]);
                }
                if (drProduct["FolderID"] != DBNull.Value)
                {
                    productDO.FolderID = Convert.ToInt64(drProduct["FolderID"]);
                }
                if (drProduct["AdTemplateID"] != DBNull.Value)
                {
                    productDO.AdTemplateID = Convert.ToInt64(drProduct["AdTemplateID"]);
                }
                if (drProduct["CFNamesAndValues"] != DBNull.Value)
                {
                    productDO.CFNamesAndValues = drProduct["CFNamesAndValues"] as string;
                }
                if (drProduct["StorageLocationBin"] != DBNull.Value)
                {
                    productDO.StorageLocationBin = drProduct["StorageLocationBin"] as string;
                }
            }

            // A successful comparison writes the misc fields before returning, so calling
            // CompareProducts can change stored data whenever it matches.
            SaveMiscProductFields(productDO, drProduct);

            return true;
        }
        #endregion

        /// <summary>
        /// A correlated subquery keeps only each product's listing with the latest StartTime;
        /// listings tied on that time all stay. The subquery names the Listing table directly, with
        /// alias l2.
        /// </summary>
        public string GetBulkListerViewSQLWhereClause()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            string listingTablePrefix = GetTablePrefix(TableNamesEnum.Listing);

            string whereClause = listingTablePrefix + ".StartTime = (SELECT MAX(l2.StartTime) FROM Listing l2 WHERE l2.ProductID = " + productsTablePrefix + ".ProductID)";

            return whereClause;
        }

        /// <summary>
        /// Joins Products to Inventory and Listing on ProductID and appends the latest-listing
        /// clause. The inner joins drop any product that lacks an inventory row or a listing.
        /// </summary>
        public string GetBulkListerViewSQL()
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);
            string listingTablePrefix = GetTablePrefix(TableNamesEnum.Listing);

            string chosenFields = string.Empty;

            chosenFields = chosenFields + productsTablePrefix + ".Title, ";
            chosenFields = chosenFields + productsTablePrefix + ".ProductID, ";
            chosenFields = chosenFields + inventoryTablePrefix + ".QtyInStock, ";
            chosenFields = chosenFields + inventoryTablePrefix + ".QtyAvailableToList, ";

            chosenFields = chosenFields + listingTablePrefix + ".ListingID, ";
            chosenFields = chosenFields + listingTablePrefix + ".ListingType, ";
            chosenFields = chosenFields + listingTablePrefix + ".ListingStatus, ";
            chosenFields = chosenFields + listingTablePrefix + ".Site, ";
            chosenFields = chosenFields + listingTablePrefix + ".eBayUserID, ";

            chosenFields = chosenFields + listingTablePrefix + ".StartPrice, ";
            chosenFields = chosenFields + listingTablePrefix + ".BuyItNowPrice, ";
            chosenFields = chosenFields + listingTablePrefix + ".ReservePrice, ";
            chosenFields = chosenFields + listingTablePrefix + ".ListingDuration,";

            chosenFields = chosenFields + listingTablePrefix + ".Quantity,";
            
            chosenFields = chosenFields + listingTablePrefix + ".PrimaryCategoryID,";
            chosenFields = chosenFields + listingTablePrefix + ".PaymentProfileID,";
            chosenFields = chosenFields + listingTablePrefix + ".ShippingProfileID,";
            // The last field has no trailing comma because the list goes straight into SELECT.
            chosenFields = chosenFields + listingTablePrefix + ".ReturnProfileID";
            

            string selectSQL = "SELECT " + chosenFields + " FROM " + TableNamesEnum.Products + " " + productsTablePrefix + " INNER JOIN " + TableNamesEnum.Inventory + " " + inventoryTablePrefix + " ON " + inventoryTablePrefix + ".ProductID = " + productsTablePrefix + ".ProductID INNER JOIN " + TableNamesEnum.Listing + " " + listingTablePrefix + " ON " + listingTablePrefix + ".ProductID = " + inventoryTablePrefix + ".ProductID" + SharedNonUIConstantsType.WHERE + GetBulkListerViewSQLWhereClause();
            return selectSQL;
        }


        #region eBay Store Helpers

        /// <summary>
        /// Counts the products that satisfy the obsolete clause. The left join keeps products with
        /// no inventory row, and their inventory columns are null when that clause is tested.
        /// </summary>
        public int GetCountOfProductsMarkedObsolete(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string productsTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string inventoryTablePrefix = GetTablePrefix(TableNamesEnum.Inventory);


            string selectSQL = "SELECT " + "COALESCE(COUNT(" + productsTablePrefix + ".*),0)" + " FROM " + TableNamesEnum.Products + " " + productsTablePrefix + " LEFT OUTER JOIN " + TableNamesEnum.Inventory + " "
                + inventoryTablePrefix + " ON " + inventoryTablePrefix + ".ProductID = " + productsTablePrefix + ".ProductID" + SharedNonUIConstantsType.WHERE + GetCountOfProductsMarkedObsoleteWhereClause();
            DataTable dtCountOfItemsAvailableToList = ExecuteSelectSQL(selectSQL, null, dbConnection, dbTransaction);

            int count = 0;
            if (dtCountOfItemsAvailableToList != null && dtCountOfItemsAvailableToList.Rows.Count > 0)
            {
                // The count is the first cell of the first row; COALESCE keeps it from being null.
                // With no table or no rows, 0 is returned.
                count = Convert.ToInt32(dtCountOfItemsAvailableToList.Rows[0][0]);
            }

            return count;
        }
        #endregion

        /// <summary>
        /// Returns the description for productID, or an empty string when no table or no row comes
        /// back. A DBNull Description becomes null through as string, so callers must handle null
        /// as well.
        /// </summary>
        internal string GetProductDescription(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQL = "SELECT Description FROM " + TableNamesEnum.ProductsDescription.ToString() + " WHERE ProductID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = productID;
            DataTable dtDescription = ExecuteSelectSQL(selectSQL, parameters, dbConnection, dbTransaction);
            if (dtDescription == null)
            {
                return string.Empty;
            }
            if (dtDescription.Rows.Count == 0)
            {
                return string.Empty;
            }
            return dtDescription.Rows[0]["Description"] as string;
        }

        #region Purchase table

        /// <summary>
        /// Called after a SELECT query of the table
        /// </summary>
        /// <param name="dtPurchases"></param>
        private void ProcessDateColumnsForPurchasesTable(DataTable dtPurchases)
        {
            // SavePurchase stores PurchaseDate in UTC, so this is the read-side step that restores
            // local time. A null table is left alone.
            if (dtPurchases == null)
            {
                return;
            }

            // Convert date columns from UTC time to User's local time
            UtilsType.ConvertUtcToLocalDate(dtPurchases, "PurchaseDate");
        }

        /// <summary>
        /// Called during a write or a edit of purchase
        /// </summary>
        /// <param name="purchase"></param>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        public void SavePurchase(PurchaseDO purchase, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Inserts or updates one Purchases row, then saves its transactions using the same
            // connection and transaction.
            DataTable dtPurchases = null;
            // A positive PurchaseID loads that row. If the row is missing, the empty result makes
            // the code below insert a new one. Example: PurchaseID 42, absent from the table, is
            // inserted, and purchase.PurchaseID becomes the newly generated identity.
            if (purchase.PurchaseID > 0)
            {
                string selectSQL = "SELECT * FROM " + TableNamesEnum.Purchases.ToString() + " WHERE PurchaseID = @p1";

                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = purchase.PurchaseID;
                dtPurchases = ExecuteSelectSQL(selectSQL, parameters, dbConnection, dbTransaction);
            }
            else
            {
                // This clause, on ID -1, fetches the Purchases columns with no matching rows
                // unless such a row exists, so NewRow below gets the table's schema.
                string whereClause = "PurchaseID = -1";
                dtPurchases = GetEmptyDataTable(TableNamesEnum.Purchases, whereClause, dbConnection, dbTransaction);
            }
            if (dtPurchases == null)
            {
                // A null table ends the method silently: neither the purchase nor its transactions
                // are written.
                return;
            }

            DataRow drPurchase;
            bool newPurchase = false;
            if (dtPurchases.Rows.Count == 0)
            {
                drPurchase = dtPurchases.NewRow();
                newPurchase = true;
            }
            else
            {
                drPurchase = dtPurchases.Rows[0];
            }
            drPurchase["SupplierID"] = purchase.SupplierID;
            // ToUniversalTime treats a date of Unspecified kind as local time before converting
            // it.
            drPurchase["PurchaseDate"] = purchase.PurchaseDate.ToUniversalTime();
            drPurchase["TotalAmount"] = purchase.TotalAmount;
            drPurchase["InvoiceNbr"] = purchase.InvoiceNbr;

            if (newPurchase)
            {
                // A new row must be added to the table before SaveChanges; a detached row is not
                // part of the table and would not be inserted.
                dtPurchases.Rows.Add(drPurchase);
            }
            // Save changes to db
            SaveChanges(dtPurchases, TableNamesEnum.Purchases.ToString(), dbConnection, dbTransaction, "PurchaseID");

            // Get Purchase's identity value only for Add use-cases
            if (newPurchase)
            {
                // Get new PurchaseID
                purchase.PurchaseID = Convert.ToInt64(drPurchase["PurchaseID"]);
            }

            // This runs after the purchase save, so a new purchase passes its freshly assigned
            // PurchaseID to its transactions.
            SavePurchaseTransactions(purchase.PurchaseID, purchase.PurchaseTransactions, dbConnection, dbTransaction);
        }
        #endregion

        #endregion
    }
}
