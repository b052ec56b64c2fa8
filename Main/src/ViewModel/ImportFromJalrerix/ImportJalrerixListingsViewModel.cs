/*
 * Copies listings from a separate source database, read through btDbManager, into this
 * application's database, written through DbManager, and keeps a running tally in StatusObj.
 * Import runs the steps in a fixed order. First it caches the source ship-destination templates
 * and makes sure each distinct location among them has a storage location. Then it builds ID maps
 * for folders and item-specifics presets. Only after that does it page through the source listings
 * 100 at a time. For each listing it creates a product, fills and saves a listing row, then saves
 * pictures, item specifics, variations and variation pictures. The cached templates and maps are
 * shared state that the per-row steps read, so the preparation steps must run first.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.DatabaseManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class ImportJalrerixListingsViewModel : BTImporterViewModel
    {
        /// <summary>
        /// Table that CreateListingRowFromBTListing adds new rows to and ImportListings saves.
        /// CheckIfeBayItemIDExists replaces it with the table returned by the eBay item lookup, so
        /// it can change for each source row.
        /// </summary>
        DataTable _dtListings;
        DataTable _dtProducts;
        /// <summary>
        /// Source ship-destination templates other than ID 1, loaded once by
        /// CacheShipDestTemplates. CreateListingRowFromBTListing searches it for each listing's
        /// template.
        /// </summary>
        DataTable _dtBTShipDestTemplates;

        /// <summary>
        /// Page size for GetNextBatchOfBTListings. It sets the row-number window of each page.
        /// </summary>
        int NBR_OF_LISTINGS_PER_BATCH = 100;

        /// <summary>
        /// Source folder ID to local folder ID, for folders of type Products.
        /// CreateProductFromBTListing uses it to place new products.
        /// </summary>
        Dictionary<long, long> mapOfBTFolderIDToWLFolderIDForProducts = new Dictionary<long, long>();
        /// <summary>
        /// Same mapping as the product map, but for folders of type Listings.
        /// CreateListingRowFromBTListing uses it to set the listing's FolderID.
        /// </summary>
        Dictionary<long, long> mapOfBTFolderIDToWLFolderIDForListings = new Dictionary<long, long>();
        /// <summary>
        /// Source preset ID to local NameValueGroupID. It is filled from PropertyNameAndValueGroups
        /// rows that carry a BTCISPresetID.
        /// </summary>
        Dictionary<long, long> mapOfBTCISPresetIDToNameValueGroupID = new Dictionary<long, long>();

        /// <summary>
        /// importNewOnly goes to the base class and comes back as ImportNewOnly. That value
        /// decides, in the per-row import, whether existing listings are skipped or updated.
        /// </summary>
        public ImportJalrerixListingsViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly)
        {
            this.StatusObj.ImportTitle = "Import Listings except Scheduled Listings";
        }

        /// <summary>
        /// Runs the whole import synchronously. The cache and maps are built before ImportListings
        /// because the per-row code only reads them. ImportEnded is set last, after every page has
        /// been processed.
        /// </summary>
        public void Import()
        {
            this.StatusObj.StartTime = DateTime.Now;

            this.CacheShipDestTemplates();
            this.CreateMapOfBTFolderIDToWLFolderID();
            this.CreateMapOfBTCISPresetIDToISSetID();
            this.ImportListings();
            
            this.StatusObj.ImportEnded = true;
        }

        /// <summary>
        /// Builds both folder maps in one pass over all local folders. Folders with no BTFolderID
        /// are ignored. A folder whose type is neither Products nor Listings falls through both
        /// branches.
        /// </summary>
        private void CreateMapOfBTFolderIDToWLFolderID()
        {
            DataTable dtFRMSFolders = DbManager.GetAllFolders(null);
            long wlFolderID, btFolderID;
            foreach (DataRow dr in dtFRMSFolders.Rows)
            {
                if (dr["BTFolderID"] == DBNull.Value) continue;

                wlFolderID = Convert.ToInt64(dr["FolderID"]);
                btFolderID = Convert.ToInt64(dr["BTFolderID"]);

                if ((dr["FolderType"] as string).Equals(FolderTypeEnum.Products.ToString()))
                {
                    // Dictionary.Add throws ArgumentException if two local folders of the same
                    // type share a BTFolderID. This runs outside the per-row try/catch, so the
                    // exception would leave Import.
                    mapOfBTFolderIDToWLFolderIDForProducts.Add(btFolderID, wlFolderID);
                }
                else if ((dr["FolderType"] as string).Equals(FolderTypeEnum.Listings.ToString()))
                {
                    mapOfBTFolderIDToWLFolderIDForListings.Add(btFolderID, wlFolderID);
                }
            }
        }

        /// <summary>
        /// Reads every name/value group and keeps only those linked to a source preset. Because Add
        /// is used, a duplicate BTCISPresetID throws, just as in the folder maps.
        /// </summary>
        private void CreateMapOfBTCISPresetIDToISSetID()
        {
            string query = "SELECT * FROM " + TableNamesEnum.PropertyNameAndValueGroups.ToString();
            DataTable dtNameValueSets = DbManager.ExecuteSelectSQL(query);

            long isSetID, btPresetID;
            foreach (DataRow dr in dtNameValueSets.Rows)
            {
                if (dr["BTCISPresetID"] == DBNull.Value) continue;

                isSetID = Convert.ToInt64(dr["NameValueGroupID"]);
                btPresetID = Convert.ToInt64(dr["BTCISPresetID"]);

                mapOfBTCISPresetIDToNameValueGroupID.Add(btPresetID, isSetID);
            }
        }

        /// <summary>
        /// Loads the templates into _dtBTShipDestTemplates and then creates any missing storage
        /// locations. Both happen before any listing is imported, so the later lookups in
        /// CreateListingRowFromBTListing can find them.
        /// </summary>
        private void CacheShipDestTemplates(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String query = "SELECT * FROM ShipDestTemplates WHERE ShipDestTemplateID > 1"; // Default ShipDestTemplate ID is 1 in BT
            _dtBTShipDestTemplates = btDbManager.ExecuteSelectSQL(query, null, dbConnection, dbTransaction);

            ExtractStorageLocations(dbConnection, dbTransaction);
        }
        /// <summary>
        /// Groups the source templates by location, country and original postal code, so each
        /// distinct combination is checked once. A combination with no matching local storage
        /// location gets a new one, saved right away.
        /// </summary>
        private void ExtractStorageLocations(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String query = "SELECT Location, CountryID, OriginalPostalCode FROM ShipDestTemplates WHERE ShipDestTemplateID > 1 " +
                "GROUP BY Location, CountryID, OriginalPostalCode";
            DataTable dtShipToTemplates = btDbManager.ExecuteSelectSQL(query, null, dbConnection, dbTransaction);

            String location, country, postalCode;
            DataTable dtFRMSShipToTemplates;
            DataRow drTemplate;

            foreach (DataRow dr in dtShipToTemplates.Rows)
            {
                location = dr["Location"] as string;
                country = dr["CountryID"] as string;
                postalCode = dr["OriginalPostalCode"] as string;

                dtFRMSShipToTemplates = DbManager.GetStorageLocation(country, postalCode, location, dbConnection, dbTransaction);
                drTemplate = null;
                // When a matching storage location already exists, nothing is done for that
                // combination.
                if (dtFRMSShipToTemplates != null && dtFRMSShipToTemplates.Rows.Count > 0)
                {
                }
                else
                {
                    drTemplate = dtFRMSShipToTemplates.NewRow();
                    // Null parts become empty text in the label. For example, country "US", postal
                    // code null and location "Springfield" give "Country:US, PostalCode: ,
                    // Location: Springfield".
                    drTemplate["LocationName"] = "Country:" + country + ", PostalCode: " + (postalCode != null ? postalCode : "")
                        + ", Location: " + ((location != null) ? location : String.Empty);
                    drTemplate["Country"] = country;
                    drTemplate["PostalCode"] = postalCode;
                    drTemplate["Location"] = location;

                    dtFRMSShipToTemplates.Rows.Add(drTemplate);
                    DbManager.SaveChanges(dtFRMSShipToTemplates, TableNamesEnum.StorageLocations.ToString(), dbConnection, dbTransaction, "");
                }
            }
        }

        /// <summary>
        /// Pages through the source listings until a page comes back empty or null. Each row is
        /// classified as imported, skipped or in error. NbrToImport counts every source listing,
        /// before the join with Items in the page query.
        /// </summary>
        private void ImportListings(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String whereClause = "ListingID = -1";
            _dtListings = DbManager.GetEmptyDataTable(TableNamesEnum.Listing, whereClause);
            whereClause = "ProductID = -1";
            _dtProducts = DbManager.GetEmptyDataTable(TableNamesEnum.Products, whereClause);

            int pageNumber = 1;

            String query = "SELECT COUNT(*) FROM Listings";
            // Total used for progress display. It comes from the plain Listings table, so it can
            // differ from the number of rows the paged join returns.
            this.StatusObj.NbrToImport = btDbManager.ExecuteCountSQL(query, null, dbConnection, dbTransaction);

            while (true)
            {
                // pageNumber is incremented after the call. Pages are therefore requested as 1, 2,
                // 3 and so on.
                DataTable dtBTListings = GetNextBatchOfBTListings(pageNumber++);
                if (dtBTListings == null || dtBTListings.Rows.Count == 0)
                {
                    break;
                }

                ImportStatus importStatus;
                foreach (DataRow dr in dtBTListings.Rows)
                {
                    // Each row has its own try/catch. A failing conversion or save on one listing
                    // adds to NbrInError and the loop goes on to the next row.
                    try
                    {
                        importStatus = this.ImportListings(dr);

                        if (importStatus == ImportStatus.SuccessfullyImported)
                        {
                            this.StatusObj.NbrImportedSuccessfully++;
                        }
                        else if (importStatus == ImportStatus.Skipped)
                        {
                            this.StatusObj.NbrSkipped++;
                        }
                        else if (importStatus == ImportStatus.Error)
                        {
                            this.StatusObj.NbrInError++;
                        }
                    }
                    catch (Exception)
                    {
                        this.StatusObj.NbrInError++;
                    }
                }
            }
        }

        /// <summary>
        /// Numbers all source listings by ListingID descending and returns one page. Each row is
        /// joined to its Items row to bring in FolderID and CISPresetID. Listings without a
        /// matching item are left out of the page.
        /// </summary>
        private DataTable GetNextBatchOfBTListings(int pageNumber, DbConnection dbConnection = null,
            DbTransaction dbTransaction = null)
        {
            String query =
                "WITH cte AS " +
                    "(SELECT row_number() OVER (ORDER BY ListingID DESC) RowNumber, l.* " +
                    "FROM Listings l) " +
                "SELECT c.*, i.FolderID, i.CISPresetID FROM cte c " +
                "INNER JOIN Items i ON i.ItemID = c.ItemID " +
                    "WHERE RowNumber BETWEEN @p1 AND @p2 " +
                "ORDER BY ListingID DESC";

            // With 100 per batch, page 1 covers rows 1 to 100 and page 3 covers rows 201 to 300.
            // Both bounds are inclusive to match BETWEEN.
            int startRow = (pageNumber - 1) * NBR_OF_LISTINGS_PER_BATCH + 1;
            int endRow = startRow + NBR_OF_LISTINGS_PER_BATCH - 1;
            DbParameter[] dbParameters = btDbManager.GetDbParameters(2);
            dbParameters[0].Value = startRow;
            dbParameters[1].Value = endRow;

            return btDbManager.ExecuteSelectSQL(query, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Decides skip or import, writes the listing row, and then runs the follow-up savers. The
        /// follow-ups run only after the listing save succeeds, because each of them reads
        /// drListing["ListingID"] or drListing["ProductID"] from the saved row. Their own return
        /// values are not checked.
        /// </summary>
        private ImportStatus ImportListings(DataRow drBTListing)
        {
            DataRow drListing = CheckIfeBayItemIDExists(drBTListing);

            // With ImportNewOnly, any local listing that already has the same eBay item ID is left
            // alone.
            if (this.ImportNewOnly)
            {
                if (drListing != null)
                {
                    return ImportStatus.Skipped;
                }
            }
            else
            {
                // Without ImportNewOnly, an existing row is updated only if it was created by an
                // earlier run of this import, which is recorded in BTListingID. Listings that
                // originated locally are skipped.
                if (drListing != null && drListing["BTListingID"] == DBNull.Value)
                {
                    return ImportStatus.Skipped;
                }
            }

            drListing = CreateListingRowFromBTListing(drListing, drBTListing);
            // Saves whichever table _dtListings holds at this point, with ListingID as the key
            // column. When the listing already existed, this is the table returned by the eBay
            // item lookup.
            bool success = DbManager.SaveChanges(_dtListings, TableNamesEnum.Listing.ToString(), null, null, "ListingID");

            if (success)
            {
                SavePictures(drListing, drBTListing);
                SaveItemSpecifics(drListing, drBTListing);
                SaveVariations(drListing, drBTListing);
                SaveVariationPictures(drListing, drBTListing);

                return ImportStatus.SuccessfullyImported;
            }
            else
            {
                // Drops the failed row so that it is not saved again together with the next
                // listing.
                _dtListings.Rows.Clear();
                return ImportStatus.Error;
            }
        }

        /// <summary>
        /// Fills a local listing row from one source row, adding a new row when drListing is null.
        /// A product is created first, so every imported listing, including an updated one, points
        /// to a newly saved product. Zero-or-negative amounts and blank strings become DBNull
        /// throughout. Many columns with no source counterpart are set to DBNull explicitly.
        /// </summary>
        private DataRow CreateListingRowFromBTListing(DataRow drListing, DataRow drBTListing)
        {
            long productID = CreateProductFromBTListing(drBTListing);
            // A product ID of 0 means the product save failed. The listing is then not filled and
            // null is returned.
            if (productID == 0)
            {
                this.StatusObj.NbrInError++;
                return null;
            }

            long shipDestTemplateID = Convert.ToInt32(drBTListing["ShipDestTemplateID"]);
            DataRow drBTShipDestTemplate = null;
            DataRow[] drsTemp;
            // Template ID 1 and below is never looked up, since the cache excludes it. The listing
            // then gets no country, location, postal code, ship-to values or storage location.
            if (shipDestTemplateID > 1)
            {
                drsTemp = _dtBTShipDestTemplates.Select(String.Format("ShipDestTemplateID = {0}", shipDestTemplateID));
                if (drsTemp != null && drsTemp.Length > 0)
                {
                    drBTShipDestTemplate = drsTemp[0];
                }
            }

            if (drListing == null)
            {
                drListing = _dtListings.NewRow();
                _dtListings.Rows.Add(drListing);
            }
            // A blank eBay ID is stored as DBNull.
            drListing["eBayItemID"] = String.IsNullOrWhiteSpace(drBTListing["eBayID"] as string) ? DBNull.Value : drBTListing["eBayID"];
            // A scheduled listing with no eBay ID gets a placeholder item ID: "WL-" followed by a
            // random nine-digit number.
            if (drBTListing["ScheduleDate"] != DBNull.Value && drBTListing["eBayID"] == DBNull.Value)
            {
                drListing["eBayItemID"] = "WL-" + new Random().Next(100000000, 999999999);
            }
            drListing["Title"] = String.IsNullOrWhiteSpace(drBTListing["Title"] as string) ? DBNull.Value : drBTListing["Title"];
            // DecodeBTStatusID maps the numeric status to Active, Completed or an empty string.
            drListing["ListingStatus"] = DecodeBTStatusID(drBTListing["StatusID"] as int?);
            // Both casts call .Value. A null or differently typed SiteID or IsMotors throws, and
            // the row is counted as an error.
            drListing["Site"] = GetSiteFromBTSiteID((drBTListing["SiteID"] as int?).Value, (drBTListing["IsMotors"] as bool?).Value);
            drListing["PrimaryCategoryID"] = !(drBTListing["CategoryNum"] as int?).HasValue ? DBNull.Value : drBTListing["CategoryNum"];

            // A secondary category of 0 is treated the same as no secondary category.
            if (drBTListing["CategoryNum2"] == DBNull.Value || Convert.ToInt32(drBTListing["CategoryNum2"]) == 0)
            {
                drListing["SecondaryCategory_CategoryID"] = DBNull.Value;
            }
            else
            {
                drListing["SecondaryCategory_CategoryID"] = drBTListing["CategoryNum2"];
            }

            drListing["FreeAddedCategory_CategoryID"] = DBNull.Value;

            // Unboxing cast to the enum. The column must hold a boxed integer of the enum's
            // underlying type, otherwise InvalidCastException is thrown.
            drListing["ListingType"] = ((ListingTypeCodeType)drBTListing["ListingType"]).ToString();
            if (drBTListing["Duration"] == DBNull.Value)
            {
                drListing["ListingDuration"] = DBNull.Value;
            }
            else
            {
                int duration = Convert.ToInt32(drBTListing["Duration"]);
                // 365 days is stored as "GTC". Any other duration is stored with a prefix, so 7
                // becomes "Days_7".
                if (duration == 365)
                {
                    drListing["ListingDuration"] = "GTC";
                }
                else
                {
                    drListing["ListingDuration"] = "Days_" + duration;
                }
            }
            
            // Quantity is what is still to list plus what has sold. For example, QtyToList 5 and
            // NumSold 3 give Quantity 8 and QuantitySold 3. A NumSold that is null or not an int
            // counts as 0.
            drListing["Quantity"] = Convert.ToInt32(drBTListing["QtyToList"]) +
                ((drBTListing["NumSold"] as int?).HasValue ? Convert.ToInt32(drBTListing["NumSold"]) : 0);
            drListing["QuantitySold"] = !(drBTListing["NumSold"] as int?).HasValue ? 0 : drBTListing["NumSold"];
            // The country comes from the listing's ship-destination template, not from the listing
            // row.
            drListing["Country"] = drBTShipDestTemplate != null && !String.IsNullOrWhiteSpace(drBTShipDestTemplate["CountryID"] as string) ? drBTShipDestTemplate["CountryID"] : DBNull.Value;
            drListing["Currency"] = ((CurrencyCodeType)drBTListing["SellerCurrency"]).ToString();
            ListingTypeCodeType listingType = (ListingTypeCodeType)drBTListing["ListingType"];
            // Fixed-price types use FixedPrice for both start and current price. Other types start
            // at MinimumBid and keep CurrentPrice only when it is positive.
            if (listingType == ListingTypeCodeType.FixedPriceItem || listingType == ListingTypeCodeType.StoresFixedPrice)
            {
                drListing["StartPrice"] = drBTListing["FixedPrice"];
                drListing["CurrentPrice"] = drBTListing["FixedPrice"];
            }
            else
            {
                drListing["StartPrice"] = drBTListing["MinimumBid"];
                if (drBTListing["CurrentPrice"] == DBNull.Value || Convert.ToDouble(drBTListing["CurrentPrice"]) <= 0)
                {
                    drListing["CurrentPrice"] = DBNull.Value;
                }
                else
                {
                    drListing["CurrentPrice"] = drBTListing["CurrentPrice"];
                }
            }

            if (drBTListing["BuyItNowPrice"] == DBNull.Value || Convert.ToDouble(drBTListing["BuyItNowPrice"]) <= 0)
            {
                drListing["BuyItNowPrice"] = DBNull.Value;
            }
            else
            {
                drListing["BuyItNowPrice"] = drBTListing["BuyItNowPrice"];
            }
            if (drBTListing["ReservePrice"] == DBNull.Value || Convert.ToDouble(drBTListing["ReservePrice"]) <= 0)
            {
                drListing["ReservePrice"] = DBNull.Value;
            }
            else
            {
                drListing["ReservePrice"] = drBTListing["ReservePrice"];
            }
            
            drListing["BestOfferAmount"] = DBNull.Value;
            // Sums the fee amounts in the source fee XML. The raw XML is also stored in FeeXML
            // near the end of this method.
            drListing["TotaleBayFees"] = DecodeFeesArray(drBTListing["FeesArray"] as string);
            drListing["MaxBid"] = DBNull.Value;
            
            // The auto-accept and auto-decline Best Offer thresholds are copied only when
            // positive. The auto-decline value becomes the minimum Best Offer price.
            if (drBTListing["AutoAcceptBOValue"] == DBNull.Value || Convert.ToDouble(drBTListing["AutoAcceptBOValue"]) <= 0)
            {
                drListing["BestOfferAutoAcceptPrice"] = DBNull.Value;
            }
            else
            {
                drListing["BestOfferAutoAcceptPrice"] = drBTListing["AutoAcceptBOValue"];
            }

            if (drBTListing["AutoDeclineBOValue"] == DBNull.Value || Convert.ToDouble(drBTListing["AutoDeclineBOValue"]) <= 0)
            {
                drListing["MinimumBestOfferPrice"] = DBNull.Value;
            }
            else
            {
                drListing["MinimumBestOfferPrice"] = drBTListing["AutoDeclineBOValue"];
            }

            drListing["BestOfferCount"] = DBNull.Value;
            drListing["BestOfferStatus"] = DBNull.Value;
            drListing["TotalQuestionCount"] = DBNull.Value;

            if (drBTListing["WatchCount"] == DBNull.Value || Convert.ToInt32(drBTListing["WatchCount"]) <= 0)
            {
                drListing["WatchCount"] = DBNull.Value;
            }
            else
            {
                drListing["WatchCount"] = drBTListing["WatchCount"];
            }

            if (drBTListing["ScheduleDate"] != DBNull.Value)
            {
                // Source dates are treated as local time and converted to UTC. A null source date
                // leaves the target column unchanged.
                drListing["ScheduleTime"] = UtilsType.LocalToUtcDate(Convert.ToDateTime(drBTListing["ScheduleDate"]));
            }

            if (drBTListing["StartDate"] != DBNull.Value)
            {
                drListing["StartTime"] = UtilsType.LocalToUtcDate(Convert.ToDateTime(drBTListing["StartDate"]));
            }

            if (drBTListing["EndDate"] != DBNull.Value)
            {
                drListing["EndTime"] = UtilsType.LocalToUtcDate(Convert.ToDateTime(drBTListing["EndDate"]));
            }

            drListing["AdminEnded"] = DBNull.Value;
            drListing["ApplyShippingDiscount"] = DBNull.Value;
            drListing["AutoPay"] = DBNull.Value;
            drListing["BestOfferEnabled"] = !(drBTListing["BestOffer"] as bool?).HasValue ? DBNull.Value : drBTListing["BestOffer"];
            drListing["BuyerResponsibleForShipping"] = DBNull.Value;
            drListing["CategoryBasedAttributesPrefill"] = DBNull.Value;
            drListing["CategoryMappingAllowed"] = DBNull.Value;
            drListing["DisableBuyerRequirements"] = DBNull.Value;
            drListing["GetItFast"] = DBNull.Value;
            drListing["IntegratedMerchantCreditCardEnabled"] = DBNull.Value;
            drListing["ListingDesigner_OptimalPictureSize"] = DBNull.Value;
            drListing["PrivateListing"] = !(drBTListing["Private"] as bool?).HasValue ? DBNull.Value : drBTListing["Private"];
            drListing["ThirdPartyCheckoutIntegration"] = DBNull.Value;
            drListing["Adult"] = DBNull.Value;
            drListing["BindingAuction"] = DBNull.Value;
            drListing["CheckoutEnabled"] = DBNull.Value;
            drListing["HasPublicMessages"] = DBNull.Value;
            drListing["HasReservePrice"] = DBNull.Value;
            drListing["HasUnansweredQuestions"] = DBNull.Value;
            drListing["PayPerLeadEnabled"] = DBNull.Value;
            drListing["ReserveMet"] = DBNull.Value;
            drListing["SecondChanceEligible"] = DBNull.Value;
            drListing["DispatchTimeMax"] = DBNull.Value;
            drListing["Location"] = drBTShipDestTemplate != null && !String.IsNullOrWhiteSpace(drBTShipDestTemplate["Location"] as string) ? drBTShipDestTemplate["Location"] : DBNull.Value;
            drListing["PaymentMethods"] = DBNull.Value;
            drListing["PayPalEmailAddress"] = DBNull.Value;
            drListing["PostalCode"] = drBTShipDestTemplate != null && !String.IsNullOrWhiteSpace(drBTShipDestTemplate["OriginalPostalCode"] as string) ? drBTShipDestTemplate["OriginalPostalCode"] : DBNull.Value;
            drListing["ShipToLocations"] = drBTShipDestTemplate != null && !String.IsNullOrWhiteSpace(drBTShipDestTemplate["ShipToLocation"] as string) ? drBTShipDestTemplate["ShipToLocation"] : DBNull.Value;
            drListing["ExcludeShipToLocations"] = drBTShipDestTemplate != null && !String.IsNullOrWhiteSpace(drBTShipDestTemplate["ExcludeShipToLocation"] as string) ? drBTShipDestTemplate["ExcludeShipToLocation"] : DBNull.Value;

            drListing["ConditionDisplayName"] = String.IsNullOrWhiteSpace(drBTListing["ConditionDefinition"] as string) ? DBNull.Value : drBTListing["ConditionDefinition"];
            drListing["ConditionID"] = String.IsNullOrWhiteSpace(drBTListing["ConditionID"] as string) ? DBNull.Value : drBTListing["ConditionID"];

            drListing["ApplicationData"] = DBNull.Value;
            drListing["GiftIcon"] = DBNull.Value;
            drListing["HitCount"] = DBNull.Value;
            drListing["HitCounter"] = DBNull.Value;
            drListing["ItemPolicyViolation_PolicyID"] = DBNull.Value;
            drListing["ItemPolicyViolation_PolicyText"] = DBNull.Value;
            drListing["ListingCheckoutRedirectPreference_ProStoresStoreName"] = DBNull.Value;
            drListing["ListingCheckoutRedirectPreference_SellerThirdPartyUsername"] = DBNull.Value;
            drListing["ListingDesigner_LayoutID"] = DBNull.Value;
            // ThemeID is written only when present, so an updated listing keeps its previous theme
            // when the source has none.
            if (drBTListing["ThemeID"] != DBNull.Value)
            {
                drListing["ListingDesigner_ThemeID"] = Convert.ToInt32(drBTListing["ThemeID"]);
            }
            drListing["ListingEnhancement"] = DBNull.Value;
            drListing["ListingSubtype2"] = DBNull.Value;
            drListing["GalleryDuration"] = DBNull.Value;
            drListing["GalleryType"] = DBNull.Value;
            drListing["GalleryURL"] = DBNull.Value;
            drListing["PhotoDisplay"] = DBNull.Value;
            drListing["PictureSource"] = DBNull.Value;
            // Store categories are copied only when the column holds a decimal. Any other type or
            // null is written as DBNull.
            drListing["Storefront_StoreCategory2ID"] = !(drBTListing["StoreCategory2"] as decimal?).HasValue ? DBNull.Value : drBTListing["StoreCategory2"];
            drListing["Storefront_StoreCategoryID"] = !(drBTListing["StoreCategory"] as decimal?).HasValue ? DBNull.Value : drBTListing["StoreCategory"];
            drListing["Storefront_StoreURL"] = DBNull.Value;
            drListing["PictureVariationSpecificName"] = DBNull.Value;
            drListing["PictureDetails_GalleryErrorInfo"] = DBNull.Value;
            drListing["PictureDetails_GalleryStatus"] = DBNull.Value;
            drListing["RelistedItemID"] = DBNull.Value;
            drListing["ViewItemURL"] = DBNull.Value;
            drListing["BidCount"] = !(drBTListing["BidCount"] as int?).HasValue ? DBNull.Value : drBTListing["BidCount"];
            drListing["LeadCount"] = DBNull.Value;
            // Copied only when the source value is a float. Any other type or null becomes DBNull.
            drListing["MinimumToBid"] = !(drBTListing["MinimumBid"] as float?).HasValue ? DBNull.Value : drBTListing["MinimumBid"];

            // Recording the source ID here is what later runs check to decide whether an existing
            // row may be updated.
            drListing["BTListingID"] = drBTListing["ListingID"];
            // The .Value call requires a non-null int OrgTemplateID. DecodeBTOrgTemplateID turns
            // it into the eBay user ID.
            drListing["eBayUserID"] = DecodeBTOrgTemplateID((drBTListing["OrgTemplateID"] as int?).Value);
            drListing["ProductID"] = productID;

            // A charity ID of 0 is treated as no charity, and both charity columns become DBNull
            // together.
            if (drBTListing["CharityID"] == DBNull.Value || Convert.ToInt32(drBTListing["CharityID"]) == 0)
            {
                drListing["CharityID"] = DBNull.Value;
                drListing["DonationPercent"] = DBNull.Value;
            }
            else
            {
                drListing["CharityID"] = drBTListing["CharityID"];
                drListing["DonationPercent"] = drBTListing["CharityPercent"];
            }
            drListing["PaymentProfileID"] = !String.IsNullOrWhiteSpace(drBTListing["PaymentPolicyID"] as string) ? drBTListing["PaymentPolicyID"] : DBNull.Value;
            drListing["ReturnProfileID"] = !String.IsNullOrWhiteSpace(drBTListing["ReturnPolicyID"] as string) ? drBTListing["ReturnPolicyID"] : DBNull.Value;
            drListing["ShippingProfileID"] = !String.IsNullOrWhiteSpace(drBTListing["ShippingPolicyID"] as string) ? drBTListing["ShippingPolicyID"] : DBNull.Value;

            // Finds the storage location that ExtractStorageLocations matched or created for this
            // template's combination, and keeps the first match's LocationID.
            if (drBTShipDestTemplate != null)
            {
                String location = drBTShipDestTemplate["Location"] as string;
                String country = drBTShipDestTemplate["CountryID"] as string;
                String postalCode = drBTShipDestTemplate["OriginalPostalCode"] as string;

                // Looks up the storage location matching the template's country, postal code and
                // location. ExtractStorageLocations created these at the start, so a template
                // found here normally has a match.
                DataTable dtFRMSShipToTemplates = DbManager.GetStorageLocation(country, postalCode, location);
                if (dtFRMSShipToTemplates != null && dtFRMSShipToTemplates.Rows.Count > 0)
                {
                    drListing["StorageLocationID"] = Convert.ToInt64(dtFRMSShipToTemplates.Rows[0]["LocationID"]);
                }
            }
            
            drListing["ConsignorID"] = DBNull.Value;
            drListing["ConsignorPolicyID"] = DBNull.Value;
            drListing["SecondChanceOriginalItemID"] = DBNull.Value;
            // HideFromSearch is copied only when present. A value that is not a bool makes .Value
            // throw.
            if(drBTListing["HideFromSearch"] != DBNull.Value)
            {
                drListing["HideFromSearch"] = (drBTListing["HideFromSearch"] as bool?).Value;
            }
            drListing["ReasonHideFromSearch"] = DBNull.Value;
            drListing["IsArchived"] = drBTListing["IsArchive"];

            // TryGetValue leaves foundFolderID at 0 when the folder is not mapped. FolderID is
            // then left unchanged.
            long btFolderID = Convert.ToInt64(drBTListing["FolderID"]);
            long foundFolderID = 0;
            mapOfBTFolderIDToWLFolderIDForListings.TryGetValue(btFolderID, out foundFolderID);
            if (foundFolderID > 0)
            {
                drListing["FolderID"] = foundFolderID;
            }
            drListing["FeeXML"] = drBTListing["FeesArray"];

            return drListing;
        }

        /// <summary>
        /// Returns 0 for empty XML. Otherwise it adds up the text of every Fee element anywhere in
        /// the document, so fees of 0.35 and 1.20 total 1.55. Text that is not numeric makes
        /// Convert.ToDecimal throw, which fails the whole row.
        /// </summary>
        private decimal DecodeFeesArray(string feeXML)
        {
            if (String.IsNullOrWhiteSpace(feeXML))
            {
                return 0;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(feeXML);
            decimal totalFee = 0M;

            XmlNodeList xmlNodes = xmlDoc.GetElementsByTagName("Fee");
            foreach (XmlNode xmlNode in xmlNodes)
            {
                // Each Fee element adds its text content to the total.
                totalFee += Convert.ToDecimal(xmlNode.InnerText);
            }

            return totalFee;
        }
       
        /// <summary>
        /// Builds a new product from the listing's title, description, condition, package size,
        /// weight and opening quantity, then saves it. SaveProduct is expected to fill ProductID on
        /// success. Any failure returns 0, which the caller treats as an error.
        /// </summary>
        private long CreateProductFromBTListing(DataRow drBTListing)
        {
            ProductDOType newProduct = new ProductDOType(false);

            newProduct.ProductID = 0;

            newProduct.RevisedIntoProductID = null;
            newProduct.RevisedFromProductID = null;
            newProduct.MergedIntoProductID = null;
            newProduct.Title = drBTListing["Title"] as string;
            newProduct.SubTitle = drBTListing["SubTitle"] as string;
            // The description text is fetched from the source DescriptionFields table. The .Value
            // call requires a non-null int field ID.
            newProduct.Description = DecodeBTDescriptionFieldID((drBTListing["DescriptionFieldID"] as int?).Value);
            newProduct.ConditionDescription = drBTListing["ConditionDefinition"] as string;

            if (drBTListing["LotSize"] != DBNull.Value && Convert.ToInt32(drBTListing["LotSize"]) > 0)
            {
                newProduct.LotSize = Convert.ToInt32(drBTListing["LotSize"]);
            }
            newProduct.MeasurementSystem = UtilsType.DeduceMeasurementSystemFromDimensionUnit(drBTListing["DimensionUnit"] as string);
            if (drBTListing["PackageLength"] != DBNull.Value && Convert.ToDouble(drBTListing["PackageLength"]) > 0)
            {
                newProduct.MappedPackageLength = Convert.ToDecimal(drBTListing["PackageLength"]);
            }
            if (drBTListing["PackageWidth"] != DBNull.Value && Convert.ToDouble(drBTListing["PackageWidth"]) > 0)
            {
                newProduct.MappedPackageWidth = Convert.ToDecimal(drBTListing["PackageWidth"]);
            }
            if (drBTListing["PackageDepth"] != DBNull.Value && Convert.ToDouble(drBTListing["PackageDepth"]) > 0)
            {
                // The source depth is stored as the product's height.
                newProduct.MappedPackageHeight = Convert.ToDecimal(drBTListing["PackageDepth"]);
            }
            // Pounds and ounces are copied separately, each only when greater than zero. For
            // example, 2 lb 0 oz sets only the major weight.
            if (drBTListing["WeightLbs"] != DBNull.Value && Convert.ToInt32(drBTListing["WeightLbs"]) > 0)
            {
                newProduct.MappedWeightMajor = Convert.ToDecimal(drBTListing["WeightLbs"]);
            }
            if (drBTListing["WeightOz"] != DBNull.Value && Convert.ToInt32(drBTListing["WeightOz"]) > 0)
            {
                newProduct.MappedWeightMinor = Convert.ToDecimal(drBTListing["WeightOz"]);
            }

            newProduct.UPC = null;
            newProduct.ISBN = null;
            newProduct.ISBN_13 = null;
            newProduct.EAN = null;
            newProduct.Brand = null;
            newProduct.MPN = null;
            newProduct.eBayProductReferenceID = null;
            newProduct.eBayProductID = null;
            newProduct.eBayProductDetailsURL = null;

            newProduct.TrackInventory =  true;
            newProduct.SKU = null;
            // The opening stock is only the quantity still to list. NumSold is not added here,
            // unlike the listing's Quantity.
            newProduct.OpeningQty = Convert.ToInt32(drBTListing["QtyToList"]);
            newProduct.AverageUnitCost = 0;
            newProduct.IsObsolete = false;
            newProduct.ConsignorID = null;
            newProduct.ConsignorPolicyID = null;

            long btFolderID = Convert.ToInt64(drBTListing["FolderID"]);
            long foundFolderID = 0;
            // Unmapped source folders leave the product's FolderID at its default.
            if (mapOfBTFolderIDToWLFolderIDForProducts.TryGetValue(btFolderID, out foundFolderID))
            {
                newProduct.FolderID = foundFolderID;
            }
            newProduct.AdTemplateID = DecodeBTDescTemplateID((drBTListing["DescTemplateID"] as int?).Value);

            // Convert.ToInt64 on a DBNull preset ID throws, so a joined item with no preset fails
            // the row.
            long btPresetID = Convert.ToInt64(drBTListing["CISPresetID"]);
            long foundNameValueGroupID = 0;
            if (mapOfBTCISPresetIDToNameValueGroupID.TryGetValue(btPresetID, out foundNameValueGroupID))
            {
                newProduct.CISNameValueGroupID = foundNameValueGroupID;
            }

            bool success = DbManager.SaveProduct(newProduct, false, null, null);
            long productID = 0;
            if (success)
            {
                productID = newProduct.ProductID;
            }

            return productID;      
        }

        /// <summary>
        /// Parses NameValueList elements from the source XMLBlob into item specifics and saves them
        /// for the saved ListingID. Empty XML counts as success. Each element must have Name and
        /// Value children, and Source is optional. None of these specifics are marked as used by
        /// variations.
        /// </summary>
        private bool SaveItemSpecifics(DataRow drListing, DataRow drBTListing)
        {
            string ISs = drBTListing["XMLBlob"] as string;
            if (String.IsNullOrWhiteSpace(ISs))
            {
                return true;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(ISs);
            XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("NameValueList");
            if (xmlNodeList == null)
            {
                return true;
            }

            long listingID = Convert.ToInt64(drListing["ListingID"]);
            DataTable dtListingsItemSpecifics = DbManager.GetListingItemSpecifics(listingID);
            MyObservableCollection<eBayListingItemSpecificsDOType> itemSpecificsColl = new MyObservableCollection<eBayListingItemSpecificsDOType>();
            String name, value, source;
            eBayListingItemSpecificsDOType itemSpecific;
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                name = xmlNode["Name"].InnerText;
                value = xmlNode["Value"].InnerText;
                source = xmlNode["Source"] != null ? xmlNode["Source"].InnerText : null;

                itemSpecific = new eBayListingItemSpecificsDOType();
                itemSpecific.Name = name;
                itemSpecific.Value = value;
                itemSpecific.Source = source;
                itemSpecific.IsUsedByVariations = false;

                itemSpecificsColl.Add(itemSpecific);
            }

            return DbManager.SaveListingsItemSpecifics(listingID, itemSpecificsColl, null, null);
        }

        /// <summary>
        /// Turns each VariationType element in VariationCombinations into a variation and saves
        /// them all for the listing. SKU, StartPrice and Quantity are optional. A SellingStatus
        /// child must exist, since its QuantitySold is read through it directly.
        /// </summary>
        private bool SaveVariations(DataRow drListing, DataRow drBTListing)
        {
            String variations = drBTListing["VariationCombinations"] as string;
            if (String.IsNullOrWhiteSpace(variations))
            {
                return true;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(variations);
            XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("VariationType");
            if (xmlNodeList == null)
            {
                return true;
            }

            long listingID = Convert.ToInt64(drListing["ListingID"]);
            DataTable dtListingsVariations = DbManager.GetListingVariations(listingID);

            MyObservableCollection<eBayListingVariationDOType> variationsColl = new MyObservableCollection<eBayListingVariationDOType>();
            eBayListingVariationDOType variation;
            XmlElement xmlElemSpecifics;
            StringBuilder sbSpecifics;
            String variationName, variationValue;
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                variation = new eBayListingVariationDOType();
               
                variation.SKU = xmlNode["SKU"] != null ? xmlNode["SKU"].InnerText : null;
                if (xmlNode["StartPrice"] != null)
                {
                    variation.StartPrice = Convert.ToDouble(xmlNode["StartPrice"].InnerText);
                }
                if (xmlNode["Quantity"] != null)
                {
                    variation.Quantity = Convert.ToInt32(xmlNode["Quantity"].InnerText);
                }
                if (xmlNode["SellingStatus"]["QuantitySold"] != null)
                {
                    variation.QuantitySold = Convert.ToInt32(xmlNode["SellingStatus"]["QuantitySold"].InnerText);
                }
                
                xmlElemSpecifics = xmlNode["VariationSpecifics"];
                if (xmlElemSpecifics != null)
                {
                    sbSpecifics = new StringBuilder();
                    foreach (XmlNode xmlElemSpecific in xmlElemSpecifics)
                    {
                        variationName = xmlElemSpecific["Name"].InnerText;
                        variationValue = xmlElemSpecific["Value"].InnerText;
                        // The specifics are joined as name=value pairs, each followed by "||". For
                        // example, Color Red and Size M give "Color=Red||Size=M||".
                        sbSpecifics.Append(variationName + "=" + variationValue + "||");
                    }
                    variation.VariationSpecifics = sbSpecifics.ToString();
                }

                variationsColl.Add(variation);
            }

            return DbManager.SaveListingsVariations(listingID, variationsColl);
        }

        /// <summary>
        /// Reads local variation picture paths. Every child of a VariationSpecificPictureSet except
        /// VariationSpecificValue becomes one picture tagged with that value. The same picture
        /// objects go into both the flat list and a per-value list, so the URLs filled in by
        /// ProcessUploadedVariationPictures appear in the list saved afterwards.
        /// </summary>
        private bool SaveVariationPictures(DataRow drListing, DataRow drBTListing)
        {
            String variationPictures = drBTListing["VariationPicturesLocalURLS"] as string;
            
            if (String.IsNullOrWhiteSpace(variationPictures))
            {
                return true;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(variationPictures);
            XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("VariationSpecificPictureSet");
            if (xmlNodeList == null)
            {
                return true;
            }

            long listingID = Convert.ToInt64(drListing["ListingID"]);
            MyObservableCollection<ListingVariationPicturesDOType> collVariationPictures = new MyObservableCollection<ListingVariationPicturesDOType>();
            Dictionary<string, MyObservableCollection<ListingVariationPicturesDOType>> mapOfListingVariationsPicturesByValue =
                new Dictionary<string, MyObservableCollection<ListingVariationPicturesDOType>>();

            String variationSpecificsValue;
            ListingVariationPicturesDOType picture;

            MyObservableCollection<ListingVariationPicturesDOType> existingPictures;
            foreach (XmlElement xmlElem in xmlNodeList)
            {
                variationSpecificsValue = xmlElem["VariationSpecificValue"].InnerText;
                foreach (XmlNode xmlNode in xmlElem.ChildNodes)
                {
                    // Element names are compared case-insensitively, so any casing of
                    // VariationSpecificValue is treated as the set's key rather than as a picture.
                    if (xmlNode.Name.ToLower().Equals("VariationSpecificValue".ToLower()))
                    {
                        continue;
                    }

                    picture = new ListingVariationPicturesDOType();
                    picture.VariationSpecificValue = variationSpecificsValue;
                    picture.LocalPicturePath = xmlNode.InnerText;
                    collVariationPictures.Add(picture);

                    if (mapOfListingVariationsPicturesByValue.ContainsKey(variationSpecificsValue))
                    {
                        existingPictures = mapOfListingVariationsPicturesByValue[variationSpecificsValue];
                    }
                    else
                    {
                        existingPictures = new MyObservableCollection<ListingVariationPicturesDOType>();
                        mapOfListingVariationsPicturesByValue.Add(variationSpecificsValue, existingPictures);
                    }
                    existingPictures.Add(picture);
                }
            }

            // Must run before the save so that PictureURL is set on the objects being saved.
            ProcessUploadedVariationPictures(drBTListing, mapOfListingVariationsPicturesByValue);

            return DbManager.SaveListingsVariationsPictures(listingID, collVariationPictures);
        }

        /// <summary>
        /// Matches hosted URLs to the already-built local pictures by value and then by position.
        /// The nth picture child in a hosted set fills PictureURL on the nth local picture with the
        /// same value. Sets whose value has no local pictures are skipped.
        /// </summary>
        private void ProcessUploadedVariationPictures(DataRow drBTListing,
            Dictionary<String, MyObservableCollection<ListingVariationPicturesDOType>> listingVariationsPicturesByValue)
        {
            String variationPictures = drBTListing["VariationPicturesHostURLs"] as string;

            if (String.IsNullOrWhiteSpace(variationPictures))
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(variationPictures);
            XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("VariationSpecificPictureSet");
            if (xmlNodeList == null)
            {
                return;
            }

            String variationSpecificsValue;
            MyObservableCollection<ListingVariationPicturesDOType> existingPictures;
            int indx;
            ListingVariationPicturesDOType picture;
            foreach (XmlElement xmlElem in xmlNodeList)
            {
                variationSpecificsValue = xmlElem["VariationSpecificValue"].InnerText;
                if (!listingVariationsPicturesByValue.ContainsKey(variationSpecificsValue))
                {
                    continue;
                }

                existingPictures = listingVariationsPicturesByValue[variationSpecificsValue];

                indx = 0;
                foreach (XmlNode xmlNode in xmlElem.ChildNodes)
                {
                    if (xmlNode.Name.ToLower().Equals("VariationSpecificValue".ToLower()))
                    {
                        continue;
                    }

                    // Extra hosted URLs are silently ignored. For example, with 2 local pictures
                    // for Red and 3 hosted URLs, the third index throws and the exception is
                    // swallowed.
                    try
                    {
                        picture = existingPictures[indx++];
                        picture.PictureURL = xmlNode.InnerText;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Maps a major weight unit to its minor unit name after trimming and lowercasing. "lbs"
        /// gives "oz" and "kg" gives "gms". Blank or unrecognised units give an empty string.
        /// </summary>
        private string DecodeBTWeightMajorUnit(string btWeightMajorUnit)
        {
            if (String.IsNullOrWhiteSpace(btWeightMajorUnit))
            {
                return String.Empty;
            }
            else if (btWeightMajorUnit.Trim().ToLower().Equals("lbs"))
            {
                return "oz";
            }
            else if (btWeightMajorUnit.Trim().ToLower().Equals("kg"))
            {
                return "gms";
            }

            return String.Empty;
        }

        /// <summary>
        /// Finds the local ad template imported from the given source template ID and returns its
        /// TemplateID. Returns 0 when there is no match.
        /// </summary>
        private long DecodeBTDescTemplateID(int btDescTemplateID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String query = "SELECT * FROM " + TableNamesEnum.AdTemplates.ToString() + " WHERE BTTemplateID = @p1";
            DbParameter[] dbParameters = DbManager.GetDbParameters(1);
            dbParameters[0].Value = btDescTemplateID;
            DataTable dtTemplates = DbManager.ExecuteSelectSQL(query, dbParameters, dbConnection, dbTransaction);
            if (dtTemplates == null || dtTemplates.Rows.Count == 0)
            {
                return 0;
            }

            return Convert.ToInt64(dtTemplates.Rows[0]["TemplateID"]);
        }

        /// <summary>
        /// Reads the description text for a source description field. Returns an empty string when
        /// no row matches.
        /// </summary>
        private string DecodeBTDescriptionFieldID(int btDescriptionFieldID, DbConnection dbConnection = null,
            DbTransaction dbTransaction = null)
        {
            String query = "SELECT * FROM DescriptionFields WHERE DescriptionFieldID = @p1";
            DbParameter[] dbParameters = DbManager.GetDbParameters(1);
            dbParameters[0].Value = btDescriptionFieldID;
            DataTable dtDescTemplates = btDbManager.ExecuteSelectSQL(query, dbParameters, dbConnection, dbTransaction);
            if (dtDescTemplates == null || dtDescTemplates.Rows.Count == 0)
            {
                return String.Empty;
            }

            return dtDescTemplates.Rows[0]["Description"] as string;
        }

        /// <summary>
        /// A null status matches none of the comparisons and falls through to the empty string.
        /// </summary>
        private string DecodeBTStatusID(int? btStatusID)
        {
            if (btStatusID == 3)
            {
                return String.Empty; //Draft
            }
            else if (btStatusID == 4 || btStatusID == 5 || btStatusID == 6)
            {
                return ListingStatusCodeType.Active.ToString(); //Pending, Live, Live Scheduled
            }
            else if (btStatusID >= 7 && btStatusID <= 13)
            {
                return ListingStatusCodeType.Completed.ToString(); //Sold, Sold Unpaid, Sold Unshipped, Sold Shipped, Sold Done, Unsold, Unsold Relisted
            }
            else if (btStatusID == 14) //Damaged
            {
                return String.Empty;
            }
            else if (btStatusID == 15) //On Hold
            {
                return String.Empty;
            }
            else if (btStatusID == 16) //Ended
            {
                return ListingStatusCodeType.Completed.ToString();
            }

            return String.Empty; // 1 is Error, unsaved   ,  17 - MM Relisted (Probably old)
        }

        /// <summary>
        /// Returns the local listing with the same eBay item ID, or null. A DBNull eBay ID converts
        /// to an empty string and returns null without a lookup, leaving _dtListings as it was.
        /// Otherwise the lookup result becomes _dtListings, whether or not a row was found.
        /// </summary>
        private DataRow CheckIfeBayItemIDExists(DataRow drBTListing)
        {
            String eBayID = Convert.ToString(drBTListing["eBayID"]);
            if (String.IsNullOrWhiteSpace(eBayID))
            {
                // No eBay ID means no existing row. CreateListingRowFromBTListing adds a new row
                // to _dtListings when it is given null.
                return null;
            }

            _dtListings = DbManager.GetListingByeBayItemID(eBayID);

            if (_dtListings != null && _dtListings.Rows.Count > 0)
            {
                return _dtListings.Rows[0];
            }

            return null;
        }

        /// <summary>
        /// Creates picture records for up to 12 picture slots and links them to the listing's
        /// product. The local paths come from the PictureID row. The uploaded paths come from the
        /// PicURLID row only when it is a different row; otherwise every uploaded path stays null.
        /// </summary>
        private void SavePictures(DataRow drListing, DataRow drBTListing)
        {
            int pictureID = Convert.ToInt32(drBTListing["PictureID"]);
            int picUrlID = Convert.ToInt32(drBTListing["PicURLID"]);

            string[] arrPictures = this.GetPictures(pictureID);
            string[] arrPictureHostURLs = new string[12];
            if (picUrlID != pictureID)
            {
                arrPictureHostURLs = this.GetPictures(picUrlID);
            }

            ProductPictureDOType productPicture = new ProductPictureDOType();
            productPicture.ProductID = Convert.ToInt64(drListing["ProductID"]);
            productPicture.PictureIDs = new long[12];
            int indexForPictureSets = 0;

            for (int i = 0; i < arrPictures.Length; i++)
            {
                // A slot is skipped only when both its local and uploaded paths are blank.
                if (String.IsNullOrWhiteSpace(arrPictures[i]) && String.IsNullOrWhiteSpace(arrPictureHostURLs[i]))
                {
                    continue;
                }

                PictureDOType picture = new PictureDOType();
                picture.LocalPath = arrPictures[i];
                picture.UploadedPath = arrPictureHostURLs[i];
                MySqlResponseType mySqlResponse;
                DbManager.InsertPicture(out mySqlResponse, picture);

                // IDs are packed without gaps. If only slots 1 and 4 hold pictures, their IDs go
                // to positions 0 and 1 and the rest stay 0.
                productPicture.PictureIDs[indexForPictureSets++] = picture.PictureID;
            }

            DbManager.InsertPicturesForProduct(productPicture);
        }

        /// <summary>
        /// Reads columns Pic1Loc to Pic12Loc of one source Pictures row into a 12-element array,
        /// where index 0 holds Pic1Loc. Blank columns stay null. Only the first returned row is
        /// used.
        /// </summary>
        private string[] GetPictures(int btPictureID, DbConnection dbConnection = null,
            DbTransaction dbTransaction = null)
        {
            String[] picPaths = new String[12];
            String query = "SELECT * FROM Pictures WHERE PictureID = @p1";
            DbParameter[] dbParameters = btDbManager.GetDbParameters(1);
            dbParameters[0].Value = btPictureID;
            DataTable dtPictures = btDbManager.ExecuteSelectSQL(query, dbParameters, dbConnection, dbTransaction);
            if (dtPictures == null)
            {
                return null;
            }

            DataRow drPictures = dtPictures.Rows[0];
            for (int i = 1; i <= 12; i++)
            {
                String localPicturePath = drPictures["Pic" + i + "Loc"] as string;
                if (String.IsNullOrWhiteSpace(localPicturePath))
                {
                    continue;
                }

                picPaths[i - 1] = localPicturePath;
            }

            return picPaths;
        }

    }
}
