/*
 * Keeps one shared lookup of display properties for the columns of six tables named by
 * TableNamesEnum, keyed by table and column name. The single instance is created the first time
 * Instance is read. Its private constructor fills the dictionary by running one build method per
 * table. Each build method calls AddToMap once per column, and AddToMap wraps the arguments in a
 * ColumnProperyDO and stores it under a lowercase key. Callers then use GetColumnProperty, which
 * rebuilds the same key and returns the stored object or null. Only the constructor writes to the
 * dictionary; after that the class only reads it.
 */
using Common.DataObject;
using Main.DatabaseManager;
using System;
using System.Collections.Generic;

namespace Main.DataObject
{
    /// <summary>
    /// Holds the title, right-alignment flag and grid-editable flag for each registered column.
    /// There is no public constructor, so every caller goes through Instance, and the contents are
    /// fixed once construction finishes.
    /// </summary>
    public class ColumnPropertiesCache : BaseDOType
    {
        #region Private Members

        /// <summary>
        /// Assigned by the Instance getter and null until the first read. If the constructor
        /// throws, the assignment never happens and this stays null, so the next read of Instance
        /// runs the whole build again.
        /// </summary>
        static ColumnPropertiesCache _instance;
        /// <summary>
        /// Keys take the form "&lt;table&gt;_&lt;column&gt;" in lowercase, so Listing plus
        /// eBayItemID becomes "listing_ebayitemid". The map holds one entry per table/column pair,
        /// and column names in one table that differ only in letter case share a key.
        /// </summary>
        IDictionary<string, ColumnProperyDO> mapOfTableAndColumnNameToColumnProperty = new Dictionary<string, ColumnProperyDO>();

        #endregion
                
        /// <summary>
        /// Returns the one shared cache and creates it on first access. The cost of filling the
        /// dictionary falls on whichever caller reads Instance first rather than on type loading.
        /// </summary>
        public static ColumnPropertiesCache Instance
        {
            get
            {
                // The field is assigned only after the constructor returns. A duplicate key in any
                // build method therefore makes this getter throw on every read, and nothing is
                // ever cached.
                if (_instance == null)
                {
                    _instance = new ColumnPropertiesCache();
                }

                return _instance;
            }

        }

        /// <summary>
        /// This constructor is private, so no other class can create a second cache. All filling
        /// happens here up front, so a lookup never has to load anything later.
        /// </summary>
        ColumnPropertiesCache()
        {
            // The dictionary is complete before the getter stores the object, so a caller that
            // gets a value back from Instance sees every table's entries.
            BuildCache();
        }

        /// <summary>
        /// Looks up the properties for one column of one table. The key is built the same way as in
        /// AddToMap, so the column name matches regardless of letter case: (Orders, "orderid") and
        /// (Orders, "OrderID") both find the entry added as "orders_orderid". Any pair that was
        /// never registered returns null, so callers must check for null before using the result.
        /// </summary>
        public ColumnProperyDO GetColumnProperty(TableNamesEnum tableName, String columnName)
        {
            // This expression must stay identical to the one in AddToMap; if the two drift apart,
            // every lookup misses and returns null. A null columnName concatenates as an empty
            // string and gives a key such as "listing_". No entry uses that key because every
            // registered column name is non-empty, so the method returns null rather than
            // throwing.
            string key = (tableName.ToString().ToLower() + "_" + columnName).ToLowerInvariant();
            // The ContainsKey check comes before the indexer, so a miss returns null and never
            // raises KeyNotFoundException.
            if (mapOfTableAndColumnNameToColumnProperty.ContainsKey(key))
                return mapOfTableAndColumnNameToColumnProperty[key];
            else
                return null;
        }

        #region Private Methods

        /// <summary>
        /// Fills the dictionary one table at a time. Each key carries its table name, so the order
        /// of these calls does not change any lookup. The order does decide which tables are
        /// already loaded when a duplicate key throws and stops the remaining calls.
        /// </summary>
        private void BuildCache()
        {
            BuildCacheForListingTable();
            BuildCacheForListingAutomationRulesTable();
            BuildCacheForListingRulesTable();
            BuildCacheForOrdersTable();
            BuildCacheForProductsTable();
            BuildCacheForTransactionsTable();
        }

