/*
 * Lists thirty-three event kinds, numbered 0 to 32 in declaration order. Inserting a member
 * anywhere but at the end renumbers every member after it, which matters wherever these values are
 * stored or compared as numbers.
 */
namespace Common
{
    public enum EventTypeEnum
    {
        StartPriceChanged,
        PaymentProfilesChanged,
        ReturnPolicyProfilesChanged,
        ShippingProfilesChanged,
        ProductSaved,
        RefreshVariationsView,
        RefreshItemSpecificsView,
        CategoryChanged,
        ShippingDestinationChanged,
        eBayCatalogProductSelected,
        UserProductSelected,
        SiteChanged,
        OrderPaymentStatusChanged,
        OrderShipmentStatusChanged,
        FeedbackLeft,
        ListingAutomationRuleSelected,
        SecondaryCategoryChanged,
        ShipmentTrackingInfoChanged,
        ViewSaved,
        ListingAutomationRuleSaved,
        SetReasonForEnding,
        SupplierChanged,
        PurchaseChanged,
        IntlShippingViewInitializationCompleted,
        SystemConfiguredSuccessfully,
        ListOfSitesChanged,
        ListOfSellerAccountsChanged,
        UsersListChanged,
        StorageLocationsListChanged,
        ConsignorChanged, 
        ConsignorPolicyChanged,
        SellerChanged,
        CurrencyChanged
    }

    
}
