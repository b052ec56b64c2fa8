/*
 * Copies a site's default category features from the eBay API into an in-memory category features
 * table and reads stored condition values back from the database. UpdateCategoryFeatureData fills
 * one row keyed by site and category "0", the key used for site-wide defaults. It stores each
 * optional scalar as its value or DBNull, and flattens nested lists into delimited strings.
 * GetConditionValues queries the same table by site and category, climbing to parent categories
 * and finally to "0" until it finds condition values. It then parses the string format that
 * UpdateCategoryFeatureData wrote, so the two methods must agree on that format and its
 * separators.
 */
using System;
using System.Linq;
using System.Text;
using Main.DataObject;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using eBayAPIManager.ebaySvc;
using System.Data.Common;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Upserts the site-default row for siteCode into dtCategoryFeatures, reusing a matching
        /// row when one exists and otherwise building and appending a new one. The method only
        /// edits the DataTable it is given and runs no database command. Scalar fields follow the
        /// API's "Specified" flags, so an absent value becomes DBNull rather than false or zero.
        /// List fields are joined into delimited strings that GetConditionValues and other readers
        /// must split with the same separators.
        /// </summary>
        private void UpdateCategoryFeatureData(
            SiteCodeType siteCode, 
            DataTable dtCategoryFeatures,
            SiteDefaultsType categoryFeature)
        {
            // Site defaults are always written under category "0", which is also the last fallback
            // that GetConditionValues reaches when it climbs the category tree.
            string categoryId =  "0";
            // siteCode is formatted by its enum name, matching the SiteID text written below. Any
            // matching rows are found by a DataTable filter expression, and only the first match
            // is reused.
            DataRow[] drCategoryFeatures = dtCategoryFeatures.Select(string.Format("SiteID = '{0}' AND CategoryID = '{1}'", siteCode, categoryId));
            DataRow drCategoryFeature;
            bool isNew = false;
            if (drCategoryFeatures.Length > 0)
                drCategoryFeature = drCategoryFeatures[0];
            else
            {
                // NewRow gives a row with the table's columns that stays detached until it is
                // added at the end. Columns this method never sets keep the column defaults.
                drCategoryFeature = dtCategoryFeatures.NewRow();
                isNew = true;
            }

            // An existing row may have been flagged deleted earlier, so the flag is cleared every
            // time the defaults arrive again.
            drCategoryFeature["IsDeleted"] = false;
            drCategoryFeature["SiteID"] = siteCode.ToString();
            drCategoryFeature["CategoryID"] = categoryId;
            // In the API types, each value has a matching "Specified" flag that tells whether the
            // element was present. When the flag is false, DBNull is stored, so "not sent" stays
            // distinct from false or 0. The cast to object lets the conditional mix a value type
            // with DBNull.Value.
            drCategoryFeature["AdFormatEnabled"] = categoryFeature.AdFormatEnabledSpecified ? (object)categoryFeature.AdFormatEnabled : DBNull.Value;
            drCategoryFeature["AttributeConversionEnabled"] = categoryFeature.AttributeConversionEnabledSpecified ? (object)categoryFeature.AttributeConversionEnabled : DBNull.Value;
            drCategoryFeature["BestOfferAutoAcceptEnabled"] = categoryFeature.BestOfferAutoAcceptEnabledSpecified ? (object)categoryFeature.BestOfferAutoAcceptEnabled : DBNull.Value;
            drCategoryFeature["BestOfferAutoDeclineEnabled"] = categoryFeature.BestOfferAutoDeclineEnabledSpecified ? (object)categoryFeature.BestOfferAutoDeclineEnabled : DBNull.Value;
            drCategoryFeature["BestOfferCounterEnabled"] = categoryFeature.BestOfferCounterEnabledSpecified ? (object)categoryFeature.BestOfferCounterEnabled : DBNull.Value;
            drCategoryFeature["BestOfferEnabled"] = categoryFeature.BestOfferEnabledSpecified ? (object)categoryFeature.BestOfferEnabled : DBNull.Value;
            drCategoryFeature["BuyerGuaranteeEnabled"] = categoryFeature.BuyerGuaranteeEnabledSpecified ? (object)categoryFeature.BuyerGuaranteeEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdAutoAcceptEnabled"] = categoryFeature.ClassifiedAdAutoAcceptEnabledSpecified ? (object)categoryFeature.ClassifiedAdAutoAcceptEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdAutoDeclineEnabled"] = categoryFeature.ClassifiedAdAutoDeclineEnabledSpecified ? (object)categoryFeature.ClassifiedAdAutoDeclineEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdBestOfferEnabled"] = categoryFeature.ClassifiedAdBestOfferEnabledSpecified ? (object)categoryFeature.ClassifiedAdBestOfferEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdCompanyNameEnabled"] = categoryFeature.ClassifiedAdCompanyNameEnabledSpecified ? (object)categoryFeature.ClassifiedAdCompanyNameEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdContactByAddressEnabled"] = categoryFeature.ClassifiedAdContactByAddressEnabledSpecified ? (object)categoryFeature.ClassifiedAdContactByAddressEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdContactByEmailEnabled"] = categoryFeature.ClassifiedAdContactByEmailEnabledSpecified ? (object)categoryFeature.ClassifiedAdContactByEmailEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdContactByPhoneEnabled"] = categoryFeature.ClassifiedAdContactByPhoneEnabledSpecified ? (object)categoryFeature.ClassifiedAdContactByPhoneEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdCounterOfferEnabled"] = categoryFeature.ClassifiedAdCounterOfferEnabledSpecified ? (object)categoryFeature.ClassifiedAdCounterOfferEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdPaymentMethodEnabled"] = categoryFeature.ClassifiedAdPaymentMethodEnabledSpecified ? (object)categoryFeature.ClassifiedAdPaymentMethodEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdPayPerLeadEnabled"] = categoryFeature.ClassifiedAdPayPerLeadEnabledSpecified ? (object)categoryFeature.ClassifiedAdPayPerLeadEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdPhoneCount"] = categoryFeature.ClassifiedAdPhoneCountSpecified ? (object)categoryFeature.ClassifiedAdPhoneCount : DBNull.Value;
            drCategoryFeature["ClassifiedAdShippingMethodEnabled"] = categoryFeature.ClassifiedAdShippingMethodEnabledSpecified ? (object)categoryFeature.ClassifiedAdShippingMethodEnabled : DBNull.Value;
            drCategoryFeature["ClassifiedAdStreetCount"] = categoryFeature.ClassifiedAdStreetCountSpecified ? (object)categoryFeature.ClassifiedAdStreetCount : DBNull.Value;
            drCategoryFeature["CombinedFixedPriceTreatmentEnabled"] = categoryFeature.CombinedFixedPriceTreatmentEnabledSpecified ? (object)categoryFeature.CombinedFixedPriceTreatmentEnabled : DBNull.Value;
            // This value has no Specified flag and is copied as it is, unlike the flagged fields
            // around it.
            drCategoryFeature["CompatibleVehicleType"] = categoryFeature.CompatibleVehicleType;
            drCategoryFeature["ConditionEnabled"] = categoryFeature.ConditionEnabledSpecified ? (object)(categoryFeature.ConditionEnabled) : DBNull.Value;
            if (categoryFeature.ConditionValues != null)
            {
                // Builds "ConditionHelpURL=<url>||IDsAndNames=<id>,<name>;|;..." so the help link
                // and the condition list can be told apart on read. For conditions 1000 "New" and
                // 3000 "Used" with help value h, the result is
                // "ConditionHelpURL=h||IDsAndNames=1000,New;|;3000,Used;|;".
                StringBuilder sbTemp = new StringBuilder();
                sbTemp.Append("ConditionHelpURL=" + categoryFeature.ConditionValues.ConditionHelpURL);
                sbTemp.Append("||");
                sbTemp.Append("IDsAndNames=");
                foreach (ConditionType condition in categoryFeature.ConditionValues.Condition)
                {
                    // A condition without an ID is left out entirely, along with its display name.
                    if (condition.IDSpecified)
                    {
                        sbTemp.Append(condition.ID);
                        sbTemp.Append(",");
                        sbTemp.Append(condition.DisplayName);
                        // Every entry, including the last, ends with ";|;". The reader drops the
                        // resulting empty piece by splitting with RemoveEmptyEntries.
                        sbTemp.Append(";|;");
                    }
                }
                drCategoryFeature["ConditionValues"] = sbTemp.ToString();
            }
            else
                drCategoryFeature["ConditionValues"] = DBNull.Value;

            drCategoryFeature["CrossBorderTradeAustraliaEnabled"] = categoryFeature.CrossBorderTradeAustraliaEnabledSpecified ? (object)categoryFeature.CrossBorderTradeAustraliaEnabled : DBNull.Value;
            drCategoryFeature["CrossBorderTradeGBEnabled"] = categoryFeature.CrossBorderTradeGBEnabledSpecified ? (object)categoryFeature.CrossBorderTradeGBEnabled : DBNull.Value;
            drCategoryFeature["CrossBorderTradeNorthAmericaEnabled"] = categoryFeature.CrossBorderTradeNorthAmericaEnabledSpecified ? (object)categoryFeature.CrossBorderTradeNorthAmericaEnabled : DBNull.Value;
            drCategoryFeature["DepositSupported"] = categoryFeature.DepositSupportedSpecified ? (object)categoryFeature.DepositSupported : DBNull.Value;
            drCategoryFeature["DutchBINEnabled"] = categoryFeature.DutchBINEnabledSpecified ? (object)categoryFeature.DutchBINEnabled : DBNull.Value;
            drCategoryFeature["EANIdentifierEnabled"] = categoryFeature.EANIdentifierEnabledSpecified ? (object)categoryFeature.EANIdentifierEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProAdFormatEnabled"] = categoryFeature.eBayMotorsProAdFormatEnabledSpecified ? (object)categoryFeature.eBayMotorsProAdFormatEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProAutoAcceptEnabled"] = categoryFeature.eBayMotorsProAutoAcceptEnabledSpecified ? (object)categoryFeature.eBayMotorsProAutoAcceptEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProAutoDeclineEnabled"] = categoryFeature.eBayMotorsProAutoDeclineEnabledSpecified ? (object)categoryFeature.eBayMotorsProAutoDeclineEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProBestOfferEnabled"] = categoryFeature.eBayMotorsProBestOfferEnabledSpecified ? (object)categoryFeature.eBayMotorsProBestOfferEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProCompanyNameEnabled"] = categoryFeature.eBayMotorsProCompanyNameEnabledSpecified ? (object)categoryFeature.eBayMotorsProCompanyNameEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProContactByAddressEnabled"] = categoryFeature.eBayMotorsProContactByAddressEnabledSpecified ? (object)categoryFeature.eBayMotorsProContactByAddressEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProContactByEmailEnabled"] = categoryFeature.eBayMotorsProContactByEmailEnabledSpecified ? (object)categoryFeature.eBayMotorsProContactByEmailEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProContactByPhoneEnabled"] = categoryFeature.eBayMotorsProContactByPhoneEnabledSpecified ? (object)categoryFeature.eBayMotorsProContactByPhoneEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProCounterOfferEnabled"] = categoryFeature.eBayMotorsProCounterOfferEnabledSpecified ? (object)categoryFeature.eBayMotorsProCounterOfferEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProPaymentMethodCheckOutEnabled"] = categoryFeature.eBayMotorsProPaymentMethodCheckOutEnabledSpecified ? (object)categoryFeature.eBayMotorsProPaymentMethodCheckOutEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProPhoneCount"] = categoryFeature.eBayMotorsProPhoneCountSpecified ? (object)categoryFeature.eBayMotorsProPhoneCount : DBNull.Value;
            drCategoryFeature["eBayMotorsProSellerContactDetailsEnabled"] = categoryFeature.eBayMotorsProSellerContactDetailsEnabledSpecified ? (object)categoryFeature.eBayMotorsProSellerContactDetailsEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProShippingMethodEnabled"] = categoryFeature.eBayMotorsProShippingMethodEnabledSpecified ? (object)categoryFeature.eBayMotorsProShippingMethodEnabled : DBNull.Value;
            drCategoryFeature["eBayMotorsProStreetCount"] = categoryFeature.eBayMotorsProStreetCountSpecified ? (object)categoryFeature.eBayMotorsProStreetCount : DBNull.Value;
            drCategoryFeature["ExpressConditionRequired"] = categoryFeature.ExpressConditionRequiredSpecified ? (object)categoryFeature.ExpressConditionRequired : DBNull.Value;
            drCategoryFeature["ExpressEnabled"] = categoryFeature.ExpressEnabledSpecified ? (object)categoryFeature.ExpressEnabled : DBNull.Value;
            drCategoryFeature["ExpressPicturesRequired"] = categoryFeature.ExpressPicturesRequiredSpecified ? (object)categoryFeature.ExpressPicturesRequired : DBNull.Value;
            drCategoryFeature["FreeGalleryPlusEnabled"] = categoryFeature.FreeGalleryPlusEnabledSpecified ? (object)categoryFeature.FreeGalleryPlusEnabled : DBNull.Value;
            drCategoryFeature["FreePicturePackEnabled"] = categoryFeature.FreePicturePackEnabledSpecified ? (object)categoryFeature.FreePicturePackEnabled : DBNull.Value;
            // Durations are joined with a trailing comma. Durations A and B are stored as "A,B,",
            // and an empty list is stored as an empty string rather than DBNull.
            if (categoryFeature.GalleryFeaturedDurations != null)
            {
                StringBuilder sbTemp = new StringBuilder();
                foreach (string str in categoryFeature.GalleryFeaturedDurations.Duration)
                {
                    sbTemp.Append(str);
                    sbTemp.Append(",");
                }
                drCategoryFeature["GalleryFeaturedDurations"] = sbTemp.ToString();
            }
            else
                drCategoryFeature["GalleryFeaturedDurations"] = DBNull.Value;
            drCategoryFeature["GlobalShippingEnabled"] = categoryFeature.GlobalShippingEnabledSpecified ? (object)categoryFeature.GlobalShippingEnabled : DBNull.Value;
            // Each money value fills two columns, the amount and its currency code. There is no
            // else branch here, so when the API omits the value, an existing row keeps its earlier
            // amount and currency, and a new row keeps the column defaults.
            if (categoryFeature.Group1MaxFlatShippingCost != null)
            {
                drCategoryFeature["Group1MaxFlatShippingCost"] = categoryFeature.Group1MaxFlatShippingCost.Value;
                drCategoryFeature["Group1MaxFlatShippingCostCurrency"] = categoryFeature.Group1MaxFlatShippingCost.currencyID.ToString();
            }
            if (categoryFeature.Group2MaxFlatShippingCost != null)
            {
                drCategoryFeature["Group2MaxFlatShippingCost"] = categoryFeature.Group2MaxFlatShippingCost.Value;
                drCategoryFeature["Group2MaxFlatShippingCostCurrency"] = categoryFeature.Group2MaxFlatShippingCost.currencyID.ToString();
            }
            if (categoryFeature.Group3MaxFlatShippingCost != null)
            {
                drCategoryFeature["Group3MaxFlatShippingCost"] = categoryFeature.Group3MaxFlatShippingCost.Value;
                drCategoryFeature["Group3MaxFlatShippingCostCurrency"] = categoryFeature.Group3MaxFlatShippingCost.currencyID.ToString();
            }
            drCategoryFeature["HandlingTimeEnabled"] = categoryFeature.HandlingTimeEnabledSpecified ? (object)categoryFeature.HandlingTimeEnabled : DBNull.Value;
            drCategoryFeature["HomePageFeaturedEnabled"] = categoryFeature.HomePageFeaturedEnabledSpecified ? (object)categoryFeature.HomePageFeaturedEnabled : DBNull.Value;
            drCategoryFeature["INEscrowWorkflowTimeline"] = categoryFeature.INEscrowWorkflowTimelineSpecified ? (object)categoryFeature.INEscrowWorkflowTimeline : DBNull.Value;
            drCategoryFeature["ISBNIdentifierEnabled"] = categoryFeature.ISBNIdentifierEnabledSpecified ? (object)categoryFeature.ISBNIdentifierEnabled : DBNull.Value;
            drCategoryFeature["ItemCompatibilityEnabled"] = categoryFeature.ItemCompatibilityEnabledSpecified ? (object)categoryFeature.ItemCompatibilityEnabled : DBNull.Value;
            drCategoryFeature["ItemSpecificsEnabled"] = categoryFeature.ItemSpecificsEnabledSpecified ? (object)categoryFeature.ItemSpecificsEnabled : DBNull.Value;
            if (categoryFeature.ListingDuration != null)
            {
                // Each duration with a type becomes "Type=<type>,Value=<value>||". An entry such
                // as type X with value Y gives "Type=X,Value=Y||". Entries whose type is not
                // flagged as specified are skipped.
                StringBuilder sbTemp = new StringBuilder();
                foreach (ListingDurationReferenceType listDetail in categoryFeature.ListingDuration)
                {
                    if (listDetail.typeSpecified)
                    {
                        sbTemp.Append("Type=" + listDetail.type);
                        sbTemp.Append(",");
                        sbTemp.Append("Value=" + listDetail.Value);
                        sbTemp.Append("||");
                    }
                }
                drCategoryFeature["ListingDuration"] = sbTemp.ToString();
            }
            else
                drCategoryFeature["ListingDuration"] = DBNull.Value;
            drCategoryFeature["LocalMarketAdFormatEnabled"] = categoryFeature.LocalMarketAdFormatEnabledSpecified ? (object)categoryFeature.LocalMarketAdFormatEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketAutoAcceptEnabled"] = categoryFeature.LocalMarketAutoAcceptEnabledSpecified ? (object)categoryFeature.LocalMarketAutoAcceptEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketAutoDeclineEnabled"] = categoryFeature.LocalMarketAutoDeclineEnabledSpecified ? (object)categoryFeature.LocalMarketAutoDeclineEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketBestOfferEnabled"] = categoryFeature.LocalMarketBestOfferEnabledSpecified ? (object)categoryFeature.LocalMarketBestOfferEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketCompanyNameEnabled"] = categoryFeature.LocalMarketCompanyNameEnabledSpecified ? (object)categoryFeature.LocalMarketCompanyNameEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketContactByAddressEnabled"] = categoryFeature.LocalMarketContactByAddressEnabledSpecified ? (object)categoryFeature.LocalMarketContactByAddressEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketContactByEmailEnabled"] = categoryFeature.LocalMarketContactByEmailEnabledSpecified ? (object)categoryFeature.LocalMarketContactByEmailEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketContactByPhoneEnabled"] = categoryFeature.LocalMarketContactByPhoneEnabledSpecified ? (object)categoryFeature.LocalMarketContactByPhoneEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketCounterOfferEnabled"] = categoryFeature.LocalMarketCounterOfferEnabledSpecified ? (object)categoryFeature.LocalMarketCounterOfferEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketNonSubscription"] = categoryFeature.LocalMarketNonSubscriptionSpecified ? (object)categoryFeature.LocalMarketNonSubscription : DBNull.Value;
            drCategoryFeature["LocalMarketPaymentMethodCheckOutEnabled"] = categoryFeature.LocalMarketPaymentMethodCheckOutEnabledSpecified ? (object)categoryFeature.LocalMarketPaymentMethodCheckOutEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketPhoneCount"] = categoryFeature.LocalMarketPhoneCountSpecified ? (object)categoryFeature.LocalMarketPhoneCount : DBNull.Value;
            drCategoryFeature["LocalMarketPremiumSubscription"] = categoryFeature.LocalMarketPremiumSubscriptionSpecified ? (object)categoryFeature.LocalMarketPremiumSubscription : DBNull.Value;
            drCategoryFeature["LocalMarketRegularSubscription"] = categoryFeature.LocalMarketRegularSubscriptionSpecified ? (object)categoryFeature.LocalMarketRegularSubscription : DBNull.Value;
            drCategoryFeature["LocalMarketSellerContactDetailsEnabled"] = categoryFeature.LocalMarketSellerContactDetailsEnabledSpecified ? (object)categoryFeature.LocalMarketSellerContactDetailsEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketShippingMethodEnabled"] = categoryFeature.LocalMarketShippingMethodEnabledSpecified ? (object)categoryFeature.LocalMarketShippingMethodEnabled : DBNull.Value;
            drCategoryFeature["LocalMarketSpecialitySubscription"] = categoryFeature.LocalMarketSpecialitySubscriptionSpecified ? (object)categoryFeature.LocalMarketSpecialitySubscription : DBNull.Value;
            drCategoryFeature["LocalMarketStreetCount"] = categoryFeature.LocalMarketStreetCountSpecified ? (object)categoryFeature.LocalMarketStreetCount : DBNull.Value;
            // MaxFlatShippingCost follows the same two-column pattern as the group costs, and
            // likewise has no else branch.
            if (categoryFeature.MaxFlatShippingCost != null)
            {
                drCategoryFeature["MaxFlatShippingCost"] = categoryFeature.MaxFlatShippingCost.Value;
                drCategoryFeature["MaxFlatShippingCostCurrency"] = categoryFeature.MaxFlatShippingCost.currencyID.ToString();
            }
            drCategoryFeature["MaxGranularFitmentCount"] = categoryFeature.MaxGranularFitmentCountSpecified ? (object)categoryFeature.MaxGranularFitmentCount : DBNull.Value;
            drCategoryFeature["MaxItemCompatibility"] = categoryFeature.MaxItemCompatibilitySpecified ? (object)categoryFeature.MaxItemCompatibility : DBNull.Value;
            drCategoryFeature["MinimumReservePrice"] = categoryFeature.MinimumReservePriceSpecified ? (object)categoryFeature.MinimumReservePrice : DBNull.Value;
            drCategoryFeature["MinItemCompatibility"] = categoryFeature.MinItemCompatibilitySpecified ? (object)categoryFeature.MinItemCompatibility : DBNull.Value;
            drCategoryFeature["NonSubscription"] = categoryFeature.NonSubscriptionSpecified ? (object)categoryFeature.NonSubscription : DBNull.Value;
            drCategoryFeature["PaisaPayFullEscrowEnabled"] = categoryFeature.PaisaPayFullEscrowEnabledSpecified ? (object)categoryFeature.PaisaPayFullEscrowEnabled : DBNull.Value;
            if (categoryFeature.PaymentMethod != null)
            {
                // Unlike the other lists, ";|;" is placed only between entries. This is done by
                // checking whether the builder already has text, so two methods A and B give
                // "A;|;B" with no trailing separator.
                StringBuilder sbTemp = new StringBuilder();
                foreach (BuyerPaymentMethodCodeType code in categoryFeature.PaymentMethod)
                {
                    if (sbTemp.Length > 0)
                        sbTemp.Append(";|;");
                    sbTemp.Append(code);
                }
                // There is no else branch, so a missing payment method list leaves an existing
                // row's earlier value in place.
                drCategoryFeature["PaymentMethod"] = sbTemp.ToString();
            }
            drCategoryFeature["PaymentOptionsGroup"] = categoryFeature.PaymentOptionsGroupSpecified ? (object)categoryFeature.PaymentOptionsGroup : DBNull.Value;
            drCategoryFeature["PaymentProfileCategoryGroup"] = categoryFeature.PaymentProfileCategoryGroupSpecified ? (object)categoryFeature.PaymentProfileCategoryGroup : DBNull.Value;
            drCategoryFeature["PayPalBuyerProtectionEnabled"] = categoryFeature.PayPalBuyerProtectionEnabledSpecified ? (object)categoryFeature.PayPalBuyerProtectionEnabled : DBNull.Value;
            drCategoryFeature["PayPalRequired"] = categoryFeature.PayPalRequiredSpecified ? (object)categoryFeature.PayPalRequired : DBNull.Value;
            drCategoryFeature["PayPalRequiredForStoreOwner"] = categoryFeature.PayPalRequiredForStoreOwnerSpecified ? (object)categoryFeature.PayPalRequiredForStoreOwner : DBNull.Value;
            drCategoryFeature["PremiumSubscription"] = categoryFeature.PremiumSubscriptionSpecified ? (object)categoryFeature.PremiumSubscription : DBNull.Value;
            drCategoryFeature["ProductCreationEnabled"] = categoryFeature.ProductCreationEnabledSpecified ? (object)categoryFeature.ProductCreationEnabled : DBNull.Value;
            drCategoryFeature["ProPackEnabled"] = categoryFeature.ProPackEnabledSpecified ? (object)categoryFeature.ProPackEnabled : DBNull.Value;
            drCategoryFeature["ProPackPlusEnabled"] = categoryFeature.ProPackPlusEnabledSpecified ? (object)categoryFeature.ProPackPlusEnabled : DBNull.Value;
            drCategoryFeature["RegularSubscription"] = categoryFeature.RegularSubscriptionSpecified ? (object)categoryFeature.RegularSubscription : DBNull.Value;
            drCategoryFeature["ReturnPolicyEnabled"] = categoryFeature.ReturnPolicyEnabledSpecified ? (object)categoryFeature.ReturnPolicyEnabled : DBNull.Value;
            drCategoryFeature["ReturnPolicyProfileCategoryGroup"] = categoryFeature.ReturnPolicyProfileCategoryGroupSpecified ? (object)categoryFeature.ReturnPolicyProfileCategoryGroup : DBNull.Value;
            drCategoryFeature["RevisePriceAllowed"] = categoryFeature.RevisePriceAllowedSpecified ? (object)categoryFeature.RevisePriceAllowed : DBNull.Value;
            drCategoryFeature["ReviseQuantityAllowed"] = categoryFeature.ReviseQuantityAllowedSpecified ? (object)categoryFeature.ReviseQuantityAllowed : DBNull.Value;
            drCategoryFeature["SafePaymentRequired"] = categoryFeature.SafePaymentRequiredSpecified ? (object)categoryFeature.SafePaymentRequired : DBNull.Value;
            drCategoryFeature["SellerContactDetailsEnabled"] = categoryFeature.SellerContactDetailsEnabledSpecified ? (object)categoryFeature.SellerContactDetailsEnabled : DBNull.Value;
            drCategoryFeature["ShippingProfileCategoryGroup"] = categoryFeature.ShippingProfileCategoryGroupSpecified ? (object)categoryFeature.ShippingProfileCategoryGroup : DBNull.Value;
            drCategoryFeature["ShippingTermsRequired"] = categoryFeature.ShippingTermsRequiredSpecified ? (object)categoryFeature.ShippingTermsRequired : DBNull.Value;
            drCategoryFeature["SkypeMeNonTransactionalEnabled"] = categoryFeature.SkypeMeNonTransactionalEnabledSpecified ? (object)categoryFeature.SkypeMeNonTransactionalEnabled : DBNull.Value;
            drCategoryFeature["SkypeMeTransactionalEnabled"] = categoryFeature.SkypeMeTransactionalEnabledSpecified ? (object)categoryFeature.SkypeMeTransactionalEnabled : DBNull.Value;
            drCategoryFeature["SpecialitySubscription"] = categoryFeature.SpecialitySubscriptionSpecified ? (object)categoryFeature.SpecialitySubscription : DBNull.Value;
            drCategoryFeature["StoreInventoryEnabled"] = categoryFeature.StoreInventoryEnabledSpecified ? (object)categoryFeature.StoreInventoryEnabled : DBNull.Value;
            // Stored in the same trailing-comma format as GalleryFeaturedDurations.
            if (categoryFeature.StoreOwnerExtendedListingDurations != null)
            {
                StringBuilder sbTemp = new StringBuilder();
                foreach (string str in categoryFeature.StoreOwnerExtendedListingDurations.Duration)
                {
                    sbTemp.Append(str);
                    sbTemp.Append(",");
                }
                drCategoryFeature["StoreOwnerExtendedListingDurations"] = sbTemp.ToString();
            }
            else
                drCategoryFeature["StoreOwnerExtendedListingDurations"] = DBNull.Value;
            drCategoryFeature["TransactionConfirmationRequestEnabled"] = categoryFeature.TransactionConfirmationRequestEnabledSpecified ? (object)categoryFeature.TransactionConfirmationRequestEnabled : DBNull.Value;
            drCategoryFeature["UPCIdentifierEnabled"] = categoryFeature.UPCIdentifierEnabledSpecified ? (object)categoryFeature.UPCIdentifierEnabled : DBNull.Value;
            drCategoryFeature["UserConsentRequired"] = categoryFeature.UserConsentRequiredSpecified ? (object)categoryFeature.UserConsentRequired : DBNull.Value;
            drCategoryFeature["ValueCategory"] = categoryFeature.ValueCategorySpecified ? (object)categoryFeature.ValueCategory : DBNull.Value;
            drCategoryFeature["ValuePackEnabled"] = categoryFeature.ValuePackEnabledSpecified ? (object)categoryFeature.ValuePackEnabled : DBNull.Value;
            drCategoryFeature["VariationsEnabled"] = categoryFeature.VariationsEnabledSpecified ? (object)categoryFeature.VariationsEnabled : DBNull.Value;
            drCategoryFeature["VINSupported"] = categoryFeature.VINSupportedSpecified ? (object)categoryFeature.VINSupported : DBNull.Value;
            drCategoryFeature["VRMSupported"] = categoryFeature.VRMSupportedSpecified ? (object)categoryFeature.VRMSupported : DBNull.Value;

            // Only a new row is added. A reused row already belongs to the table and was changed
            // in place, and DataTable.Rows.Add throws if it is given a row that the table already
            // holds.
            if (isNew)
                dtCategoryFeatures.Rows.Add(drCategoryFeature);
        }



        /// <summary>
        /// Returns the conditions allowed for a category as name/value pairs: Name holds the
        /// display name and Value holds the condition ID. When the category's own row has no
        /// condition values, the method climbs to parent categories and then to the site default
        /// "0". It returns null when no row on that path has any values. The optional connection
        /// and transaction are passed to the feature query. The parent lookup through
        /// GetCategoryDetailsForSite is called without them.
        /// </summary>
        public NameValueDOType[] GetConditionValues(
            SiteCodeType siteCode,
            string categoryId,
            DbConnection dbConnection = null,
            DbTransaction dbTransaction = null)
        {
            NameValueDOType[] nvTypes = null;
            // This stays empty until a row with non-blank condition values is read. The parsing
            // step after the loop relies on that.
            string conditionValues = string.Empty;
            // Each pass reads one category's feature row. The loop stops when values are found,
            // when a row or parent is missing, or after category "0" has been checked. Example:
            // category 123 is blank, so its parent 45 is read. Category 45 is blank and is its own
            // parent, so "0" is read next. If "0" has values, they are used.
            while (true)
            {
                string sql = string.Empty;
                // Only the table name is joined into the SQL text. The site and category are bound
                // as parameters @p1 and @p2, filled from the two DbParameters that GetDbParameters
                // creates.
                sql = "SELECT * FROM " + TableNamesEnum.eBayCategoryFeatures + " WHERE SiteID = @p1 AND CategoryID = @p2";
                DbParameter[] arrParam = GetDbParameters(2);
                arrParam[0].Value = siteCode.ToString();
                arrParam[1].Value = categoryId;
                DataTable dtData = ExecuteSelectSQL(sql, arrParam, dbConnection, dbTransaction);
                // A missing feature row ends the search, even if an ancestor category might hold
                // values.
                if (dtData == null || dtData.Rows.Count == 0)
                    break;
                DataRow dr = dtData.Rows[0];
                // The "as string" cast turns DBNull into null, and IsNullOrWhiteSpace treats null,
                // empty and blank text the same.
                conditionValues = dr["ConditionValues"] as string;
                if (string.IsNullOrWhiteSpace(conditionValues))
                {
                    // Category "0" is the site default and has nothing above it, so the climb
                    // stops here.
                    if (categoryId.Equals("0"))
                        break;
                    DataTable dtCategory = GetCategoryDetailsForSite(siteCode, categoryId);
                    if (dtCategory == null || dtCategory.Rows.Count == 0)
                        break;
                    // The parent ID is read from the site's category details, which are a separate
                    // lookup from the feature table queried above.
                    string parentCategoryId = dtCategory.Rows[0]["CategoryParentID"] as string;
                    // A category that names itself as its parent is treated as top level, so the
                    // next pass jumps straight to the site default "0".
                    if (parentCategoryId.Equals(categoryId))
                        categoryId = "0";
                    else
                        categoryId = parentCategoryId;
                }
                else
                    break;
            }

            if (!string.IsNullOrWhiteSpace(conditionValues))
            {
                // Splitting on "||" separates the help link segment from the IDsAndNames segment.
                // Given "ConditionHelpURL=h||IDsAndNames=1000,New;|;3000,Used;|;", this yields two
                // pieces.
                string[] conditionValuesSplit = conditionValues.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                string[] namesAndIds = null;
                foreach (string namesAndIdsField in conditionValuesSplit)
                {
                    // The prefix is matched without regard to case, and only the first IDsAndNames
                    // segment is used. Other segments, such as the help link, are ignored.
                    if (namesAndIdsField.StartsWith("IDsAndNames=", StringComparison.CurrentCultureIgnoreCase))
                    {
                        string nameAndIds = namesAndIdsField.Substring("IDsAndNames=".Length);
                        // Stripping the prefix leaves "1000,New;|;3000,Used;|;". Splitting that on
                        // ";|;" and removing empties gives ["1000,New", "3000,Used"].
                        namesAndIds = nameAndIds.Split(new string[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                        break;
                    }
                }
                // The result has exactly one slot per stored entry, so conditions skipped when
                // writing, because they had no ID, never appear here.
                nvTypes = new NameValueDOType[namesAndIds.Length];
                int i = 0;
                foreach (string nav in namesAndIds)
                {
                    // Each entry is split on commas into ID and display name. "1000,New" becomes
                    // ["1000", "New"].
                    string[] nameAndId = nav.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    NameValueDOType nvType = new NameValueDOType();
                    // The order is reversed from storage: the second part, the display name,
                    // becomes Name, and the first part, the ID, becomes Value. "1000,New" gives
                    // Name "New" and Value "1000".
                    nvType.Name = nameAndId[1];
                    nvType.Value = nameAndId[0];
                    nvTypes[i++] = nvType;
                }
            }
            // This is null when no condition values were found anywhere on the category path.
            // Otherwise it is the parsed array, in the order the conditions were stored.
            return nvTypes;
        }
    }
}
