using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace eBayAPIManager.ShoppingService {

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "ShoppingBinding", Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class Shopping : SoapHttpClientProtocol {

        public Shopping() {
            this.Url = global::eBayAPIManager.Properties.Settings.Default.eBayAPIManager_ShoppingService_Shopping;
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("FindProductsResponse", Namespace = "urn:ebay:apis:eBLBaseComponents")]
        public FindProductsResponseType FindProducts([XmlElementAttribute(Namespace = "urn:ebay:apis:eBLBaseComponents")] FindProductsRequestType FindProductsRequest) {
            object[] results = this.Invoke("FindProducts", new object[] { FindProductsRequest });
            return ((FindProductsResponseType)(results[0]));
        }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public abstract class AbstractRequestType {
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public abstract class AbstractResponseType {
        public AckCodeType Ack { get; set; }
        [XmlIgnore]
        public bool AckSpecified { get; set; }
        [XmlElement("Errors")]
        public ErrorType[] Errors { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ErrorType {
        public string LongMessage { get; set; }
        public SeverityCodeType SeverityCode { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum AckCodeType { Success, Failure, Warning, CustomCode, PartialFailure }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum SeverityCodeType { Warning, Error, CustomCode }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum ProductIDCodeType { Keywords, Reference, ReferenceID, EAN, ISBN, MPN, UPC, CatalogItem, CustomCode }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ProductIDType {
        [XmlAttribute]
        public ProductIDCodeType type { get; set; }
        [XmlIgnore]
        public bool typeSpecified { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class FindProductsRequestType : AbstractRequestType {
        public string QueryKeywords { get; set; }
        public ProductIDType ProductID { get; set; }
        public string CategoryID { get; set; }
        [XmlElement("DomainName")]
        public string[] DomainName { get; set; }
        public int MaxEntries { get; set; }
        [XmlIgnore]
        public bool MaxEntriesSpecified { get; set; }
        public int PageNumber { get; set; }
        [XmlIgnore]
        public bool PageNumberSpecified { get; set; }
        public string IncludeSelector { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class FindProductsResponseType : AbstractResponseType {
        public int ApproximatePages { get; set; }
        [XmlIgnore]
        public bool ApproximatePagesSpecified { get; set; }
        public DomainHistogramType DomainHistogram { get; set; }
        [XmlElement("Product")]
        public CatalogProductType[] Product { get; set; }
        public int TotalProducts { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class DomainHistogramType {
        [XmlElement("Domain")]
        public HistogramEntryType[] Domain { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class HistogramEntryType {
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class CatalogProductType {
        public string Title { get; set; }
        public string DetailsURL { get; set; }
        [XmlElement("ProductID")]
        public ProductIDType[] ProductID { get; set; }
        [XmlArrayItem("NameValueList", IsNullable = false)]
        public NameValueListType[] ItemSpecifics { get; set; }
    }

    [Serializable, XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class NameValueListType {
        public string Name { get; set; }
        [XmlElement("Value")]
        public string[] Value { get; set; }
    }
}