        /// <summary>
        /// Registers the Listing table's columns. The third argument is the stored title and the
        /// fourth is the right-alignment flag, set row by row rather than derived from the name.
        /// Prices, counts and ListingID pass true, while ConditionID, CharityID and RelistedItemID
        /// pass false. No row here passes the fifth argument, so every Listing column gets the
        /// default of not editable in the grid.
        /// </summary>
        private void BuildCacheForListingTable()
        {
            AddToMap(TableNamesEnum.Listing, "ListingID", "ListingID", true);
            // Only the key is lowercased; the column name and the title are passed to AddToMap in
            // their original case.
            AddToMap(TableNamesEnum.Listing, "eBayItemID", "eBay ItemID", false);
            AddToMap(TableNamesEnum.Listing, "Title", "", false);
            AddToMap(TableNamesEnum.Listing, "ListingStatus", "Listing Status", false);
            AddToMap(TableNamesEnum.Listing, "Site", "Site", false);
            AddToMap(TableNamesEnum.Listing, "PrimaryCategoryID", "Primary CategoryID", true);
            AddToMap(TableNamesEnum.Listing, "SecondaryCategory_CategoryID", "Secondary CategoryID", true);
            AddToMap(TableNamesEnum.Listing, "FreeAddedCategory_CategoryID", "Free Added CategoryID", true);
            AddToMap(TableNamesEnum.Listing, "ListingType", "Listing Type", false);
            AddToMap(TableNamesEnum.Listing, "ListingDuration", "Listing Duration", false);
            AddToMap(TableNamesEnum.Listing, "Quantity", "", true);
            AddToMap(TableNamesEnum.Listing, "QuantitySold", "Quantity Sold", true);
            AddToMap(TableNamesEnum.Listing, "Country", "", false);
            AddToMap(TableNamesEnum.Listing, "Currency", "", false);
            AddToMap(TableNamesEnum.Listing, "StartPrice", "Start Price", true);
            AddToMap(TableNamesEnum.Listing, "CurrentPrice", "Current Price", true);
            AddToMap(TableNamesEnum.Listing, "BuyItNowPrice", "BuyIt Now Price", true);
            AddToMap(TableNamesEnum.Listing, "ReservePrice", "Reserve Price", true);
            AddToMap(TableNamesEnum.Listing, "BestOfferAmount", "Best Offer Amount", true);
            AddToMap(TableNamesEnum.Listing, "TotaleBayFees", "Total eBay Fees", true);
            AddToMap(TableNamesEnum.Listing, "MaxBid", "Maximum Bid Amount", true);
            AddToMap(TableNamesEnum.Listing, "BestOfferAutoAcceptPrice", "Best Offer Auto Accept Price", true);
            // A title need not repeat its column name: MinimumBestOfferPrice is stored as "Best
            // Offer Auto Reject Price", just as AutoPay further down is stored as "Immediate
            // Payment Required?".
            AddToMap(TableNamesEnum.Listing, "MinimumBestOfferPrice", "Best Offer Auto Reject Price", true);
            AddToMap(TableNamesEnum.Listing, "BestOfferCount", "Best Offer Count", true);
            AddToMap(TableNamesEnum.Listing, "BestOfferStatus", "Best Offer Status", false);
            AddToMap(TableNamesEnum.Listing, "TotalQuestionCount", "Total Question Count", true);
            AddToMap(TableNamesEnum.Listing, "WatchCount", "Watch Count", true);
            AddToMap(TableNamesEnum.Listing, "ScheduleTime", "Scheduled Time", false);
            AddToMap(TableNamesEnum.Listing, "StartTime", "Start Time", false);
            AddToMap(TableNamesEnum.Listing, "EndTime", "End Time", false);
            // Titles ending in "?" are stored exactly as written. The cache adds no formatting, so
            // any punctuation in a title comes from these strings.
            AddToMap(TableNamesEnum.Listing, "AdminEnded", "Admin Ended?", false);
            AddToMap(TableNamesEnum.Listing, "ApplyShippingDiscount", "Apply Shipping Discount?", false);
            AddToMap(TableNamesEnum.Listing, "AutoPay", "Immediate Payment Required?", false);
            AddToMap(TableNamesEnum.Listing, "BestOfferEnabled", "Best Offer Enabled?", false);
            AddToMap(TableNamesEnum.Listing, "BuyerResponsibleForShipping", "Buyer Responsible For Shipping?", false);
            AddToMap(TableNamesEnum.Listing, "CategoryBasedAttributesPrefill", "Category Based Attributes Prefill?", false);
            AddToMap(TableNamesEnum.Listing, "CategoryMappingAllowed", "Category Mapping Allowed?", false);
            AddToMap(TableNamesEnum.Listing, "DisableBuyerRequirements", "Disable Buyer Requirements?", false);
            AddToMap(TableNamesEnum.Listing, "GetItFast", "Get It Fast?", false);
            AddToMap(TableNamesEnum.Listing, "IntegratedMerchantCreditCardEnabled", "Integrated Merchant Credit Card Enabled?", false);
            // Column names may contain underscores, as does the key separator; this row's key is
            // "listing_listingdesigner_optimalpicturesize". Lookups compare whole keys and never
            // split them.
            AddToMap(TableNamesEnum.Listing, "ListingDesigner_OptimalPictureSize", "Listing Designer Optimal Picture Size?", false);
            AddToMap(TableNamesEnum.Listing, "PrivateListing", "Private Listing?", false);
            AddToMap(TableNamesEnum.Listing, "ThirdPartyCheckoutIntegration", "Third Party Checkout Integration?", false);
            AddToMap(TableNamesEnum.Listing, "Adult", "Adult Listing?", false);
            AddToMap(TableNamesEnum.Listing, "BindingAuction", "Binding Auction?", false);
            AddToMap(TableNamesEnum.Listing, "CheckoutEnabled", "Checkout Enabled?", false);
            AddToMap(TableNamesEnum.Listing, "HasPublicMessages", "Has Public Messages?", false);
            AddToMap(TableNamesEnum.Listing, "HasReservePrice", "Has Reserve Price?", false);
            AddToMap(TableNamesEnum.Listing, "HasUnansweredQuestions", "Has Unanswered Questions?", false);
            AddToMap(TableNamesEnum.Listing, "PayPerLeadEnabled", "Pay Per Lead Enabled?", false);
            AddToMap(TableNamesEnum.Listing, "ReserveMet", "Reserve Met?", false);
            AddToMap(TableNamesEnum.Listing, "SecondChanceEligible", "Second Chance Eligible?", false);
            AddToMap(TableNamesEnum.Listing, "DispatchTimeMax", "Dispatch Time Max", true);
            AddToMap(TableNamesEnum.Listing, "Location", "Location", false);
            AddToMap(TableNamesEnum.Listing, "PaymentMethods", "Payment Methods", false);
            AddToMap(TableNamesEnum.Listing, "PayPalEmailAddress", "PayPal Email Address", false);
            AddToMap(TableNamesEnum.Listing, "PostalCode", "Postal Code", false);
            // Hyphens and other punctuation in titles have no effect on the key, which uses only
            // the table and column names.
            AddToMap(TableNamesEnum.Listing, "ShipToLocations", "Ship-To-Locations", false);
            AddToMap(TableNamesEnum.Listing, "ExcludeShipToLocations", "Exclude Ship-To-Locations", false);
            AddToMap(TableNamesEnum.Listing, "ConditionDisplayName", "Condition Display Name", false);
            AddToMap(TableNamesEnum.Listing, "ConditionID", "ConditionID", false);
            AddToMap(TableNamesEnum.Listing, "ApplicationData", "Application Data", false);
            AddToMap(TableNamesEnum.Listing, "GiftIcon", "Gift Icon", true);
            AddToMap(TableNamesEnum.Listing, "HitCount", "Hit Count", true);
            AddToMap(TableNamesEnum.Listing, "HitCounter", "Hit Counter", false);
            AddToMap(TableNamesEnum.Listing, "ItemPolicyViolation_PolicyID", "Item Policy Violation Policy ID", true);
            AddToMap(TableNamesEnum.Listing, "ItemPolicyViolation_PolicyText", "Item Policy Violation Policy Text", false);
            AddToMap(TableNamesEnum.Listing, "ListingCheckoutRedirectPreference_ProStoresStoreName", "Listing Checkout Redirect Preference ProStores Store Name", false);
            AddToMap(TableNamesEnum.Listing, "ListingCheckoutRedirectPreference_SellerThirdPartyUsername", "Listing Checkout Redirect Preference Seller Third Party Username", false);
            AddToMap(TableNamesEnum.Listing, "ListingDesigner_LayoutID", "Listing Designer LayoutID", true);
            AddToMap(TableNamesEnum.Listing, "ListingDesigner_ThemeID", "Listing Designer ThemeID", true);
            AddToMap(TableNamesEnum.Listing, "ListingEnhancement", "Listing Enhancement", false);
            AddToMap(TableNamesEnum.Listing, "ListingSubtype2", "Listing Subtype2", false);
            AddToMap(TableNamesEnum.Listing, "GalleryDuration", "Gallery Duration", false);
            AddToMap(TableNamesEnum.Listing, "GalleryType", "Gallery Type", false);
            AddToMap(TableNamesEnum.Listing, "GalleryURL", "Gallery URL", false);
            AddToMap(TableNamesEnum.Listing, "PhotoDisplay", "Photo Display", false);
            AddToMap(TableNamesEnum.Listing, "PictureSource", "Picture Source", false);
            AddToMap(TableNamesEnum.Listing, "Storefront_StoreCategory2ID", "Store Category2ID", true);
            AddToMap(TableNamesEnum.Listing, "Storefront_StoreCategoryID", "Store CategoryID", true);
            AddToMap(TableNamesEnum.Listing, "Storefront_StoreURL", "Store URL", false);
            AddToMap(TableNamesEnum.Listing, "PictureVariationSpecificName", "Picture Variation Specific Name", false);
            AddToMap(TableNamesEnum.Listing, "PictureDetails_GalleryErrorInfo", "Picture Details Gallery Error Info", false);
            AddToMap(TableNamesEnum.Listing, "PictureDetails_GalleryStatus", "Picture Details Gallery Status", false);
            AddToMap(TableNamesEnum.Listing, "RelistedItemID", "Relisted ItemID", false);
            AddToMap(TableNamesEnum.Listing, "ViewItemURL", "View Item URL", false);
            AddToMap(TableNamesEnum.Listing, "BidCount", "Bid Count", true);
            AddToMap(TableNamesEnum.Listing, "LeadCount", "Lead Count", true);
            AddToMap(TableNamesEnum.Listing, "MinimumToBid", "Minimum To Bid", true);
            AddToMap(TableNamesEnum.Listing, "BTListingID", "BT ListingID", true);
            AddToMap(TableNamesEnum.Listing, "eBayUserID", "eBay UserID", false);
            AddToMap(TableNamesEnum.Listing, "ProductID", "ProductID", true);
            AddToMap(TableNamesEnum.Listing, "CharityID", "CharityID", false);
            AddToMap(TableNamesEnum.Listing, "DonationPercent", "Donation Percent", true);
            AddToMap(TableNamesEnum.Listing, "PaymentProfileID", "Payment ProfileID", true);
            AddToMap(TableNamesEnum.Listing, "ReturnProfileID", "Return Policy ProfileID", true);
            AddToMap(TableNamesEnum.Listing, "ShippingProfileID", "Shipping ProfileID", true);
            AddToMap(TableNamesEnum.Listing, "WLSchedulingError", "WL Scheduling Error", false);
            AddToMap(TableNamesEnum.Listing, "WLScheduleProcessedOn", "WL Schedule Processed On", false);
            AddToMap(TableNamesEnum.Listing, "StorageLocationID", "Storage LocationID", true);
            AddToMap(TableNamesEnum.Listing, "ConsignorID", "Consignor ID", true);
            AddToMap(TableNamesEnum.Listing, "ConsignorPolicyID", "Consignor Policy ID", true);
            AddToMap(TableNamesEnum.Listing, "SecondChanceOriginalItemID", "Second Chance Original Item ID", false);
            AddToMap(TableNamesEnum.Listing, "HideFromRefresh", "Hide From Refresh?", false);
            AddToMap(TableNamesEnum.Listing, "ReasonHideFromRefresh", "Reason Hidden From Refresh", false);
            AddToMap(TableNamesEnum.Listing, "IsArchived", "Is Archived?", false);
            AddToMap(TableNamesEnum.Listing, "FolderID", "Folder ID", true);
            AddToMap(TableNamesEnum.Listing, "FeeXML", "Fee XML", false);
        }

