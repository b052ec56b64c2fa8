/*
 * Declares shared enumerations for the data and helper namespaces: request kinds, setting names,
 * view and folder kinds, fee codes, data types, task states, feedback kinds and listing modes.
 * Enums without explicit values number their members from zero in declaration order, so inserting
 * or reordering a member changes the number of every later member. FeeTypeEnum and
 * FeedbackReceivedTypeEnum fix their values explicitly instead.
 */
using System;

namespace Main.DataObject
{
    /// <summary>
    /// Twenty-two request kinds, numbered from ImportListings (0) through BackupDatabase (21).
    /// </summary>
    public enum RequestCodeType
    {
        ImportListings,
        ImportBestOffers,
        RefreshFees,
        UpdateInventoryCounts,
        RefreshFeedbackReceived,
        GetMyMessages,
        GetDisputesSummary,
        GetUserPreferences,
        GetSellerProfiles,
        RefreshStore,
        RefresheBayDetails,
        RefreshCategories,
        RefreshCategorySpecifics,
        RefreshDescriptionTemplates,
        RefreshCompatibilitiesSearchNamesAndValues,
        UploadPicturesToeBay,
        ExecuteAutomationRules,
        RefreshListings,
        RefreshOrders,
        ClearOldMessages,
        LeaveAutomaticFeedback,
        BackupDatabase
    }

    /// <summary>
    /// Forty-six setting names numbered 0 to 45; PackageCode, the last, is 45, so a name added
    /// after it leaves every existing number unchanged.
    /// </summary>
    public enum SettingNameEnum
    {
        SelectedSites,
        EmailConfig,
        RefreshCharitiesFrequency,
        RefresheBayDetailsFrequency,
        RefreshCategoriesFrequency,
        RefreshCategorySpecificsFrequency,
        ImportListingsFrequency,
        RefreshListingsFrequency,
        RefreshDescriptionTemplatesFrequency,
        RefreshCompatibilitiesFrequency,
        ImportOrdersFrequency,
        UploadPicturesToeBayFrequency,
        ClearOldMessagesFrequency,
        RefreshFeesFrequency,
        GetSellerProfilesFrequency,
        RefreshFeedbackReceivedFrequency,
        AutomaticFeedback,
        AutomaticFeedback_AfterReceivingPositiveFeedback,
        AutomaticFeedbackComments,
        ComputeTotalTransactionFeesFrequency,
        ExecuteAutomationRulesFrequency,
        SystemSuccessfullyConfiguredOn,
        ImportBestOffersFrequency,
        CorpID,
        CustomerId,
        CSSL,
        AreViewInstructionsVisible,
        IsDebugModeEnabled,        
        MaxAppVersion,
        SendErrorReportsToCSOption,
        ListingsRefreshedUpto,
        UpdateInventoryCountsFrequency,
        MyMessageProcessedEndDate,
        GetMyMessagesFrequency,
        HideProductsWithNoQtyAvailableToList,
        GetUserDisputesSummaryProcessedEndDate,
        GetDisputesSummaryFrequency,
        GetUserDisputesProcessedEndDate,
        ImportOrdersProcessedEndDate,
        RefreshOrdersFrequency,
        DashboardCountsLastUpdatedOn,
        RefreshStoreFrequency,
        GetUserPreferencesFrequency,
        LastSyncDate,
        BackupDatabaseFrequency,
        PackageCode
    }

    public enum ViewTypeEnum
    {
        ProductView,
        ListingView,
        TransactionView,
    }

    /// <summary>
    /// Specify the Type of Folder
    /// </summary>
    public enum FolderTypeEnum
    {
        Products,
        Listings,
        Sales,
    }

    public enum ProductViewNameEnum
    {
        Overview
    }

    public enum ListingViewNameEnum
    {
        Overview       
    }

    public enum TransactionViewNameEnum
    {
        Overview      
    }
    
    public enum PolicyTypeEnum
    {
        FixedAmount,
        FixedAmountPlusExpenses,
        FixedPercentage,
        FixedPercentagePlusExpenses
    }

