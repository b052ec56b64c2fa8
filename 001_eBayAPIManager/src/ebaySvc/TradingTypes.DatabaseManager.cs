namespace eBayAPIManager.ebaySvc {

    /// <summary>
    /// Flags the database manager tests before storing an address's second phone country code.
    /// </summary>
    public partial class AddressType {
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool Phone2CountryCodeSpecified { get; set; }
    }

    public partial class VerifiedUserRequirementsType {
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MinimumFeedbackScoreSpecified { get; set; }
    }

    /// <summary>
    /// Order fields that BaseDatabaseManagerType.SaveOrder stores in the Orders table.
    /// </summary>
    public partial class OrderType {
        [System.Xml.Serialization.XmlElementAttribute(Order=9)] public string SellerUserID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=10)] public OrderStatusCodeType OrderStatus { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OrderStatusSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=11)] public AmountType AdjustmentAmount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=12)] public AmountType AmountPaid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=13)] public System.DateTime CreatedTime { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=14)] public ShippingServiceOptionsType ShippingServiceSelected { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=15)] public AmountType Subtotal { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=16)] public System.DateTime PaidTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool PaidTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=17)] public System.DateTime ShippedTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ShippedTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=18)] public string BuyerCheckoutMessage { get; set; }
    }
}