        /// <summary>
        /// Registers the ListingAutomationRules columns under keys prefixed
        /// "listingautomationrules_". The titles here reword the column names most, for example
        /// Hours becomes "List after Hours" and Immediately becomes "List Immediately?".
        /// </summary>
        private void BuildCacheForListingAutomationRulesTable()
        {
            AddToMap(TableNamesEnum.ListingAutomationRules, "RuleID", "Rule ID", true);
            AddToMap(TableNamesEnum.ListingAutomationRules, "RuleName", "Rule Name", false);
            AddToMap(TableNamesEnum.ListingAutomationRules, "ExecuteOnlyIfUnsold", "Execute Only If Unsold?", false);
            AddToMap(TableNamesEnum.ListingAutomationRules, "OriginalQuantity", "List with Original Quantity?", false);
            AddToMap(TableNamesEnum.ListingAutomationRules, "OriginalPrice", "List with Original Price?", false);
            AddToMap(TableNamesEnum.ListingAutomationRules, "NewPricePercentage", "New Price Percentage", true);
            AddToMap(TableNamesEnum.ListingAutomationRules, "Immediately", "List Immediately?", false);
            AddToMap(TableNamesEnum.ListingAutomationRules, "Hours", "List after Hours", true);
            AddToMap(TableNamesEnum.ListingAutomationRules, "Minutes", "List after Minutes", true);
            // The alignment flag is taken as given, even for a title phrased as a question;
            // WillBorrow passes true here while ExecuteOnlyIfUnsold above passes false.
            AddToMap(TableNamesEnum.ListingAutomationRules, "WillBorrow", "Will New Listing Borrow the Rule?", true);
            AddToMap(TableNamesEnum.ListingAutomationRules, "IsDisabled", "Is Disabled?", false);
            AddToMap(TableNamesEnum.ListingAutomationRules, "CreatedOn", "Created On", false);
        }

