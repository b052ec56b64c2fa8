/*
 * Defines the request bodies for Trading calls, each derived from AbstractRequestType and written
 * by XmlSerializer. Within each class, the Order values fix the element sequence on the wire,
 * whatever order the properties are set in. Optional value-type members are paired with
 * XmlIgnore'd Specified flags: the caller must set a flag to true, or its element is left out even
 * when the value was assigned. Reference-type members left null write nothing. Classes with no
 * members of their own send only what they inherit from AbstractRequestType.
 */
namespace eBayAPIManager.ebaySvc {

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddDisputeRequestType : AbstractRequestType {
        /// <summary>
        /// Order numbering restarts at 0 in every class; elements are written in ascending Order,
        /// so renumbering a member moves its element in the request XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string OrderLineItemID { get; set; }
        /// <summary>
        /// An enum member without its flag is never sent. Setting DisputeExplanation alone produces
        /// no element; DisputeExplanationSpecified must also be true, and the same applies to
        /// DisputeReason.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public DisputeExplanationCodeType DisputeExplanation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeExplanationSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public DisputeReasonCodeType DisputeReason { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeReasonSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddDisputeResponseRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddItemRequestType : AbstractRequestType {
        /// <summary>
        /// A null Item writes no Item element, so the request goes out with only the inherited
        /// members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddOrderRequestType : AbstractRequestType {
        /// <summary>
        /// The whole order graph is serialized under a single Order element; a null Order writes
        /// nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public OrderType Order { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CompleteSaleRequestType : AbstractRequestType {
        /// <summary>
        /// Shipment is a nested object serialized as its own child element; leaving it null omits
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ShipmentType Shipment { get; set; }
        /// <summary>
        /// The flag separates false from not-sent. With Shipped false and ShippedSpecified true the
        /// request carries a Shipped element holding false; with ShippedSpecified false no Shipped
        /// element is written at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool Shipped { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippedSpecified { get; set; }
        /// <summary>
        /// OrderID and OrderLineItemID are independent strings; each one that is non-null is
        /// written, after Shipped because of its Order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public string OrderID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public string OrderLineItemID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class EndItemRequestType : AbstractRequestType {
        /// <summary>
        /// ItemID is written first. EndingReason follows only when EndingReasonSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string ItemID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public EndReasonCodeType EndingReason { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EndingReasonSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ExtendSiteHostedPicturesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class FetchTokenRequestType : AbstractRequestType {
        /// <summary>
        /// SessionID is sent as a plain string element and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string SessionID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAccountRequestType : AbstractRequestType {
        /// <summary>
        /// Each date bound has its own flag, so either end of the range can be sent alone. DateTime
        /// is written as an xs:dateTime, and its Kind decides the suffix: Utc gives a Z, Local
        /// gives the local offset, Unspecified gives none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public System.DateTime BeginDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BeginDateSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public System.DateTime EndDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EndDateSpecified { get; set; }
        /// <summary>
        /// ItemID sits between the date range and Pagination in the element sequence.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public string ItemID { get; set; }
        /// <summary>
        /// Pagination is a nested element written last; a null value omits paging data from the
        /// request.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public PaginationType Pagination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAdFormatLeadsRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAllBiddersRequestType : AbstractRequestType {
        /// <summary>
        /// The only request member; a null ItemID leaves a body with just the inherited members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string ItemID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetApiAccessRulesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAttributesCSRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAttributesXSLRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetBestOffersRequestType : AbstractRequestType {
        /// <summary>
        /// ItemID and BestOfferID are both optional strings, written in that order when non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string ItemID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public string BestOfferID { get; set; }
        /// <summary>
        /// The status filter is sent only when BestOfferStatusSpecified is true, even if
        /// BestOfferStatus was changed from its default.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public BestOfferStatusCodeType BestOfferStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferStatusSpecified { get; set; }
        /// <summary>
        /// Pagination follows the status in the sequence, at Order 3.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public PaginationType Pagination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetBidderListRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategoriesRequestType : AbstractRequestType {
        /// <summary>
        /// A string array under XmlElement becomes repeated CategoryParent elements with no
        /// wrapper. A two-entry array writes two CategoryParent elements; a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string[] CategoryParent { get; set; }
        /// <summary>
        /// CategorySiteID is a single string element, separate from the repeated parents above it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public string CategorySiteID { get; set; }
        /// <summary>
        /// ViewAllNodes defaults to false but is not sent until ViewAllNodesSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public bool ViewAllNodes { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ViewAllNodesSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategory2CSRequestType : AbstractRequestType {
        /// <summary>
        /// CategoryID is the only member of this request.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string CategoryID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategoryFeaturesRequestType : AbstractRequestType {
        /// <summary>
        /// CategoryID comes before ViewAllNodes; the bool is written only when its flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string CategoryID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool ViewAllNodes { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ViewAllNodesSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategoryMappingsRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategorySpecificsRequestType : AbstractRequestType {
        /// <summary>
        /// Each CategoryItemSpecificsType entry is written as its own CategorySpecific element,
        /// with no wrapper, ahead of the optional limits.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public CategoryItemSpecificsType[] CategorySpecific { get; set; }
        /// <summary>
        /// LastUpdateTime is sent only when LastUpdateTimeSpecified is true; otherwise the default
        /// DateTime.MinValue is never written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public System.DateTime LastUpdateTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LastUpdateTimeSpecified { get; set; }
        /// <summary>
        /// MaxNames and MaxValuesPerName are ints with flags. Setting MaxNames to 0 without the
        /// flag sends nothing, and with the flag it sends 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public int MaxNames { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxNamesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public int MaxValuesPerName { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxValuesPerNameSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCharitiesRequestType : AbstractRequestType {
        /// <summary>
        /// CharityName is written first; IncludeDescription follows only when
        /// IncludeDescriptionSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string CharityName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool IncludeDescription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeDescriptionSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetDescriptionTemplatesRequestType : AbstractRequestType {
        /// <summary>
        /// CategoryID is the only member and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string CategoryID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetDisputeRequestType : AbstractRequestType {
        /// <summary>
        /// DisputeID is the only member and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string DisputeID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetFeedbackRequestType : AbstractRequestType {
        /// <summary>
        /// FeedbackType is the only member and is written only when FeedbackTypeSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public FeedbackTypeCodeType FeedbackType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FeedbackTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetItemRequestType : AbstractRequestType {
        /// <summary>
        /// ItemID is followed by five Include flags at Orders 1 to 5, each with its own Specified
        /// partner. For example, ItemID plus IncludeItemSpecifics true with its flag set writes
        /// just those two elements, in that order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string ItemID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool IncludeCrossPromotion { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeCrossPromotionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public bool IncludeItemCompatibilityList { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeItemCompatibilityListSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public bool IncludeItemSpecifics { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeItemSpecificsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public bool IncludeTaxTable { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeTaxTableSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)] public bool IncludeWatchCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeWatchCountSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetItemTransactionsRequestType : AbstractRequestType {
        /// <summary>
        /// ItemID is the first element of this request.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string ItemID { get; set; }
        /// <summary>
        /// IncludeContainingOrder is written only when IncludeContainingOrderSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool IncludeContainingOrder { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeContainingOrderSpecified { get; set; }
        /// <summary>
        /// Only an upper time bound exists here, and it is sent only when ModTimeToSpecified is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public System.DateTime ModTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeToSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMemberMessagesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMessagePreferencesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyMessagesRequestType : AbstractRequestType {
        /// <summary>
        /// XmlArray makes a MessageIDs wrapper element with one MessageID child per entry, unlike
        /// the unwrapped XmlElement arrays elsewhere. A null array writes no wrapper, and a
        /// non-null empty array writes an empty wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)] [System.Xml.Serialization.XmlArrayItemAttribute("MessageID", IsNullable=false)] public string[] MessageIDs { get; set; }
        /// <summary>
        /// StartTime and EndTime have separate flags, so an open-ended range can be sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public System.DateTime StartTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StartTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public System.DateTime EndTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EndTimeSpecified { get; set; }
        /// <summary>
        /// Pagination comes last, after the time bounds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public PaginationType Pagination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyeBayBuyingRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyeBayRemindersRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyeBaySellingRequestType : AbstractRequestType {
        /// <summary>
        /// HideVariations is written first, and only when HideVariationsSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public bool HideVariations { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HideVariationsSpecified { get; set; }
        /// <summary>
        /// The six list customizations are separate nested elements written in a fixed sequence:
        /// Active, DeletedFromSold, DeletedFromUnsold, Scheduled, Sold, Unsold. Each null one is
        /// left out of the request.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public ItemListCustomizationType ActiveList { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public ItemListCustomizationType DeletedFromSoldList { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public ItemListCustomizationType DeletedFromUnsoldList { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public ItemListCustomizationType ScheduledList { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)] public ItemListCustomizationType SoldList { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)] public ItemListCustomizationType UnsoldList { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetNotificationPreferencesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetNotificationsUsageRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetOrderTransactionsRequestType : AbstractRequestType {
        /// <summary>
        /// The IDs are wrapped in an OrderIDArray element with one OrderID child per entry; a null
        /// array writes no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)] [System.Xml.Serialization.XmlArrayItemAttribute("OrderID", IsNullable=false)] public string[] OrderIDArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetOrdersRequestType : AbstractRequestType {
        /// <summary>
        /// IncludeFinalValueFee is written only when IncludeFinalValueFeeSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public bool IncludeFinalValueFee { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeFinalValueFeeSpecified { get; set; }
        /// <summary>
        /// OrderIDArray uses the same wrapper shape as in the order-transactions request: an
        /// OrderIDArray element holding one OrderID child per entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)] [System.Xml.Serialization.XmlArrayItemAttribute("OrderID", IsNullable=false)] public string[] OrderIDArray { get; set; }
        /// <summary>
        /// The Order values interleave the two ranges: ModTimeFrom, CreateTimeFrom, ModTimeTo,
        /// CreateTimeTo, rather than keeping each from/to pair together. Each bound is sent only
        /// when its own flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public System.DateTime ModTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public System.DateTime CreateTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CreateTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public System.DateTime ModTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeToSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)] public System.DateTime CreateTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CreateTimeToSpecified { get; set; }
        /// <summary>
        /// Pagination is written last, at Order 6.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)] public PaginationType Pagination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetPictureManagerOptionsRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetProductFamilyMembersRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetProductFinderRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetProductFinderXSLRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellerEventsRequestType : AbstractRequestType {
        /// <summary>
        /// Three flag-paired bools come first, each written only when its Specified partner is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public bool HideVariations { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HideVariationsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool IncludeVariationSpecifics { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeVariationSpecificsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public bool IncludeWatchCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeWatchCountSpecified { get; set; }
        /// <summary>
        /// ModTimeFrom and ModTimeTo follow the bools, and either one can be sent without the
        /// other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public System.DateTime ModTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public System.DateTime ModTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeToSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellerListRequestType : AbstractRequestType {
        /// <summary>
        /// Three flag-paired bools lead the request, followed by the start and end time windows.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public bool AdminEndedItemsOnly { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AdminEndedItemsOnlySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool IncludeVariations { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeVariationsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public bool IncludeWatchCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeWatchCountSpecified { get; set; }
        /// <summary>
        /// Four independent bounds in Order 3 to 6: StartTimeFrom, StartTimeTo, EndTimeFrom,
        /// EndTimeTo, each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public System.DateTime StartTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StartTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public System.DateTime StartTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StartTimeToSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)] public System.DateTime EndTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EndTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)] public System.DateTime EndTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EndTimeToSpecified { get; set; }
        /// <summary>
        /// Pagination comes after all the time bounds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)] public PaginationType Pagination { get; set; }
        /// <summary>
        /// Sort has no Specified flag, so it is always written. A freshly built request sends a
        /// Sort element holding 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)] public int Sort { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellerTransactionsRequestType : AbstractRequestType {
        /// <summary>
        /// The time range comes first, then Pagination at Order 2, then IncludeContainingOrder.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public System.DateTime ModTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public System.DateTime ModTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeToSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public PaginationType Pagination { get; set; }
        /// <summary>
        /// IncludeContainingOrder is written only when IncludeContainingOrderSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public bool IncludeContainingOrder { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeContainingOrderSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerItemAutomationRuleRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerSaleRecordRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerSoldListingsRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerTemplateAutomationRuleRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerTemplatesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSessionIDRequestType : AbstractRequestType {
        /// <summary>
        /// RuName is the only member and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string RuName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetShippingDiscountProfilesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreCategoryUpdateStatusRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreCustomPageRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreOptionsRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStorePreferencesRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSuggestedCategoriesRequestType : AbstractRequestType {
        /// <summary>
        /// Query is the only member and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string Query { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetUserDisputesRequestType : AbstractRequestType {
        /// <summary>
        /// ModTimeFrom and ModTimeTo are each gated by their own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public System.DateTime ModTimeFrom { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeFromSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public System.DateTime ModTimeTo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ModTimeToSpecified { get; set; }
        /// <summary>
        /// DisputeFilterType is sent only when DisputeFilterTypeSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public DisputeFilterTypeCodeType DisputeFilterType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeFilterTypeSpecified { get; set; }
        /// <summary>
        /// Pagination is written last.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public PaginationType Pagination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetUserPreferencesRequestType : AbstractRequestType {
        /// <summary>
        /// The first three bools have no Specified flag, so they are always written, as false
        /// unless set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public bool ShowBidderNoticePreferences { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public bool ShowCombinedPaymentPreferences { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public bool ShowCrossPromotionPreferences { get; set; }
        /// <summary>
        /// From here the bools are paired with Specified flags and written only when the flag is
        /// true, apart from the two at Orders 11 and 12.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public bool ShowEmailShipmentTrackingNumberPreference { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowEmailShipmentTrackingNumberPreferenceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public bool ShowEndOfAuctionEmailPreferences { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowEndOfAuctionEmailPreferencesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)] public bool ShowGlobalShippingProgramPreference { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowGlobalShippingProgramPreferenceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)] public bool ShowProStoresPreferences { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowProStoresPreferencesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)] public bool ShowPurchaseReminderEmailPreferences { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowPurchaseReminderEmailPreferencesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)] public bool ShowRequiredShipPhoneNumberPreference { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowRequiredShipPhoneNumberPreferenceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=9)] public bool ShowSellerExcludeShipToLocationPreference { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowSellerExcludeShipToLocationPreferenceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=10)] public bool ShowSellerFavoriteItemPreferences { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowSellerFavoriteItemPreferencesSpecified { get; set; }
        /// <summary>
        /// ShowSellerPaymentPreferences and ShowSellerProfilePreferences have no flags, so both are
        /// always written, as false by default.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)] public bool ShowSellerPaymentPreferences { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=12)] public bool ShowSellerProfilePreferences { get; set; }
        /// <summary>
        /// The remaining three bools return to the flag-paired pattern.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)] public bool ShowSellerReturnPreferences { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowSellerReturnPreferencesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=14)] public bool ShowUnpaidItemAssistanceExclusionList { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowUnpaidItemAssistanceExclusionListSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=15)] public bool ShowUnpaidItemAssistancePreference { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShowUnpaidItemAssistancePreferenceSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetUserRequestType : AbstractRequestType {
        /// <summary>
        /// IncludeFeatureEligibility is written only when IncludeFeatureEligibilitySpecified is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public bool IncludeFeatureEligibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeFeatureEligibilitySpecified { get; set; }
        /// <summary>
        /// ItemID and UserID are independent optional strings, written in that order when non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public string ItemID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public string UserID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GeteBayDetailsRequestType : AbstractRequestType {
        /// <summary>
        /// Each DetailNameCodeType entry is written as a separate DetailName element; a null array
        /// writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public DetailNameCodeType[] DetailName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GeteBayOfficialTimeRequestType : AbstractRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class LeaveFeedbackRequestType : AbstractRequestType {
        /// <summary>
        /// CommentText is written first and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string CommentText { get; set; }
        /// <summary>
        /// CommentType is sent only when CommentTypeSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public CommentTypeCodeType CommentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CommentTypeSpecified { get; set; }
        /// <summary>
        /// ItemID, TransactionID and TargetUser follow in that order, each omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public string ItemID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public string TransactionID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public string TargetUser { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RelistItemRequestType : AbstractRequestType {
        /// <summary>
        /// RelistItem has the same single-Item shape as AddItem.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReviseCheckoutStatusRequestType : AbstractRequestType {
        /// <summary>
        /// AmountPaid is a nested amount element and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public AmountType AmountPaid { get; set; }
        /// <summary>
        /// CheckoutStatus and PaymentMethodUsed are each sent only when their own Specified flag is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public CompleteStatusCodeType CheckoutStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CheckoutStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public BuyerPaymentMethodCodeType PaymentMethodUsed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentMethodUsedSpecified { get; set; }
        /// <summary>
        /// OrderID is written after the status and payment members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public string OrderID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReviseFixedPriceItemRequestType : AbstractRequestType {
        /// <summary>
        /// ReviseFixedPriceItem carries only an Item, the same shape as ReviseItem.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReviseItemRequestType : AbstractRequestType {
        /// <summary>
        /// ReviseItem has the same single-Item shape.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SendInvoiceRequestType : AbstractRequestType {
        /// <summary>
        /// OrderLineItemID is written first and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public string OrderLineItemID { get; set; }
        /// <summary>
        /// Both option arrays are unwrapped: each entry becomes its own ShippingServiceOptions or
        /// InternationalShippingServiceOptions element. Domestic options are written before
        /// international ones.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public ShippingServiceOptionsType[] ShippingServiceOptions { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)] public InternationalShippingServiceOptionsType[] InternationalShippingServiceOptions { get; set; }
        /// <summary>
        /// Each enum value in the array becomes its own PaymentMethods element; enum arrays have no
        /// Specified flag, so every entry present is written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)] public BuyerPaymentMethodCodeType[] PaymentMethods { get; set; }
        /// <summary>
        /// PayPalEmailAddress comes last and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)] public string PayPalEmailAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VerifyAddItemRequestType : AbstractRequestType {
        /// <summary>
        /// VerifyAddItem has the same Item-only shape as AddItem, so the same ItemType can be sent
        /// to both calls.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VerifyRelistItemRequestType : AbstractRequestType {
        /// <summary>
        /// VerifyRelistItem mirrors RelistItem, carrying a single Item element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)] public ItemType Item { get; set; }
    }

}
