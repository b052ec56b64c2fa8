/*
 * Holds one listing record as a flat set of mutable values and derives from
 * Common.DataObject.BaseDOType. Each public property reads and writes exactly one private field
 * with no validation, conversion or side effect, so whatever a caller assigns is exactly what
 * later readers get back. Most value-typed members are nullable, so null can mean "not known yet"
 * as distinct from zero or false. ListingID, StorageLocationID, Site, HideFromSearch and
 * IsArchived are not nullable and hold their type default until assigned. The constructor sets
 * only BestOfferCount, so a new instance reports 0 best offers while every other count starts as
 * null.
 */
using System;
using eBayAPIManager.ebaySvc;
namespace Main.DataObject
{
    public class eBayListingDOType : Common.DataObject.BaseDOType
    {
        /// <summary>
        /// Only BestOfferCount is set here, and it goes through the property, so a setter change
        /// would also affect construction. For example, new eBayListingDOType() gives
        /// BestOfferCount == 0 but BidCount == null and WatchCount == null, and every string starts
        /// as null rather than empty.
        /// </summary>
        public eBayListingDOType()
        {
            BestOfferCount = 0;
        }

        /// <summary>
        /// A non-nullable long, so an instance whose ID was never assigned reads 0 rather than
        /// null, and 0 cannot be told apart from an explicit 0.
        /// </summary>
        private long _listingID;
        private string _eBayItemID;
        private string _title;
        private string _listingStatus;
        /// <summary>
        /// An enum field that is never assigned holds the enum's zero value, not null, so code
        /// cannot tell an unset site from one set to that value.
        /// </summary>
        private SiteCodeType _site;
        private string _primaryCategoryId;
        private string _secondaryCategoryID;
        private string _freeAddedCategoryID;
        private string _listingType;
        private string _listingDuration;
        /// <summary>
        /// Nullable counts keep "not reported" (null) separate from a real zero. Reading .Value on
        /// a null entry throws InvalidOperationException, so callers use HasValue,
        /// GetValueOrDefault or ?? first.
        /// </summary>
        private int? _quantity;
        private int? _quantitySold;
        private string _country;
        private string _currency;
        /// <summary>
        /// Money amounts from here down to the best-offer prices are double?, and nothing here ties
        /// them to Currency. Comparing them therefore means comparing binary floating-point values.
        /// </summary>
        private double? _startPrice;
        private double? _currentPrice;
        private double? _convertedCurrentPrice;
        private double? _buyItNowPrice;
        private double? _reservePrice;
        private double? _bestOfferAmount;
        private double? _totaleBayFees;
        private double? _maxBid;
        private double? _bestOfferAutoAcceptPrice;
        private double? _minimumBestOfferPrice;
        /// <summary>
        /// This is the only field the constructor gives a non-default value. Assigning null through
        /// the property later is still accepted.
        /// </summary>
        private int? _bestOfferCount;
        private string _bestOfferStatus;
        private long? _totalQuestionCount;
        private long? _watchCount;
        private DateTime? _scheduleTime;
        private DateTime? _startTime;
        private DateTime? _endTime;
        /// <summary>
        /// These bool? flags are three-state: null, true or false. In an if, "flag == true" treats
        /// null as false, while "flag.Value" throws when the flag is null.
        /// </summary>
        private bool? _adminEnded;
        private bool? _applyShippingDiscount;
        private bool? _autoPay;
        private bool? _bestOfferEnabled;
        private bool? _buyerResponsibleForShipping;
        private bool? _categoryBasedAttributesPrefill;
        private bool? _categoryMappingAllowed;
        private bool? _disableBuyerRequirements;
        private bool? _getItFast;
        private bool? _integratedMerchantCreditCardEnabled;
        /// <summary>
        /// This field backs the ListingDesigner_OptimalPictureSize property, not a property with a
        /// matching name. It sits apart from the layout and theme fields that the other
        /// ListingDesigner_ properties use.
        /// </summary>
        private bool? _optimalPictureSize;
        private bool? _privateListing;
        private bool? _thirdPartyCheckoutIntegration;
        private bool? _adult;
        private bool? _bindingAuction;
        private bool? _checkoutEnabled;
        private bool? _hasPublicMessages;
        private bool? _hasReservePrice;
        private bool? _hasUnansweredQuestions;
        private bool? _payPerLeadEnabled;
        private bool? _reserveMet;
        private bool? _secondChanceEligible;
        private int? _dispatchTimeMax;
        private string _location;
        private string _paymentMethods;
        private string _payPalEmailAddress;
        private string _postalCode;
        private string _shipToLocations;
        private string _conditionDisplayName;
        private int? _conditionID;
        private string _applicationData;
        private int? _giftIcon;
        /// <summary>
        /// _hitCount and _hitCounter are separate members of different types, long? and string.
        /// Assigning one leaves the other unchanged.
        /// </summary>
        private long? _hitCount;
        private string _hitCounter;
        private long? _policyViolationPolicyID;
        private string _policyViolationPolicyText;
        private string _proStoresStoreName;
        private string _sellerThirdPartyUsername;
        private int? _layoutID;
        private int? _themeID;
        private string _listingEnhancement;
        private string _listingSubtype2;
        private string _galleryDuration;
        private string _galleryType;
        private string _galleryURL;
        private string _photoDisplay;
        private string _pictureSource;
        private long? _storeCategory2ID;
        private long? _storeCategoryID;
        private string _storeURL;
        private string _pictureVariationSpecificName;
        private string _galleryErrorInfo;
        private string _galleryStatus;
        private string _relistedItemID;
        private string _viewItemURL;
        private int? _bidCount;
        private int? _leadCount;
        private double? _minimumToBid;
        private long? _btListingID;
        private string _eBayUserID;
        private long? _productID;
        private string _charityID;
        /// <summary>
        /// This is the only decimal in the class, so it gives exact base-10 arithmetic where the
        /// double? amounts do not. No range is enforced, so 150 or -5 is stored as given.
        /// </summary>
        private decimal? _donationPercent;
        private long? _paymentProfileID;
        private long? _returnProfileID;
        private long? _shippingProfileID;
        /// <summary>
        /// _wlSchedulingError and _wlScheduleProcessedOn are independent. Setting one neither
        /// clears nor stamps the other.
        /// </summary>
        private string _wlSchedulingError;
        private DateTime? _wlScheduleProcessedOn;
        /// <summary>
        /// Like _listingID, this is a non-nullable long that reads 0 until it is assigned.
        /// </summary>
        private long _storageLocationID;
        private long? _consignorID;
        private long? _consignorPolicyID;
        private string _secondChanceOriginalItemID;
        /// <summary>
        /// Plain bools that default to false. Nothing links _reasonHideFromSearch to
        /// _hideFromSearch, so a reason can be present while the flag is false.
        /// </summary>
        private bool _hideFromSearch;
        private string _reasonHideFromSearch;
        private bool _isArchived;
        private long? _folderID;
        /// <summary>
        /// Both strings are held verbatim. Nothing in this class parses, checks or normalises their
        /// contents, including whether they are empty or malformed.
        /// </summary>
        private string _feeXML;
        private string _cfNamesAndValues;

