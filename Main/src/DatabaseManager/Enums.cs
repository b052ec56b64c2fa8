/*
 * Defines enums used when building database queries: table names, detail type names, listing and
 * automation-rule status filters, and dashboard count identifiers. None sets explicit values, so
 * each member is numbered from zero in declaration order. Where a member's name is turned into
 * text, its exact spelling, including lower-case prefixes such as eBay, is the text produced.
 */
using System.Collections.Generic;
using Main.DataObject;

namespace Main.DatabaseManager
{
    /// <summary>
    /// Specify the value of TableName for query generation for following methods
    /// 1. GetDBTableFixedProperties
    /// 2. GetDBTableProperties
    /// </summary>
    public enum TableNamesEnum
    {
        /// <summary>
        /// Sixty-nine tables, numbered from CharityProfiles (0) through PropertyNamesAndValues
        /// (68); adding a member after the last one keeps every existing number unchanged.
        /// </summary>
        CharityProfiles,
        CISNamesAndValues,
        eBayCategories,
        eBayCategoryFeatures,
        eBayCategoryMappings,
        eBayCategorySpecificsNames,
        eBayCategorySpecificsValues,
        eBayCharities,
        eBayCompatibilitySearchDataVersion,
        eBayCompatibilitySearchNames,
        eBayCompatibilitySearchValues,
        eBayDescTemplateGroups,
        eBayDescTemplates,
        eBayDetails,
        eBayReturnPolicies,
        eBaySellerAccounts,
        eBayShippingService,
        eBaySiteProperties,
        Listing,
        ListingBestOffers,
        ListingBRD,
        ListingCompatibilities,
        ListingItemSpecifics,
        ProductPictures,
        ListingVariations,
        ListingVariationPictures,
        Messages,
        PerformanceData,
        Pictures,
        Products,
        Queue,
        eBayReturnPolicyProfiles,
        ShippingServiceOptions,
        eBayShippingProfiles,
        Settings,
        Transactions,
        Users,
        AccountEntries,
        Orders, 
        Addresses,
        ClientComputerSessions,
        StoreCategories, 
        eBayPaymentProfiles,
        eBayShippingPolicyInfoService,
        eBayListingDurations,
        Views,
        ViewColumns,
        ListingAutomationRules,
        ListingRules,
        Suppliers,
        Purchases,
        PurchaseTransactions,
        eBayMessages,
        eBayOffers,
        StorageLocations,
        Consignors,
        ConsignorPolicies,
        CustomFields,
        Disputes,
        DisputeMessages,
        DisputeSummary,
        Inventory,
        Folders,
        ProductsDescription,
        DashboardCounts,
        AdTemplates,
        AutoText,
        PropertyNameAndValueGroups,
        PropertyNamesAndValues
    }

    /// <summary>
    /// Specify the value of eBayDetailsDetailType table column to use in query generation
    /// </summary>
    public enum eBayDetailsDetailTypeEnum
    {
        /// <summary>
        /// Thirty-five detail types; the underscores in names such as
        /// ShippingServiceDetails_ServiceType are part of the member name and so appear in its text
        /// form.
        /// </summary>
        CountryDetails,
        CurrencyDetails,
        DispatchTimeMaxDetails,
        ExcludeShippingLocationDetails,
        ItemSpecificDetails,
        ListingFeatureDetails,
        ListingStartPriceDetails,
        PaymentOptionDetails,
        RegionDetails,
        RecoupmentPolicyDetails,
        RegionOfOriginDetails,
        ReturnPolicyDetails,
        ReturnPolicy_Refund_Details,
        ReturnPolicy_ReturnsAccepted,
        ReturnPolicy_ReturnsWithin,
        ReturnPolicy_ShippingCostPaidBy,
        ReturnPolicy_WarrantyDuration,
        ReturnPolicy_WarrantyOffered,
        ReturnPolicy_WarrantyType,
        ShippingCarrierDetails,
        ShippingCategoryDetails,
        ShippingLocationDetails,
        ShippingPackageDetails,
        ShippingServiceDetails,
        ShippingServiceDetails_DeprecationDetails,
        ShippingServiceDetails_ServiceType,
        ShippingServiceDetails_ShippingCarrier,
        ShippingServiceDetails_ShippingPackage,
        ShippingServiceDetails_ShippingServicePackageDetails,
        SiteDetails,
        TaxJurisdiction,
        TimeZoneDetails,
        UnitOfMeasurementDetails,
        URLDetails,
        VariationDetails,
    }

    /// <summary>
    /// Any is 0, so a field of this type that is never assigned holds Any.
    /// </summary>
    public enum ListingStatusEnum
    {
        Any,
        Active,
        Ended,
        Sold,
        Scheduled,
        SchedulingErrors,
        ActiveWithBids,
        SecondChanceEligible,
        HiddenFromSearch,
        Archived
    }

    /// <summary>
    /// Any is 0 and is therefore the default of this type.
    /// </summary>
    public enum AutomationRulesStatusEnum
    {
        Any,
        Set,
        NotSet
    }

    /// <summary>
    /// Thirty-two count identifiers numbered 0 to 31.
    /// </summary>
    public enum CountIDEnum
    {
        BestOffersToRespondTo,
        TransactionsForWhichToLeaveFeedback,
        TransactionsForWhichToReceiveFeedback,
        AllPaidUnshippedOrders,
        AllUnPaidUnshippedOrders,
        OrdersThisMonth,
        OrdersForWhichPaymentReceivedThisMonth,
        OrdersWithDisputes,
        OrdersWithOpenDisputes,
        Listings,
        ActiveListings,
        EndedListings,
        ScheduledListings,
        WLSchedulingErrorsSoFar, 
        ActiveListingsWithBids,
        ListingsEndedThisMonthWithSale,
        ListingsWithBestOffer,
        ActiveListingsHiddenFromeBaySearch,
        ListingsWithPendingAutomationRules,
        ListingsWithOutdatedProductDescription,
        Products,
        ProductsWithQtyAvailableToListEqualsToZero,
        ProductsWithQtyAvailableToListLessThanZero,
        ProductsWithQtyAvailableToListMoreThanZero,
        ProductsNoyYetListed,
        AllMessages,
        AllMessagesFromeBay,
        AllMessagesFromMembers,
        AllUnreadMessages,
        AllUnrepliedMessages,
        /// <summary>
        /// WLSchedulingErrorsForToday (30) and WLSchedulingErrorsForYesterday (31) sit at the end
        /// instead of beside WLSchedulingErrorsSoFar (13); moving them there would renumber every
        /// member in between.
        /// </summary>
        WLSchedulingErrorsForToday,
        WLSchedulingErrorsForYesterday
    }
}