    public enum FitmentProperty
    { 
        Year,
        Make, 
        Model,
        Trim, 
        Engine, 
        FitmentComments 
    }

    /// <summary>
    /// Low is 0, so a field of this type that is never assigned holds Low.
    /// </summary>
    public enum PriorityCodeType
    {
        Low,
        Normal,
        Urgent
    }

    /// <summary>
    /// Values run from 1 to 28 with no 0, so default(FeeTypeEnum) is 0 and matches no named member.
    /// </summary>
    public enum FeeTypeEnum
    {
        AuctionLengthFee = 1,
        BoldFee = 2,
        BuyItNowFee = 3,
        CategoryFeaturedFee = 4,
        FeaturedFee = 5,
        GalleryPlusFee = 6,
        FeaturedGalleryFee = 7,
        FixedPriceDurationFee = 8,
        GalleryFee = 9,
        GiftIconFee = 10,
        HighLightFee = 11,
        InsertionFee = 12,
        InternationalInsertionFee = 13,
        ListingDesignerFee = 14,
        ListingFee = 15,
        PhotoDisplayFee = 16,
        PhotoFee = 17,
        ReserveFee = 18,
        SchedulingFee = 19,
        SubtitleFee = 20,
        BorderFee = 21,
        ProPackBundleFee = 22,
        BasicUpgradePackBundleFee = 23,
        ValuePackBundleFee = 24,
        PrivateListingFee = 25,
        ExtendedDurationFee = 26,
        ProPackPlusBundleFee = 27,
        MotorsGermanySearchFee = 28,
    }

    public enum DataTypeEnum
    {
        String,
        /// <summary>
        /// Here Date is 1 and Bool is 2, while PropertyNamesAndValues_DataTypeEnum puts Bool at 1
        /// and Date at 2, so casting a number from one enum to the other swaps these two types.
        /// </summary>
        Date, Bool,
        Number,
        Amount,
        DirPath,
        URL
    }

    /// <summary>
    /// Has no DirPath or URL, so DataTypeEnum values 5 and 6 have no named counterpart here.
    /// </summary>
    public enum PropertyNamesAndValues_DataTypeEnum
    {
        String,
        Bool,
        Date,
        Number,
        Amount,
    }

    /// <summary>
    /// Ready is 0 and is therefore the value of any unassigned field of this type.
    /// </summary>
    public enum CurrentStatusCodeType
    {
        Ready, InProgress, Completed
    }

    /// <summary>
    /// Success is 0 and is therefore the default of this type.
    /// </summary>
    public enum CompletionStatusCodeType
    {
        Success, UserAborted, CompletedWithErrors
    }

    public enum PropertyNameAndValueGroups_GruupTypeEnum
    {
        CIS,
        Products,
        Listings, 
        Sales,
        Suppliers, 
        Consignors
    }

    /// <summary>
    /// Kind of feedback received, as stored in Transactions.FeedbackReceived (0 = none yet).
    /// </summary>
    public enum FeedbackReceivedTypeEnum
    {
        Positive = 1,
        /// <summary>
        /// Neutral and Negative follow Positive and take the values 2 and 3.
        /// </summary>
        Neutral,
        Negative
    }
}

namespace Main.Helper
{
    /// <summary>
    /// Create is 0 and SubmitScheduled is 4.
    /// </summary>
    public enum ListingModesEnum
    {
        Create,
        Revise,
        Duplicate,
        Relist,
        SubmitScheduled,
    }

    // Determining the edit mode of Product View window with view only privilege
    public enum ProductViewRenderingModeEnum
    {
        ViewOnly,
        EditAllowed
    }

    /// <summary>
    /// Members keep their underscore spelling, so ToString() yields text such as
    /// US_CARS_AND_TRUCKS.
    /// </summary>
    public enum CompatibleVehicleTypeEnum
    {
        AU_CARS_AND_TRUCKS,
        UK_CARS_AND_TRUCKS,
        US_ATV,
        US_BOATS,
        US_CARS_AND_TRUCKS,
        US_MOTORCYCLES,
        DE_CARS_AND_TRUCKS
    }
}
