using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace eBayAPIManager.ProductService {

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "ProductServiceSOAPBinding", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class ProductService : SoapHttpClientProtocol {

        public ProductService() {
            this.Url = global::eBayAPIManager.Properties.Settings.Default.eBayAPIManager_ProductService_ProductService;
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("findProductsResponse", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
        public FindProductsResponse findProducts([XmlElementAttribute(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")] FindProductsRequest findProductsRequest) {
            object[] results = this.Invoke("findProducts", new object[] { findProductsRequest });
            return ((FindProductsResponse)(results[0]));
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("getProductDetailsResponse", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
        public GetProductDetailsResponse getProductDetails([XmlElementAttribute(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")] GetProductDetailsRequest getProductDetailsRequest) {
            object[] results = this.Invoke("getProductDetails", new object[] { getProductDetailsRequest });
            return ((GetProductDetailsResponse)(results[0]));
        }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public abstract class BaseServiceRequest {
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public abstract class BaseServiceResponse {
        public AckValue ack { get; set; }
        [XmlArrayItem("error", IsNullable = false)]
        public ErrorData[] errorMessage { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public enum AckValue { Success, Failure, Warning, PartialFailure }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public enum ErrorSeverity { Error, Warning }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class ErrorData {
        public ErrorSeverity severity { get; set; }
        public string message { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class FindProductsRequest : BaseServiceRequest {
        [XmlElement("productSearch")]
        public ProductRequest[] productSearch { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class ProductRequest {
        public string invocationId { get; set; }
        public string categoryId { get; set; }
        public string keywords { get; set; }
        [XmlElement("propertyFilter")]
        public PropertyValue[] propertyFilter { get; set; }
        [XmlElement("dataset")]
        public string[] dataset { get; set; }
        public PaginationInput paginationInput { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class PropertyValue {
        public string propertyName { get; set; }
        [XmlElement("value")]
        public Value[] value { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class Value {
        public object Item { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class PaginationInput {
        public int pageNumber { get; set; }
        [XmlIgnore]
        public bool pageNumberSpecified { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class FindProductsResponse : BaseServiceResponse {
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class GetProductDetailsRequest : BaseServiceRequest {
        [XmlElement("productDetailsRequest")]
        public ProductDetailsRequestType[] productDetailsRequest { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class ProductDetailsRequestType {
        public ProductIdentifier productIdentifier { get; set; }
        [XmlElement("dataset")]
        public string[] dataset { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class ProductIdentifier {
        public string ePID { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
    public class GetProductDetailsResponse : BaseServiceResponse {
    }
}
