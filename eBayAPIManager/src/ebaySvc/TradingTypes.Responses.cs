/*
 * Holds the classes that Trading API response bodies are deserialized into, one class per call,
 * each derived from AbstractResponseType and tagged with the urn:ebay:apis:eBLBaseComponents type
 * namespace. XmlSerializer maps child elements onto public properties in three ways: single values
 * and objects through XmlElement, wrapped lists through XmlArray with XmlArrayItem, and repeated
 * unwrapped siblings through array properties marked XmlElement. Each value-typed property is
 * paired with an XmlIgnore'd Specified flag, which the serializer sets when the element was read
 * and checks before writing it. Classes with an empty body expose only what the base type
 * declares, and the serializer skips any response element they don't map. No state is shared and
 * no call order is needed, since every class is a plain property bag.
 */
namespace eBayAPIManager.ebaySvc {

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddDisputeResponseResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddDisputeResponseType : AbstractResponseType {
        /// <summary>
        /// An XmlElementAttribute with no name makes the element name the property name, so this
        /// reads a DisputeID child, and the match is case-sensitive. A string stays null when the
        /// element is absent and becomes an empty string for an empty element, so callers can tell
        /// the two apart.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DisputeID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddItemResponseType : AbstractResponseType {
        /// <summary>
        /// Filled from an ItemID child element. It stays null if the response omits it, which can
        /// happen for a response that carries only base-type content, so check for null before
        /// using it as a key.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ItemID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddOrderResponseType : AbstractResponseType {
        /// <summary>
        /// Filled from an OrderID child. It is a reference type, so it needs no Specified partner:
        /// null already means the element was not read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string OrderID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CompleteSaleResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class EndItemResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ExtendSiteHostedPicturesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class FetchTokenResponseType : AbstractResponseType {
        /// <summary>
        /// The element name must match the property name exactly, lowercase first letter included.
        /// It is a plain string, so the serializer passes its text through unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string eBayAuthToken { get; set; }
        /// <summary>
        /// A DateTime can't be null, so a missing element leaves default(DateTime) here, and that
        /// value is indistinguishable from a real one without the flag below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime HardExpirationTime { get; set; }
        /// <summary>
        /// XmlSerializer links this flag to HardExpirationTime through the Specified suffix:
        /// reading sets it true only if the element was present, and writing emits
        /// HardExpirationTime only while it is true. If it is false, ignore the date above.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HardExpirationTimeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAccountResponseType : AbstractResponseType {
        /// <summary>
        /// A single nested object, not an array. It is null when the response has no AccountEntries
        /// element, so any walk over its contents must guard against null first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AccountEntriesType AccountEntries { get; set; }
        /// <summary>
        /// A missing element reads as false, which looks like an explicit false, so consult
        /// HasMoreEntriesSpecified before acting on this value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool HasMoreEntries { get; set; }
        /// <summary>
        /// True only when a HasMoreEntries element was actually read. With this flag false and
        /// HasMoreEntries false, the server said nothing, rather than reporting that no more
        /// entries exist.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HasMoreEntriesSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAdFormatLeadsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAllBiddersResponseType : AbstractResponseType {
        /// <summary>
        /// XmlArray with XmlArrayItem("Bid") expects a BidArray wrapper holding Bid children. For
        /// example, a wrapper with two Bid elements gives an OfferType array of length 2, an empty
        /// wrapper gives length 0, and a missing wrapper leaves null. IsNullable=false makes the
        /// serializer skip null entries when writing instead of emitting nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Bid", IsNullable=false)] public OfferType[] BidArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetApiAccessRulesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAttributesCSResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetAttributesXSLResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetBestOffersResponseType : AbstractResponseType {
        /// <summary>
        /// Wrapped list: BestOfferArray is the container element and each BestOffer child becomes
        /// one BestOfferType entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("BestOffer", IsNullable=false)] public BestOfferType[] BestOfferArray { get; set; }
        /// <summary>
        /// A single object parsed from a PaginationResult element. It is null when absent, so code
        /// reading page totals must check it before dereferencing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginationResultType PaginationResult { get; set; }
        /// <summary>
        /// A second wrapped list in the same response, using ItemBestOffers children. This property
        /// and BestOfferArray are filled independently, so either, both or neither may be null.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("ItemBestOffers", IsNullable=false)] public ItemBestOffersType[] ItemBestOffersArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetBidderListResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategoriesResponseType : AbstractResponseType {
        /// <summary>
        /// Plain string with no Specified partner. A null here means the CategoryVersion element
        /// was not in the response.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CategoryVersion { get; set; }
        /// <summary>
        /// Wrapped list whose container is CategoryArray and whose items are Category elements.
        /// Compare GetCategoryFeaturesResponseType.Category, which reads Category elements with no
        /// wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Category", IsNullable=false)] public CategoryType[] CategoryArray { get; set; }
        /// <summary>
        /// Defaults to 0 when the element is missing, so a 0 here is a real value only when
        /// MinimumReservePriceSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public double MinimumReservePrice { get; set; }
        /// <summary>
        /// Set by the serializer when MinimumReservePrice was read. For example, 0 with this flag
        /// false means absent, while 0 with the flag true means the response contained a zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumReservePriceSpecified { get; set; }
        /// <summary>
        /// A bool that falls back to false when missing; pair it with ReduceReserveAllowedSpecified
        /// to tell absence from an explicit false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReduceReserveAllowed { get; set; }
        /// <summary>
        /// Set true only when ReduceReserveAllowed appeared in the XML. When serializing, the field
        /// is emitted only while this flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReduceReserveAllowedSpecified { get; set; }
        /// <summary>
        /// Same pattern as the other flags in this class: a false value carries meaning only if
        /// ReservePriceAllowedSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReservePriceAllowed { get; set; }
        /// <summary>
        /// Presence flag for ReservePriceAllowed, hidden from XML by XmlIgnore so it is never read
        /// or written as an element itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReservePriceAllowedSpecified { get; set; }
        /// <summary>
        /// Parsed from the element's xs:dateTime text. When the element is missing it stays at
        /// default(DateTime), so read UpdateTimeSpecified first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
        /// <summary>
        /// Presence flag for UpdateTime. It is false on a freshly constructed instance until the
        /// serializer reads the element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UpdateTimeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategory2CSResponseType : AbstractResponseType {
        /// <summary>
        /// Wrapped list with MappedCategoryArray as the container and MappedCategory items, reusing
        /// CategoryType as the element type.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("MappedCategory", IsNullable=false)] public CategoryType[] MappedCategoryArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategoryFeaturesResponseType : AbstractResponseType {
        /// <summary>
        /// XmlElement on an array means no wrapper: each Category element sitting directly under
        /// the response becomes one entry. For example, three Category siblings give length 3, and
        /// none gives null, not an empty array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CategoryFeatureType[] Category { get; set; }
        /// <summary>
        /// A single nested object that is null when the SiteDefaults element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SiteDefaultsType SiteDefaults { get; set; }
        /// <summary>
        /// A single nested object read from FeatureDefinitions. It is independent of the Category
        /// array, so either can be present without the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public FeatureDefinitionsType FeatureDefinitions { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategoryMappingsResponseType : AbstractResponseType {
        /// <summary>
        /// Unwrapped repeated CategoryMapping elements, collected into one array in document order.
        /// The property is null if none appear.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CategoryMappingType[] CategoryMapping { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCategorySpecificsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetCharitiesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetDescriptionTemplatesResponseType : AbstractResponseType {
        /// <summary>
        /// Unwrapped repeated ThemeGroup elements, so there is no container element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ThemeGroupType[] ThemeGroup { get; set; }
        /// <summary>
        /// Also unwrapped. ThemeGroup and DescriptionTemplate elements are matched by name, so each
        /// goes to its own array whatever their order in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DescriptionTemplateType[] DescriptionTemplate { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetDisputeResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetFeedbackResponseType : AbstractResponseType {
        /// <summary>
        /// Wrapped list: FeedbackDetailArray container with FeedbackDetail items. A missing
        /// container leaves null, so loops over it need a null check.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("FeedbackDetail", IsNullable=false)] public FeedbackDetailType[] FeedbackDetailArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetItemResponseType : AbstractResponseType {
        /// <summary>
        /// One nested ItemType read from an Item element. It is null when the element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetItemTransactionsResponseType : AbstractResponseType {
        /// <summary>
        /// Wrapped list with TransactionArray as the container and Transaction items.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Transaction", IsNullable=false)] public TransactionType[] TransactionArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMessagePreferencesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyMessagesResponseType : AbstractResponseType {
        /// <summary>
        /// The container element is named Messages, after the property, and each child is a Message
        /// element. Note that the property name here carries no Array suffix, unlike the other
        /// wrapped lists.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Message", IsNullable=false)] public MyMessagesMessageType[] Messages { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyeBayBuyingResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyeBayRemindersResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetMyeBaySellingResponseType : AbstractResponseType {
        /// <summary>
        /// Each list in this class is a single element of a paginated container type, not a bare
        /// array. It is null when that list was not returned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginatedItemArrayType ActiveList { get; set; }
        /// <summary>
        /// Uses PaginatedOrderTransactionArrayType, unlike the item-based lists, so code walking
        /// the sold and unsold lists needs separate handling for each type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginatedOrderTransactionArrayType DeletedFromSoldList { get; set; }
        /// <summary>
        /// Item-based paginated container, the same type as ActiveList, ScheduledList and
        /// UnsoldList.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginatedItemArrayType DeletedFromUnsoldList { get; set; }
        /// <summary>
        /// Null when no ScheduledList element is present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginatedItemArrayType ScheduledList { get; set; }
        /// <summary>
        /// Order/transaction-based container, the same type as DeletedFromSoldList.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginatedOrderTransactionArrayType SoldList { get; set; }
        /// <summary>
        /// Item-based container; null when the UnsoldList element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginatedItemArrayType UnsoldList { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetNotificationPreferencesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetNotificationsUsageResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetOrderTransactionsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetOrdersResponseType : AbstractResponseType {
        /// <summary>
        /// Reads as false when the element is missing, so check HasMoreOrdersSpecified before
        /// treating false as the end of the results.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool HasMoreOrders { get; set; }
        /// <summary>
        /// Presence flag for HasMoreOrders, set only when that element was deserialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HasMoreOrdersSpecified { get; set; }
        /// <summary>
        /// A single pagination object that is null when absent, separate from the HasMoreOrders
        /// flag above.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginationResultType PaginationResult { get; set; }
        /// <summary>
        /// Wrapped list: OrderArray container holding Order elements. An empty container yields a
        /// zero-length array and a missing one yields null.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Order", IsNullable=false)] public OrderType[] OrderArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetPictureManagerDetailsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetPictureManagerOptionsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetProductFamilyMembersResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetProductFinderResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetProductFinderXSLResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellerEventsResponseType : AbstractResponseType {
        /// <summary>
        /// Wrapped list with ItemArray as the container and Item children, the same shape as
        /// GetSellerListResponseType.ItemArray.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)] public ItemType[] ItemArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellerListResponseType : AbstractResponseType {
        /// <summary>
        /// Wrapped list of Item elements under ItemArray; its length is the number of Item children
        /// in this one response.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)] public ItemType[] ItemArray { get; set; }
        /// <summary>
        /// Missing means false, so read HasMoreItemsSpecified to tell a reported false from an
        /// absent element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool HasMoreItems { get; set; }
        /// <summary>
        /// Set when HasMoreItems was read; XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HasMoreItemsSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellerTransactionsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerItemAutomationRuleResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerSaleRecordResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerSoldListingsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerTemplateAutomationRuleResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSellingManagerTemplatesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSessionIDResponseType : AbstractResponseType {
        /// <summary>
        /// Plain string read from a SessionID element; null if absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string SessionID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetShippingDiscountProfilesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreCategoryUpdateStatusResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreCustomPageResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreOptionsResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStorePreferencesResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetStoreResponseType : AbstractResponseType {
        /// <summary>
        /// One nested StoreType from a Store element, or null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public StoreType Store { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetSuggestedCategoriesResponseType : AbstractResponseType {
        /// <summary>
        /// A single element whose type is itself an array wrapper class, so the list sits one level
        /// down inside SuggestedCategoryArrayType rather than here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SuggestedCategoryArrayType SuggestedCategoryArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetUserDisputesResponseType : AbstractResponseType {
        /// <summary>
        /// Null when the response has no PaginationResult element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginationResultType PaginationResult { get; set; }
        /// <summary>
        /// Wrapped list: DisputeArray container holding Dispute items.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Dispute", IsNullable=false)] public DisputeType[] DisputeArray { get; set; }
        /// <summary>
        /// Unwrapped: each DisputeFilterCount element directly under the response adds one entry.
        /// This mixes with the wrapped DisputeArray in the same class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeFilterCountType[] DisputeFilterCount { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetUserPreferencesResponseType : AbstractResponseType {
        /// <summary>
        /// A nested object that is null when the SellerProfilePreferences element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SellerProfilePreferencesType SellerProfilePreferences { get; set; }
        /// <summary>
        /// A missing element reads as false, so only OfferGlobalShippingProgramPreferenceSpecified
        /// shows whether the response actually set it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool OfferGlobalShippingProgramPreference { get; set; }
        /// <summary>
        /// Presence flag for the bool above, set true by the serializer only when that element was
        /// read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OfferGlobalShippingProgramPreferenceSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GetUserResponseType : AbstractResponseType {
        /// <summary>
        /// One nested UserType from a User element, or null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UserType User { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GeteBayDetailsResponseType : AbstractResponseType {
        /// <summary>
        /// Most detail properties in this class are unwrapped arrays: every CountryDetails element
        /// under the response becomes one entry. A detail kind that does not appear leaves its
        /// property null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CountryDetailsType[] CountryDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated CurrencyDetails elements. Null means none were present, not an empty
        /// list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CurrencyDetailsType[] CurrencyDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated DispatchTimeMaxDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DispatchTimeMaxDetailsType[] DispatchTimeMaxDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ExcludeShippingLocationDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ExcludeShippingLocationDetailsType[] ExcludeShippingLocationDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ItemSpecificDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemSpecificDetailsType[] ItemSpecificDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ListingFeatureDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingFeatureDetailsType[] ListingFeatureDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ListingStartPriceDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingStartPriceDetailsType[] ListingStartPriceDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated PaymentOptionDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaymentOptionDetailsType[] PaymentOptionDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated RecoupmentPolicyDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public RecoupmentPolicyDetailsType[] RecoupmentPolicyDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated RegionDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public RegionDetailsType[] RegionDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated RegionOfOriginDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public RegionOfOriginDetailsType[] RegionOfOriginDetails { get; set; }
        /// <summary>
        /// One of only two non-array detail properties in this class: a single ReturnPolicyDetails
        /// element is read into one object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ReturnPolicyDetailsType ReturnPolicyDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ShippingCategoryDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingCategoryDetailsType[] ShippingCategoryDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ShippingLocationDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingLocationDetailsType[] ShippingLocationDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ShippingPackageDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingPackageDetailsType[] ShippingPackageDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated ShippingServiceDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingServiceDetailsType[] ShippingServiceDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated SiteDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SiteDetailsType[] SiteDetails { get; set; }
        /// <summary>
        /// Unlike its neighbours, this array's element type drops the Details suffix; it collects
        /// each TaxJurisdiction element in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public TaxJurisdictionType[] TaxJurisdiction { get; set; }
        /// <summary>
        /// Unwrapped repeated TimeZoneDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public TimeZoneDetailsType[] TimeZoneDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated UnitOfMeasurementDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UnitOfMeasurementDetailsType[] UnitOfMeasurementDetails { get; set; }
        /// <summary>
        /// Unwrapped repeated URLDetails elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public URLDetailsType[] URLDetails { get; set; }
        /// <summary>
        /// A single object, like ReturnPolicyDetails, so a second VariationDetails element would
        /// not be collected into a list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public VariationDetailsType VariationDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class GeteBayOfficialTimeResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class LeaveFeedbackResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RelistItemResponseType : AbstractResponseType {
        /// <summary>
        /// Reads an ItemID element just as AddItemResponseType.ItemID does, but as a separate
        /// class, so shared handling of both needs its own common abstraction.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ItemID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReviseCheckoutStatusResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReviseFixedPriceItemResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReviseItemResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SendInvoiceResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VerifyAddItemResponseType : AbstractResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VerifyRelistItemResponseType : AbstractResponseType {
    }

}