        /// <summary>
        /// ListingRules reuses column names found in other tables, such as ListingID, RuleID and
        /// eBayItemID. The table prefix keeps them apart, so "listingrules_ruleid" and
        /// "listingautomationrules_ruleid" are separate entries, each with its own title.
        /// </summary>
        private void BuildCacheForListingRulesTable()
        {
            AddToMap(TableNamesEnum.ListingRules, "ListingID", "Listing ID", true);
            AddToMap(TableNamesEnum.ListingRules, "RuleID", "Rule ID", true);
            AddToMap(TableNamesEnum.ListingRules, "ExecutionTime", "Execution Time", false);
            AddToMap(TableNamesEnum.ListingRules, "eBayItemID", "eBay Item ID", false);
            AddToMap(TableNamesEnum.ListingRules, "ExecutionStatus", "Execution Status", false);
        }

        /// <summary>
        /// Registers the Orders columns. ActualHandlingCost and ActualShippingCost pass true as the
        /// optional fifth argument, which makes them the only Orders columns marked editable in the
        /// grid. Every other row here omits the argument and gets false.
        /// </summary>
        private void BuildCacheForOrdersTable()
        {
            AddToMap(TableNamesEnum.Orders, "OrderID", "Order ID", false);
            AddToMap(TableNamesEnum.Orders, "SellerUserID", "Seller User ID", false);
            AddToMap(TableNamesEnum.Orders, "SiteID", "Site ID", false);
            // The trailing true overrides AddToMap's default of false for isEditableInGrid; the
            // first true is still the alignment flag.
            AddToMap(TableNamesEnum.Orders, "ActualHandlingCost", "Actual Handling Cost Incurred", true, true);
            AddToMap(TableNamesEnum.Orders, "ActualShippingCost", "Actual Shipping Cost Incurred", true, true);
            AddToMap(TableNamesEnum.Orders, "AdjustmentAmount", "Adjustment Amount", true);
            AddToMap(TableNamesEnum.Orders, "AmountPaid", "Amount Paid", true);
            AddToMap(TableNamesEnum.Orders, "AmountSaved", "Amount Saved", true);
            AddToMap(TableNamesEnum.Orders, "BuyerCheckoutMessage", "Buyer Checkout Message", false);
            AddToMap(TableNamesEnum.Orders, "BuyerUserID", "Buyer User ID", false);
            AddToMap(TableNamesEnum.Orders, "CheckoutStatus_eBayPaymentStatus", "Payment Status", false);
            AddToMap(TableNamesEnum.Orders, "CheckoutStatus_IntegratedMerchantCreditCardEnabled", "Checkout Status Integrated Merchant Credit Card Enabled?", false);
            AddToMap(TableNamesEnum.Orders, "CheckoutStatus_LastModifiedTime", "Checkout Status Last Modified Time", false);
            AddToMap(TableNamesEnum.Orders, "CheckoutStatus_PaymentMethod", "Payment Method", false);
            AddToMap(TableNamesEnum.Orders, "CheckoutStatus_Status", "Checkout Status", false);
            AddToMap(TableNamesEnum.Orders, "CreatedTime", "Order Created Time", false);
            AddToMap(TableNamesEnum.Orders, "CreatingUserRole", "Creating User Role", false);
            AddToMap(TableNamesEnum.Orders, "IntegratedMerchantCreditCardEnabled", "Integrated Merchant Credit Card Enabled", false);
            AddToMap(TableNamesEnum.Orders, "IsMultiLegShipping", "Is GSP?", false);
            AddToMap(TableNamesEnum.Orders, "ML_ShippingService", "GSP Shipping Service", false);
            AddToMap(TableNamesEnum.Orders, "ML_TotalShippingCost", "GSP Total Shipping Cost", true);
            AddToMap(TableNamesEnum.Orders, "ML_ShippingTimeMax", "GSP Shipping Time Max", true);
            AddToMap(TableNamesEnum.Orders, "ML_ShippingTimeMin", "GSP Shipping Time Min", true);
            AddToMap(TableNamesEnum.Orders, "ML_ShipToAddressID", "GSP Ship To Address ID", false);
            AddToMap(TableNamesEnum.Orders, "OrderStatus", "Order Status", false);
            AddToMap(TableNamesEnum.Orders, "PaidTime", "Paid Time", false);
            AddToMap(TableNamesEnum.Orders, "PaymentHoldDetails_ExpectedReleaseDate", "Payment Hold Details: Expected Release Date", false);
            AddToMap(TableNamesEnum.Orders, "PaymentHoldDetails_NumOfReqSellerActions", "Payment Hold Details: Number Of Required Seller Actions", true);
            AddToMap(TableNamesEnum.Orders, "PaymentHoldDetails_RequiredSellerActions", "Payment Hold Details: Required Seller Actions", false);
            AddToMap(TableNamesEnum.Orders, "PaymentHoldStatus", "Payment Hold Status", false);
            AddToMap(TableNamesEnum.Orders, "PaymentMethods", "Payment Methods", false);
            AddToMap(TableNamesEnum.Orders, "RefundAmount", "Refund Amount", true);
            AddToMap(TableNamesEnum.Orders, "RefundStatus", "Refund Status", false);
            AddToMap(TableNamesEnum.Orders, "ShippedTime", "Shipped Time", false);
            AddToMap(TableNamesEnum.Orders, "ShippingAddressID", "Shipping Address ID", true);
            AddToMap(TableNamesEnum.Orders, "BillingAddressID", "Billing Address ID", true);
            AddToMap(TableNamesEnum.Orders, "ShippingServiceSelected", "Shipping Service Selected", false);
            AddToMap(TableNamesEnum.Orders, "ShippingServiceCost", "Shipping Service Cost", true);
            AddToMap(TableNamesEnum.Orders, "Subtotal", "Sub total", true);
            AddToMap(TableNamesEnum.Orders, "Total", "Total", true);
            AddToMap(TableNamesEnum.Orders, "SalesTaxPercent", "Sales Tax Percent", true);
            AddToMap(TableNamesEnum.Orders, "SalesTaxState", "Sales Tax State", false);
            AddToMap(TableNamesEnum.Orders, "ShippingIncludedInTax", "Shipping Included In Tax?", false);
            AddToMap(TableNamesEnum.Orders, "SalesTaxAmount", "Sales Tax Amount", true);
            AddToMap(TableNamesEnum.Orders, "PaymentTotals_Amount", "Payment Totals Amount", true);
            AddToMap(TableNamesEnum.Orders, "PaymentTotals_FeeOrCreditAmount", "Payment Totals Fee / Credit Amount", true);
            AddToMap(TableNamesEnum.Orders, "RefundTotals_Amount", "Refund Totals Amount", true);
            AddToMap(TableNamesEnum.Orders, "RefundTotals_FeeOrCreditAmount", "Refund Totals Fee / Credit Amount", true);
            AddToMap(TableNamesEnum.Orders, "Currency", "Currency", false);
            AddToMap(TableNamesEnum.Orders, "IsPureBTImported", "Is Pure BT Imported?", false);
            // The Is... columns in this table pass true for alignment, while yes/no columns
            // elsewhere mostly pass false. The cache stores whatever each row supplies.
            AddToMap(TableNamesEnum.Orders, "IsPaid", "Is Paid?", true);
            AddToMap(TableNamesEnum.Orders, "IsShipped", "Is Shipped?", true);
            AddToMap(TableNamesEnum.Orders, "IsArchived", "Is Archived?", true);
            AddToMap(TableNamesEnum.Orders, "IsReimbursed", "Is Reimbursed?", true);
        }