        /// <summary>
        /// The property block follows the field order, but several property names differ from their
        /// backing field names. Search by field when renaming.
        /// </summary>
        public long ListingID { get { return _listingID; } set { _listingID = value; } }
        public string eBayItemID { get { return _eBayItemID; } set { _eBayItemID = value; } }
        public string Title { get { return _title; } set { _title = value; } }
        public string ListingStatus { get { return _listingStatus; } set { _listingStatus = value; } }
        public SiteCodeType Site { get { return _site; } set { _site = value; } }
        public string PrimaryCategoryId { get { return _primaryCategoryId; } set { _primaryCategoryId = value; } }
        /// <summary>
        /// The underscore in this property name is not in its field name, _secondaryCategoryID.
        /// FreeAddedCategory_CategoryID on the next line follows the same pattern.
        /// </summary>
        public string SecondaryCategory_CategoryID { get { return _secondaryCategoryID; } set { _secondaryCategoryID = value; } }
        public string FreeAddedCategory_CategoryID { get { return _freeAddedCategoryID; } set { _freeAddedCategoryID = value; } }
        public string ListingType { get { return _listingType; } set { _listingType = value; } }
        public string ListingDuration { get { return _listingDuration; } set { _listingDuration = value; } }
        /// <summary>
        /// Quantity and QuantitySold are stored independently, so nothing stops QuantitySold from
        /// exceeding Quantity or either value from being negative.
        /// </summary>
        public int? Quantity { get { return _quantity; } set { _quantity = value; } }
        public int? QuantitySold { get { return _quantitySold; } set { _quantitySold = value; } }
        public string Country { get { return _country; } set { _country = value; } }
        public string Currency { get { return _currency; } set { _currency = value; } }
        public double? StartPrice { get { return _startPrice; } set { _startPrice = value; } }
        public double? CurrentPrice { get { return _currentPrice; } set { _currentPrice = value; } }
        public double? ConvertedCurrentPrice { get { return _convertedCurrentPrice; } set { _convertedCurrentPrice = value; } }
        public double? BuyItNowPrice { get { return _buyItNowPrice; } set { _buyItNowPrice = value; } }
        public double? ReservePrice { get { return _reservePrice; } set { _reservePrice = value; } }
        public double? BestOfferAmount { get { return _bestOfferAmount; } set { _bestOfferAmount = value; } }
        public double? TotaleBayFees { get { return _totaleBayFees; } set { _totaleBayFees = value; } }
        public double? MaxBid { get { return _maxBid; } set { _maxBid = value; } }
        public double? BestOfferAutoAcceptPrice { get { return _bestOfferAutoAcceptPrice; } set { _bestOfferAutoAcceptPrice = value; } }
        public double? MinimumBestOfferPrice { get { return _minimumBestOfferPrice; } set { _minimumBestOfferPrice = value; } }
        /// <summary>
        /// The constructor assigns 0 through this setter. Any logic added here would run for every
        /// new instance.
        /// </summary>
        public int? BestOfferCount { get { return _bestOfferCount; } set { _bestOfferCount = value; } }
        public string BestOfferStatus { get { return _bestOfferStatus; } set { _bestOfferStatus = value; } }
        public long? TotalQuestionCount { get { return _totalQuestionCount; } set { _totalQuestionCount = value; } }
        public long? WatchCount { get { return _watchCount; } set { _watchCount = value; } }
        public DateTime? ScheduleTime { get { return _scheduleTime; } set { _scheduleTime = value; } }
        public DateTime? StartTime { get { return _startTime; } set { _startTime = value; } }
        public DateTime? EndTime { get { return _endTime; } set { _endTime = value; } }
        public bool? AdminEnded { get { return _adminEnded; } set { _adminEnded = value; } }
        public bool? ApplyShippingDiscount { get { return _applyShippingDiscount; } set { _applyShippingDiscount = value; } }
        public bool? AutoPay { get { return _autoPay; } set { _autoPay = value; } }
        public bool? BestOfferEnabled { get { return _bestOfferEnabled; } set { _bestOfferEnabled = value; } }
        public bool? BuyerResponsibleForShipping { get { return _buyerResponsibleForShipping; } set { _buyerResponsibleForShipping = value; } }
        public bool? CategoryBasedAttributesPrefill { get { return _categoryBasedAttributesPrefill; } set { _categoryBasedAttributesPrefill = value; } }
        public bool? CategoryMappingAllowed { get { return _categoryMappingAllowed; } set { _categoryMappingAllowed = value; } }
        public bool? DisableBuyerRequirements { get { return _disableBuyerRequirements; } set { _disableBuyerRequirements = value; } }
        public bool? GetItFast { get { return _getItFast; } set { _getItFast = value; } }
        public bool? IntegratedMerchantCreditCardEnabled { get { return _integratedMerchantCreditCardEnabled; } set { _integratedMerchantCreditCardEnabled = value; } }
        /// <summary>
        /// This property is backed by _optimalPictureSize, one of the bool? flags declared with the
        /// other booleans.
        /// </summary>
        public bool? ListingDesigner_OptimalPictureSize { get { return _optimalPictureSize; } set { _optimalPictureSize = value; } }
        public bool? PrivateListing { get { return _privateListing; } set { _privateListing = value; } }
        public bool? ThirdPartyCheckoutIntegration { get { return _thirdPartyCheckoutIntegration; } set { _thirdPartyCheckoutIntegration = value; } }
        public bool? Adult { get { return _adult; } set { _adult = value; } }
        public bool? BindingAuction { get { return _bindingAuction; } set { _bindingAuction = value; } }
        public bool? CheckoutEnabled { get { return _checkoutEnabled; } set { _checkoutEnabled = value; } }
        public bool? HasPublicMessages { get { return _hasPublicMessages; } set { _hasPublicMessages = value; } }
        public bool? HasReservePrice { get { return _hasReservePrice; } set { _hasReservePrice = value; } }
        public bool? HasUnansweredQuestions { get { return _hasUnansweredQuestions; } set { _hasUnansweredQuestions = value; } }
        public bool? PayPerLeadEnabled { get { return _payPerLeadEnabled; } set { _payPerLeadEnabled = value; } }
        public bool? ReserveMet { get { return _reserveMet; } set { _reserveMet = value; } }
        public bool? SecondChanceEligible { get { return _secondChanceEligible; } set { _secondChanceEligible = value; } }
        public int? DispatchTimeMax { get { return _dispatchTimeMax; } set { _dispatchTimeMax = value; } }
        public string Location { get { return _location; } set { _location = value; } }
        public string PaymentMethods { get { return _paymentMethods; } set { _paymentMethods = value; } }
        public string PayPalEmailAddress { get { return _payPalEmailAddress; } set { _payPalEmailAddress = value; } }
        public string PostalCode { get { return _postalCode; } set { _postalCode = value; } }
        public string ShipToLocations { get { return _shipToLocations; } set { _shipToLocations = value; } }
        public string ConditionDisplayName { get { return _conditionDisplayName; } set { _conditionDisplayName = value; } }
        public int? ConditionID { get { return _conditionID; } set { _conditionID = value; } }
        public string ApplicationData { get { return _applicationData; } set { _applicationData = value; } }
        public int? GiftIcon { get { return _giftIcon; } set { _giftIcon = value; } }
        public long? HitCount { get { return _hitCount; } set { _hitCount = value; } }
        public string HitCounter { get { return _hitCounter; } set { _hitCounter = value; } }
        /// <summary>
        /// The ItemPolicyViolation_ prefix appears only in the property names. The fields are
        /// _policyViolationPolicyID and _policyViolationPolicyText.
        /// </summary>
        public long? ItemPolicyViolation_PolicyID { get { return _policyViolationPolicyID; } set { _policyViolationPolicyID = value; } }
        public string ItemPolicyViolation_PolicyText { get { return _policyViolationPolicyText; } set { _policyViolationPolicyText = value; } }
        /// <summary>
        /// Both ListingCheckoutRedirectPreference_ properties are backed by shorter field names,
        /// _proStoresStoreName and _sellerThirdPartyUsername.
        /// </summary>
        public string ListingCheckoutRedirectPreference_ProStoresStoreName { get { return _proStoresStoreName; } set { _proStoresStoreName = value; } }
        public string ListingCheckoutRedirectPreference_SellerThirdPartyUsername { get { return _sellerThirdPartyUsername; } set { _sellerThirdPartyUsername = value; } }
        public int? ListingDesigner_LayoutID { get { return _layoutID; } set { _layoutID = value; } }
        public int? ListingDesigner_ThemeID { get { return _themeID; } set { _themeID = value; } }
        public string ListingEnhancement { get { return _listingEnhancement; } set { _listingEnhancement = value; } }
        public string ListingSubtype2 { get { return _listingSubtype2; } set { _listingSubtype2 = value; } }
        public string GalleryDuration { get { return _galleryDuration; } set { _galleryDuration = value; } }
        public string GalleryType { get { return _galleryType; } set { _galleryType = value; } }
        public string GalleryURL { get { return _galleryURL; } set { _galleryURL = value; } }
        public string PhotoDisplay { get { return _photoDisplay; } set { _photoDisplay = value; } }
        public string PictureSource { get { return _pictureSource; } set { _pictureSource = value; } }
        /// <summary>
        /// The Storefront_ prefix appears only on the properties. _storeCategory2ID is declared
        /// before _storeCategoryID, matching the order of these properties.
        /// </summary>
        public long? Storefront_StoreCategory2ID { get { return _storeCategory2ID; } set { _storeCategory2ID = value; } }
        public long? Storefront_StoreCategoryID { get { return _storeCategoryID; } set { _storeCategoryID = value; } }
        public string Storefront_StoreURL { get { return _storeURL; } set { _storeURL = value; } }
        public string PictureVariationSpecificName { get { return _pictureVariationSpecificName; } set { _pictureVariationSpecificName = value; } }
        /// <summary>
        /// The PictureDetails_ properties map to _galleryErrorInfo and _galleryStatus, which sit
        /// apart from the other gallery and picture fields.
        /// </summary>
        public string PictureDetails_GalleryErrorInfo { get { return _galleryErrorInfo; } set { _galleryErrorInfo = value; } }
        public string PictureDetails_GalleryStatus { get { return _galleryStatus; } set { _galleryStatus = value; } }
        public string RelistedItemID { get { return _relistedItemID; } set { _relistedItemID = value; } }
        public string ViewItemURL { get { return _viewItemURL; } set { _viewItemURL = value; } }
        public int? BidCount { get { return _bidCount; } set { _bidCount = value; } }
        public int? LeadCount { get { return _leadCount; } set { _leadCount = value; } }
        public double? MinimumToBid { get { return _minimumToBid; } set { _minimumToBid = value; } }
        public long? BTListingID { get { return _btListingID; } set { _btListingID = value; } }
        public string eBayUserID { get { return _eBayUserID; } set { _eBayUserID = value; } }
        public long? ProductID { get { return _productID; } set { _productID = value; } }
        public string CharityID { get { return _charityID; } set { _charityID = value; } }
        /// <summary>
        /// The property stores whatever decimal it receives, including null, negatives or values
        /// above 100, with no rounding.
        /// </summary>
        public decimal? DonationPercent { get { return _donationPercent; } set { _donationPercent = value; } }
        public long? PaymentProfileID { get { return _paymentProfileID; } set { _paymentProfileID = value; } }
        public long? ReturnProfileID { get { return _returnProfileID; } set { _returnProfileID = value; } }
        public long? ShippingProfileID { get { return _shippingProfileID; } set { _shippingProfileID = value; } }
        public string WLSchedulingError { get { return _wlSchedulingError; } set { _wlSchedulingError = value; } }
        public DateTime? WLScheduleProcessedOn { get { return _wlScheduleProcessedOn; } set { _wlScheduleProcessedOn = value; } }

