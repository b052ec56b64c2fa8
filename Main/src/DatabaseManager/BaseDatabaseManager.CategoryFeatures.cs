/*
 * Maps a category-features API response onto one site's rows of the eBayCategoryFeatures table and
 * saves them. SaveCategoryFeatures loads the site's stored rows into a DataTable keyed on SiteID
 * and CategoryID and adds a temporary deleted-marker column. It then calls
 * UpdateCategoryFeatureData once per category and once for the site defaults, removes the marker
 * column, and saves. UpdateCategoryFeatureData finds or creates the row for a category and copies
 * each feature into it. Unspecified single values become DBNull, and list-valued features are
 * flattened into delimited strings. The DataTable is the only state the two methods share, and it
 * must pass through select, mark, update, unmark and save in that order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Loads every stored row for the site, then updates or inserts one row per category in the
        /// response plus one for the site defaults, and writes all changes in one SaveChanges call.
        /// It returns the SaveChanges result, or false if any step throws. The select and the save
        /// both use the caller's connection and transaction when given, so they see the same data.
        /// </summary>
        public bool SaveCategoryFeatures(out MySqlResponseType mySqlResponse, eBayAPIManager.ebaySvc.SiteCodeType siteCode, eBayAPIManager.ebaySvc.GetCategoryFeaturesResponseType apiResponse, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The response object is created before the try block. That way the out parameter is
            // assigned on every path, including the one ending in return false, and the finally
            // block can always write its timing into it.
            mySqlResponse = new MySqlResponseType();
            // Tags the performance record with the CategoryFeatures entity. The inputs added next
            // describe this particular call within the same record.
            mySqlResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.CategoryFeatures;
            // The site code is stored as its enum name, the same form used for the SiteID column
            // below.
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            // Recorded as a fixed "Yes" because this method works only from the API response the
            // caller passes in. Nothing here reads features from another source.
            mySqlResponse.PerformanceDataObject.AddInput("UsingApiResponse", "Yes");

            // Captured before the try, so the finally block measures everything from the select
            // through SaveChanges, or up to the point an exception was thrown. UtcNow is used at
            // both ends, so local time zone changes cannot skew the difference.
            DateTime startTimeUtc = DateTime.UtcNow;

            try
            {
                // Loads only this site's rows. Rows of other sites are never read, so this save
                // cannot change them.
                string sql = "SELECT * FROM " + TableNamesEnum.eBayCategoryFeatures + " WHERE SiteID = @p1";
                // One parameter is requested, for the single placeholder in the query.
                DbParameter[] dbParameters = this.GetDbParameters(1);
                dbParameters[0].Value = siteCode.ToString();
                // The returned table holds the stored rows as the starting state for the updates
                // below. With the null defaults, the choice of connection is left to
                // ExecuteSelectSQL.
                DataTable dtCategoryFeatures = this.ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                //Set Primary key
                dtCategoryFeatures.PrimaryKey = new DataColumn[] { dtCategoryFeatures.Columns["SiteID"], dtCategoryFeatures.Columns["CategoryID"] };

                // Every row this method touches gets IsDeleted set to false. Rows loaded from the
                // table whose category is absent from the response keep the column's initial
                // value, which is how the two groups can be told apart before the column is
                // removed again.
                var deletedColumn = this.AddDeletedColumnToTable(dtCategoryFeatures);

                //Update Category features
                foreach (var categoryFeature in apiResponse.Category)
                {
                    // Each category is matched by its CategoryID against the rows already in the
                    // table. If the response lists one CategoryID twice, the second call finds the
                    // row the first call left there and overwrites every column it writes, so the
                    // last entry wins.
                    this.UpdateCategoryFeatureData(siteCode, dtCategoryFeatures, categoryFeature);
                }

                //Add Site defaults
                UpdateCategoryFeatureData(siteCode, dtCategoryFeatures, apiResponse.SiteDefaults);

                // Runs only after every UpdateCategoryFeatureData call, since each of those writes
                // IsDeleted on the rows it touches. It also runs before SaveChanges, which then
                // sees the table exactly as RemoveDeletedColumnFromTable leaves it.
                this.RemoveDeletedColumnFromTable(dtCategoryFeatures, deletedColumn);

                // All inserts and updates built above are written here in one call. Nothing
                // reaches the database before this point.
                return this.SaveChanges(dtCategoryFeatures, TableNamesEnum.eBayCategoryFeatures.ToString(), dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                // Exceptions are passed to HandleException and not rethrown. Callers see failure
                // only as a false return.
                HandleException(ex);
            }
            finally
            {
                // Runs on both the success return and the exception path, so the timing is always
                // recorded.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(startTimeUtc).TotalMilliseconds;
            }

            // Reached only after the catch block has run, because the try block ends in a return.
            // The finally block has already stored the elapsed time by this point.
            return false;
        }

        /// <summary>
        /// Writes one category's features into its row for the site, creating the row if none
        /// exists. List-type settings are flattened into delimited strings.
        /// </summary>
        private void UpdateCategoryFeatureData(eBayAPIManager.ebaySvc.SiteCodeType siteCode, DataTable dtCategoryFeatures, eBayAPIManager.ebaySvc.CategoryFeatureType categoryFeature)
        {
            // CategoryID is used twice: inside the filter string to find the row, and as the value
            // written to the CategoryID column. This keeps the lookup and the stored key in
            // agreement.
            var categoryID = categoryFeature.CategoryID;
            // The primary key on (SiteID, CategoryID) means this filter matches at most one row.
            // The values go straight into a DataTable filter expression inside single quotes, not
            // into SQL parameters.
            var rows = dtCategoryFeatures.Select(String.Format("SiteID = '{0}' AND CategoryID = '{1}'", siteCode.ToString(), categoryID));
            // dr ends up as either the stored row for this site and category or a detached new
            // row. Every assignment below goes to that one object, so both cases share a single
            // fill path.
            DataRow dr;
            bool isNewRow = false;
            // Under the primary key there can be no second match, so taking the first element
            // loses nothing.
            if (rows.Length > 0)
            {
                dr = rows[0];
            }
            else
            {
                // NewRow gives a row with the table's schema and column defaults but does not add
                // it to the table. isNewRow records that the Rows.Add at the end is still owed.
                dr = dtCategoryFeatures.NewRow();
                isNewRow = true;
            }
            // Clears the deleted mark on both new and existing rows, so every category present in
            // the response survives removal of the deleted column.
            dr["IsDeleted"] = false;
            // The key columns are written on existing rows too. The values are the same ones the
            // row was found by, so the key does not change.
            dr["SiteID"] = siteCode.ToString();
            dr["CategoryID"] = categoryID;
            // Unspecified values become DBNull and replace whatever an existing row held, so the
            // row always matches the latest response. The object cast lets the value and
            // DBNull.Value share one conditional type.
            dr["AdFormatEnabled"] = categoryFeature.AdFormatEnabledSpecified ? (object)categoryFeature.AdFormatEnabled : DBNull.Value;
            dr["AttributeConversionEnabled"] = categoryFeature.AttributeConversionEnabledSpecified ? (object)categoryFeature.AttributeConversionEnabled : DBNull.Value;
            dr["BestOfferAutoAcceptEnabled"] = categoryFeature.BestOfferAutoAcceptEnabledSpecified ? (object)categoryFeature.BestOfferAutoAcceptEnabled : DBNull.Value;
            dr["BestOfferAutoDeclineEnabled"] = categoryFeature.BestOfferAutoDeclineEnabledSpecified ? (object)categoryFeature.BestOfferAutoDeclineEnabled : DBNull.Value;
            dr["BestOfferCounterEnabled"] = categoryFeature.BestOfferCounterEnabledSpecified ? (object)categoryFeature.BestOfferCounterEnabled : DBNull.Value;
            dr["BestOfferEnabled"] = categoryFeature.BestOfferEnabledSpecified ? (object)categoryFeature.BestOfferEnabled : DBNull.Value;
            dr["BuyerGuaranteeEnabled"] = categoryFeature.BuyerGuaranteeEnabledSpecified ? (object)categoryFeature.BuyerGuaranteeEnabled : DBNull.Value;
            dr["ClassifiedAdAutoAcceptEnabled"] = categoryFeature.ClassifiedAdAutoAcceptEnabledSpecified ? (object)categoryFeature.ClassifiedAdAutoAcceptEnabled : DBNull.Value;
            dr["ClassifiedAdAutoDeclineEnabled"] = categoryFeature.ClassifiedAdAutoDeclineEnabledSpecified ? (object)categoryFeature.ClassifiedAdAutoDeclineEnabled : DBNull.Value;
            dr["ClassifiedAdBestOfferEnabled"] = categoryFeature.ClassifiedAdBestOfferEnabledSpecified ? (object)categoryFeature.ClassifiedAdBestOfferEnabled : DBNull.Value;
            dr["ClassifiedAdCompanyNameEnabled"] = categoryFeature.ClassifiedAdCompanyNameEnabledSpecified ? (object)categoryFeature.ClassifiedAdCompanyNameEnabled : DBNull.Value;
            dr["ClassifiedAdContactByAddressEnabled"] = categoryFeature.ClassifiedAdContactByAddressEnabledSpecified ? (object)categoryFeature.ClassifiedAdContactByAddressEnabled : DBNull.Value;
            dr["ClassifiedAdContactByEmailEnabled"] = categoryFeature.ClassifiedAdContactByEmailEnabledSpecified ? (object)categoryFeature.ClassifiedAdContactByEmailEnabled : DBNull.Value;
            dr["ClassifiedAdContactByPhoneEnabled"] = categoryFeature.ClassifiedAdContactByPhoneEnabledSpecified ? (object)categoryFeature.ClassifiedAdContactByPhoneEnabled : DBNull.Value;
            dr["ClassifiedAdCounterOfferEnabled"] = categoryFeature.ClassifiedAdCounterOfferEnabledSpecified ? (object)categoryFeature.ClassifiedAdCounterOfferEnabled : DBNull.Value;
            dr["ClassifiedAdPaymentMethodEnabled"] = categoryFeature.ClassifiedAdPaymentMethodEnabledSpecified ? (object)categoryFeature.ClassifiedAdPaymentMethodEnabled : DBNull.Value;
            dr["ClassifiedAdPayPerLeadEnabled"] = categoryFeature.ClassifiedAdPayPerLeadEnabledSpecified ? (object)categoryFeature.ClassifiedAdPayPerLeadEnabled : DBNull.Value;
            // Count columns follow the same rule as the flags. For example, a count of 0 with its
            // Specified flag set stores 0, while an unset flag stores DBNull, so a stored zero
            // always came from the response.
            dr["ClassifiedAdPhoneCount"] = categoryFeature.ClassifiedAdPhoneCountSpecified ? (object)categoryFeature.ClassifiedAdPhoneCount : DBNull.Value;
            dr["ClassifiedAdShippingMethodEnabled"] = categoryFeature.ClassifiedAdShippingMethodEnabledSpecified ? (object)categoryFeature.ClassifiedAdShippingMethodEnabled : DBNull.Value;
            dr["ClassifiedAdStreetCount"] = categoryFeature.ClassifiedAdStreetCountSpecified ? (object)categoryFeature.ClassifiedAdStreetCount : DBNull.Value;
            dr["CombinedFixedPriceTreatmentEnabled"] = categoryFeature.CombinedFixedPriceTreatmentEnabledSpecified ? (object)categoryFeature.CombinedFixedPriceTreatmentEnabled : DBNull.Value;
            // CompatibleVehicleType is copied as it stands. Unlike the columns around it, it has
            // no Specified check and no DBNull branch.
            dr["CompatibleVehicleType"] = categoryFeature.CompatibleVehicleType;
            dr["ConditionEnabled"] = categoryFeature.ConditionEnabledSpecified ? (object)categoryFeature.ConditionEnabled : DBNull.Value;
            // Flattened as "ConditionHelpURL=<url>||IDsAndNames=" followed by "<id>,<name>;|;" per
            // condition. Two conditions, 1000 "New" and 3000 "Used", give
            // "ConditionHelpURL=<url>||IDsAndNames=1000,New;|;3000,Used;|;", with a trailing
            // separator. Conditions without an ID are left out, and a null ConditionValues stores
            // DBNull.
            if (categoryFeature.ConditionValues != null)
            {
                StringBuilder sb = new StringBuilder();
                // String concatenation treats a null URL as empty text. In that case the stored
                // value starts with "ConditionHelpURL=||IDsAndNames=".
                sb.Append("ConditionHelpURL=" + categoryFeature.ConditionValues.ConditionHelpURL);
                sb.Append("||");
                sb.Append("IDsAndNames=");
                // Only the Condition array is walked; the URL prefix is written once above. An
                // array that yields no entries with IDs therefore stores just
                // "ConditionHelpURL=<url>||IDsAndNames=" with nothing after it.
                foreach (var condition in categoryFeature.ConditionValues.Condition)
                {
                    // The ID and display name are appended only as a pair, so every entry in the
                    // string has both fields. StringBuilder appends nothing for a null name, so
                    // such a condition still yields "<id>,;|;".
                    if (condition.IDSpecified)
                    {
                        sb.Append(condition.ID);
                        sb.Append(",");
                        sb.Append(condition.DisplayName);
                        sb.Append(";|;");
                    }
                }
                // Stored even when no condition had an ID, so a present ConditionValues element
                // never turns into DBNull.
                dr["ConditionValues"] = sb.ToString();
            }
            else
            {
                dr["ConditionValues"] = DBNull.Value;
            }
            dr["CrossBorderTradeAustraliaEnabled"] = categoryFeature.CrossBorderTradeAustraliaEnabledSpecified ? (object)categoryFeature.CrossBorderTradeAustraliaEnabled : DBNull.Value;
            dr["CrossBorderTradeGBEnabled"] = categoryFeature.CrossBorderTradeGBEnabledSpecified ? (object)categoryFeature.CrossBorderTradeGBEnabled : DBNull.Value;
            dr["CrossBorderTradeNorthAmericaEnabled"] = categoryFeature.CrossBorderTradeNorthAmericaEnabledSpecified ? (object)categoryFeature.CrossBorderTradeNorthAmericaEnabled : DBNull.Value;
            dr["DepositSupported"] = categoryFeature.DepositSupportedSpecified ? (object)categoryFeature.DepositSupported : DBNull.Value;
            dr["DutchBINEnabled"] = categoryFeature.DutchBINEnabledSpecified ? (object)categoryFeature.DutchBINEnabled : DBNull.Value;
            dr["EANIdentifierEnabled"] = categoryFeature.EANIdentifierEnabledSpecified ? (object)categoryFeature.EANIdentifierEnabled : DBNull.Value;
            dr["eBayMotorsProAdFormatEnabled"] = categoryFeature.eBayMotorsProAdFormatEnabledSpecified ? (object)categoryFeature.eBayMotorsProAdFormatEnabled : DBNull.Value;
            dr["eBayMotorsProAutoAcceptEnabled"] = categoryFeature.eBayMotorsProAutoAcceptEnabledSpecified ? (object)categoryFeature.eBayMotorsProAutoAcceptEnabled : DBNull.Value;
            dr["eBayMotorsProAutoDeclineEnabled"] = categoryFeature.eBayMotorsProAutoDeclineEnabledSpecified ? (object)categoryFeature.eBayMotorsProAutoDeclineEnabled : DBNull.Value;
            dr["eBayMotorsProBestOfferEnabled"] = categoryFeature.eBayMotorsProBestOfferEnabledSpecified ? (object)categoryFeature.eBayMotorsProBestOfferEnabled : DBNull.Value;
            dr["eBayMotorsProCompanyNameEnabled"] = categoryFeature.eBayMotorsProCompanyNameEnabledSpecified ? (object)categoryFeature.eBayMotorsProCompanyNameEnabled : DBNull.Value;
            dr["eBayMotorsProContactByAddressEnabled"] = categoryFeature.eBayMotorsProContactByAddressEnabledSpecified ? (object)categoryFeature.eBayMotorsProContactByAddressEnabled : DBNull.Value;
            dr["eBayMotorsProContactByEmailEnabled"] = categoryFeature.eBayMotorsProContactByEmailEnabledSpecified ? (object)categoryFeature.eBayMotorsProContactByEmailEnabled : DBNull.Value;
            dr["eBayMotorsProContactByPhoneEnabled"] = categoryFeature.eBayMotorsProContactByPhoneEnabledSpecified ? (object)categoryFeature.eBayMotorsProContactByPhoneEnabled : DBNull.Value;
            dr["eBayMotorsProCounterOfferEnabled"] = categoryFeature.eBayMotorsProCounterOfferEnabledSpecified ? (object)categoryFeature.eBayMotorsProCounterOfferEnabled : DBNull.Value;
            dr["eBayMotorsProPaymentMethodCheckOutEnabled"] = categoryFeature.eBayMotorsProPaymentMethodCheckOutEnabledSpecified ? (object)categoryFeature.eBayMotorsProPaymentMethodCheckOutEnabled : DBNull.Value;
            dr["eBayMotorsProPhoneCount"] = categoryFeature.eBayMotorsProPhoneCountSpecified ? (object)categoryFeature.eBayMotorsProPhoneCount : DBNull.Value;
            dr["eBayMotorsProSellerContactDetailsEnabled"] = categoryFeature.eBayMotorsProSellerContactDetailsEnabledSpecified ? (object)categoryFeature.eBayMotorsProSellerContactDetailsEnabled : DBNull.Value;
            dr["eBayMotorsProShippingMethodEnabled"] = categoryFeature.eBayMotorsProShippingMethodEnabledSpecified ? (object)categoryFeature.eBayMotorsProShippingMethodEnabled : DBNull.Value;
            dr["eBayMotorsProStreetCount"] = categoryFeature.eBayMotorsProStreetCountSpecified ? (object)categoryFeature.eBayMotorsProStreetCount : DBNull.Value;
            dr["ExpressConditionRequired"] = categoryFeature.ExpressConditionRequiredSpecified ? (object)categoryFeature.ExpressConditionRequired : DBNull.Value;
            dr["ExpressEnabled"] = categoryFeature.ExpressEnabledSpecified ? (object)categoryFeature.ExpressEnabled : DBNull.Value;
            dr["ExpressPicturesRequired"] = categoryFeature.ExpressPicturesRequiredSpecified ? (object)categoryFeature.ExpressPicturesRequired : DBNull.Value;
            dr["FreeGalleryPlusEnabled"] = categoryFeature.FreeGalleryPlusEnabledSpecified ? (object)categoryFeature.FreeGalleryPlusEnabled : DBNull.Value;
            dr["FreePicturePackEnabled"] = categoryFeature.FreePicturePackEnabledSpecified ? (object)categoryFeature.FreePicturePackEnabled : DBNull.Value;
            // Each duration is followed by a comma, trailing one included. Two durations a and b
            // give "a,b,". An empty list stores an empty string, which differs from the DBNull
            // stored when the element is null.
            if (categoryFeature.GalleryFeaturedDurations != null)
            {
                StringBuilder sb = new StringBuilder();
                // Only the outer element is null-checked, and the foreach needs Duration itself to
                // be non-null. Any exception here ends the whole save, and SaveCategoryFeatures
                // returns false.
                foreach (var duration in categoryFeature.GalleryFeaturedDurations.Duration)
                {
                    sb.Append(duration);
                    sb.Append(",");
                }
                dr["GalleryFeaturedDurations"] = sb.ToString();
            }
            else
            {
                dr["GalleryFeaturedDurations"] = DBNull.Value;
            }
            dr["GlobalShippingEnabled"] = categoryFeature.GlobalShippingEnabledSpecified ? (object)categoryFeature.GlobalShippingEnabled : DBNull.Value;
            // Amount and currency are written as a pair, so the currency column always describes
            // the amount stored with it.
            if (categoryFeature.Group1MaxFlatShippingCost != null)
            {
                // When a cost is null, neither its amount nor its currency column is written. An
                // existing row keeps the pair from an earlier save, and a new row keeps whatever
                // NewRow gave it. This differs from the flag columns, which are reset to DBNull
                // when unspecified.
                dr["Group1MaxFlatShippingCost"] = categoryFeature.Group1MaxFlatShippingCost.Value;
                dr["Group1MaxFlatShippingCostCurrency"] = categoryFeature.Group1MaxFlatShippingCost.currencyID.ToString();
            }
            // Group2 and Group3 repeat the Group1 handling, each pair behind its own null check.
            // One group can therefore be updated while another keeps its earlier stored values.
            if (categoryFeature.Group2MaxFlatShippingCost != null)
            {
                dr["Group2MaxFlatShippingCost"] = categoryFeature.Group2MaxFlatShippingCost.Value;
                dr["Group2MaxFlatShippingCostCurrency"] = categoryFeature.Group2MaxFlatShippingCost.currencyID.ToString();
            }
            if (categoryFeature.Group3MaxFlatShippingCost != null)
            {
                dr["Group3MaxFlatShippingCost"] = categoryFeature.Group3MaxFlatShippingCost.Value;
                dr["Group3MaxFlatShippingCostCurrency"] = categoryFeature.Group3MaxFlatShippingCost.currencyID.ToString();
            }
            dr["HandlingTimeEnabled"] = categoryFeature.HandlingTimeEnabledSpecified ? (object)categoryFeature.HandlingTimeEnabled : DBNull.Value;
            dr["HomePageFeaturedEnabled"] = categoryFeature.HomePageFeaturedEnabledSpecified ? (object)categoryFeature.HomePageFeaturedEnabled : DBNull.Value;
            // The timeline value is boxed as the value itself, not converted to its name with
            // ToString as the currency and listing types are. How it lands in the column depends
            // on that column's type.
            dr["INEscrowWorkflowTimeline"] = categoryFeature.INEscrowWorkflowTimelineSpecified ? (object)categoryFeature.INEscrowWorkflowTimeline : DBNull.Value;
            dr["ISBNIdentifierEnabled"] = categoryFeature.ISBNIdentifierEnabledSpecified ? (object)categoryFeature.ISBNIdentifierEnabled : DBNull.Value;
            dr["ItemCompatibilityEnabled"] = categoryFeature.ItemCompatibilityEnabledSpecified ? (object)categoryFeature.ItemCompatibilityEnabled : DBNull.Value;
            dr["ItemSpecificsEnabled"] = categoryFeature.ItemSpecificsEnabledSpecified ? (object)categoryFeature.ItemSpecificsEnabled : DBNull.Value;
            // Each entry with a type is written as "Type=<type>,Value=<value>||", so two entries
            // give "Type=A,Value=1||Type=B,Value=2||". Entries without a type are dropped, and a
            // list where none has a type stores an empty string, not DBNull.
            if (categoryFeature.ListingDuration != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var listingDuration in categoryFeature.ListingDuration)
                {
                    // The type is turned into text through ToString, while Value is concatenated
                    // as it stands. An entry of type A with value 7 gives "Type=A,Value=7||".
                    if (listingDuration.typeSpecified)
                    {
                        sb.Append("Type=" + listingDuration.type.ToString());
                        sb.Append(",");
                        sb.Append("Value=" + listingDuration.Value);
                        sb.Append("||");
                    }
                }

                // Written even when the result is empty, so a present list with no typed entries
                // replaces any earlier stored durations with an empty string.
                dr["ListingDuration"] = sb.ToString();
            }
            else
            {
                dr["ListingDuration"] = DBNull.Value;
            }


            dr["LocalMarketAdFormatEnabled"] = categoryFeature.LocalMarketAdFormatEnabledSpecified ? (object)categoryFeature.LocalMarketAdFormatEnabled : DBNull.Value;
            dr["LocalMarketAutoAcceptEnabled"] = categoryFeature.LocalMarketAutoAcceptEnabledSpecified ? (object)categoryFeature.LocalMarketAutoAcceptEnabled : DBNull.Value;
            dr["LocalMarketAutoDeclineEnabled"] = categoryFeature.LocalMarketAutoDeclineEnabledSpecified ? (object)categoryFeature.LocalMarketAutoDeclineEnabled : DBNull.Value;
            dr["LocalMarketBestOfferEnabled"] = categoryFeature.LocalMarketBestOfferEnabledSpecified ? (object)categoryFeature.LocalMarketBestOfferEnabled : DBNull.Value;
            dr["LocalMarketCompanyNameEnabled"] = categoryFeature.LocalMarketCompanyNameEnabledSpecified ? (object)categoryFeature.LocalMarketCompanyNameEnabled : DBNull.Value;
            dr["LocalMarketContactByAddressEnabled"] = categoryFeature.LocalMarketContactByAddressEnabledSpecified ? (object)categoryFeature.LocalMarketContactByAddressEnabled : DBNull.Value;
            dr["LocalMarketContactByEmailEnabled"] = categoryFeature.LocalMarketContactByEmailEnabledSpecified ? (object)categoryFeature.LocalMarketContactByEmailEnabled : DBNull.Value;
            dr["LocalMarketContactByPhoneEnabled"] = categoryFeature.LocalMarketContactByPhoneEnabledSpecified ? (object)categoryFeature.LocalMarketContactByPhoneEnabled : DBNull.Value;
            dr["LocalMarketCounterOfferEnabled"] = categoryFeature.LocalMarketCounterOfferEnabledSpecified ? (object)categoryFeature.LocalMarketCounterOfferEnabled : DBNull.Value;
            dr["LocalMarketNonSubscription"] = categoryFeature.LocalMarketNonSubscriptionSpecified ? (object)categoryFeature.LocalMarketNonSubscription : DBNull.Value;

            dr["LocalMarketPaymentMethodCheckOutEnabled"] = categoryFeature.LocalMarketPaymentMethodCheckOutEnabledSpecified ? (object)categoryFeature.LocalMarketPaymentMethodCheckOutEnabled : DBNull.Value;
            // LocalMarketPhoneCount and LocalMarketStreetCount are counts and keep the same
            // zero-versus-DBNull distinction as the classified-ad counts above.
            dr["LocalMarketPhoneCount"] = categoryFeature.LocalMarketPhoneCountSpecified ? (object)categoryFeature.LocalMarketPhoneCount : DBNull.Value;
            dr["LocalMarketPremiumSubscription"] = categoryFeature.LocalMarketPremiumSubscriptionSpecified ? (object)categoryFeature.LocalMarketPremiumSubscription : DBNull.Value;
            dr["LocalMarketRegularSubscription"] = categoryFeature.LocalMarketRegularSubscriptionSpecified ? (object)categoryFeature.LocalMarketRegularSubscription : DBNull.Value;
            dr["LocalMarketSellerContactDetailsEnabled"] = categoryFeature.LocalMarketSellerContactDetailsEnabledSpecified ? (object)categoryFeature.LocalMarketSellerContactDetailsEnabled : DBNull.Value;
            dr["LocalMarketShippingMethodEnabled"] = categoryFeature.LocalMarketShippingMethodEnabledSpecified ? (object)categoryFeature.LocalMarketShippingMethodEnabled : DBNull.Value;
            dr["LocalMarketSpecialitySubscription"] = categoryFeature.LocalMarketSpecialitySubscriptionSpecified ? (object)categoryFeature.LocalMarketSpecialitySubscription : DBNull.Value;
            dr["LocalMarketStreetCount"] = categoryFeature.LocalMarketStreetCountSpecified ? (object)categoryFeature.LocalMarketStreetCount : DBNull.Value;

            // Handled like the three group costs: a null cost leaves both the amount column and
            // the currency column as they were.
            if (categoryFeature.MaxFlatShippingCost != null)
            {
                dr["MaxFlatShippingCost"] = categoryFeature.MaxFlatShippingCost.Value;
                dr["MaxFlatShippingCostCurrency"] = categoryFeature.MaxFlatShippingCost.currencyID.ToString();
            }

            // These limits follow the Specified-or-DBNull rule, so a stored zero or minimum came
            // from the response and is never a placeholder.
            dr["MaxGranularFitmentCount"] = categoryFeature.MaxGranularFitmentCountSpecified ? (object)categoryFeature.MaxGranularFitmentCount : DBNull.Value;
            dr["MaxItemCompatibility"] = categoryFeature.MaxItemCompatibilitySpecified ? (object)categoryFeature.MaxItemCompatibility : DBNull.Value;
            dr["MinimumReservePrice"] = categoryFeature.MinimumReservePriceSpecified ? (object)categoryFeature.MinimumReservePrice : DBNull.Value;
            dr["MinItemCompatibility"] = categoryFeature.MinItemCompatibilitySpecified ? (object)categoryFeature.MinItemCompatibility : DBNull.Value;
            dr["NonSubscription"] = categoryFeature.NonSubscriptionSpecified ? (object)categoryFeature.NonSubscription : DBNull.Value;
            dr["PaisaPayFullEscrowEnabled"] = categoryFeature.PaisaPayFullEscrowEnabledSpecified ? (object)categoryFeature.PaisaPayFullEscrowEnabled : DBNull.Value;

            // ";|;" goes only between items, so there is no trailing separator. Two methods X and
            // Y give "X;|;Y", and one method gives just "X".
            if (categoryFeature.PaymentMethod != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var paymentMethod in categoryFeature.PaymentMethod)
                {
                    // The builder's length stands in for a first-item flag, since it is zero
                    // before anything has been appended.
                    if (sb.Length > 0)
                    {
                        sb.Append(";|;");
                    }

                    sb.Append(paymentMethod.ToString());
                }

                // Reached only for a non-null list. There is no DBNull write for a null list, so
                // an existing row keeps the payment methods from its last save and a new row keeps
                // the column's initial value. An empty list stores an empty string.
                dr["PaymentMethod"] = sb.ToString();
            }

            // The profile category group values that follow are stored like the flags: the boxed
            // value when its Specified flag is set, DBNull when it is not.
            dr["PaymentOptionsGroup"] = categoryFeature.PaymentOptionsGroupSpecified ? (object)categoryFeature.PaymentOptionsGroup : DBNull.Value;
            dr["PaymentProfileCategoryGroup"] = categoryFeature.PaymentProfileCategoryGroupSpecified ? (object)categoryFeature.PaymentProfileCategoryGroup : DBNull.Value;
            dr["PayPalBuyerProtectionEnabled"] = categoryFeature.PayPalBuyerProtectionEnabledSpecified ? (object)categoryFeature.PayPalBuyerProtectionEnabled : DBNull.Value;
            dr["PayPalRequired"] = categoryFeature.PayPalRequiredSpecified ? (object)categoryFeature.PayPalRequired : DBNull.Value;
            dr["PayPalRequiredForStoreOwner"] = categoryFeature.PayPalRequiredForStoreOwnerSpecified ? (object)categoryFeature.PayPalRequiredForStoreOwner : DBNull.Value;
            dr["PremiumSubscription"] = categoryFeature.PremiumSubscriptionSpecified ? (object)categoryFeature.PremiumSubscription : DBNull.Value;
            dr["ProductCreationEnabled"] = categoryFeature.ProductCreationEnabledSpecified ? (object)categoryFeature.ProductCreationEnabled : DBNull.Value;
            dr["ProPackEnabled"] = categoryFeature.ProPackEnabledSpecified ? (object)categoryFeature.ProPackEnabled : DBNull.Value;
            dr["ProPackPlusEnabled"] = categoryFeature.ProPackPlusEnabledSpecified ? (object)categoryFeature.ProPackPlusEnabled : DBNull.Value;
            dr["RegularSubscription"] = categoryFeature.RegularSubscriptionSpecified ? (object)categoryFeature.RegularSubscription : DBNull.Value;
            dr["ReturnPolicyEnabled"] = categoryFeature.ReturnPolicyEnabledSpecified ? (object)categoryFeature.ReturnPolicyEnabled : DBNull.Value;
            dr["ReturnPolicyProfileCategoryGroup"] = categoryFeature.ReturnPolicyProfileCategoryGroupSpecified ? (object)categoryFeature.ReturnPolicyProfileCategoryGroup : DBNull.Value;
            dr["RevisePriceAllowed"] = categoryFeature.RevisePriceAllowedSpecified ? (object)categoryFeature.RevisePriceAllowed : DBNull.Value;
            dr["ReviseQuantityAllowed"] = categoryFeature.ReviseQuantityAllowedSpecified ? (object)categoryFeature.ReviseQuantityAllowed : DBNull.Value;
            dr["SafePaymentRequired"] = categoryFeature.SafePaymentRequiredSpecified ? (object)categoryFeature.SafePaymentRequired : DBNull.Value;
            dr["SellerContactDetailsEnabled"] = categoryFeature.SellerContactDetailsEnabledSpecified ? (object)categoryFeature.SellerContactDetailsEnabled : DBNull.Value;
            dr["ShippingProfileCategoryGroup"] = categoryFeature.ShippingProfileCategoryGroupSpecified ? (object)categoryFeature.ShippingProfileCategoryGroup : DBNull.Value;
            dr["ShippingTermsRequired"] = categoryFeature.ShippingTermsRequiredSpecified ? (object)categoryFeature.ShippingTermsRequired : DBNull.Value;
            dr["SkypeMeNonTransactionalEnabled"] = categoryFeature.SkypeMeNonTransactionalEnabledSpecified ? (object)categoryFeature.SkypeMeNonTransactionalEnabled : DBNull.Value;
            dr["SkypeMeTransactionalEnabled"] = categoryFeature.SkypeMeTransactionalEnabledSpecified ? (object)categoryFeature.SkypeMeTransactionalEnabled : DBNull.Value;
            dr["SpecialitySubscription"] = categoryFeature.SpecialitySubscriptionSpecified ? (object)categoryFeature.SpecialitySubscription : DBNull.Value;
            dr["StoreInventoryEnabled"] = categoryFeature.StoreInventoryEnabledSpecified ? (object)categoryFeature.StoreInventoryEnabled : DBNull.Value;
            // Uses the same comma-terminated format as GalleryFeaturedDurations.
            if (categoryFeature.StoreOwnerExtendedListingDurations != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var duration in categoryFeature.StoreOwnerExtendedListingDurations.Duration)
                {
                    sb.Append(duration);
                    sb.Append(",");
                }
                // Like the gallery durations, an empty Duration array stores an empty string, and
                // only a null element stores DBNull.
                dr["StoreOwnerExtendedListingDurations"] = sb.ToString();
            }
            else
            {
                dr["StoreOwnerExtendedListingDurations"] = DBNull.Value;
            }

            dr["TransactionConfirmationRequestEnabled"] = categoryFeature.TransactionConfirmationRequestEnabledSpecified ? (object)categoryFeature.TransactionConfirmationRequestEnabled : DBNull.Value;
            dr["UPCIdentifierEnabled"] = categoryFeature.UPCIdentifierEnabledSpecified ? (object)categoryFeature.UPCIdentifierEnabled : DBNull.Value;
            dr["UserConsentRequired"] = categoryFeature.UserConsentRequiredSpecified ? (object)categoryFeature.UserConsentRequired : DBNull.Value;
            dr["ValueCategory"] = categoryFeature.ValueCategorySpecified ? (object)categoryFeature.ValueCategory : DBNull.Value;
            dr["VariationsEnabled"] = categoryFeature.VariationsEnabledSpecified ? (object)categoryFeature.VariationsEnabled : DBNull.Value;
            // VINSupported and VRMSupported each have their own Specified check. Either can hold a
            // value while the other is DBNull.
            dr["VINSupported"] = categoryFeature.VINSupportedSpecified ? (object)categoryFeature.VINSupported : DBNull.Value;
            dr["VRMSupported"] = categoryFeature.VRMSupportedSpecified ? (object)categoryFeature.VRMSupported : DBNull.Value;
            dr["ValuePackEnabled"] = categoryFeature.ValuePackEnabledSpecified ? (object)categoryFeature.ValuePackEnabled : DBNull.Value;

            // The row is added only after all its columns are filled, so the table never holds a
            // half-built new row. Once added, a later entry with the same CategoryID (the site
            // defaults included) is found by the Select above and overwrites this row instead of
            // adding a duplicate key.
            if (isNewRow)
            {
                // Rows.Add gives the new row the Added state, while stored rows changed by the
                // assignments above become Modified. Those row states are how the table handed to
                // SaveChanges separates inserts from updates.
                dtCategoryFeatures.Rows.Add(dr);
            }
        }
    }
}