        /// <summary>
        /// Registers the Transactions columns. Several names repeat ones from Orders, such as
        /// OrderID, ActualHandlingCost, AmountPaid and RefundAmount, but they get their own titles
        /// and flags. ActualHandlingCost here is titled "Actual Handling Cost" and is not editable,
        /// while the Orders entry is titled "Actual Handling Cost Incurred" and is editable.
        /// </summary>
        private void BuildCacheForTransactionsTable()
        {
            AddToMap(TableNamesEnum.Transactions, "OrderLineItemID", "Order Line Item ID", false);
            AddToMap(TableNamesEnum.Transactions, "ItemID", "Item ID", false);
            AddToMap(TableNamesEnum.Transactions, "TransactionID", "Transaction ID", false);
            AddToMap(TableNamesEnum.Transactions, "OrderID", "Order ID", false);
            AddToMap(TableNamesEnum.Transactions, "ActualHandlingCost", "Actual Handling Cost", true);
            AddToMap(TableNamesEnum.Transactions, "ActualShippingCost", "Actual Shipping Cost", true);
            AddToMap(TableNamesEnum.Transactions, "AdjustmentAmount", "Adjustment Amount", true);
            AddToMap(TableNamesEnum.Transactions, "AmountPaid", "Amount Paid", true);
            AddToMap(TableNamesEnum.Transactions, "BestOfferSale", "Best Offer Sale?", false);
            AddToMap(TableNamesEnum.Transactions, "BuyerCheckoutMessage", "Buyer Checkout Message", false);
            AddToMap(TableNamesEnum.Transactions, "BuyerGuaranteePrice", "Buyer Guarantee Price", true);
            AddToMap(TableNamesEnum.Transactions, "BuyerPaidStatus", "Buyer Paid Status", false);
            AddToMap(TableNamesEnum.Transactions, "ConvertedAdjustmentAmount", "Converted Adjustment Amount", true);
            AddToMap(TableNamesEnum.Transactions, "ConvertedAmountPaid", "Converted Amount Paid", true);
            AddToMap(TableNamesEnum.Transactions, "ConvertedTransactionPrice", "Converted Transaction Price", true);
            AddToMap(TableNamesEnum.Transactions, "CreatedDate", "Created Date", false);
            AddToMap(TableNamesEnum.Transactions, "DepositType", "Deposit Type", false);
            AddToMap(TableNamesEnum.Transactions, "FeedbackLeft", "Feedback Left?", false);
            AddToMap(TableNamesEnum.Transactions, "FeedbackLeft_CommentText", "Feedback Left Comment", false);
            AddToMap(TableNamesEnum.Transactions, "FeedbackLeft_CommentType", "Feedback Left Comment Type", false);
            AddToMap(TableNamesEnum.Transactions, "FeedbackReceived", "Feedback Received?", true);
            AddToMap(TableNamesEnum.Transactions, "FeedbackReceived_CommentText", "Feedback Received Comment", false);
            AddToMap(TableNamesEnum.Transactions, "FeedbackReceived_CommentType", "Feedback Received Comment Type", false);
            AddToMap(TableNamesEnum.Transactions, "TotaleBayFees", "Total eBay Fees", true);
            AddToMap(TableNamesEnum.Transactions, "FinalValueFee", "Final Value Fee", true);
            AddToMap(TableNamesEnum.Transactions, "IntangibleItem", "Intangible Item?", false);
            AddToMap(TableNamesEnum.Transactions, "InvoiceSentTime", "Invoice Sent Time", false);
            AddToMap(TableNamesEnum.Transactions, "IsMultiLegShipping", "Is GSP?", false);
            AddToMap(TableNamesEnum.Transactions, "LCRP_ProStoresStoreName", "LCRP ProStores StoreName", false);
            AddToMap(TableNamesEnum.Transactions, "LCRP_SellerThirdPartyUsername", "LCRP Seller Third Party Username", false);
            AddToMap(TableNamesEnum.Transactions, "PaisaPayID", "PaisaPayID", false);
            AddToMap(TableNamesEnum.Transactions, "PayPalEmailAddress", "PayPal Email Address", false);
            AddToMap(TableNamesEnum.Transactions, "Platform", "Platform", false);
            AddToMap(TableNamesEnum.Transactions, "QuantityPurchased", "Quantity Purchased", true);
            AddToMap(TableNamesEnum.Transactions, "RefundAmount", "Refund Amount", true);
            AddToMap(TableNamesEnum.Transactions, "SellerContactBuyerByEmail", "Seller Contact Buyer By Email?", false);
            AddToMap(TableNamesEnum.Transactions, "SellerPaidStatus", "Seller Paid Status", false);
            AddToMap(TableNamesEnum.Transactions, "ShipmentTrackingDetails", "Shipment Tracking Details", false);
            AddToMap(TableNamesEnum.Transactions, "Status_BuyerSelectedShipping", "Status: Buyer Selected Shipping?", false);
            AddToMap(TableNamesEnum.Transactions, "Status_CheckoutStatus", "Status: Checkout Status", false);
            AddToMap(TableNamesEnum.Transactions, "Status_CompleteStatus", "Status: Complete Status", false);
            AddToMap(TableNamesEnum.Transactions, "Status_eBayPaymentStatus", "Status: eBay Payment Status", false);
            AddToMap(TableNamesEnum.Transactions, "Status_IntegratedMerchantCreditCardEnabled", "Status: Integrated Merchant Credit Card Enabled?", false);
            AddToMap(TableNamesEnum.Transactions, "Status_LastTimeModified", "Status: Last Time Modified", false);
            AddToMap(TableNamesEnum.Transactions, "Status_PaymentHoldStatus", "Status: Payment Hold Status", false);
            AddToMap(TableNamesEnum.Transactions, "Status_PaymentMethodUsed", "Status: Payment Method Used", false);
            AddToMap(TableNamesEnum.Transactions, "Taxes_TotalTaxAmount", "Taxes: Total Tax Amount", true);
            AddToMap(TableNamesEnum.Transactions, "TotalPrice", "Total Price", true);
            AddToMap(TableNamesEnum.Transactions, "TotalTransactionPrice", "Total Transaction Price", true);
            AddToMap(TableNamesEnum.Transactions, "TransactionPrice", "Transaction Price", true);
            AddToMap(TableNamesEnum.Transactions, "TransactionSiteID", "Transaction Site ID", false);
            AddToMap(TableNamesEnum.Transactions, "UnpaidItem_Status", "Unpaid Item Status", false);
            AddToMap(TableNamesEnum.Transactions, "UnpaidItem_Type", "Unpaid Item Type", false);
            AddToMap(TableNamesEnum.Transactions, "Variation_Quantity", "Variation Quantity", true);
            AddToMap(TableNamesEnum.Transactions, "Variation_SKU", "Variation SKU", false);
            AddToMap(TableNamesEnum.Transactions, "Variation_StartPrice", "Variation Start Price", true);
            AddToMap(TableNamesEnum.Transactions, "Variation_UnitCost", "Variation Unit Cost", true);
            AddToMap(TableNamesEnum.Transactions, "Variation_UnitsAvailable", "Variation Units Available", true);
            AddToMap(TableNamesEnum.Transactions, "BTSaleID", "BT Sale ID", true);
            AddToMap(TableNamesEnum.Transactions, "BuyerEmailAddress", "Buyer Email Address", false);
            AddToMap(TableNamesEnum.Transactions, "ConsignorID", "Consignor ID", true);
            AddToMap(TableNamesEnum.Transactions, "ConsignorPolicyID", "Consignor Policy ID", true);
            AddToMap(TableNamesEnum.Transactions, "ConsignorCommission", "Consignor Commission", true);
            AddToMap(TableNamesEnum.Transactions, "AmountPayableToConsignor", "Amount Payable To Consignor", true);
            AddToMap(TableNamesEnum.Transactions, "DisputeID", "Dispute ID", true);
            AddToMap(TableNamesEnum.Transactions, "IsConsignorPaid", "Is Consignor Paid?", false);
            AddToMap(TableNamesEnum.Transactions, "Notes", "Notes", false);
            AddToMap(TableNamesEnum.Transactions, "InsuranceCost", "Insurance Cost", true);
            AddToMap(TableNamesEnum.Transactions, "InsuranceValue", "Insurance Value", true);
            // ItemCost is the only Transactions column that passes the fifth argument, so it is
            // the only column in this table marked editable in the grid.
            AddToMap(TableNamesEnum.Transactions, "ItemCost", "Per unit item cost", true, true);
            AddToMap(TableNamesEnum.Transactions, "ShippingCost", "Shipping Cost", true);
            AddToMap(TableNamesEnum.Transactions, "AdjustmentCost", "Adjustment Cost", true);
            AddToMap(TableNamesEnum.Transactions, "SaleStatus", "Sale Status", false);
            AddToMap(TableNamesEnum.Transactions, "FolderID", "Folder ID", true);
        }

