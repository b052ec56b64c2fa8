/*
 * Reads and writes rows of the Listing table through the base manager's select, execute and save
 * helpers, each of which takes an optional connection and transaction so callers can group the
 * work. SaveListings upserts listing objects one at a time. For each one it looks up the row by
 * eBay item ID, copies the object's fields across with missing values turned into database nulls,
 * and saves. It then writes the ListingID back onto the object and asks BLManager to recalculate
 * inventory for the row's product. SetProductID fills the product and consignor IDs that
 * SaveListings later writes to their columns. The other methods run single UPDATE or SELECT
 * statements for quantity sold, scheduling state, sites, rules and fees, or build the column list
 * for a listing view from three tables' schemas.
 */
using Main.DataObject;
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using System.Data;
using Main.ViewModel;
using System.Data.Common;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Upserts the listings in collection order, inside the caller's connection and
        /// transaction. It returns false as soon as one save fails, and listings after the failing
        /// one are not touched. An empty collection skips the loop and returns true.
        /// </summary>
        private bool SaveListings(MyObservableCollection<eBayListingDOType> listings, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            bool saveSucceeded = true;

            foreach (eBayListingDOType ebListing in listings)
            {
                // The lookup is by eBay item ID, so that column is the match key: a row found by
                // it is updated in place, and otherwise a new row is built from the same table's
                // schema.
                string selectSQLStr = "SELECT * FROM " + TableNamesEnum.Listing + " WHERE eBayItemID = @p1";
                DbParameter[] dbParams = GetDbParameters(1);
                dbParams[0].Value = ebListing.eBayItemID;
                DataTable dtNoTrans = ExecuteSelectSQL(selectSQLStr, dbParams, dbConnection, dbTransaction);
                DataRow dr = null;
                bool isNewRow = false;
                // Zero rows means the item is new. NewRow gives a detached row with the table's
                // columns and defaults, and it is only added to the table once every column below
                // has been set.
                if (dtNoTrans == null || dtNoTrans.Rows.Count == 0)
                {
                    dr = dtNoTrans.NewRow();
                    isNewRow = true;
                }
                else
                {
                    // If several rows share the item ID, only the first one returned is updated.
                    dr = dtNoTrans.Rows[0];
                }

                dr["eBayItemID"] = ebListing.eBayItemID;
                dr["Title"] = ebListing.Title;
                // Reference-type fields use ?? with a cast to object so both sides share a type. A
                // null field is stored as DBNull.Value, the DataRow marker for a database NULL.
                dr["ListingStatus"] = ebListing.ListingStatus ?? (object)DBNull.Value;

                dr["Site"] = ebListing.Site.ToString();
                dr["PrimaryCategoryID"] = ebListing.PrimaryCategoryId ?? (object)DBNull.Value;
                dr["SecondaryCategory_CategoryID"] = ebListing.SecondaryCategory_CategoryID ?? (object)DBNull.Value;
                dr["FreeAddedCategory_CategoryID"] = ebListing.FreeAddedCategory_CategoryID ?? (object)DBNull.Value;

                dr["ListingType"] = ebListing.ListingType ?? (object)DBNull.Value;
                dr["ListingDuration"] = ebListing.ListingDuration ?? (object)DBNull.Value;
                // Nullable numbers, flags and dates follow the same rule with HasValue: a missing
                // value becomes a database NULL.
                dr["Quantity"] = ebListing.Quantity.HasValue ? (object)ebListing.Quantity : (object)DBNull.Value;
                // QuantitySold, like BestOfferCount further down, stores 0 rather than NULL when
                // the count is missing.
                dr["QuantitySold"] = ebListing.QuantitySold.HasValue ? (object)ebListing.QuantitySold : 0;
                dr["Country"] = ebListing.Country ?? (object)DBNull.Value;
                dr["Currency"] = ebListing.Currency ?? (object)DBNull.Value;
                dr["StartPrice"] = ebListing.StartPrice.HasValue ? (object)ebListing.StartPrice : DBNull.Value;
                dr["CurrentPrice"] = ebListing.CurrentPrice.HasValue ? (object)ebListing.CurrentPrice : DBNull.Value;
                dr["ConvertedCurrentPrice"] = ebListing.ConvertedCurrentPrice.HasValue ? (object)ebListing.ConvertedCurrentPrice : DBNull.Value;
                // Some lines box the nullable itself and others box .Value. Boxing a nullable that
                // has a value yields the underlying value, so both forms store the same thing.
                dr["BuyItNowPrice"] = ebListing.BuyItNowPrice.HasValue ? (object)ebListing.BuyItNowPrice.Value : DBNull.Value;
                dr["ReservePrice"] = ebListing.ReservePrice.HasValue ? (object)ebListing.ReservePrice : DBNull.Value;
                dr["BestOfferAmount"] = ebListing.BestOfferAmount.HasValue ? (object)ebListing.BestOfferAmount.Value : DBNull.Value;
                dr["TotaleBayFees"] = ebListing.TotaleBayFees.HasValue ? (object)ebListing.TotaleBayFees.Value : DBNull.Value;
                dr["MaxBid"] = ebListing.MaxBid.HasValue ? (object)ebListing.MaxBid.Value : DBNull.Value;
                dr["BestOfferAutoAcceptPrice"] = ebListing.BestOfferAutoAcceptPrice.HasValue ? (object)ebListing.BestOfferAutoAcceptPrice : DBNull.Value;
                dr["MinimumBestOfferPrice"] = ebListing.MinimumBestOfferPrice.HasValue ? (object)ebListing.MinimumBestOfferPrice : DBNull.Value;
                dr["BestOfferCount"] = ebListing.BestOfferCount.HasValue ? (object)ebListing.BestOfferCount.Value : 0;
                dr["BestOfferStatus"] = ebListing.BestOfferStatus ?? (object)DBNull.Value;
                dr["TotalQuestionCount"] = ebListing.TotalQuestionCount.HasValue ? (object)ebListing.TotalQuestionCount : DBNull.Value;
                dr["WatchCount"] = ebListing.WatchCount.HasValue ? (object)ebListing.WatchCount : DBNull.Value;

                // Dates are converted to UTC before storing, so a local 14:00 at UTC+2 is saved as
                // 12:00. The schedule query below compares StartTime against DateTime.UtcNow, so
                // both sides are in UTC.
                dr["ScheduleTime"] = ebListing.ScheduleTime.HasValue ? (object)ebListing.ScheduleTime.Value.ToUniversalTime() : DBNull.Value;
                dr["StartTime"] = ebListing.StartTime.HasValue ? (object)ebListing.StartTime.Value.ToUniversalTime() : DBNull.Value;
                dr["EndTime"] = ebListing.EndTime.HasValue ? (object)ebListing.EndTime.Value.ToUniversalTime() : DBNull.Value;
                dr["AdminEnded"] = ebListing.AdminEnded.HasValue ? (object)ebListing.AdminEnded : DBNull.Value;
                dr["ApplyShippingDiscount"] = ebListing.ApplyShippingDiscount.HasValue ? (object)ebListing.ApplyShippingDiscount.Value : DBNull.Value;
                dr["AutoPay"] = ebListing.AutoPay.HasValue ? (object)ebListing.AutoPay.Value : DBNull.Value;
                dr["BestOfferEnabled"] = ebListing.BestOfferEnabled.HasValue ? (object)ebListing.BestOfferEnabled.Value : DBNull.Value;
                dr["BuyerResponsibleForShipping"] = ebListing.BuyerResponsibleForShipping.HasValue ? (object)ebListing.BuyerResponsibleForShipping.Value : DBNull.Value;
                dr["CategoryBasedAttributesPrefill"] = ebListing.CategoryBasedAttributesPrefill.HasValue ? (object)ebListing.CategoryBasedAttributesPrefill.Value : DBNull.Value;
                dr["CategoryMappingAllowed"] = ebListing.CategoryMappingAllowed.HasValue ? (object)ebListing.CategoryMappingAllowed.Value : DBNull.Value;
                dr["DisableBuyerRequirements"] = ebListing.DisableBuyerRequirements.HasValue ? (object)ebListing.DisableBuyerRequirements : DBNull.Value;
                dr["GetItFast"] = ebListing.GetItFast.HasValue ? (object)ebListing.GetItFast : DBNull.Value;
                dr["IntegratedMerchantCreditCardEnabled"] = ebListing.IntegratedMerchantCreditCardEnabled.HasValue ? (object)ebListing.IntegratedMerchantCreditCardEnabled : DBNull.Value;
                dr["ListingDesigner_OptimalPictureSize"] = ebListing.ListingDesigner_OptimalPictureSize.HasValue ? (object)ebListing.ListingDesigner_OptimalPictureSize : DBNull.Value;
                dr["PrivateListing"] = ebListing.PrivateListing.HasValue ? (object)ebListing.PrivateListing : DBNull.Value;
                dr["ThirdPartyCheckoutIntegration"] = ebListing.ThirdPartyCheckoutIntegration.HasValue ? (object)ebListing.ThirdPartyCheckoutIntegration : DBNull.Value;
                dr["Adult"] = ebListing.Adult.HasValue ? (object)ebListing.Adult : DBNull.Value;
                dr["BindingAuction"] = ebListing.BindingAuction.HasValue ? (object)ebListing.BindingAuction : DBNull.Value;
                dr["CheckoutEnabled"] = ebListing.CheckoutEnabled.HasValue ? (object)ebListing.CheckoutEnabled : DBNull.Value;
                dr["HasPublicMessages"] = ebListing.HasPublicMessages.HasValue ? (object)ebListing.HasPublicMessages : DBNull.Value;
                dr["HasReservePrice"] = ebListing.HasReservePrice.HasValue ? (object)ebListing.HasReservePrice : DBNull.Value;
                dr["HasUnansweredQuestions"] = ebListing.HasUnansweredQuestions.HasValue ? (object)ebListing.HasUnansweredQuestions : DBNull.Value;
                dr["PayPerLeadEnabled"] = ebListing.PayPerLeadEnabled.HasValue ? (object)ebListing.PayPerLeadEnabled : DBNull.Value;
                dr["ReserveMet"] = ebListing.ReserveMet.HasValue ? (object)ebListing.ReserveMet : DBNull.Value;
                dr["SecondChanceEligible"] = ebListing.SecondChanceEligible.HasValue ? (object)ebListing.SecondChanceEligible : DBNull.Value;

                dr["DispatchTimeMax"] = ebListing.DispatchTimeMax.HasValue ? (object)ebListing.DispatchTimeMax : DBNull.Value;
                dr["Location"] = ebListing.Location ?? (object)DBNull.Value;
                dr["PaymentMethods"] = ebListing.PaymentMethods ?? (object)DBNull.Value;
                dr["PayPalEmailAddress"] = ebListing.PayPalEmailAddress ?? (object)DBNull.Value;
                dr["PostalCode"] = ebListing.PostalCode ?? (object)DBNull.Value;
                dr["ShipToLocations"] = ebListing.ShipToLocations ?? (object)DBNull.Value;
                dr["ConditionDisplayName"] = ebListing.ConditionDisplayName ?? (object)DBNull.Value;
                dr["ConditionID"] = ebListing.ConditionID.HasValue ? (object)ebListing.ConditionID.Value : DBNull.Value;

                dr["ApplicationData"] = ebListing.ApplicationData ?? (object)DBNull.Value;
                dr["GiftIcon"] = ebListing.GiftIcon.HasValue ? (object)ebListing.GiftIcon : DBNull.Value;
                dr["HitCount"] = ebListing.HitCount.HasValue ? (object)ebListing.HitCount : DBNull.Value;
                dr["HitCounter"] = ebListing.HitCounter ?? (object)DBNull.Value;
                dr["ItemPolicyViolation_PolicyID"] = ebListing.ItemPolicyViolation_PolicyID.HasValue ? (object)ebListing.ItemPolicyViolation_PolicyID : DBNull.Value;
                dr["ItemPolicyViolation_PolicyText"] = ebListing.ItemPolicyViolation_PolicyText ?? (object)DBNull.Value;

                dr["ListingCheckoutRedirectPreference_ProStoresStoreName"] = ebListing.ListingCheckoutRedirectPreference_ProStoresStoreName ?? (object)DBNull.Value;
                dr["ListingCheckoutRedirectPreference_SellerThirdPartyUsername"] = ebListing.ListingCheckoutRedirectPreference_SellerThirdPartyUsername ?? (object)DBNull.Value;

                dr["ListingDesigner_LayoutID"] = ebListing.ListingDesigner_LayoutID.HasValue ? (object)ebListing.ListingDesigner_LayoutID : DBNull.Value;
                dr["ListingDesigner_ThemeID"] = ebListing.ListingDesigner_ThemeID.HasValue ? (object)ebListing.ListingDesigner_ThemeID : DBNull.Value;
                dr["ListingEnhancement"] = ebListing.ListingEnhancement ?? (object)DBNull.Value;
                dr["ListingSubtype2"] = ebListing.ListingSubtype2 ?? (object)DBNull.Value;
                dr["GalleryDuration"] = ebListing.GalleryDuration ?? (object)DBNull.Value;
                dr["GalleryType"] = ebListing.GalleryType ?? (object)DBNull.Value;
                dr["GalleryURL"] = ebListing.GalleryURL ?? (object)DBNull.Value;
                dr["PhotoDisplay"] = ebListing.PhotoDisplay ?? (object)DBNull.Value;
                dr["PictureSource"] = ebListing.PictureSource ?? (object)DBNull.Value;
                dr["Storefront_StoreCategory2ID"] = ebListing.Storefront_StoreCategory2ID.HasValue ? (object)ebListing.Storefront_StoreCategory2ID : DBNull.Value;
                dr["Storefront_StoreCategoryID"] = ebListing.Storefront_StoreCategoryID.HasValue ? (object)ebListing.Storefront_StoreCategoryID : DBNull.Value;
                dr["Storefront_StoreURL"] = ebListing.Storefront_StoreURL ?? (object)DBNull.Value;
                dr["PictureVariationSpecificName"] = ebListing.PictureVariationSpecificName ?? (object)DBNull.Value;
                dr["PictureDetails_GalleryErrorInfo"] = ebListing.PictureDetails_GalleryErrorInfo ?? (object)DBNull.Value;
                dr["PictureDetails_GalleryStatus"] = ebListing.PictureDetails_GalleryStatus ?? (object)DBNull.Value;
                dr["RelistedItemID"] = ebListing.RelistedItemID ?? (object)DBNull.Value;
                dr["ViewItemURL"] = ebListing.ViewItemURL ?? (object)DBNull.Value;

                dr["BidCount"] = ebListing.BidCount.HasValue ? (object)ebListing.BidCount : DBNull.Value;
                dr["LeadCount"] = ebListing.LeadCount.HasValue ? (object)ebListing.LeadCount : DBNull.Value;
                dr["MinimumToBid"] = ebListing.MinimumToBid.HasValue ? (object)ebListing.MinimumToBid : DBNull.Value;
                dr["BTListingID"] = ebListing.BTListingID.HasValue ? (object)ebListing.BTListingID : DBNull.Value;
                // eBayUserID and CharityID are assigned as they are, without the null-to-DBNull
                // mapping used for most other columns.
                dr["eBayUserID"] = ebListing.eBayUserID;
                dr["ProductID"] = ebListing.ProductID.HasValue ? (object)ebListing.ProductID : DBNull.Value;
                dr["CharityID"] = ebListing.CharityID;
                dr["DonationPercent"] = ebListing.DonationPercent.HasValue ? (object)ebListing.DonationPercent : DBNull.Value;
                dr["PaymentProfileID"] = ebListing.PaymentProfileID.HasValue ? (object)ebListing.PaymentProfileID : DBNull.Value;
                dr["ReturnProfileID"] = ebListing.ReturnProfileID.HasValue ? (object)ebListing.ReturnProfileID : DBNull.Value;
                dr["ShippingProfileID"] = ebListing.ShippingProfileID.HasValue ? (object)ebListing.ShippingProfileID : DBNull.Value;
                // StorageLocationID is written only when positive. Otherwise the column keeps what
                // an existing row already had, or the column default on a new row.
                if (ebListing.StorageLocationID > 0)
                {
                    dr["StorageLocationID"] = ebListing.StorageLocationID;
                }

                // Consignor IDs are likewise written only when present and positive, so a zero or
                // missing ID never overwrites one already stored.
                if (ebListing.ConsignorID.HasValue && ebListing.ConsignorID.Value > 0)
                {
                    dr["ConsignorID"] = ebListing.ConsignorID.Value;
                }

                if (ebListing.ConsignorPolicyID.HasValue && ebListing.ConsignorPolicyID.Value > 0)
                {
                    dr["ConsignorPolicyID"] = ebListing.ConsignorPolicyID.Value;
                }

                dr["SecondChanceOriginalItemID"] = ebListing.SecondChanceOriginalItemID;
                dr["HideFromSearch"] = ebListing.HideFromSearch;
                dr["ReasonHideFromSearch"] = ebListing.ReasonHideFromSearch;

                // The new row joins the table only after all columns are filled, so its RowState
                // is Added, while a fetched row changed above is Modified. SaveChanges receives
                // the whole table in either case.
                if (isNewRow)
                {
                    dtNoTrans.Rows.Add(dr);
                }

                // SaveChanges gets the table name and "ListingID" as the key column, and the lines
                // after it read ListingID from this same row once the save returns.
                saveSucceeded = SaveChanges(dtNoTrans, TableNamesEnum.Listing.ToString(), dbConnection, dbTransaction, "ListingID");
                // A failed save ends the loop at once, which skips the ID write-back and the
                // inventory step for this listing and for all later ones.
                if (!saveSucceeded)
                {
                    break;
                }

                // Copying the row's ListingID onto the object lets callers holding the collection
                // see the database ID after the save.
                ebListing.ListingID = (dr["ListingID"] as long?).Value;
                long? productID = dr["ProductID"] as long?;
                // The row's ProductID must hold a value here, since .Value on an empty long?
                // throws. The inventory recalculation is handed the same connection and
                // transaction as the listing save.
                BLManager.CalculateInventoryForLatestVersionOfProduct(productID.Value, false, dbConnection, dbTransaction);
            }

            return saveSucceeded;
        }

        /// <summary>
        /// Recomputes QuantitySold for every Listing row in a single statement, with no filter on
        /// the outer table. Each row gets the sum of QuantityPurchased over Transactions whose
        /// ItemID matches its eBayItemID, and ISNULL turns no matching transactions into 0. For
        /// example, transactions of 2 and 3 for one item set its QuantitySold to 5.
        /// </summary>
        public void UpdateQuantitySoldForListing(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string updateSQLStr = "UPDATE " + TableNamesEnum.Listing + " " +
            "SET QuantitySold = (SELECT ISNULL(SUM(t.QuantityPurchased),0) FROM " + TableNamesEnum.Transactions + " t WHERE t.ItemID = eBayItemID)";
            ExecuteSQL(updateSQLStr, null, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Stores an error text on one listing. It returns true only when exactly one row was
        /// updated, so an unknown ListingID gives false.
        /// </summary>
        public bool UpdateWLSchedulingErrorForListing(long listingID, string errorMessage, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string updateSQLStr = "UPDATE " + TableNamesEnum.Listing + " " +
            "SET WLSchedulingError = @p1 WHERE ListingID = @p2";
            DbParameter[] dbParams = GetDbParameters(2);
            dbParams[0].Value = errorMessage;
            dbParams[1].Value = listingID;
            int rowAffectedCount = ExecuteSQL(updateSQLStr, dbParams, dbConnection, dbTransaction);
            return rowAffectedCount == 1;
        }

        /// <summary>
        /// Stamps a scheduled listing as processed now (UTC) and sets its item ID: eBay's once eBay
        /// took the listing, else the stored WL- one. True only when exactly one row changed.
        /// </summary>
        public bool UpdateWLScheduleProcessedOnForListing(long listingID, string eBayItemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string updateSQLStr = "UPDATE " + TableNamesEnum.Listing + " " +
            "SET eBayItemID = @p1, WLScheduleProcessedOn = @p2 WHERE ListingID = @p3";
            DbParameter[] dbParams = GetDbParameters(3);
            dbParams[0].Value = eBayItemID;
            // The processed time comes from this machine's clock in UTC, matching the UTC dates
            // SaveListings stores.
            dbParams[1].Value = DateTime.UtcNow;
            dbParams[2].Value = listingID;
            return ExecuteSQL(updateSQLStr, dbParams, dbConnection, dbTransaction) == 1;
        }

        /// <summary>
        /// For each listing, finds its product by eBay item ID and copies ProductID and
        /// ConsignorPolicyID across. ConsignorID is copied only when the listing has none, so a
        /// consignor already on the listing is kept. The dictionary indexer throws
        /// KeyNotFoundException for a missing key, so the dictionary must hold an entry for every
        /// listing's item ID.
        /// </summary>
        private void SetProductID(MyObservableCollection<eBayListingDOType> listings, IDictionary<string, ProductDOType> productDOs)
        {
            for (int i = 0; i < listings.Count; i++)
            {
                string eBayItemID = listings[i].eBayItemID;
                listings[i].ProductID = productDOs[eBayItemID].ProductID;
                if (!listings[i].ConsignorID.HasValue)
                {
                    listings[i].ConsignorID = productDOs[eBayItemID].ConsignorID;
                }

                listings[i].ConsignorPolicyID = productDOs[eBayItemID].ConsignorPolicyID;
            }
        }

        /// <summary>
        /// Returns one SiteCodeType for each distinct Site text stored, in the order the query
        /// returns them. An empty table gives an empty array. Site holds enum names because
        /// SaveListings writes Site.ToString(), which Enum.Parse turns back into the value.
        /// </summary>
        public SiteCodeType[] GetSitesForExistingListings(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLStr = "SELECT DISTINCT Site FROM " + TableNamesEnum.Listing;
            DataTable dt = ExecuteSelectSQL(selectSQLStr, null, dbConnection, dbTransaction);
            SiteCodeType[] siteIDs = new SiteCodeType[dt.Rows.Count];
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Enum.Parse throws if a stored Site text is not a SiteCodeType name.
                siteIDs[i++] = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), dr["Site"] as string);
            }

            return siteIDs;
        }

        /// <summary>
        /// Selects listings whose StartTime is later than the current UTC time. It also selects any
        /// listing with a ScheduleTime that UpdateWLScheduleProcessedOnForListing has not yet
        /// stamped as processed. A row that meets both conditions is returned once.
        /// </summary>
        public DataTable GetAllScheduledListings(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLStr = "SELECT * FROM " + TableNamesEnum.Listing + 
                " WHERE (StartTime > @p1) OR (ScheduleTime IS NOT NULL AND WLScheduleProcessedOn IS NULL)";
            DbParameter[] dbParams = GetDbParameters(1);
            //Don't get listings, that are already
            //listed on eBay.
            dbParams[0].Value = DateTime.UtcNow;
            DataTable dt = ExecuteSelectSQL(selectSQLStr, dbParams, dbConnection, dbTransaction);
            return dt;
        }

        /// <summary>
        /// Narrower than GetAllScheduledListings: it returns only rows that have a ScheduleTime, no
        /// WLScheduleProcessedOn and no BTListingID, and start time plays no part.
        /// </summary>
        public DataTable GetAllWLUnprocessedScheduledListings(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLStr = "SELECT * FROM " + TableNamesEnum.Listing +
                " WHERE (ScheduleTime IS NOT NULL AND WLScheduleProcessedOn IS NULL AND BTListingID IS NULL)";
            //Don't get listings, that are already
            //listed on eBay.
            DbParameter[] dbParams = GetDbParameters(1);
            dbParams[0].Value = DateTime.UtcNow;
            DataTable dt = ExecuteSelectSQL(selectSQLStr, dbParams, dbConnection, dbTransaction);
            return dt;
        }

        /// <summary>
        /// Joins listings to their ListingRules rows for one rule and sorts by title, with
        /// ListingID breaking ties. Because SELECT * spans both tables, the result carries columns
        /// from each. The date columns are then passed through ProcessDateColumnsForListingTable.
        /// </summary>
        public DataTable GetAllListingsHavingSpecifiedRule(long ruleID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLStr = "SELECT * " +
                "FROM " + TableNamesEnum.Listing + " l, " + TableNamesEnum.ListingRules + " lr " +
                "WHERE l.ListingID = lr.ListingID AND lr.RuleID = @p1 " +
                "ORDER BY l.Title, l.ListingID";
            DbParameter[] dbParams = GetDbParameters(1);
            dbParams[0].Value = ruleID;
            DataTable dt = ExecuteSelectSQL(selectSQLStr, dbParams, dbConnection, dbTransaction);
            ProcessDateColumnsForListingTable(dt);
            return dt;
        }

        /// <summary>
        /// Builds the column list for a listing view from three table schemas, in this order:
        /// Listing, then Products, then ListingRules, each fetched through GetEmptyDataTable with a
        /// -1 ID condition. DisplayIndex keeps counting across all three, so with 100 Listing
        /// columns the first Products column gets 100. Columns named in a table's hidden list are
        /// still included, but are flagged IsHidden.
        /// </summary>
        public MyObservableCollection<ViewColumnDO> GetListOfAvailableColumnsForListingView(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            MyObservableCollection<ViewColumnDO> colls = new MyObservableCollection<ViewColumnDO>();
            int i = 0;

            //Add Listing Columns.
            string condition = "ListingID = -1";
            DataTable dt = GetEmptyDataTable(TableNamesEnum.Listing, condition, dbConnection, dbTransaction);
            string listingTablePrefix = GetTablePrefix(TableNamesEnum.Listing);
            MyObservableCollection<string> hiddenColumns = new MyObservableCollection<string>();
            // Hidden names are stored in lower case and each column name is lowered before the
            // lookup, so the match ignores case.
            hiddenColumns.Add("CFNamesAndValues".ToLower());

            foreach (DataColumn dtCol in dt.Columns)
            {
                ViewColumnDO viewCol = new ViewColumnDO();
                viewCol.TableName = TableNamesEnum.Listing;
                viewCol.ColumnName = dtCol.ColumnName;
                viewCol.DisplayIndex = i++;
                colls.Add(viewCol);
                string notSimilarColName = dtCol.ColumnName.ToLower();
                if (hiddenColumns.Contains(notSimilarColName.ToLower()))
                {
                    viewCol.IsHidden = true;
                }
            }

            //Add Product Columns.
            condition = "ProductID = -1";
            DataTable dtProduct = GetEmptyDataTable(TableNamesEnum.Products, condition, dbConnection, dbTransaction);
            string productTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            MyObservableCollection<string> hiddenColumns1 = new MyObservableCollection<string>();
            // ProductID and Title are hidden for Products only; the Listing table has its own
            // ProductID and Title, which were added above as visible columns.
            hiddenColumns1.Add("ProductID".ToLower());
            hiddenColumns1.Add("Title".ToLower());
            hiddenColumns1.Add("CFNamesAndValues".ToLower());
            hiddenColumns1.Add("ConsignorID".ToLower());
            hiddenColumns1.Add("ConsignorPolicyID".ToLower());
            hiddenColumns1.Add("ConsignorPolicyID".ToLower());
            hiddenColumns1.Add("FolderID".ToLower());
            hiddenColumns1.Add("MergedIntoProductID".ToLower());
            hiddenColumns1.Add("RevisedFromProductID".ToLower());
            hiddenColumns1.Add("RevisedIntoProductID".ToLower());
            hiddenColumns1.Add("AverageUnitCost".ToLower());
            hiddenColumns1.Add("TotalQtyInwards".ToLower());
            hiddenColumns1.Add("TotalQtySold".ToLower());
            hiddenColumns1.Add("TotalQtySoldAndShipped".ToLower());
            hiddenColumns1.Add("TotalQtyShippedReturned".ToLower());
            hiddenColumns1.Add("TotalQtyInStock".ToLower());
            hiddenColumns1.Add("TotalQtyScheduled".ToLower());
            hiddenColumns1.Add("TotalQtyActive".ToLower());
            hiddenColumns1.Add("TotalQtyToShip".ToLower());
            hiddenColumns1.Add("TotalQtyAvailableToList".ToLower());
            hiddenColumns1.Add("NumListings".ToLower());
            hiddenColumns1.Add("InventoryCountsUpdatedOn".ToLower());
            hiddenColumns1.Add("CISNameValueGroupID".ToLower());
            hiddenColumns1.Add("eBayProductReferenceID".ToLower());
            hiddenColumns1.Add("eBayProductID".ToLower());
            hiddenColumns1.Add("eBayProductDetailsURL".ToLower());
            hiddenColumns1.Add("OpeningQty".ToLower());
            foreach (DataColumn dtCol in dtProduct.Columns)
            {
                ViewColumnDO viewCol = new ViewColumnDO();
                viewCol.TableName = TableNamesEnum.Products;
                viewCol.ColumnName = dtCol.ColumnName;
                viewCol.DisplayIndex = i++;
                colls.Add(viewCol);
                string notSimilarColName = dtCol.ColumnName.ToLower();
                if (hiddenColumns1.Contains(notSimilarColName.ToLower()))
                {
                    viewCol.IsHidden = true;
                }
            }

            //Add Listing Rule Columns.
            condition = "ListingID = -1";
            DataTable dtListingRule = GetEmptyDataTable(TableNamesEnum.ListingRules, condition, dbConnection, dbTransaction);
            string listingRuleTablePrefix = GetTablePrefix(TableNamesEnum.ListingRules);
            MyObservableCollection<string> hiddenColumnsForListingRules = new MyObservableCollection<string>();
            // For ListingRules, eBayItemID and ListingID are hidden, while the Listing table's
            // ListingID was added above as visible.
            hiddenColumnsForListingRules.Add("eBayItemID".ToLower());
            hiddenColumnsForListingRules.Add("ListingID".ToLower());
      
            foreach (DataColumn dtCol in dtListingRule.Columns)
            {
                ViewColumnDO viewCol = new ViewColumnDO();
                viewCol.TableName = TableNamesEnum.ListingRules;
                viewCol.ColumnName = dtCol.ColumnName;
                viewCol.DisplayIndex = i++;
                colls.Add(viewCol);
                string notSimilarColName = dtCol.ColumnName.ToLower();
                if (hiddenColumnsForListingRules.Contains(notSimilarColName.ToLower()))
                {
                    viewCol.IsHidden = true;
                }
            }

            return colls;
        }

        /// <summary>
        /// Picks listings that have an eBay item ID but neither a fee total nor fee XML stored, so
        /// their fees are recorded in neither form. Date columns are post-processed as in
        /// GetAllListingsHavingSpecifiedRule.
        /// </summary>
        public DataTable GetAllListingsWithouteBayFees(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQLStr = "SELECT * FROM " + TableNamesEnum.Listing + " WHERE TotaleBayFees IS NULL AND FeeXML IS NULL AND eBayItemID IS NOT NULL";
            DataTable dt = ExecuteSelectSQL(selectSQLStr, null, dbConnection, dbTransaction);
            ProcessDateColumnsForListingTable(dt);
            return dt;
        }
    }
}