        /// <summary>
        /// Unlike the neighbouring profile and consignor IDs, StorageLocationID is non-nullable. A
        /// new instance reads 0 here but null for ConsignorID and ConsignorPolicyID.
        /// </summary>
        public long StorageLocationID { get { return _storageLocationID; } set { _storageLocationID = value; } }
        public long? ConsignorID { get { return _consignorID; } set { _consignorID = value; } }
        public long? ConsignorPolicyID { get { return _consignorPolicyID; } set { _consignorPolicyID = value; } }
        public string SecondChanceOriginalItemID { get { return _secondChanceOriginalItemID; } set { _secondChanceOriginalItemID = value; } }
        /// <summary>
        /// Setting HideFromSearch does not update ReasonHideFromSearch, and the reverse is also
        /// true. Callers that want both in step must set each one.
        /// </summary>
        public bool HideFromSearch { get { return _hideFromSearch; } set { _hideFromSearch = value; } }
        public string ReasonHideFromSearch { get { return _reasonHideFromSearch; } set { _reasonHideFromSearch = value; } }
        /// <summary>
        /// IsArchived defaults to false, and no other member reads or changes it here.
        /// </summary>
        public bool IsArchived { get { return _isArchived; } set { _isArchived = value; } }
        public long? FolderID { get { return _folderID; } set { _folderID = value; } }
        public string FeeXML { get { return _feeXML; } set { _feeXML = value; } }
        /// <summary>
        /// This is the last field-backed property. It returns the stored string unchanged, and null
        /// is returned when nothing was assigned.
        /// </summary>
        public string CFNamesAndValues { get { return _cfNamesAndValues; } set { _cfNamesAndValues = value; } }
    }
}
