/*
 * Extends the Trading response classes with the members that are read back after a call, and
 * defines the nested types those members hold, so that XmlSerializer can fill them from a
 * response. A category-specifics response yields recommendations per category. Each recommendation
 * holds name recommendations with their validation rules, allowed values and parent-value
 * relationships. A charities response yields charity records. Members with no Specified flag keep
 * their default when the element is absent, and members with one have the flag set to true only
 * when the element was read.
 */
namespace eBayAPIManager.ebaySvc {

    // Members the use-case handlers (refreshes of eBay data) read from the Trading responses.

    public abstract partial class AbstractResponseType {
        /// <summary>
        /// Timestamp has no Specified flag, so a response without the element leaves it at
        /// DateTime.MinValue instead of signalling that it was absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public System.DateTime Timestamp { get; set; }
    }

    public partial class GetCategorySpecificsResponseType {
        [System.Xml.Serialization.XmlElementAttribute()] public RecommendationsType[] Recommendations { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RecommendationsType {
        [System.Xml.Serialization.XmlElementAttribute()] public string CategoryID { get; set; }
        /// <summary>
        /// Each NameRecommendation element becomes one array entry, with no wrapper element around
        /// them; when none appear the array is left null, so callers must check it before
        /// iterating.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public NameRecommendationType[] NameRecommendation { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class NameRecommendationType {
        [System.Xml.Serialization.XmlElementAttribute()] public string Name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string HelpText { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string HelpURL { get; set; }
        /// <summary>
        /// Rules appear at two levels: here for the name as a whole, and again on each
        /// ValueRecommendation, both using this same type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public RecommendationValidationRulesType ValidationRules { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public ValueRecommendationType[] ValueRecommendation { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class RecommendationValidationRulesType {
        [System.Xml.Serialization.XmlElementAttribute()] public int MinValues { get; set; }
        /// <summary>
        /// The reader sets each XmlIgnore'd Specified flag to true only when its partner element
        /// was present, so MinValues 0 with MinValuesSpecified false means the element was missing,
        /// not a minimum of zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinValuesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int MaxValues { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MaxValuesSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public SelectionModeCodeType SelectionMode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool SelectionModeSpecified { get; set; }
        /// <summary>
        /// ValueType and ValueFormat are strings but still have Specified flags; the serializer
        /// honours these for reference types too, so on writing, a non-null value is left out while
        /// its flag is false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public string ValueType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValueTypeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ValueFormat { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValueFormatSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string VariationPicture { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VariationPictureSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public VariationSpecificsRuleCodeType VariationSpecifics { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool VariationSpecificsSpecified { get; set; }
        /// <summary>
        /// Each Relationship entry names one parent name and parent value; repeated Relationship
        /// elements produce several entries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public NameValueRelationshipType[] Relationship { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class ValueRecommendationType {
        [System.Xml.Serialization.XmlElementAttribute()] public string Value { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public RecommendationValidationRulesType ValidationRules { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class NameValueRelationshipType {
        [System.Xml.Serialization.XmlElementAttribute()] public string ParentName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ParentValue { get; set; }
    }

    public partial class GetCharitiesResponseType {
        [System.Xml.Serialization.XmlElementAttribute()] public CharityInfoType[] Charity { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public partial class CharityInfoType {
        /// <summary>
        /// id maps to an XML attribute on the charity element rather than to a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()] public string id { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Mission { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string Description { get; set; }
        /// <summary>
        /// CharityDomain gathers repeated integer elements into one array. CharityRegion and
        /// PopularityIndex have no Specified flag, so 0 can mean either a real zero or a missing
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()] public int[] CharityDomain { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int CharityRegion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string ExternalID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string LogoURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string LogoURLSelling { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public int PopularityIndex { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public string EIN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()] public bool ShowMultipleDonationAmountInCheckout { get; set; }
    }
}
