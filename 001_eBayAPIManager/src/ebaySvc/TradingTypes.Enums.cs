namespace eBayAPIManager.ebaySvc {

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AccountDetailEntryCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AckCodeType {
        Success,
        Warning,
        Failure,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AdFormatEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AddressOwnerCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AddressUsageCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AnnouncementMessageCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum AttributeConversionEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum BestOfferStatusCodeType {
        Active,
        Custom,
        Pending,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum BestOfferTypeCodeType {
        Automatic,
        SellerCounterOffer,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum BidActionCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum BoldTitleCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum BorderCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum BuyerPaymentMethodCodeType {
        None,
        MOCC,
        AmEx,
        PaymentSeeDescription,
        CCAccepted,
        PersonalCheck,
        COD,
        VisaMC,
        PaisaPayAccepted,
        Other,
        PayPal,
        Discover,
        CashOnPickup,
        MoneyXferAccepted,
        MoneyXferAcceptedInCheckout,
        OtherOnlinePayments,
        Escrow,
        PrePayDelivery,
        CODPrePayDelivery,
        PostalTransfer,
        CustomCode,
        LoanCheck,
        CashInPerson,
        ELV,
        PaisaPayEscrow,
        PaisaPayEscrowEMI,
        IntegratedMerchantCreditCard,
        Moneybookers,
        Paymate,
        ProPay,
        PayOnPickup,
        Diners,
        StandardPayment,
        DirectDebit,
        CreditCard,
        PayUponInvoice,
        QIWI,
        PayPalCredit,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum CharityStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum CheckoutStatusCodeType {
        CheckoutComplete,
        CheckoutIncomplete,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ClassifiedAdBestOfferEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ClassifiedAdPaymentMethodEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum CommentTypeCodeType {
        Positive,
        Neutral,
        Negative,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum CompleteStatusCodeType {
        Complete,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum CountryCodeType {
        AU,
        AT,
        BE,
        CA,
        US,
        FR,
        DE,
        HK,
        IN,
        IE,
        IT,
        MY,
        NL,
        PH,
        PL,
        SG,
        ES,
        CH,
        GB,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum CurrencyCodeType {
        AUD,
        EUR,
        CAD,
        USD,
        HKD,
        INR,
        MYR,
        PHP,
        PLN,
        SGD,
        CHF,
        GBP,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DepositTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DescriptionTemplateCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DetailLevelCodeType {
        ReturnAll,
        ReturnHeaders,
        ReturnMessages,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DetailNameCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeCreditEligibilityCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeExplanationCodeType {
        BuyerHasNotResponded,
        BuyerRefusedToPay,
        BuyerNotClearedToPay,
        BuyerReturnedItemForRefund,
        UnableToResolveTerms,
        BuyerNoLongerWantsItem,
        BuyerPurchasingMistake,
        ShipCountryNotSupported,
        ShippingAddressNotConfirmed,
        PaymentMethodNotSupported,
        BuyerNoLongerRegistered,
        OtherExplanation,
        Unspecified,
        UPIAssistance,
        BuyerPaymentNotReceivedOrCleared,
        SellerDoesntShipToCountry,
        BuyerNotPaid,
        UPIAssistanceDisabled,
        SellerRanOutOfStock,
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeFilterTypeCodeType {
        AllInvolvedDisputes,
        DisputesAwaitingMyResponse,
        DisputesAwaitingOtherPartyResponse,
        AllInvolvedClosedDisputes,
        EligibleForCredit,
        UnpaidItemDisputes,
        ItemNotReceivedDisputes,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeMessageSourceCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeReasonCodeType {
        BuyerHasNotPaid,
        TransactionMutuallyCanceled,
        ItemNotReceived,
        SignificantlyNotAsDescribed,
        NoRefund,
        ReturnPolicyUnpaidItem,
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeRecordTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeResolutionReasonCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeResolutionRecordTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeStateCodeType {
        Locked,
        Closed,
        CLOSED,
        CLOSED_AS_LOST,
        BuyerFirstResponsePayOption,
        BuyerFirstResponseNoPayOption,
        BuyerFirstResponsePayOptionLateResponse,
        BuyerFirstResponseNoPayOptionLateResponse,
        MutualCommunicationPayOption,
        MutualCommunicationNoPayOption,
        PendingResolve,
        MutualWithdrawalAgreement,
        MutualWithdrawalAgreementLate,
        NotReceivedNoSellerResponse,
        NotAsDescribedNoSellerResponse,
        NotReceivedMutualCommunication,
        NotAsDescribedMutualCommunication,
        MutualAgreementOrBuyerReturningItem,
        ClaimOpened,
        NoDocumentation,
        ClaimClosed,
        ClaimDenied,
        ClaimPending,
        ClaimPaymentPending,
        ClaimPaid,
        ClaimResolved,
        ClaimSubmitted,
        UnpaidItemOpen,
        UPIAssistanceDisabledByeBay,
        UPIAssistanceDisabledBySeller,
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum DisputeStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum EBaySubscriptionTypeCodeType {
        SellerAssistant,
        SellerAssistantPro,
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum EndReasonCodeType {
        NotAvailable,
        OtherListingError,
        Incorrect,
        LostOrBroken,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum FeaturedFirstCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum FeaturedPlusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum FeedbackRatingStarCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum FeedbackTypeCodeType {
        FeedbackReceived,
        FeedbackLeft,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum GalleryStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum GalleryTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum GeographicExposureCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum GiftIconCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum HighlightCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum HitCounterCodeType {
        NoHitCounter,
        BasicStyle,
        RetroStyle,
        Hidden,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum HomePageFeaturedCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum INEscrowWorkflowTimelineCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ItemCompatibilityEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ItemSortTypeCodeType {
        ItemID,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ItemSpecificSourceCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ItemSpecificsEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ListingEnhancementsCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ListingStatusCodeType {
        Active,
        Completed,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ListingSubtypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ListingTypeCodeType {
        FixedPriceItem,
        Chinese,
        PersonalOffer,
        StoresFixedPrice,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum MeasurementSystemCodeType {
        English,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum OrderStatusCodeType {
        Active,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PaidStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PayPalAccountLevelCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PayPalAccountStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PayPalAccountTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PaymentHoldStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PaymentOptionsGroupEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PaymentStatusCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PeriodCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PhotoDisplayCodeType {
        PicturePack,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PictureManagerDetailLevelCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum PictureSourceCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ProPackCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ProductCreationEnabledCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ProfileCategoryGroupCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ReasonHideFromSearchCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum SelectionModeCodeType {
        FreeText,
        SelectionOnly,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum SeverityCodeType {
        Error,
        Warning,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ShippingCarrierCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ShippingPackageCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ShippingServiceCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum ShippingTypeCodeType {
        NotSpecified,
        Flat,
        Calculated,
        Freight,
        CalculatedDomesticFlatInternational,
        FlatDomesticCalculatedInternational,
        FreightFlat,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum SiteCodeType {
        US,
        Australia,
        Austria,
        BelgiumDutch,
        BelgiumFrench,
        Canada,
        CanadaFrench,
        eBayMotors,
        France,
        Germany,
        HongKong,
        India,
        Ireland,
        Italy,
        Malaysia,
        Netherlands,
        Philippines,
        Poland,
        Singapore,
        Spain,
        Switzerland,
        UK,
        CustomCode,
        Belgium_Dutch,
        Belgium_French,
        eBayEurope,
        GB,
        HasValue,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum TradingRoleCodeType {
        Seller,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum TransactionPlatformCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum URLTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum UnpaidItemCaseOpenTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum UnpaidItemCaseStatusTypeCodeType {
        CustomCode,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum VariationSpecificsRuleCodeType {
        Enabled,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public enum InsuranceOptionCodeType {
        CustomCode,
    }

}
