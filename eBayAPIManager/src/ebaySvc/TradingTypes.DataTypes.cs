/*
 * Declares the data classes that System.Xml.Serialization turns into XML and back for messages in
 * the urn:ebay:apis:eBLBaseComponents namespace; none of them has any logic, only public
 * auto-properties carrying serializer attributes. Request and response classes derive from the two
 * abstract bases at the top, and the header class derives from SoapHeader so it can travel in a
 * SOAP Header. Most other classes nest inside one another, with ItemType, OrderType and
 * TransactionType at the centre pulling in amounts, addresses, users, shipping and listing data.
 * For most optional value-type members, an ignored bool named after the member plus Specified
 * decides whether the element is written, and the serializer sets that bool when it reads the
 * element. Reference-typed members are simply left out when null.
 */
namespace eBayAPIManager.ebaySvc {

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public abstract partial class AbstractRequestType {
        /// <summary>
        /// Each array entry becomes its own DetailLevel element directly under the request, with no
        /// wrapper element, so an array of two codes gives two sibling DetailLevel elements and a
        /// null or empty array writes nothing. Order=0 puts this element before Version in this
        /// class's sequence. The class is abstract, so the serializer never creates it alone; these
        /// two elements reach the XML only as the leading members of a concrete request type
        /// derived from it, because base-class members are written before derived ones.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DetailLevel", Order=0)] public DetailLevelCodeType[] DetailLevel { get; set; }
        /// <summary>
        /// Version is a string, so it needs no Specified flag: null leaves the element out, while
        /// an empty string writes an empty Version element. Because this class gives Order on its
        /// members, any serialized member added here must also carry an Order value, or
        /// XmlSerializer refuses to build the mapping for the type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)] public string Version { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public abstract partial class AbstractResponseType {
        /// <summary>
        /// Ack goes out as an Ack element holding the enum value's XML name. Being a value type it
        /// is never null, so after reading a response, Ack holds the enum's zero value both when
        /// the element said so and when it was absent; AckSpecified tells the two apart. Element
        /// text that matches no enum member makes deserialization throw instead of yielding a
        /// default.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AckCodeType Ack { get; set; }
        /// <summary>
        /// XmlIgnore keeps this flag off the wire, and the serializer pairs it with Ack by name: it
        /// writes Ack only when the flag is true and sets the flag to true whenever it reads an Ack
        /// element. A caller building a response in code must set both Ack and this flag for Ack to
        /// appear.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AckSpecified { get; set; }
        /// <summary>
        /// Every ErrorType is written as its own Errors element directly inside the response, with
        /// no wrapper. When a response contains no Errors elements the array stays null rather than
        /// becoming empty, so readers must check for null before looping over it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Errors")] public ErrorType[] Errors { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    [System.Xml.Serialization.XmlRootAttribute("RequesterCredentials", Namespace="urn:ebay:apis:eBLBaseComponents", IsNullable=false)]
    public partial class CustomSecurityHeaderType : System.Web.Services.Protocols.SoapHeader {
        /// <summary>
        /// XmlRoot names this header RequesterCredentials in the base-components namespace, and
        /// deriving from SoapHeader lets the SOAP runtime place it in the envelope's Header instead
        /// of the Body. The token is a plain string element that is left out when null, so the
        /// header can carry the token, the Credentials block, both, or neither; nothing here
        /// enforces that at least one is present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string eBayAuthToken { get; set; }
        /// <summary>
        /// Credentials nests a UserIdPasswordType as one Credentials element holding AppId, DevId
        /// and AuthCert; when this reference is null the whole block is skipped, and when set, each
        /// of its null strings is still skipped individually.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UserIdPasswordType Credentials { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AccountEntriesType {
        /// <summary>
        /// The only member is an array written as repeated AccountEntry elements with no wrapper of
        /// its own, so the element that wraps them is named by whichever member of another class
        /// holds an AccountEntriesType. An empty or null array leaves that wrapper element empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AccountEntryType[] AccountEntry { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AccountEntryType {
        /// <summary>
        /// ItemID and the other strings in this class drop out when null and so need no Specified
        /// partner, unlike the decimal, bool and enum members below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ItemID { get; set; }
        /// <summary>
        /// Date has no DateSpecified partner, so the serializer writes it on every entry; an entry
        /// built in code without assigning Date goes out as DateTime.MinValue. XmlSerializer writes
        /// DateTime as ISO 8601 text and keeps the Kind, so a Utc value ends in Z and a Local value
        /// carries its offset.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime Date { get; set; }
        /// <summary>
        /// The element is named after the property, AccountDetailsEntryType, not after the enum
        /// type AccountDetailEntryCodeType; renaming the property would change the element name
        /// that gets written and the one expected on read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AccountDetailEntryCodeType AccountDetailsEntryType { get; set; }
        /// <summary>
        /// The serializer finds this flag by taking the partner's name and appending Specified, so
        /// both names must stay in step; assigning AccountDetailsEntryType alone does not put it
        /// into the XML until this flag is also set to true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AccountDetailsEntryTypeSpecified { get; set; }
        /// <summary>
        /// RefNumber, Memo, TransactionID and OrderLineItemID are independent string elements; none
        /// of them is derived from another inside this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string RefNumber { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Memo { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string TransactionID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string OrderLineItemID { get; set; }
        /// <summary>
        /// GrossDetailAmount and NetDetailAmount are AmountType, so each becomes one element whose
        /// text is the double and whose currencyID attribute names the currency; a gross of 12.5 is
        /// written with 12.5 as the element text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType GrossDetailAmount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType NetDetailAmount { get; set; }
        /// <summary>
        /// VATPercent is decimal, so a value such as 19.6 is kept and written with its exact
        /// decimal digits, whereas the amount fields in this class hold doubles that pass through
        /// binary floating point.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public decimal VATPercent { get; set; }
        /// <summary>
        /// Left false by default, which keeps an unassigned VATPercent of 0 from being sent; it
        /// must be set to true even when 0 is the value actually intended.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VATPercentSpecified { get; set; }
        /// <summary>
        /// Balance is an AmountType reference, so unlike VATPercent it needs no flag: a null
        /// Balance writes no element and an assigned one always carries its currencyID attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Balance { get; set; }
        /// <summary>
        /// ConversionRate reuses AmountType, so the rate reaches the XML as a double in the element
        /// text with a currencyID attribute, shaped the same as the money members around it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ConversionRate { get; set; }
        /// <summary>
        /// Description and Title are separate string elements; either can be present without the
        /// other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Title { get; set; }
        /// <summary>
        /// Written as true or false text only when ReceivedTopRatedDiscountSpecified is set; on
        /// read, XML Boolean text 1 and 0 are accepted as well as true and false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReceivedTopRatedDiscount { get; set; }
        /// <summary>
        /// After deserializing, a false value here means no ReceivedTopRatedDiscount element
        /// arrived, so the bool beside it holds false by default rather than a value from the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReceivedTopRatedDiscountSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AddressType {
        /// <summary>
        /// Declared ahead of its partner but still matched to Phone2CountryCode by name, so its
        /// position among the members does not change which element it controls.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool Phone2CountryCodeSpecified { get; set; }
        /// <summary>
        /// Address parts are all optional elements: strings such as AddressID drop out when null,
        /// and the enum members AddressOwner, AddressUsage, Country and PhoneCountryCode each rely
        /// on a Specified flag to be written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string AddressID { get; set; }
        /// <summary>
        /// AddressOwner is an enum, so without AddressOwnerSpecified it is not written, and after
        /// reading, a false flag means the element was absent even though the property holds the
        /// enum's zero value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AddressOwnerCodeType AddressOwner { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AddressOwnerSpecified { get; set; }
        /// <summary>
        /// AddressUsage follows the same rule as AddressOwner: its value only reaches the XML
        /// together with AddressUsageSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AddressUsageCodeType AddressUsage { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AddressUsageSpecified { get; set; }
        /// <summary>
        /// CityName, CompanyName and the other string parts are written only when non-null; an
        /// empty string still writes an empty element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CityName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string CompanyName { get; set; }
        /// <summary>
        /// Country is the enum code and CountryName below is free text; they are separate elements
        /// with no link between them, and Country is only written when CountrySpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CountryCodeType Country { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CountrySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string CountryName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string County { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ExternalAddressID { get; set; }
        /// <summary>
        /// FirstName, LastName and Name are three independent elements; nothing in this class
        /// builds Name from the other two.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string FirstName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string LastName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Name { get; set; }
        /// <summary>
        /// The three International members are plain strings written alongside the ordinary name
        /// and street elements, not instead of them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string InternationalName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string InternationalStateAndCity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string InternationalStreet { get; set; }
        /// <summary>
        /// Phone holds a whole number as one string, next to the split form held in
        /// PhoneAreaOrCityCode, PhoneCountryCode, PhoneCountryPrefix and PhoneLocalNumber; this
        /// class never derives one form from the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Phone { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string PhoneAreaOrCityCode { get; set; }
        /// <summary>
        /// PhoneCountryCode shares CountryCodeType with Country but has its own flag, so setting
        /// one does not cause the other to be written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CountryCodeType PhoneCountryCode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PhoneCountryCodeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string PhoneCountryPrefix { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string PhoneLocalNumber { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Phone2 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Phone2AreaOrCityCode { get; set; }
        /// <summary>
        /// Declared as object, so when a value is assigned the serializer writes it with an
        /// xsi:type attribute naming the runtime type of that value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public object Phone2CountryCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Phone2CountryPrefix { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Phone2LocalNumber { get; set; }
        /// <summary>
        /// PostalCode is a string, so codes with leading zeros or letters keep their exact text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string PostalCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ReferenceID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string StateOrProvince { get; set; }
        /// <summary>
        /// Street, Street1 and Street2 are three separate optional elements; nothing here merges
        /// them, so code reading an address has to decide which of them to use.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Street { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Street1 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Street2 { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AmountType {
        /// <summary>
        /// XmlText makes the double the element's own text instead of a child element, so an amount
        /// is one element such as a Total element with a currencyID attribute and text 25.99.
        /// XmlConvert writes the double in round-trippable form, so 25.99 comes back as 25.99, but
        /// sums computed in double before assignment can already carry binary rounding.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()] public double Value { get; set; }
        /// <summary>
        /// currencyID is written as an XML attribute of the amount element. As an enum with no
        /// Specified partner it is always written, so an amount built without assigning it carries
        /// the enum's zero member.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()] public CurrencyCodeType currencyID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class AnnouncementMessageType {
        /// <summary>
        /// AnnouncementStartTime and EventTime are optional DateTime elements; each is written only
        /// with its Specified flag, which the serializer also sets on read so callers can tell an
        /// absent time from DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime AnnouncementStartTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AnnouncementStartTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime EventTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EventTimeSpecified { get; set; }
        /// <summary>
        /// MessageType has no Specified partner, so it is always written, and an unassigned value
        /// goes out as the enum's zero member.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AnnouncementMessageCodeType MessageType { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class BestOfferDetailsType {
        /// <summary>
        /// BestOffer is an AmountType reference and is left out when null, while the int, bool and
        /// enum members after it each depend on a Specified flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType BestOffer { get; set; }
        /// <summary>
        /// Without its flag a BestOfferCount of 0 and a missing count look the same in code;
        /// reading an element with text 0 gives BestOfferCount 0 with BestOfferCountSpecified true,
        /// while no element gives 0 with the flag false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int BestOfferCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferCountSpecified { get; set; }
        /// <summary>
        /// BestOfferEnabled is written as true or false text only when BestOfferEnabledSpecified is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferEnabledSpecified { get; set; }
        /// <summary>
        /// BestOfferStatus shares the BestOfferStatusCodeType enum with BestOfferType.Status, so
        /// the same XML names are valid in both places.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BestOfferStatusCodeType BestOfferStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferStatusSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class BestOfferType {
        /// <summary>
        /// BestOfferID is a string element; the rest of the class mixes a nested UserType for
        /// Buyer, an AmountType for Price, and flagged value types for the expiry time, status,
        /// quantity and code.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string BestOfferID { get; set; }
        /// <summary>
        /// ExpirationTime is a DateTime written only with ExpirationTimeSpecified; unassigned it
        /// stays at DateTime.MinValue and is not sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ExpirationTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpirationTimeSpecified { get; set; }
        /// <summary>
        /// Buyer nests a whole UserType element, so every rule of that class, including its own
        /// Specified flags, applies inside this element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UserType Buyer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Price { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public BestOfferStatusCodeType Status { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StatusSpecified { get; set; }
        /// <summary>
        /// Quantity = 2 without QuantitySpecified = true sends no Quantity element at all; both
        /// assignments are needed.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QuantitySpecified { get; set; }
        /// <summary>
        /// BuyerMessage is a string element, so any markup characters in it are escaped as text on
        /// write.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string BuyerMessage { get; set; }
        /// <summary>
        /// The property BestOfferCodeType holds a BestOfferTypeCodeType value; the element takes
        /// the property's name, so it appears as BestOfferCodeType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BestOfferTypeCodeType BestOfferCodeType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferCodeTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class BiddingDetailsType {
        /// <summary>
        /// MaxBid is the only member; when it is null an assigned BiddingDetailsType still writes
        /// its own element, just with no content.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType MaxBid { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class BrandMPNType {
        /// <summary>
        /// Two plain string elements that can each be null and are then left out, so the pair can
        /// carry one value, both or neither.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Brand { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string MPN { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class BuyerRequirementDetailsType {
        /// <summary>
        /// Scalar requirements here are gated by Specified flags, while the three nested
        /// requirement objects are written whenever they are non-null and have no flags of their
        /// own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool LinkedPayPalAccount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LinkedPayPalAccountSpecified { get; set; }
        /// <summary>
        /// MaximumBuyerPolicyViolations, MaximumItemRequirements and MaximumUnpaidItemStrikesInfo
        /// each nest a small class with its own Count or score members and flags.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MaximumBuyerPolicyViolationsType MaximumBuyerPolicyViolations { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public MaximumItemRequirementsType MaximumItemRequirements { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public MaximumUnpaidItemStrikesInfoType MaximumUnpaidItemStrikesInfo { get; set; }
        /// <summary>
        /// MinimumFeedbackScore goes out only with MinimumFeedbackScoreSpecified; the same member
        /// name also exists in MaximumItemRequirementsType and VerifiedUserRequirementsType as
        /// separate fields that this class never compares.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MinimumFeedbackScore { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumFeedbackScoreSpecified { get; set; }
        /// <summary>
        /// ShipToRegistrationCountry is written as Boolean text only with its flag set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ShipToRegistrationCountry { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShipToRegistrationCountrySpecified { get; set; }
        /// <summary>
        /// VerifiedUserRequirements nests its own VerifiedUser and MinimumFeedbackScore pair,
        /// independent of the fields of the same names here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public VerifiedUserRequirementsType VerifiedUserRequirements { get; set; }
        /// <summary>
        /// ZeroFeedbackScore is a flagged bool; after reading, a false flag means the element was
        /// absent, not that the value was false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ZeroFeedbackScore { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ZeroFeedbackScoreSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class BuyerType {
        /// <summary>
        /// ShippingAddress is the only member, so a BuyerType with a null address still writes an
        /// empty element when its container writes it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AddressType ShippingAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CalculatedShippingRateType {
        /// <summary>
        /// The two handling-cost members are AmountType references left out when null, while
        /// MeasurementUnit, ShippingIrregular and ShippingPackage are value types that need their
        /// flags set to be written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType InternationalPackagingHandlingCosts { get; set; }
        /// <summary>
        /// MeasurementUnit takes MeasurementSystemCodeType, the same enum used by
        /// ShipPackageDetailsType.MeasurementUnit.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MeasurementSystemCodeType MeasurementUnit { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MeasurementUnitSpecified { get; set; }
        /// <summary>
        /// OriginatingPostalCode is a string, so its text is kept exactly, including leading zeros.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string OriginatingPostalCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType PackagingHandlingCosts { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ShippingIrregular { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingIrregularSpecified { get; set; }
        /// <summary>
        /// ShippingPackage uses ShippingPackageCodeType, the enum shared with
        /// ShippingPackageDetailsType and ShippingServicePackageDetailsType.Name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingPackageCodeType ShippingPackage { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingPackageSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CategoryFeatureType {
        /// <summary>
        /// Each feature here is a pair of the value and a bool named after it plus Specified; the
        /// serializer writes a feature only when its flag is true and sets the flag for each
        /// feature element it reads. After reading, a false flag therefore means the element was
        /// absent, not that the feature is off. CategoryID is a string and has no flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CategoryID { get; set; }
        /// <summary>
        /// AdFormatEnabled is an enum feature; its XML name and the valid values come from
        /// AdFormatEnabledCodeType, and text matching none of them makes deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AdFormatEnabledCodeType AdFormatEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AdFormatEnabledSpecified { get; set; }
        /// <summary>
        /// AttributeConversionEnabled follows the same enum-plus-flag rule as AdFormatEnabled.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AttributeConversionEnabledCodeType AttributeConversionEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AttributeConversionEnabledSpecified { get; set; }
        /// <summary>
        /// The BestOffer group of bools from here to BestOfferEnabledSpecified are independent
        /// flags; setting one pair does not cause any other in the group to be written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferCounterEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferCounterEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferEnabledSpecified { get; set; }
        /// <summary>
        /// BuyerGuaranteeEnabled is written only with BuyerGuaranteeEnabledSpecified set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool BuyerGuaranteeEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BuyerGuaranteeEnabledSpecified { get; set; }
        /// <summary>
        /// The ClassifiedAd group runs down to ClassifiedAdStreetCountSpecified; its bool, enum and
        /// int members each carry their own Specified flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdAutoDeclineEnabledSpecified { get; set; }
        /// <summary>
        /// ClassifiedAdBestOfferEnabled uses ClassifiedAdBestOfferEnabledCodeType, the same enum
        /// used by eBayMotorsProBestOfferEnabled and LocalMarketBestOfferEnabled.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdBestOfferEnabledCodeType ClassifiedAdBestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdBestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdCompanyNameEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdCompanyNameEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdContactByAddressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdContactByAddressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdContactByEmailEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdContactByEmailEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdContactByPhoneEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdContactByPhoneEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdCounterOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdCounterOfferEnabledSpecified { get; set; }
        /// <summary>
        /// ClassifiedAdPaymentMethodEnabled shares ClassifiedAdPaymentMethodEnabledCodeType with
        /// the two PaymentMethodCheckOutEnabled members further down.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdPaymentMethodEnabledCodeType ClassifiedAdPaymentMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdPaymentMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdPayPerLeadEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdPayPerLeadEnabledSpecified { get; set; }
        /// <summary>
        /// ClassifiedAdPhoneCount is an int count; without its flag it is not sent, and after
        /// reading, 0 with the flag false means no element arrived.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ClassifiedAdPhoneCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdPhoneCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdShippingMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdShippingMethodEnabledSpecified { get; set; }
        /// <summary>
        /// ClassifiedAdStreetCount follows the same int-plus-flag rule as ClassifiedAdPhoneCount.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ClassifiedAdStreetCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdStreetCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CombinedFixedPriceTreatmentEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CombinedFixedPriceTreatmentEnabledSpecified { get; set; }
        /// <summary>
        /// CompatibleVehicleType is a string and so, unlike its neighbours, has no flag; null
        /// leaves it out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CompatibleVehicleType { get; set; }
        /// <summary>
        /// ConditionEnabled is an enum gated by ConditionEnabledSpecified, while ConditionValues
        /// right after it is a nested object written whenever non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ConditionEnabledCodeType ConditionEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ConditionEnabledSpecified { get; set; }
        /// <summary>
        /// ConditionValues nests a help URL string and a Condition array written as repeated
        /// Condition elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ConditionValuesType ConditionValues { get; set; }
        /// <summary>
        /// The three CrossBorderTrade bools are independent pairs, one per region named in the
        /// member, each needing its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool CrossBorderTradeAustraliaEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CrossBorderTradeAustraliaEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CrossBorderTradeGBEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CrossBorderTradeGBEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CrossBorderTradeNorthAmericaEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CrossBorderTradeNorthAmericaEnabledSpecified { get; set; }
        /// <summary>
        /// DepositSupported is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DepositSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DepositSupportedSpecified { get; set; }
        /// <summary>
        /// DutchBINEnabled is a flagged bool; the name is used as it stands for the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DutchBINEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DutchBINEnabledSpecified { get; set; }
        /// <summary>
        /// EANIdentifierEnabled is one of three identifier bools, with ISBNIdentifierEnabled and
        /// UPCIdentifierEnabled further down, each gated separately.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool EANIdentifierEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EANIdentifierEnabledSpecified { get; set; }
        /// <summary>
        /// The eBayMotorsPro group repeats the ClassifiedAd pattern with its own members down to
        /// eBayMotorsProStreetCountSpecified; values set in one group are not copied to the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AdFormatEnabledCodeType eBayMotorsProAdFormatEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProAdFormatEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdBestOfferEnabledCodeType eBayMotorsProBestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProBestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProCompanyNameEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProCompanyNameEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProContactByAddressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProContactByAddressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProContactByEmailEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProContactByEmailEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProContactByPhoneEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProContactByPhoneEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProCounterOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProCounterOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdPaymentMethodEnabledCodeType eBayMotorsProPaymentMethodCheckOutEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProPaymentMethodCheckOutEnabledSpecified { get; set; }
        /// <summary>
        /// eBayMotorsProPhoneCount and eBayMotorsProStreetCount are ints that go out only with
        /// their flags set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int eBayMotorsProPhoneCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProPhoneCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProSellerContactDetailsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProSellerContactDetailsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProShippingMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProShippingMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int eBayMotorsProStreetCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProStreetCountSpecified { get; set; }
        /// <summary>
        /// The three Express members are flagged bools written independently of one another.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpressConditionRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpressConditionRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpressPicturesRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpressPicturesRequiredSpecified { get; set; }
        /// <summary>
        /// FreeGalleryPlusEnabled and FreePicturePackEnabled are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool FreeGalleryPlusEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FreeGalleryPlusEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool FreePicturePackEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FreePicturePackEnabledSpecified { get; set; }
        /// <summary>
        /// GalleryFeaturedDurations nests a type whose Duration string array is written as repeated
        /// Duration elements; being a reference, it has no flag and is left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingEnhancementDurationReferenceType GalleryFeaturedDurations { get; set; }
        /// <summary>
        /// GlobalShippingEnabled is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool GlobalShippingEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GlobalShippingEnabledSpecified { get; set; }
        /// <summary>
        /// Group1 to Group3 MaxFlatShippingCost are three AmountType references, each written with
        /// its own currencyID attribute when non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Group1MaxFlatShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Group2MaxFlatShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Group3MaxFlatShippingCost { get; set; }
        /// <summary>
        /// HandlingTimeEnabled and HomePageFeaturedEnabled are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool HandlingTimeEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HandlingTimeEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool HomePageFeaturedEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HomePageFeaturedEnabledSpecified { get; set; }
        /// <summary>
        /// INEscrowWorkflowTimeline is an enum feature gated by its flag; the name is used as it
        /// stands.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public INEscrowWorkflowTimelineCodeType INEscrowWorkflowTimeline { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool INEscrowWorkflowTimelineSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ISBNIdentifierEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ISBNIdentifierEnabledSpecified { get; set; }
        /// <summary>
        /// ItemCompatibilityEnabled and ItemSpecificsEnabled are enum features each gated by its
        /// own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemCompatibilityEnabledCodeType ItemCompatibilityEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ItemCompatibilityEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ItemSpecificsEnabledCodeType ItemSpecificsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ItemSpecificsEnabledSpecified { get; set; }
        /// <summary>
        /// Each entry becomes its own ListingDuration element carrying a type attribute and an int
        /// as text, so an entry with Value 7 and its type set gives one ListingDuration element
        /// with a type attribute and text 7, and an entry whose typeSpecified is false is written
        /// without the attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingDurationReferenceType[] ListingDuration { get; set; }
        /// <summary>
        /// The LocalMarket group repeats the ClassifiedAd pattern plus three subscription bools,
        /// down to LocalMarketStreetCountSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AdFormatEnabledCodeType LocalMarketAdFormatEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketAdFormatEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdBestOfferEnabledCodeType LocalMarketBestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketBestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketCompanyNameEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketCompanyNameEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketContactByAddressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketContactByAddressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketContactByEmailEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketContactByEmailEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketContactByPhoneEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketContactByPhoneEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketCounterOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketCounterOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketNonSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketNonSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdPaymentMethodEnabledCodeType LocalMarketPaymentMethodCheckOutEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketPaymentMethodCheckOutEnabledSpecified { get; set; }
        /// <summary>
        /// LocalMarketPhoneCount is an int count written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int LocalMarketPhoneCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketPhoneCountSpecified { get; set; }
        /// <summary>
        /// LocalMarketPremiumSubscription, LocalMarketRegularSubscription and
        /// LocalMarketSpecialitySubscription are bools, while the PremiumSubscription,
        /// RegularSubscription and SpecialitySubscription members further down are
        /// GeographicExposureCodeType enums; they are separate elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketPremiumSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketPremiumSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketRegularSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketRegularSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketSellerContactDetailsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketSellerContactDetailsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketShippingMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketShippingMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketSpecialitySubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketSpecialitySubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int LocalMarketStreetCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketStreetCountSpecified { get; set; }
        /// <summary>
        /// MaxFlatShippingCost is an AmountType and needs no flag; null leaves it out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType MaxFlatShippingCost { get; set; }
        /// <summary>
        /// MaxGranularFitmentCount, MaxItemCompatibility and MinItemCompatibility are ints, each
        /// written only with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxGranularFitmentCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxGranularFitmentCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxItemCompatibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxItemCompatibilitySpecified { get; set; }
        /// <summary>
        /// MinimumReservePrice is a bare double, not an AmountType, so it carries no currencyID
        /// attribute; a value of 0.99 is written as plain text 0.99 when its flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public double MinimumReservePrice { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumReservePriceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MinItemCompatibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinItemCompatibilitySpecified { get; set; }
        /// <summary>
        /// NonSubscription is a GeographicExposureCodeType enum gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType NonSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool NonSubscriptionSpecified { get; set; }
        /// <summary>
        /// PaisaPayFullEscrowEnabled is a flagged bool; the name is used as it stands.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool PaisaPayFullEscrowEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaisaPayFullEscrowEnabledSpecified { get; set; }
        /// <summary>
        /// PaymentMethod is an enum array written as repeated PaymentMethod elements with no
        /// wrapper; it has no flag, and null or empty writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType[] PaymentMethod { get; set; }
        /// <summary>
        /// PaymentOptionsGroup and the three ProfileCategoryGroup members are enums, each gated by
        /// its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaymentOptionsGroupEnabledCodeType PaymentOptionsGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentOptionsGroupSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProfileCategoryGroupCodeType PaymentProfileCategoryGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentProfileCategoryGroupSpecified { get; set; }
        /// <summary>
        /// The three PayPal bools are independent flagged pairs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPalBuyerProtectionEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalBuyerProtectionEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPalRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPalRequiredForStoreOwner { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalRequiredForStoreOwnerSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType PremiumSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PremiumSubscriptionSpecified { get; set; }
        /// <summary>
        /// ProductCreationEnabled is an enum feature gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ProductCreationEnabledCodeType ProductCreationEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProductCreationEnabledSpecified { get; set; }
        /// <summary>
        /// ProPackEnabled and ProPackPlusEnabled are separate flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ProPackEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProPackEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ProPackPlusEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProPackPlusEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType RegularSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RegularSubscriptionSpecified { get; set; }
        /// <summary>
        /// ReturnPolicyEnabled is a flagged bool; ReturnPolicyProfileCategoryGroup after it is a
        /// separate enum pair.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReturnPolicyEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReturnPolicyEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProfileCategoryGroupCodeType ReturnPolicyProfileCategoryGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReturnPolicyProfileCategoryGroupSpecified { get; set; }
        /// <summary>
        /// RevisePriceAllowed and ReviseQuantityAllowed are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool RevisePriceAllowed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RevisePriceAllowedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReviseQuantityAllowed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReviseQuantityAllowedSpecified { get; set; }
        /// <summary>
        /// SafePaymentRequired, SellerContactDetailsEnabled and ShippingTermsRequired are flagged
        /// bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool SafePaymentRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SafePaymentRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SellerContactDetailsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SellerContactDetailsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProfileCategoryGroupCodeType ShippingProfileCategoryGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingProfileCategoryGroupSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ShippingTermsRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingTermsRequiredSpecified { get; set; }
        /// <summary>
        /// The two SkypeMe bools are independent flagged pairs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool SkypeMeNonTransactionalEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SkypeMeNonTransactionalEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SkypeMeTransactionalEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SkypeMeTransactionalEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType SpecialitySubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SpecialitySubscriptionSpecified { get; set; }
        /// <summary>
        /// StoreInventoryEnabled is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool StoreInventoryEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StoreInventoryEnabledSpecified { get; set; }
        /// <summary>
        /// StoreOwnerExtendedListingDurations nests a Duration string array written as repeated
        /// Duration elements; it is a reference and is left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public StoreOwnerExtendedListingDurationsType StoreOwnerExtendedListingDurations { get; set; }
        /// <summary>
        /// TransactionConfirmationRequestEnabled is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool TransactionConfirmationRequestEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TransactionConfirmationRequestEnabledSpecified { get; set; }
        /// <summary>
        /// UPCIdentifierEnabled and UserConsentRequired are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool UPCIdentifierEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UPCIdentifierEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool UserConsentRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UserConsentRequiredSpecified { get; set; }
        /// <summary>
        /// ValueCategory and VariationsEnabled are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ValueCategory { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValueCategorySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool VariationsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VariationsEnabledSpecified { get; set; }
        /// <summary>
        /// VINSupported and VRMSupported are flagged bools; the names are used as they stand.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool VINSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VINSupportedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool VRMSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VRMSupportedSpecified { get; set; }
        /// <summary>
        /// ValuePackEnabled ends the feature list; like the rest, it is written only when its flag
        /// is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ValuePackEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValuePackEnabledSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CategoryItemSpecificsType {
        /// <summary>
        /// CategoryID is the only member, a string element left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CategoryID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CategoryMappingType {
        /// <summary>
        /// oldID is written as an XML attribute on this element rather than as a child element, and
        /// is left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()] public string oldID { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()] public string id { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CategoryType {
        /// <summary>
        /// CategoryID and CategoryName are strings; the bools that follow are each written only
        /// with their own Specified flag and have it set when read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CategoryID { get; set; }
        /// <summary>
        /// AutoPayEnabled, B2BVATEnabled and BestOfferEnabled are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool AutoPayEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AutoPayEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool B2BVATEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool B2BVATEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferEnabledSpecified { get; set; }
        /// <summary>
        /// CategoryLevel is an int written only with CategoryLevelSpecified; an unread level stays
        /// 0 with the flag false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int CategoryLevel { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CategoryLevelSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string CategoryName { get; set; }
        /// <summary>
        /// CategoryParentID is a string array written as repeated CategoryParentID elements, so two
        /// entries give two sibling elements with no wrapper; null or empty writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] CategoryParentID { get; set; }
        /// <summary>
        /// CatalogEnabled, Expired and IntlAutosFixedCat are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool CatalogEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CatalogEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool Expired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool IntlAutosFixedCat { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IntlAutosFixedCatSpecified { get; set; }
        /// <summary>
        /// LeafCategory is a flagged bool; after reading, check LeafCategorySpecified before
        /// treating false as meaningful.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool LeafCategory { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LeafCategorySpecified { get; set; }
        /// <summary>
        /// LSD, ORPA and ORRA are bool elements written under exactly those names, each gated by
        /// its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool LSD { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LSDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ORPA { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ORPASpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ORRA { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ORRASpecified { get; set; }
        /// <summary>
        /// SellerGuaranteeEligible and Virtual are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool SellerGuaranteeEligible { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SellerGuaranteeEligibleSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool Virtual { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VirtualSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CharityType {
        /// <summary>
        /// CharityListing is a flagged bool, while CharityID, CharityName and LogoURL are strings
        /// left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool CharityListing { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CharityListingSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string CharityID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string CharityName { get; set; }
        /// <summary>
        /// CharityNumber is an int written only with CharityNumberSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int CharityNumber { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CharityNumberSpecified { get; set; }
        /// <summary>
        /// DonationPercent is a float, so 10.5 is held exactly but fractions such as 0.1 are stored
        /// approximately; XmlConvert writes it in round-trippable text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public float DonationPercent { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DonationPercentSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string LogoURL { get; set; }
        /// <summary>
        /// Status is a CharityStatusCodeType enum gated by StatusSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CharityStatusCodeType Status { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StatusSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CheckoutStatusType {
        /// <summary>
        /// PaymentMethod is a single enum value here, unlike the PaymentMethods arrays on ItemType
        /// and OrderType, and needs PaymentMethodSpecified to be written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType PaymentMethod { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentMethodSpecified { get; set; }
        /// <summary>
        /// Status uses CompleteStatusCodeType, the enum also used by
        /// TransactionStatusType.CompleteStatus.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CompleteStatusCodeType Status { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StatusSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ConditionType {
        /// <summary>
        /// The int element named ID is written only when IDSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IDSpecified { get; set; }
        /// <summary>
        /// DisplayName is a string element left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DisplayName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ConditionValuesType {
        /// <summary>
        /// ConditionHelpURL is a string; Condition is an array written as repeated Condition
        /// elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ConditionHelpURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ConditionType[] Condition { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CountryDetailsType {
        /// <summary>
        /// Detail records like this one share a shape: Description, a code, DetailVersion and
        /// UpdateTime. Country is an enum and UpdateTime a DateTime, neither with a flag, so both
        /// are always written, the first as the enum's zero member and the second as
        /// DateTime.MinValue when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CountryCodeType Country { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CurrencyDetailsType {
        /// <summary>
        /// Same shape as CountryDetailsType, with a CurrencyCodeType instead of a country; Currency
        /// and UpdateTime are always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CurrencyCodeType Currency { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class DescriptionTemplateType {
        /// <summary>
        /// ID and GroupID are ints each gated by its own flag; ImageURL, Name and TemplateXML are
        /// strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int GroupID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GroupIDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ImageURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Name { get; set; }
        /// <summary>
        /// TemplateXML is an ordinary string element, so markup in it is escaped as text on write,
        /// with &lt; becoming &amp;lt;, rather than embedded as child elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string TemplateXML { get; set; }
        /// <summary>
        /// Type is a DescriptionTemplateCodeType enum gated by TypeSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DescriptionTemplateCodeType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class DispatchTimeMaxDetailsType {
        /// <summary>
        /// DispatchTimeMax is an int with no flag, so it is always written, as 0 when unassigned;
        /// UpdateTime is likewise always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int DispatchTimeMax { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class DisputeFilterCountType {
        /// <summary>
        /// DisputeFilterType is an enum with no flag and is always written, while TotalAvailable is
        /// an int gated by TotalAvailableSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeFilterTypeCodeType DisputeFilterType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int TotalAvailable { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TotalAvailableSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class DisputeMessageType {
        /// <summary>
        /// MessageID is an int with no flag and is always written, while MessageSource and
        /// MessageCreationTime each need their flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MessageID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeMessageSourceCodeType MessageSource { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MessageSourceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime MessageCreationTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MessageCreationTimeSpecified { get; set; }
        /// <summary>
        /// MessageText is a string element; markup characters in it are escaped on write.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string MessageText { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class DisputeResolutionType {
        /// <summary>
        /// All three members are value types, each written only with its own flag, so an instance
        /// built without setting any flag writes an empty element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeResolutionReasonCodeType DisputeResolutionReason { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeResolutionReasonSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeResolutionRecordTypeCodeType DisputeResolutionRecordType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeResolutionRecordTypeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ResolutionTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ResolutionTimeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class DisputeType {
        /// <summary>
        /// DisputeID, OtherPartyName, OrderLineItemID and TransactionID are strings left out when
        /// null; the enum and DateTime members each need their flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DisputeID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeRecordTypeCodeType DisputeRecordType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeRecordTypeSpecified { get; set; }
        /// <summary>
        /// DisputeState and DisputeStatus are separate enums with separate flags; nothing here
        /// keeps them consistent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeStateCodeType DisputeState { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeStateSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeStatusCodeType DisputeStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public TradingRoleCodeType OtherPartyRole { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OtherPartyRoleSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string OtherPartyName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string OrderLineItemID { get; set; }
        /// <summary>
        /// Item nests a whole ItemType, so all of that class's members and flags apply inside the
        /// Item element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemType Item { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string TransactionID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeReasonCodeType DisputeReason { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeReasonSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeExplanationCodeType DisputeExplanation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeExplanationSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeCreditEligibilityCodeType DisputeCreditEligibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeCreditEligibilitySpecified { get; set; }
        /// <summary>
        /// DisputeCreatedTime and DisputeModifiedTime are DateTimes gated by their flags; read
        /// values keep the Kind implied by the XML text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime DisputeCreatedTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeCreatedTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime DisputeModifiedTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisputeModifiedTimeSpecified { get; set; }
        /// <summary>
        /// DisputeResolution and DisputeMessage are arrays written as repeated elements named after
        /// each property, with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeResolutionType[] DisputeResolution { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public DisputeMessageType[] DisputeMessage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ErrorParameterType {
        /// <summary>
        /// ParamID and Value are plain strings left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ParamID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ErrorType {
        /// <summary>
        /// ErrorParameters is written as repeated ErrorParameters elements, one per parameter;
        /// LongMessage is a string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ErrorParameterType[] ErrorParameters { get; set; }
        /// <summary>
        /// SeverityCode is an enum gated by SeverityCodeSpecified; after reading, a false flag
        /// means no severity arrived and the value is just the enum's zero member.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SeverityCodeType SeverityCode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SeverityCodeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string LongMessage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ExcludeShippingLocationDetailsType {
        /// <summary>
        /// All members are strings except UpdateTime, which has no flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Location { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Region { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class FeatureDefinitionsType {
        /// <summary>
        /// ListingDurations nests a type whose ListingDuration array is written as repeated
        /// elements, each with a durationSetID attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingDurationDefinitionsType ListingDurations { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class FeatureEligibilityType {
        /// <summary>
        /// Four flagged bools; a false flag after reading means the element was absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool QualifiedForAuctionOneDayDuration { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QualifiedForAuctionOneDayDurationSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool QualifiesForBuyItNow { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QualifiesForBuyItNowSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool QualifiesForBuyItNowMultiple { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QualifiesForBuyItNowMultipleSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool QualifiesForVariations { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QualifiesForVariationsSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class FeedbackDetailType {
        /// <summary>
        /// Role and CommentType are enums each gated by its own flag; CommentText and
        /// OrderLineItemID are strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public TradingRoleCodeType Role { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RoleSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string CommentText { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CommentTypeCodeType CommentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CommentTypeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string OrderLineItemID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class FeedbackInfoType {
        /// <summary>
        /// CommentText is a string and CommentType an enum gated by its flag; TransactionType uses
        /// this class for both FeedbackLeft and FeedbackReceived.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CommentText { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CommentTypeCodeType CommentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CommentTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class InternationalShippingServiceOptionsType {
        /// <summary>
        /// ShippingServicePriority is an int written only with its flag; ShippingService is a
        /// string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingServicePriority { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingServicePrioritySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingService { get; set; }
        /// <summary>
        /// The three AmountType members each carry their own currencyID attribute and are left out
        /// when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingServiceCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingServiceAdditionalCost { get; set; }
        /// <summary>
        /// ShipToLocation is a string array written as repeated ShipToLocation elements, so two
        /// locations give two sibling elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] ShipToLocation { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingInsuranceCost { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemBestOffersType {
        /// <summary>
        /// XmlArray with XmlArrayItem writes a BestOfferArray wrapper whose children are BestOffer
        /// elements; a null array writes no wrapper, an empty one writes an empty wrapper, and
        /// IsNullable=false means no xsi:nil placeholder is written for an item.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("BestOffer", IsNullable=false)] public BestOfferType[] BestOfferArray { get; set; }
        /// <summary>
        /// Item nests an ItemType next to the offers array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemType Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemCompatibilityListType {
        /// <summary>
        /// Compatibility is written as repeated Compatibility elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemCompatibilityType[] Compatibility { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemCompatibilityType {
        /// <summary>
        /// CompatibilityNotes is a string; NameValueList is written as repeated NameValueList
        /// elements, each with its own Name and Value children.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CompatibilityNotes { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public NameValueListType[] NameValueList { get; set; }
        /// <summary>
        /// Delete is a bool written only with DeleteSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool Delete { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DeleteSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemListCustomizationType {
        /// <summary>
        /// Include and IncludeNotes are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool Include { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool IncludeNotes { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeNotesSpecified { get; set; }
        /// <summary>
        /// Pagination nests a PaginationType with its own flagged PageNumber and EntriesPerPage.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginationType Pagination { get; set; }
        /// <summary>
        /// Sort is an enum gated by SortSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemSortTypeCodeType Sort { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SortSpecified { get; set; }
        /// <summary>
        /// DurationInDays is an int written only with DurationInDaysSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int DurationInDays { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DurationInDaysSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemPolicyViolationType {
        /// <summary>
        /// PolicyID is a long, so values beyond 2147483647 parse without overflow; it is written
        /// only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long PolicyID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PolicyIDSpecified { get; set; }
        /// <summary>
        /// PolicyText is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string PolicyText { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemSpecificDetailsType {
        /// <summary>
        /// MaxCharactersPerName, MaxCharactersPerValue and MaxItemSpecificsPerItem are ints each
        /// gated by a flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxCharactersPerName { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxCharactersPerNameSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxCharactersPerValue { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxCharactersPerValueSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxItemSpecificsPerItem { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxItemSpecificsPerItemSpecified { get; set; }
        /// <summary>
        /// MaxValuesPerName has no flag, so it is always written, as 0 when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxValuesPerName { get; set; }
        /// <summary>
        /// DetailVersion is a string; UpdateTime has no flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ItemType {
        /// <summary>
        /// Title, SubTitle, Description and SKU are strings left out when null; most value-type
        /// members further down come with Specified flags, while a few, such as ScheduleTime and
        /// CategoryMappingAllowed, have none and are written every time an item is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Title { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string SubTitle { get; set; }
        /// <summary>
        /// Description is a string element, so HTML placed in it is escaped as text on write, with
        /// &lt; becoming &amp;lt;.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string SKU { get; set; }
        /// <summary>
        /// LotSize is an int written only with LotSizeSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int LotSize { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LotSizeSpecified { get; set; }
        /// <summary>
        /// ShippingPackageDetails is typed as ShipPackageDetailsType, not
        /// ShippingPackageDetailsType; the element name comes from the property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShipPackageDetailsType ShippingPackageDetails { get; set; }
        /// <summary>
        /// ProductListingDetails nests the product identifiers and the BrandMPN pair.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ProductListingDetailsType ProductListingDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ConditionDescription { get; set; }
        /// <summary>
        /// ItemID is a string, so identifiers keep their exact text and leading zeros.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ItemID { get; set; }
        /// <summary>
        /// Seller nests a UserType, so that class's flags apply inside it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UserType Seller { get; set; }
        /// <summary>
        /// Site is an enum gated by SiteSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SiteCodeType Site { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SiteSpecified { get; set; }
        /// <summary>
        /// Variations nests VariationsType with its Pictures, Variation and VariationSpecificsSet
        /// members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public VariationsType Variations { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public BestOfferDetailsType BestOfferDetails { get; set; }
        /// <summary>
        /// SellingStatus nests the sold quantity, bid count and current price members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SellingStatusType SellingStatus { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public SellerProfilesType SellerProfiles { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ListingDetailsType ListingDetails { get; set; }
        /// <summary>
        /// Currency is an enum gated by CurrencySpecified; it is a separate element from the
        /// currencyID attribute inside each AmountType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CurrencyCodeType Currency { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CurrencySpecified { get; set; }
        /// <summary>
        /// ListingType is an enum gated by ListingTypeSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingTypeCodeType ListingType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ListingTypeSpecified { get; set; }
        /// <summary>
        /// StartPrice, BuyItNowPrice and ReservePrice are AmountType references, each carrying its
        /// own currencyID attribute and left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType StartPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType BuyItNowPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ReservePrice { get; set; }
        /// <summary>
        /// Quantity is written only with QuantitySpecified; assigning 5 without the flag sends no
        /// Quantity element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QuantitySpecified { get; set; }
        /// <summary>
        /// ListingDuration is a plain string here, unlike the ListingDurationReferenceType arrays
        /// in the feature classes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ListingDuration { get; set; }
        /// <summary>
        /// PrivateListing is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool PrivateListing { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PrivateListingSpecified { get; set; }
        /// <summary>
        /// Country is an enum gated by CountrySpecified, while Location and PostalCode are strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CountryCodeType Country { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CountrySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Location { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string PostalCode { get; set; }
        /// <summary>
        /// ShippingDetails nests the shipping options, tax and insurance members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingDetailsType ShippingDetails { get; set; }
        /// <summary>
        /// PrimaryCategory, SecondaryCategory and FreeAddedCategory are separate CategoryType
        /// references, each left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CategoryType PrimaryCategory { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CategoryType SecondaryCategory { get; set; }
        /// <summary>
        /// Storefront nests StorefrontType, whose two long category members have no flags and are
        /// always written inside it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public StorefrontType Storefront { get; set; }
        /// <summary>
        /// ConditionID is an int written only with ConditionIDSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ConditionID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ConditionIDSpecified { get; set; }
        /// <summary>
        /// ListingDesigner nests its LayoutID, OptimalPictureSize and ThemeID with their own flags.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingDesignerType ListingDesigner { get; set; }
        /// <summary>
        /// HitCounter is an enum gated by HitCounterSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public HitCounterCodeType HitCounter { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HitCounterSpecified { get; set; }
        /// <summary>
        /// PictureDetails nests the picture URLs and gallery members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PictureDetailsType PictureDetails { get; set; }
        /// <summary>
        /// ItemCompatibilityList nests repeated Compatibility elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemCompatibilityListType ItemCompatibilityList { get; set; }
        /// <summary>
        /// ReturnPolicy nests ReturnPolicyType, whose members are all strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ReturnPolicyType ReturnPolicy { get; set; }
        /// <summary>
        /// BuyerRequirementDetails nests the buyer requirement members and their flags.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerRequirementDetailsType BuyerRequirementDetails { get; set; }
        /// <summary>
        /// Charity nests CharityType with its own flagged members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CharityType Charity { get; set; }
        /// <summary>
        /// Written as an ItemSpecifics wrapper holding NameValueList children; a Color entry with
        /// values Red and Blue becomes one NameValueList with a Name element and two Value
        /// elements. A null array writes no wrapper, an empty one an empty wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("NameValueList", IsNullable=false)] public NameValueListType[] ItemSpecifics { get; set; }
        /// <summary>
        /// ShipToLocations is a string array written as repeated ShipToLocations elements with no
        /// wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] ShipToLocations { get; set; }
        /// <summary>
        /// AutoPay is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool AutoPay { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AutoPaySpecified { get; set; }
        /// <summary>
        /// BiddingDetails nests a single MaxBid amount.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BiddingDetailsType BiddingDetails { get; set; }
        /// <summary>
        /// BuyerResponsibleForShipping is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool BuyerResponsibleForShipping { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BuyerResponsibleForShippingSpecified { get; set; }
        /// <summary>
        /// CategoryBasedAttributesPrefill and CategoryMappingAllowed have no flags, so both are
        /// always written, as false when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool CategoryBasedAttributesPrefill { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CategoryMappingAllowed { get; set; }
        /// <summary>
        /// ConditionDisplayName is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ConditionDisplayName { get; set; }
        /// <summary>
        /// DisableBuyerRequirements is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DisableBuyerRequirements { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DisableBuyerRequirementsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CategoryType FreeAddedCategory { get; set; }
        /// <summary>
        /// GetItFast is a flagged bool; GiftIcon is an int gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool GetItFast { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GetItFastSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int GiftIcon { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GiftIconSpecified { get; set; }
        /// <summary>
        /// HitCount is a long written only with HitCountSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long HitCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HitCountSpecified { get; set; }
        /// <summary>
        /// IntegratedMerchantCreditCardEnabled is a flagged bool here, while the member of the same
        /// name in TransactionStatusType has no flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool IntegratedMerchantCreditCardEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IntegratedMerchantCreditCardEnabledSpecified { get; set; }
        /// <summary>
        /// ItemPolicyViolation nests a long PolicyID and a PolicyText string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemPolicyViolationType ItemPolicyViolation { get; set; }
        /// <summary>
        /// ListingCheckoutRedirectPreference nests two string members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingCheckoutRedirectPreferenceType ListingCheckoutRedirectPreference { get; set; }
        /// <summary>
        /// DispatchTimeMax is an int written only with DispatchTimeMaxSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int DispatchTimeMax { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DispatchTimeMaxSpecified { get; set; }
        /// <summary>
        /// ListingEnhancement is an enum array written as repeated ListingEnhancement elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingEnhancementsCodeType[] ListingEnhancement { get; set; }
        /// <summary>
        /// ListingSubtype2 is an enum gated by ListingSubtype2Specified; the name is used as it
        /// stands.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingSubtypeCodeType ListingSubtype2 { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ListingSubtype2Specified { get; set; }
        /// <summary>
        /// PaymentMethods is an enum array written as repeated PaymentMethods elements with no
        /// wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType[] PaymentMethods { get; set; }
        /// <summary>
        /// PayPalEmailAddress is a string element left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string PayPalEmailAddress { get; set; }
        /// <summary>
        /// ScheduleTime has no flag, so it is always written, as DateTime.MinValue when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ScheduleTime { get; set; }
        /// <summary>
        /// ThirdPartyCheckoutIntegration is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ThirdPartyCheckoutIntegration { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ThirdPartyCheckoutIntegrationSpecified { get; set; }
        /// <summary>
        /// TotalQuestionCount and WatchCount are longs, each written only with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long TotalQuestionCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TotalQuestionCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public long WatchCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool WatchCountSpecified { get; set; }
        /// <summary>
        /// HideFromSearch is a flagged bool, and ReasonHideFromSearch is a separate enum pair;
        /// nothing here ties the two together.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool HideFromSearch { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HideFromSearchSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ReasonHideFromSearchCodeType ReasonHideFromSearch { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReasonHideFromSearchSpecified { get; set; }
        /// <summary>
        /// RelistParentID is a long written only with RelistParentIDSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long RelistParentID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RelistParentIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingCheckoutRedirectPreferenceType {
        /// <summary>
        /// Two string elements, each left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ProStoresStoreName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string SellerThirdPartyUsername { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingDesignerType {
        /// <summary>
        /// LayoutID and ThemeID are ints and OptimalPictureSize a bool, each written only with its
        /// own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int LayoutID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LayoutIDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool OptimalPictureSize { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OptimalPictureSizeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int ThemeID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ThemeIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingDetailsType {
        /// <summary>
        /// Adult, BindingAuction and CheckoutEnabled are flagged bools; BestOfferAutoAcceptPrice is
        /// an AmountType with no flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool Adult { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AdultSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType BestOfferAutoAcceptPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BindingAuction { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BindingAuctionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CheckoutEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CheckoutEnabledSpecified { get; set; }
        /// <summary>
        /// EndTime and StartTime are DateTimes written only with their flags; nothing in this class
        /// checks their order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime EndTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EndTimeSpecified { get; set; }
        /// <summary>
        /// HasPublicMessages, HasReservePrice and HasUnansweredQuestions are independent flagged
        /// bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool HasPublicMessages { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HasPublicMessagesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool HasReservePrice { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HasReservePriceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool HasUnansweredQuestions { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HasUnansweredQuestionsSpecified { get; set; }
        /// <summary>
        /// MinimumBestOfferPrice is an AmountType left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType MinimumBestOfferPrice { get; set; }
        /// <summary>
        /// PayPerLeadEnabled is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPerLeadEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPerLeadEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime StartTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StartTimeSpecified { get; set; }
        /// <summary>
        /// ViewItemURL and SecondChanceOriginalItemID are strings; URL text is escaped as needed on
        /// write.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ViewItemURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string SecondChanceOriginalItemID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingDurationDefinitionType {
        /// <summary>
        /// Duration is a string array written as repeated Duration elements under this element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] Duration { get; set; }
        /// <summary>
        /// durationSetID is written as an XML attribute of this element, not a child, and only when
        /// durationSetIDSpecified is true; an entry with set 3 and two durations gives one element
        /// with durationSetID 3 and two Duration children.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()] public int durationSetID { get; set; }
        /// <summary>
        /// The Specified convention applies to attributes as well as elements, so this flag decides
        /// whether the durationSetID attribute appears.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool durationSetIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingDurationDefinitionsType {
        /// <summary>
        /// ListingDuration is written as repeated ListingDuration elements, each a
        /// ListingDurationDefinitionType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingDurationDefinitionType[] ListingDuration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingDurationReferenceType {
        /// <summary>
        /// type is written as an XML attribute and only when typeSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()] public ListingTypeCodeType type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool typeSpecified { get; set; }
        /// <summary>
        /// XmlText makes this int the element's text, so an instance with Value 30 and no type
        /// writes an element whose only content is 30.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()] public int Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingEnhancementDurationReferenceType {
        /// <summary>
        /// Duration is a string array written as repeated Duration elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] Duration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingFeatureDetailsType {
        /// <summary>
        /// BoldTitle, Border, FeaturedFirst, FeaturedPlus, Highlight, HomePageFeatured and ProPack
        /// are enums each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BoldTitleCodeType BoldTitle { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BoldTitleSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public BorderCodeType Border { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BorderSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public FeaturedFirstCodeType FeaturedFirst { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FeaturedFirstSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public FeaturedPlusCodeType FeaturedPlus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FeaturedPlusSpecified { get; set; }
        /// <summary>
        /// GiftIcon has no flag, so it is always written, as the enum's zero member when
        /// unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public GiftIconCodeType GiftIcon { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public HighlightCodeType Highlight { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HighlightSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public HomePageFeaturedCodeType HomePageFeatured { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HomePageFeaturedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProPackCodeType ProPack { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProPackSpecified { get; set; }
        /// <summary>
        /// DetailVersion is a string; UpdateTime has no flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ListingStartPriceDetailsType {
        /// <summary>
        /// ListingType has no flag here and is always written; MinBuyItNowPricePercent is a float
        /// gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ListingTypeCodeType ListingType { get; set; }
        /// <summary>
        /// A float, so values such as 30.5 are held exactly while fractions like 0.1 are
        /// approximate; XmlConvert writes round-trippable text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public float MinBuyItNowPricePercent { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinBuyItNowPricePercentSpecified { get; set; }
        /// <summary>
        /// StartPrice is an AmountType left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType StartPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MaximumItemRequirementsType {
        /// <summary>
        /// MaximumItemCount and MinimumFeedbackScore are ints, each written only with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MaximumItemCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaximumItemCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MinimumFeedbackScore { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumFeedbackScoreSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MaximumUnpaidItemStrikesInfoType {
        /// <summary>
        /// Count is an int and Period an enum, each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int Count { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PeriodCodeType Period { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PeriodSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MeasureType {
        /// <summary>
        /// XmlText makes the decimal the element's text, so a length of 12.5 writes an element
        /// whose content is 12.5; this class has no unit attribute, and the unit lives in
        /// ShipPackageDetailsType.MeasurementUnit.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()] public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MultiLegShipmentType {
        /// <summary>
        /// ShipToAddress nests a full AddressType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AddressType ShipToAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MultiLegShippingDetailsType {
        /// <summary>
        /// SellerShipmentToLogisticsProvider nests a MultiLegShipmentType, which in turn holds one
        /// address.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MultiLegShipmentType SellerShipmentToLogisticsProvider { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MyMessagesFolderType {
        /// <summary>
        /// FolderID is a long written only with FolderIDSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long FolderID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FolderIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MyMessagesMessageType {
        /// <summary>
        /// MessageID, Content, ItemID, ItemTitle, RecipientUserID, Sender, Subject and Text are
        /// strings left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string MessageID { get; set; }
        /// <summary>
        /// Content and Text are separate string elements; both are escaped as plain text on write.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Content { get; set; }
        /// <summary>
        /// ExpirationDate, ItemEndTime and ReceiveDate are DateTimes each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ExpirationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpirationDateSpecified { get; set; }
        /// <summary>
        /// Flagged, HighPriority, Read and Replied are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool Flagged { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FlaggedSpecified { get; set; }
        /// <summary>
        /// Folder nests MyMessagesFolderType with its flagged long FolderID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MyMessagesFolderType Folder { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool HighPriority { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HighPrioritySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ItemEndTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ItemEndTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ItemID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ItemTitle { get; set; }
        /// <summary>
        /// ListingStatus is an enum gated by ListingStatusSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingStatusCodeType ListingStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ListingStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool Read { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReadSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ReceiveDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReceiveDateSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string RecipientUserID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool Replied { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RepliedSpecified { get; set; }
        /// <summary>
        /// ResponseDetails nests a single flagged ResponseEnabled bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MyMessagesResponseDetailsType ResponseDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Sender { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Subject { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Text { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MyMessagesResponseDetailsType {
        /// <summary>
        /// ResponseEnabled is the only member and is written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ResponseEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ResponseEnabledSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class NameValueListType {
        /// <summary>
        /// Name is a string and Value a string array written as repeated Value elements, so Name
        /// Size with values S and M gives one Name element followed by two Value elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Name { get; set; }
        /// <summary>
        /// A null or empty Value array writes no Value elements at all, leaving the Name alone.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] Value { get; set; }
        /// <summary>
        /// Source is an enum gated by SourceSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemSpecificSourceCodeType Source { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SourceSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class OfferType {
        /// <summary>
        /// User nests a UserType, and the enum, int, bool and DateTime members each need their own
        /// flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UserType User { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public BidActionCodeType Action { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ActionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CurrencyCodeType Currency { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CurrencySpecified { get; set; }
        /// <summary>
        /// MaxBid, HighestBid and ConvertedPrice are AmountType references each carrying its own
        /// currencyID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType MaxBid { get; set; }
        /// <summary>
        /// Quantity is an int written only with QuantitySpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QuantitySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SecondChanceEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SecondChanceEnabledSpecified { get; set; }
        /// <summary>
        /// TimeBid is a DateTime gated by TimeBidSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime TimeBid { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TimeBidSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType HighestBid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ConvertedPrice { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class OrderTransactionType {
        /// <summary>
        /// Pairs an OrderType and a TransactionType as two child elements; either may be null and
        /// is then left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public OrderType Order { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public TransactionType Transaction { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class OrderType {
        /// <summary>
        /// SellerUserID, BuyerCheckoutMessage, OrderID and BuyerUserID are strings; the enums and
        /// DateTimes use flags except CreatedTime.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string SellerUserID { get; set; }
        /// <summary>
        /// OrderStatus is an enum gated by OrderStatusSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public OrderStatusCodeType OrderStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OrderStatusSpecified { get; set; }
        /// <summary>
        /// AdjustmentAmount, AmountPaid, Subtotal and Total are AmountType references, each with
        /// its own currencyID; this class does not compute any of them from the others.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType AdjustmentAmount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType AmountPaid { get; set; }
        /// <summary>
        /// CheckoutStatus nests its own flagged PaymentMethod and Status.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CheckoutStatusType CheckoutStatus { get; set; }
        /// <summary>
        /// CreatedTime has no flag and is always written, as DateTime.MinValue when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime CreatedTime { get; set; }
        /// <summary>
        /// ShippingServiceSelected nests a single ShippingServiceOptionsType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingServiceOptionsType ShippingServiceSelected { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Subtotal { get; set; }
        /// <summary>
        /// PaidTime and ShippedTime are DateTimes each written only with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime PaidTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaidTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ShippedTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippedTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string BuyerCheckoutMessage { get; set; }
        /// <summary>
        /// ShippingAddress nests a full AddressType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AddressType ShippingAddress { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public MultiLegShippingDetailsType MultiLegShippingDetails { get; set; }
        /// <summary>
        /// Written as a TransactionArray wrapper with Transaction children.
        /// TransactionType.ContainingOrder points back to an OrderType, and XmlSerializer throws on
        /// a circular reference, so an order must not be reachable from its own transactions when
        /// serialized.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Transaction", IsNullable=false)] public TransactionType[] TransactionArray { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string OrderID { get; set; }
        /// <summary>
        /// CreatingUserRole is an enum gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public TradingRoleCodeType CreatingUserRole { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CreatingUserRoleSpecified { get; set; }
        /// <summary>
        /// PaymentMethods is an enum array written as repeated PaymentMethods elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType[] PaymentMethods { get; set; }
        /// <summary>
        /// ShippingDetails nests ShippingDetailsType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingDetailsType ShippingDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Total { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string BuyerUserID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PaginatedItemArrayType {
        /// <summary>
        /// PaginationResult nests the page and entry totals, each gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginationResultType PaginationResult { get; set; }
        /// <summary>
        /// Written as an ItemArray wrapper with Item children; a null array writes no wrapper and
        /// an empty one writes an empty wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)] public ItemType[] ItemArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PaginatedOrderTransactionArrayType {
        /// <summary>
        /// PaginationResult has the same shape as in PaginatedItemArrayType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaginationResultType PaginationResult { get; set; }
        /// <summary>
        /// Written as an OrderTransactionArray wrapper with OrderTransaction children.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("OrderTransaction", IsNullable=false)] public OrderTransactionType[] OrderTransactionArray { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PaginationResultType {
        /// <summary>
        /// TotalNumberOfPages and TotalNumberOfEntries are ints, each written only with its own
        /// flag; after reading, 0 with a false flag means the element was absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int TotalNumberOfPages { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TotalNumberOfPagesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int TotalNumberOfEntries { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TotalNumberOfEntriesSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PaginationType {
        /// <summary>
        /// PageNumber and EntriesPerPage are ints each gated by its own flag, so a request for page
        /// 2 at 50 entries needs both values and both flags set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int PageNumber { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PageNumberSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int EntriesPerPage { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EntriesPerPageSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PaymentOptionDetailsType {
        /// <summary>
        /// PaymentOption is an enum gated by its flag, while UpdateTime has no flag and is always
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType PaymentOption { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentOptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PictureDetailsType {
        /// <summary>
        /// PictureURL is a string array written as repeated PictureURL elements, one per picture.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] PictureURL { get; set; }
        /// <summary>
        /// GalleryDuration and GalleryErrorInfo are strings; GalleryStatus and GalleryType are
        /// enums gated by their flags.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string GalleryDuration { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string GalleryErrorInfo { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GalleryStatusCodeType GalleryStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GalleryStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GalleryTypeCodeType GalleryType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GalleryTypeSpecified { get; set; }
        /// <summary>
        /// GalleryURL is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string GalleryURL { get; set; }
        /// <summary>
        /// PhotoDisplay and PictureSource are enums each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PhotoDisplayCodeType PhotoDisplay { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PhotoDisplaySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PictureSourceCodeType PictureSource { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PictureSourceSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class PicturesType {
        /// <summary>
        /// VariationSpecificPictureSet is written as repeated elements, each holding its own
        /// PictureURL array and a VariationSpecificValue string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public VariationSpecificPictureSetType[] VariationSpecificPictureSet { get; set; }
        /// <summary>
        /// VariationSpecificName is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string VariationSpecificName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ProductListingDetailsType {
        /// <summary>
        /// UPC, ISBN, EAN, ProductReferenceID, ProductID, DetailsURL and GTIN are strings, so
        /// identifiers keep their exact digits and leading zeros.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string UPC { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ISBN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string EAN { get; set; }
        /// <summary>
        /// BrandMPN nests the Brand and MPN strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BrandMPNType BrandMPN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ProductReferenceID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ProductID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailsURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string GTIN { get; set; }
        /// <summary>
        /// ListIfNoProduct, IncludePrefilledItemInformation and IncludeStockPhotoURL are
        /// independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ListIfNoProduct { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ListIfNoProductSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool IncludePrefilledItemInformation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludePrefilledItemInformationSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool IncludeStockPhotoURL { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IncludeStockPhotoURLSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RecoupmentPolicyDetailsType {
        /// <summary>
        /// Two flagged bools plus DetailVersion and UpdateTime, the latter always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool EnforcedOnListingSite { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EnforcedOnListingSiteSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool EnforcedOnRegistrationSite { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EnforcedOnRegistrationSiteSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RefundDetailsType {
        /// <summary>
        /// RefundOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string RefundOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RegionDetailsType {
        /// <summary>
        /// Description, RegionID and DetailVersion are strings; UpdateTime has no flag and is
        /// always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string RegionID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RegionOfOriginDetailsType {
        /// <summary>
        /// Same shape as RegionDetailsType, with RegionOfOrigin in place of RegionID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string RegionOfOrigin { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RestockingFeeValueDetailsType {
        /// <summary>
        /// RestockingFeeValueOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string RestockingFeeValueOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReturnPolicyDetailsType {
        /// <summary>
        /// Refund, ReturnsWithin and ReturnsAccepted are arrays written as repeated elements named
        /// after each property, one per option.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public RefundDetailsType[] Refund { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ReturnsWithinDetailsType[] ReturnsWithin { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ReturnsAcceptedDetailsType[] ReturnsAccepted { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool Description { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DescriptionSpecified { get; set; }
        /// <summary>
        /// WarrantyOffered, WarrantyType and WarrantyDuration are arrays written as repeated
        /// elements, each holding one option string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public WarrantyOfferedDetailsType[] WarrantyOffered { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public WarrantyTypeDetailsType[] WarrantyType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public WarrantyDurationDetailsType[] WarrantyDuration { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool EAN { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EANSpecified { get; set; }
        /// <summary>
        /// ShippingCostPaidBy and RestockingFeeValue are arrays written as repeated elements with
        /// no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingCostPaidByDetailsType[] ShippingCostPaidBy { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public RestockingFeeValueDetailsType[] RestockingFeeValue { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReturnPolicyType {
        /// <summary>
        /// Every member is a string, so none needs a flag and any can be omitted by leaving it
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string RefundOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ReturnsAcceptedOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ReturnsWithinOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingCostPaidByOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string WarrantyDurationOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string WarrantyOfferedOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string WarrantyTypeOption { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string RestockingFeeValueOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReturnsAcceptedDetailsType {
        /// <summary>
        /// ReturnsAcceptedOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ReturnsAcceptedOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ReturnsWithinDetailsType {
        /// <summary>
        /// ReturnsWithinOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ReturnsWithinOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SalesTaxType {
        /// <summary>
        /// SalesTaxPercent is a float gated by its flag, so 8.25 is held exactly while fractions
        /// like 0.1 are approximate.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public float SalesTaxPercent { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SalesTaxPercentSpecified { get; set; }
        /// <summary>
        /// SalesTaxState is a string; ShippingIncludedInTax is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string SalesTaxState { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ShippingIncludedInTax { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingIncludedInTaxSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellerPaymentProfileType {
        /// <summary>
        /// PaymentProfileID is a long written only with PaymentProfileIDSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long PaymentProfileID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentProfileIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellerProfilePreferencesType {
        /// <summary>
        /// SellerProfileOptedIn is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool SellerProfileOptedIn { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SellerProfileOptedInSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellerProfilesType {
        /// <summary>
        /// The three profile references are independent and each is left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SellerPaymentProfileType SellerPaymentProfile { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public SellerReturnProfileType SellerReturnProfile { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public SellerShippingProfileType SellerShippingProfile { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellerReturnProfileType {
        /// <summary>
        /// ReturnProfileID is a long written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long ReturnProfileID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReturnProfileIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellerShippingProfileType {
        /// <summary>
        /// ShippingProfileID is a long written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long ShippingProfileID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingProfileIDSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellerType {
        /// <summary>
        /// DomesticRateTable, StoreOwner and TopRatedSeller are flagged bools; StoreSite is an enum
        /// gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DomesticRateTable { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DomesticRateTableSpecified { get; set; }
        /// <summary>
        /// FeatureEligibility nests four flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public FeatureEligibilityType FeatureEligibility { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool StoreOwner { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StoreOwnerSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public SiteCodeType StoreSite { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StoreSiteSpecified { get; set; }
        /// <summary>
        /// StoreURL is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string StoreURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool TopRatedSeller { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TopRatedSellerSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SellingStatusType {
        /// <summary>
        /// QuantitySold, BidCount and LeadCount are ints, each written only with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int QuantitySold { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QuantitySoldSpecified { get; set; }
        /// <summary>
        /// AdminEnded, ReserveMet and SecondChanceEligible are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool AdminEnded { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AdminEndedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int BidCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BidCountSpecified { get; set; }
        /// <summary>
        /// CurrentPrice, ConvertedCurrentPrice and MinimumToBid are AmountType references, each
        /// with its own currencyID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType CurrentPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ConvertedCurrentPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int LeadCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LeadCountSpecified { get; set; }
        /// <summary>
        /// ListingStatus is an enum gated by ListingStatusSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingStatusCodeType ListingStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ListingStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType MinimumToBid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReserveMet { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReserveMetSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SecondChanceEligible { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SecondChanceEligibleSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShipPackageDetailsType {
        /// <summary>
        /// MeasurementUnit is an enum gated by its flag and names the unit for the MeasureType
        /// values below, which carry no unit of their own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MeasurementSystemCodeType MeasurementUnit { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MeasurementUnitSpecified { get; set; }
        /// <summary>
        /// PackageLength, PackageWidth and PackageDepth are MeasureType elements whose decimal
        /// value is their text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MeasureType PackageLength { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public MeasureType PackageWidth { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public MeasureType PackageDepth { get; set; }
        /// <summary>
        /// WeightMajor and WeightMinor are separate MeasureType elements; this class does not
        /// combine them into one weight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public MeasureType WeightMajor { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public MeasureType WeightMinor { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShipmentTrackingDetailsType {
        /// <summary>
        /// ShipmentTrackingNumber and ShippingCarrierUsed are strings left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ShipmentTrackingNumber { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingCarrierUsed { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShipmentType {
        /// <summary>
        /// ShippedTime is a DateTime gated by its flag; ShipmentTrackingDetails is written as
        /// repeated elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime ShippedTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippedTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ShipmentTrackingDetailsType[] ShipmentTrackingDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingCategoryDetailsType {
        /// <summary>
        /// Description, ShippingCategory and DetailVersion are strings; UpdateTime is always
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingCategory { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingCostPaidByDetailsType {
        /// <summary>
        /// ShippingCostPaidByOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingCostPaidByOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingDetailsType {
        /// <summary>
        /// CalculatedShippingRate nests the calculated-rate members; CODCost is an AmountType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CalculatedShippingRateType CalculatedShippingRate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType CODCost { get; set; }
        /// <summary>
        /// ExcludeShipToLocation is a string array written as repeated elements, one per location.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] ExcludeShipToLocation { get; set; }
        /// <summary>
        /// GlobalShipping is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool GlobalShipping { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GlobalShippingSpecified { get; set; }
        /// <summary>
        /// InsuranceDetails and InternationalInsuranceDetails are separate InsuranceDetailsType
        /// references.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public InsuranceDetailsType InsuranceDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public InsuranceDetailsType InternationalInsuranceDetails { get; set; }
        /// <summary>
        /// InternationalPromotionalShippingDiscount and PromotionalShippingDiscount are independent
        /// flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool InternationalPromotionalShippingDiscount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool InternationalPromotionalShippingDiscountSpecified { get; set; }
        /// <summary>
        /// InternationalShippingDiscountProfileID, PaymentInstructions and
        /// ShippingDiscountProfileID are strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string InternationalShippingDiscountProfileID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string PaymentInstructions { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PromotionalShippingDiscount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PromotionalShippingDiscountSpecified { get; set; }
        /// <summary>
        /// SalesTax nests SalesTaxType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SalesTaxType SalesTax { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingDiscountProfileID { get; set; }
        /// <summary>
        /// ShippingType has no flag and is always written, as the enum's zero member when
        /// unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingTypeCodeType ShippingType { get; set; }
        /// <summary>
        /// ShippingServiceOptions is written as repeated ShippingServiceOptions elements, one per
        /// domestic option.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingServiceOptionsType[] ShippingServiceOptions { get; set; }
        /// <summary>
        /// InternationalShippingServiceOption is written as repeated elements under that singular
        /// name, one per option.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public InternationalShippingServiceOptionsType[] InternationalShippingServiceOption { get; set; }
        /// <summary>
        /// ShipmentTrackingDetails is written as repeated elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShipmentTrackingDetailsType[] ShipmentTrackingDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingLocationDetailsType {
        /// <summary>
        /// Same detail-record shape with ShippingLocation as the code string; UpdateTime is always
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingLocation { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingPackageDetailsType {
        /// <summary>
        /// DefaultValue and DimensionsSupported are flagged bools, PackageID an int and
        /// ShippingPackage an enum, each gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool DefaultValue { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DefaultValueSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool DimensionsSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DimensionsSupportedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int PackageID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PackageIDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingPackageCodeType ShippingPackage { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingPackageSpecified { get; set; }
        /// <summary>
        /// DetailVersion is a string and UpdateTime always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingServiceDetailsType {
        /// <summary>
        /// DeprecationDetails is written as repeated DeprecationDetails elements, each an
        /// AnnouncementMessageType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AnnouncementMessageType[] DeprecationDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
        /// <summary>
        /// ShippingServicePackageDetails is written as repeated elements, one per package.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingServicePackageDetailsType[] ShippingServicePackageDetails { get; set; }
        /// <summary>
        /// ShippingServiceID is an int gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingServiceID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingServiceIDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        /// <summary>
        /// ExpeditedService and InternationalService are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpeditedService { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpeditedServiceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool InternationalService { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool InternationalServiceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingService { get; set; }
        /// <summary>
        /// ShippingTimeMax and ShippingTimeMin are ints each written only with its own flag;
        /// nothing here checks that the minimum does not exceed the maximum.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingTimeMax { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingTimeMaxSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingTimeMin { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingTimeMinSpecified { get; set; }
        /// <summary>
        /// ShippingServiceCode is an enum gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingServiceCodeType ShippingServiceCode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingServiceCodeSpecified { get; set; }
        /// <summary>
        /// DimensionsRequired, ValidForSellingFlow, SurchargeApplicable, CODService and
        /// WeightRequired are independent flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DimensionsRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DimensionsRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ValidForSellingFlow { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValidForSellingFlowSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SurchargeApplicable { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SurchargeApplicableSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CODService { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CODServiceSpecified { get; set; }
        /// <summary>
        /// MappedToShippingServiceID is an int gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MappedToShippingServiceID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MappedToShippingServiceIDSpecified { get; set; }
        /// <summary>
        /// CostGroupFlat is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CostGroupFlat { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool WeightRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool WeightRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingCategory { get; set; }
        /// <summary>
        /// ServiceType, ShippingPackage and ShippingCarrier are enum arrays, each written as
        /// repeated elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingTypeCodeType[] ServiceType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingPackageCodeType[] ShippingPackage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingCarrierCodeType[] ShippingCarrier { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingServiceOptionsType {
        /// <summary>
        /// ShippingServicePriority is an int gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingServicePriority { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingServicePrioritySpecified { get; set; }
        /// <summary>
        /// FreeShipping and ExpeditedService are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool FreeShipping { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FreeShippingSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ShippingService { get; set; }
        /// <summary>
        /// ShippingServiceCost, ShippingServiceAdditionalCost, ShippingSurcharge and
        /// ShippingInsuranceCost are AmountType references each with its own currencyID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingServiceCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingServiceAdditionalCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingSurcharge { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpeditedService { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpeditedServiceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ShippingInsuranceCost { get; set; }
        /// <summary>
        /// ShippingTimeMax and ShippingTimeMin are ints each written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingTimeMax { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingTimeMaxSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int ShippingTimeMin { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingTimeMinSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ShippingServicePackageDetailsType {
        /// <summary>
        /// DimensionsRequired is a flagged bool; Name is a ShippingPackageCodeType enum with no
        /// flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DimensionsRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DimensionsRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingPackageCodeType Name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SiteDefaultsType {
        /// <summary>
        /// Carries the same feature pairs as CategoryFeatureType without a CategoryID; each value
        /// goes out only when its Specified flag is true, and reading sets the flag for every
        /// element present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AdFormatEnabledCodeType AdFormatEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AdFormatEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AttributeConversionEnabledCodeType AttributeConversionEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AttributeConversionEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferCounterEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferCounterEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool BuyerGuaranteeEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BuyerGuaranteeEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdBestOfferEnabledCodeType ClassifiedAdBestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdBestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdCompanyNameEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdCompanyNameEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdContactByAddressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdContactByAddressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdContactByEmailEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdContactByEmailEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdContactByPhoneEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdContactByPhoneEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdCounterOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdCounterOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdPaymentMethodEnabledCodeType ClassifiedAdPaymentMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdPaymentMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdPayPerLeadEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdPayPerLeadEnabledSpecified { get; set; }
        /// <summary>
        /// ClassifiedAdPhoneCount is an int count written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int ClassifiedAdPhoneCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdPhoneCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ClassifiedAdShippingMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdShippingMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int ClassifiedAdStreetCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ClassifiedAdStreetCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CombinedFixedPriceTreatmentEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CombinedFixedPriceTreatmentEnabledSpecified { get; set; }
        /// <summary>
        /// CompatibleVehicleType is a string and has no flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string CompatibleVehicleType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ConditionEnabledCodeType ConditionEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ConditionEnabledSpecified { get; set; }
        /// <summary>
        /// ConditionValues nests a help URL and repeated Condition elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ConditionValuesType ConditionValues { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CrossBorderTradeAustraliaEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CrossBorderTradeAustraliaEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CrossBorderTradeGBEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CrossBorderTradeGBEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool CrossBorderTradeNorthAmericaEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CrossBorderTradeNorthAmericaEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool DepositSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DepositSupportedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool DutchBINEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DutchBINEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool EANIdentifierEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool EANIdentifierEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AdFormatEnabledCodeType eBayMotorsProAdFormatEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProAdFormatEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdBestOfferEnabledCodeType eBayMotorsProBestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProBestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProCompanyNameEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProCompanyNameEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProContactByAddressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProContactByAddressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProContactByEmailEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProContactByEmailEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProContactByPhoneEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProContactByPhoneEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProCounterOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProCounterOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdPaymentMethodEnabledCodeType eBayMotorsProPaymentMethodCheckOutEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProPaymentMethodCheckOutEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int eBayMotorsProPhoneCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProPhoneCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProSellerContactDetailsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProSellerContactDetailsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool eBayMotorsProShippingMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProShippingMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int eBayMotorsProStreetCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayMotorsProStreetCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpressConditionRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpressConditionRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ExpressPicturesRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ExpressPicturesRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool FreeGalleryPlusEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FreeGalleryPlusEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool FreePicturePackEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FreePicturePackEnabledSpecified { get; set; }
        /// <summary>
        /// GalleryFeaturedDurations nests a Duration string array written as repeated elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingEnhancementDurationReferenceType GalleryFeaturedDurations { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool GlobalShippingEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GlobalShippingEnabledSpecified { get; set; }
        /// <summary>
        /// Group1 to Group3 MaxFlatShippingCost are AmountType references each with its own
        /// currencyID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Group1MaxFlatShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Group2MaxFlatShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType Group3MaxFlatShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool HandlingTimeEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HandlingTimeEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool HomePageFeaturedEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool HomePageFeaturedEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public INEscrowWorkflowTimelineCodeType INEscrowWorkflowTimeline { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool INEscrowWorkflowTimelineSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ISBNIdentifierEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ISBNIdentifierEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ItemCompatibilityEnabledCodeType ItemCompatibilityEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ItemCompatibilityEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ItemSpecificsEnabledCodeType ItemSpecificsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ItemSpecificsEnabledSpecified { get; set; }
        /// <summary>
        /// ListingDuration is written as repeated elements, each with an optional type attribute
        /// and int text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ListingDurationReferenceType[] ListingDuration { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AdFormatEnabledCodeType LocalMarketAdFormatEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketAdFormatEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketAutoAcceptEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketAutoAcceptEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketAutoDeclineEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketAutoDeclineEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdBestOfferEnabledCodeType LocalMarketBestOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketBestOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketCompanyNameEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketCompanyNameEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketContactByAddressEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketContactByAddressEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketContactByEmailEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketContactByEmailEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketContactByPhoneEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketContactByPhoneEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketCounterOfferEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketCounterOfferEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketNonSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketNonSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ClassifiedAdPaymentMethodEnabledCodeType LocalMarketPaymentMethodCheckOutEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketPaymentMethodCheckOutEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int LocalMarketPhoneCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketPhoneCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketPremiumSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketPremiumSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketRegularSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketRegularSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketSellerContactDetailsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketSellerContactDetailsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketShippingMethodEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketShippingMethodEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool LocalMarketSpecialitySubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketSpecialitySubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int LocalMarketStreetCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LocalMarketStreetCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType MaxFlatShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxGranularFitmentCount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxGranularFitmentCountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxItemCompatibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxItemCompatibilitySpecified { get; set; }
        /// <summary>
        /// MinimumReservePrice is a bare double with no currencyID attribute, written only with its
        /// flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public double MinimumReservePrice { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumReservePriceSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MinItemCompatibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinItemCompatibilitySpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType NonSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool NonSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PaisaPayFullEscrowEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaisaPayFullEscrowEnabledSpecified { get; set; }
        /// <summary>
        /// PaymentMethod is an enum array written as repeated elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType[] PaymentMethod { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PaymentOptionsGroupEnabledCodeType PaymentOptionsGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentOptionsGroupSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProfileCategoryGroupCodeType PaymentProfileCategoryGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentProfileCategoryGroupSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPalBuyerProtectionEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalBuyerProtectionEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPalRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool PayPalRequiredForStoreOwner { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalRequiredForStoreOwnerSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType PremiumSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PremiumSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProductCreationEnabledCodeType ProductCreationEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProductCreationEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ProPackEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProPackEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ProPackPlusEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ProPackPlusEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType RegularSubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RegularSubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReturnPolicyEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReturnPolicyEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProfileCategoryGroupCodeType ReturnPolicyProfileCategoryGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReturnPolicyProfileCategoryGroupSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool RevisePriceAllowed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RevisePriceAllowedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ReviseQuantityAllowed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ReviseQuantityAllowedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SafePaymentRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SafePaymentRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SellerContactDetailsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SellerContactDetailsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ProfileCategoryGroupCodeType ShippingProfileCategoryGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingProfileCategoryGroupSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ShippingTermsRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippingTermsRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SkypeMeNonTransactionalEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SkypeMeNonTransactionalEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool SkypeMeTransactionalEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SkypeMeTransactionalEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public GeographicExposureCodeType SpecialitySubscription { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SpecialitySubscriptionSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool StoreInventoryEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StoreInventoryEnabledSpecified { get; set; }
        /// <summary>
        /// StoreOwnerExtendedListingDurations nests a Duration string array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public StoreOwnerExtendedListingDurationsType StoreOwnerExtendedListingDurations { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool TransactionConfirmationRequestEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TransactionConfirmationRequestEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool UPCIdentifierEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UPCIdentifierEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool UserConsentRequired { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UserConsentRequiredSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ValueCategory { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValueCategorySpecified { get; set; }
        /// <summary>
        /// ValuePackEnabled is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool ValuePackEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValuePackEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool VariationsEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VariationsEnabledSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool VINSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VINSupportedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool VRMSupported { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VRMSupportedSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SiteDetailsType {
        /// <summary>
        /// Site is an enum and SiteID an int, both without flags, so both are always written
        /// together with UpdateTime.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SiteCodeType Site { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int SiteID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class StoreCustomCategoryType {
        /// <summary>
        /// CategoryID is a long with no flag and is always written; Order is an int gated by
        /// OrderSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long CategoryID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int Order { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OrderSpecified { get; set; }
        /// <summary>
        /// ChildCategory nests further StoreCustomCategoryType elements, forming a tree; the
        /// serializer throws if a category is reachable from its own children.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public StoreCustomCategoryType[] ChildCategory { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class StoreOwnerExtendedListingDurationsType {
        /// <summary>
        /// Duration is a string array written as repeated Duration elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] Duration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class StoreType {
        /// <summary>
        /// Written as a CustomCategories wrapper with CustomCategory children, each of which may
        /// hold its own ChildCategory tree.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("CustomCategory", IsNullable=false)] public StoreCustomCategoryType[] CustomCategories { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class StorefrontType {
        /// <summary>
        /// StoreCategory2ID and StoreCategoryID are longs with no flags, so both are always
        /// written, as 0 when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public long StoreCategory2ID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public long StoreCategoryID { get; set; }
        /// <summary>
        /// StoreURL is a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string StoreURL { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SuggestedCategoryArrayType {
        /// <summary>
        /// SuggestedCategory is written as repeated elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SuggestedCategoryType[] SuggestedCategory { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class SuggestedCategoryType {
        /// <summary>
        /// Category nests a CategoryType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public CategoryType Category { get; set; }
        /// <summary>
        /// PercentItemFound is an int with no flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int PercentItemFound { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class TaxJurisdictionType {
        /// <summary>
        /// JurisdictionID, JurisdictionName and DetailVersion are strings; UpdateTime is always
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string JurisdictionID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string JurisdictionName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class TaxesType {
        /// <summary>
        /// TotalTaxAmount is the only member, an AmountType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType TotalTaxAmount { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ThemeGroupType {
        /// <summary>
        /// GroupID is an int gated by its flag; GroupName is a string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int GroupID { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool GroupIDSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string GroupName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class TimeZoneDetailsType {
        /// <summary>
        /// DaylightSavingsInEffect is a flagged bool; the labels, offsets and TimeZoneID are
        /// strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool DaylightSavingsInEffect { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DaylightSavingsInEffectSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DaylightSavingsLabel { get; set; }
        /// <summary>
        /// The offsets are strings, so whatever text the XML carries is kept as is without parsing
        /// into a time span.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string DaylightSavingsOffset { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string StandardLabel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string StandardOffset { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string TimeZoneID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class TransactionStatusType {
        /// <summary>
        /// BuyerSelectedShipping is a flagged bool; the enums after it are each gated by their own
        /// flags.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool BuyerSelectedShipping { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BuyerSelectedShippingSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CheckoutStatusCodeType CheckoutStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CheckoutStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public CompleteStatusCodeType CompleteStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CompleteStatusSpecified { get; set; }
        /// <summary>
        /// eBayPaymentStatus is an enum gated by its flag; the name is used as it stands.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaymentStatusCodeType eBayPaymentStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool eBayPaymentStatusSpecified { get; set; }
        /// <summary>
        /// IntegratedMerchantCreditCardEnabled has no flag here, so it is always written, as false
        /// when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool IntegratedMerchantCreditCardEnabled { get; set; }
        /// <summary>
        /// LastTimeModified is a DateTime gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime LastTimeModified { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool LastTimeModifiedSpecified { get; set; }
        /// <summary>
        /// PaymentHoldStatus and PaymentMethodUsed are enums each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaymentHoldStatusCodeType PaymentHoldStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentHoldStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerPaymentMethodCodeType PaymentMethodUsed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaymentMethodUsedSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class TransactionType {
        /// <summary>
        /// Item nests an ItemType; TransactionID and OrderLineItemID are strings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ItemType Item { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string TransactionID { get; set; }
        /// <summary>
        /// ContainingOrder nests an OrderType whose TransactionArray can hold TransactionType
        /// entries; when serializing, the graph must not loop back to this transaction, or
        /// XmlSerializer throws on the circular reference.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public OrderType ContainingOrder { get; set; }
        /// <summary>
        /// Buyer nests a UserType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UserType Buyer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string OrderLineItemID { get; set; }
        /// <summary>
        /// The AmountType members from here on are independent; this class does not compute totals
        /// from the parts.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ActualHandlingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ActualShippingCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType AdjustmentAmount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType AmountPaid { get; set; }
        /// <summary>
        /// BestOfferSale is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool BestOfferSale { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BestOfferSaleSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string BuyerCheckoutMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType BuyerGuaranteePrice { get; set; }
        /// <summary>
        /// BuyerPaidStatus has no flag and is always written, as the enum's zero member when
        /// unassigned, whereas SellerPaidStatus further down does have one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PaidStatusCodeType BuyerPaidStatus { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ConvertedAdjustmentAmount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ConvertedAmountPaid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType ConvertedTransactionPrice { get; set; }
        /// <summary>
        /// CreatedDate and InvoiceSentTime are DateTimes each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime CreatedDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CreatedDateSpecified { get; set; }
        /// <summary>
        /// DepositType is an enum gated by DepositTypeSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public DepositTypeCodeType DepositType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DepositTypeSpecified { get; set; }
        /// <summary>
        /// FeedbackLeft and FeedbackReceived are separate FeedbackInfoType references.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public FeedbackInfoType FeedbackLeft { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public FeedbackInfoType FeedbackReceived { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType FinalValueFee { get; set; }
        /// <summary>
        /// IntangibleItem and IsMultiLegShipping are flagged bools.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool IntangibleItem { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IntangibleItemSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime InvoiceSentTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool InvoiceSentTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool IsMultiLegShipping { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool IsMultiLegShippingSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ListingCheckoutRedirectPreferenceType ListingCheckoutRedirectPreference { get; set; }
        /// <summary>
        /// PaisaPayID and PayPalEmailAddress are strings; the names are used as they stand.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string PaisaPayID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string PayPalEmailAddress { get; set; }
        /// <summary>
        /// Platform has no flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public TransactionPlatformCodeType Platform { get; set; }
        /// <summary>
        /// QuantityPurchased is an int written only with its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int QuantityPurchased { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QuantityPurchasedSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType RefundAmount { get; set; }
        /// <summary>
        /// SellerContactBuyerByEmail is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool SellerContactBuyerByEmail { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SellerContactBuyerByEmailSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PaidStatusCodeType SellerPaidStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SellerPaidStatusSpecified { get; set; }
        /// <summary>
        /// ShippingDetails, Status and Taxes nest their own classes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public ShippingDetailsType ShippingDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public TransactionStatusType Status { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public TaxesType Taxes { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType TotalPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType TotalTransactionPrice { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType TransactionPrice { get; set; }
        /// <summary>
        /// TransactionSiteID is a SiteCodeType enum with no flag and is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SiteCodeType TransactionSiteID { get; set; }
        /// <summary>
        /// UnpaidItem nests two flagged enums.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UnpaidItemType UnpaidItem { get; set; }
        /// <summary>
        /// Variation nests a single VariationType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public VariationType Variation { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class URLDetailsType {
        /// <summary>
        /// URL and DetailVersion are strings; URLType is an enum gated by its flag; UpdateTime is
        /// always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string URL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public URLTypeCodeType URLType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool URLTypeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class UnitOfMeasurementDetailsType {
        /// <summary>
        /// UnitOfMeasurement is written as repeated elements; UpdateTime is always written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UnitOfMeasurementType[] UnitOfMeasurement { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class UnitOfMeasurementType {
        /// <summary>
        /// SuggestedText is a string; AlternateText is a string array written as repeated
        /// AlternateText elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string SuggestedText { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string[] AlternateText { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class UnpaidItemType {
        /// <summary>
        /// Status and Type are enums each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public UnpaidItemCaseStatusTypeCodeType Status { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool StatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public UnpaidItemCaseOpenTypeCodeType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class UserIdPasswordType {
        /// <summary>
        /// AppId, DevId and AuthCert are string elements left out when null;
        /// CustomSecurityHeaderType.Credentials places them inside the SOAP header.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string AppId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DevId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string AuthCert { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class UserType {
        /// <summary>
        /// UserID, Email and BillingEmail are strings; the value-type members further down mostly
        /// use flags.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string UserID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Email { get; set; }
        /// <summary>
        /// BuyerInfo nests BuyerType, which holds a shipping address.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public BuyerType BuyerInfo { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string BillingEmail { get; set; }
        /// <summary>
        /// RegistrationDate is a DateTime gated by its flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime RegistrationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RegistrationDateSpecified { get; set; }
        /// <summary>
        /// Site has no flag and is always written, as the enum's zero member when unassigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SiteCodeType Site { get; set; }
        /// <summary>
        /// FeedbackRatingStar is an enum and FeedbackScore an int, each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public FeedbackRatingStarCodeType FeedbackRatingStar { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FeedbackRatingStarSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int FeedbackScore { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool FeedbackScoreSpecified { get; set; }
        /// <summary>
        /// MotorsDealer is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool MotorsDealer { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MotorsDealerSpecified { get; set; }
        /// <summary>
        /// The three PayPalAccount enums are independent pairs, each with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PayPalAccountLevelCodeType PayPalAccountLevel { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalAccountLevelSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PayPalAccountStatusCodeType PayPalAccountStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalAccountStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PayPalAccountTypeCodeType PayPalAccountType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PayPalAccountTypeSpecified { get; set; }
        /// <summary>
        /// SellerInfo nests SellerType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SellerType SellerInfo { get; set; }
        /// <summary>
        /// SkypeID is a string array written as repeated SkypeID elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] SkypeID { get; set; }
        /// <summary>
        /// UserSubscription is an enum array written as repeated elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public EBaySubscriptionTypeCodeType[] UserSubscription { get; set; }
        /// <summary>
        /// UserIDChanged is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool UserIDChanged { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UserIDChangedSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VariationDetailsType {
        /// <summary>
        /// The three Max members are ints each written only with its own flag; UpdateTime is always
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxNamesPerVariationSpecificsSet { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxNamesPerVariationSpecificsSetSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxValuesPerVariationSpecificsSetName { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxValuesPerVariationSpecificsSetNameSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxVariationsPerItem { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxVariationsPerItemSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string DetailVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime UpdateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VariationSpecificPictureSetType {
        /// <summary>
        /// PictureURL is a string array written as repeated elements; VariationSpecificValue is a
        /// string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string[] PictureURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string VariationSpecificValue { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VariationType {
        /// <summary>
        /// SKU is a string; StartPrice and UnitCost are AmountType references.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string SKU { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType StartPrice { get; set; }
        /// <summary>
        /// Quantity and UnitsAvailable are ints each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool QuantitySpecified { get; set; }
        /// <summary>
        /// Written as a VariationSpecifics wrapper holding NameValueList children; a null array
        /// writes no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("NameValueList", IsNullable=false)] public NameValueListType[] VariationSpecifics { get; set; }
        /// <summary>
        /// SellingStatus nests the sold quantity and price members for this variation.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public SellingStatusType SellingStatus { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType UnitCost { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int UnitsAvailable { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool UnitsAvailableSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VariationsType {
        /// <summary>
        /// Pictures and Variation are arrays written as repeated elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public PicturesType[] Pictures { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public VariationType[] Variation { get; set; }
        /// <summary>
        /// Written as a VariationSpecificsSet wrapper holding NameValueList children, one per name
        /// with its list of values.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()] [System.Xml.Serialization.XmlArrayItemAttribute("NameValueList", IsNullable=false)] public NameValueListType[] VariationSpecificsSet { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class WarrantyDurationDetailsType {
        /// <summary>
        /// WarrantyDurationOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string WarrantyDurationOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class WarrantyOfferedDetailsType {
        /// <summary>
        /// WarrantyOfferedOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string WarrantyOfferedOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class WarrantyTypeDetailsType {
        /// <summary>
        /// WarrantyTypeOption is the only member, a string element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string WarrantyTypeOption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class MaximumBuyerPolicyViolationsType {
        /// <summary>
        /// Count is an int and Period an enum, each gated by its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int Count { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CountSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public PeriodCodeType Period { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PeriodSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class VerifiedUserRequirementsType {
        /// <summary>
        /// Declared before its partner but matched to MinimumFeedbackScore by name, so the order of
        /// members does not change which element it controls.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumFeedbackScoreSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MinimumFeedbackScore { get; set; }
        /// <summary>
        /// VerifiedUser is a flagged bool.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public bool VerifiedUser { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VerifiedUserSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class InsuranceDetailsType {
        /// <summary>
        /// InsuranceFee is an AmountType left out when null; InsuranceOption is an enum gated by
        /// InsuranceOptionSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public AmountType InsuranceFee { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public InsuranceOptionCodeType InsuranceOption { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool InsuranceOptionSpecified { get; set; }
    }

}