        /// <summary>
        /// Registers the Products columns. BuildCache calls this before
        /// BuildCacheForTransactionsTable even though it is defined after it; because keys are
        /// prefixed by table, the order has no effect on lookups.
        /// </summary>
        private void BuildCacheForProductsTable()
        {
            AddToMap(TableNamesEnum.Products, "ProductID", "Product ID", true);
            AddToMap(TableNamesEnum.Products, "RevisedIntoProductID", "Revised into Product ID", true);
            AddToMap(TableNamesEnum.Products, "RevisedFromProductID", "Revised from Product ID", true);
            AddToMap(TableNamesEnum.Products, "MergedIntoProductID", "Merged into Product ID", true);
            AddToMap(TableNamesEnum.Products, "Title", "", false);
            AddToMap(TableNamesEnum.Products, "SubTitle", "", false);
            AddToMap(TableNamesEnum.Products, "ConditionDescription", "Condition Description", false);
            AddToMap(TableNamesEnum.Products, "LotSize", "Lot Size", true);
            AddToMap(TableNamesEnum.Products, "MeasurementSystem", "Measurement System", false);
            AddToMap(TableNamesEnum.Products, "PackageLength", "Package Length", true);
            AddToMap(TableNamesEnum.Products, "PackageWidth", "Package Width", true);
            AddToMap(TableNamesEnum.Products, "PackageHeight", "Package Height", true);
            AddToMap(TableNamesEnum.Products, "WeightMajor", "Weight Major", true);
            AddToMap(TableNamesEnum.Products, "WeightMinor", "Weight Minor", true);
            AddToMap(TableNamesEnum.Products, "MetricPackageLength", "Metric Package Length", true);
            AddToMap(TableNamesEnum.Products, "MetricPackageWidth", "Metric Package Width", true);
            AddToMap(TableNamesEnum.Products, "MetricPackageHeight", "Metric Package Height", true);
            AddToMap(TableNamesEnum.Products, "MetricWeightMajor", "Metric Weight Major", true);
            AddToMap(TableNamesEnum.Products, "MetricWeightMinor", "Metric Weight Minor", true);
            AddToMap(TableNamesEnum.Products, "UPC", "", false);
            AddToMap(TableNamesEnum.Products, "ISBN", "ISBN (10)", false);
            // ISBN and ISBN_13 give the distinct keys "products_isbn" and "products_isbn_13", so a
            // column name that extends another with an underscore suffix does not collide with it.
            AddToMap(TableNamesEnum.Products, "ISBN_13", "ISBN (13)", false);
            AddToMap(TableNamesEnum.Products, "EAN", "", false);
            AddToMap(TableNamesEnum.Products, "Brand", "", false);
            AddToMap(TableNamesEnum.Products, "MPN", "", false);
            AddToMap(TableNamesEnum.Products, "eBayProductReferenceID", "eBay Product Reference ID", false);
            AddToMap(TableNamesEnum.Products, "eBayProductID", "eBay Product ID", false);
            AddToMap(TableNamesEnum.Products, "eBayProductDetailsURL", "eBay Product Details URL", false);
            AddToMap(TableNamesEnum.Products, "TrackInventory", "Track Inventory?", false);
            AddToMap(TableNamesEnum.Products, "SKU", "", false);
            AddToMap(TableNamesEnum.Products, "OpeningQty", "Opening Quantity", true);
            AddToMap(TableNamesEnum.Products, "AverageUnitCost", "Average Unit Cost", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyInwards", "Total Qty Inwards", true);
            AddToMap(TableNamesEnum.Products, "TotalQtySold", "Total Qty Sold", true);
            AddToMap(TableNamesEnum.Products, "TotalQtySoldAndShipped", "Total Qty Sold And Shipped", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyShippedReturned", "Total Qty Shipped Returned", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyInStock", "Total Qty In Stock", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyScheduled", "Total Qty Scheduled", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyActive", "Total Qty Active", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyToShip", "Total Qty To Ship", true);
            AddToMap(TableNamesEnum.Products, "TotalQtyAvailableToList", "Total Qty Available To List", true);
            AddToMap(TableNamesEnum.Products, "NumListings", "Number of Listings", true);
            AddToMap(TableNamesEnum.Products, "InventoryCountsUpdatedOn", "Inventory Counts Updated On", false);
            AddToMap(TableNamesEnum.Products, "IsObsolete", "Is Obsolete?", false);
            AddToMap(TableNamesEnum.Products, "ConsignorID", "Consignor ID", true);
            AddToMap(TableNamesEnum.Products, "ConsignorPolicyID", "Consignor Policy ID", true);
            AddToMap(TableNamesEnum.Products, "FolderID", "Folder ID", true);
            AddToMap(TableNamesEnum.Products, "AdTemplateID", "Ad Template ID", true);
            AddToMap(TableNamesEnum.Products, "CISNameValueGroupID", "CIS Name Value Group ID", true);
        }

        /// <summary>
        /// Adds one column's properties to the dictionary. isEditableInGrid defaults to false, so
        /// any row that omits it is not editable. Dictionary.Add throws ArgumentException when the
        /// key already exists, so registering the same table and column twice, even in different
        /// letter case, aborts the constructor and makes Instance throw.
        /// </summary>
        private void AddToMap(TableNamesEnum tableName, string columnName, string columnTitle, bool isRightAligned, bool isEditableInGrid = false)
        {
            // The object receives the table value and the column name in its original case; only
            // the dictionary key is lowercased.
            ColumnProperyDO obj = new ColumnProperyDO(tableName, columnName, columnTitle, isRightAligned, isEditableInGrid);
            // This key format must match GetColumnProperty. The enum's ToString name is lowered
            // and joined to the column name with "_", then the whole string is lowered with the
            // invariant culture. For example, (Transactions, "Variation_SKU") gives
            // "transactions_variation_sku".
            mapOfTableAndColumnNameToColumnProperty.Add((tableName.ToString().ToLower() + "_" + columnName).ToLowerInvariant(), obj);
        }

        #endregion
    }
}
