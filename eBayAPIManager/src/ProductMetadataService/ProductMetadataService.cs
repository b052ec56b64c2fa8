using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace eBayAPIManager.ProductMetadataService {

	[GeneratedCode("System.Web.Services", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "ProductMetadataServiceSOAPBinding", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ProductMetadataService : SoapHttpClientProtocol {

		public ProductMetadataService() {
			this.Url = global::eBayAPIManager.Properties.Settings.Default.eBayAPIManager_ProductMetadataService_ProductMetadataService;
		}

		[SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("getProductSearchNamesResponse", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
		public GetProductSearchNamesResponse getProductSearchNames([XmlElement(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")] GetProductSearchNamesRequest getProductSearchNamesRequest) {
			object[] results = this.Invoke("getProductSearchNames", new object[] { getProductSearchNamesRequest });
			return ((GetProductSearchNamesResponse)(results[0]));
		}

		[SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("getCompatibilitySearchNamesResponse", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
		public GetProductSearchNamesResponse getCompatibilitySearchNames([XmlElement(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")] GetCompatibilitySearchNamesRequest getCompatibilitySearchNamesRequest) {
			object[] results = this.Invoke("getCompatibilitySearchNames", new object[] { getCompatibilitySearchNamesRequest });
			return ((GetProductSearchNamesResponse)(results[0]));
		}

		[SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("getCompatibilitySearchValuesBulkResponse", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
		public GetCompatibilitySearchValuesBulkResponse getCompatibilitySearchValuesBulk([XmlElement(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")] GetProductSearchValuesBulkRequest getCompatibilitySearchValuesBulkRequest) {
			object[] results = this.Invoke("getCompatibilitySearchValuesBulk", new object[] { getCompatibilitySearchValuesBulkRequest });
			return ((GetCompatibilitySearchValuesBulkResponse)(results[0]));
		}

		[SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("getCompatibilitySearchDataVersionResponse", Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
		public GetProductSearchDataVersionResponse getCompatibilitySearchDataVersion([XmlElement(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")] GetProductSearchDataVersionRequest getCompatibilitySearchDataVersionRequest) {
			object[] results = this.Invoke("getCompatibilitySearchDataVersion", new object[] { getCompatibilitySearchDataVersionRequest });
			return ((GetProductSearchDataVersionResponse)(results[0]));
		}
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public enum AckValue { Success, Failure, Warning, PartialFailure }

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public enum ErrorSeverity { Error, Warning }

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public enum ErrorCategory { System, Application, Request }

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public abstract class BaseServiceResponse {
		public AckValue ack { get; set; }
		[XmlArrayItem("error", IsNullable = false)]
		public ErrorData[] errorMessage { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetCompatibilitySearchNamesRequest : BaseServiceRequest {
		public string categoryId { get; set; }
		[XmlElement("dataset", DataType = "token")]
		public string[] dataset { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetProductSearchDataVersionRequest : BaseServiceRequest {
		public string categoryId { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public abstract class GetProductSearchValuesBaseRequest : BaseServiceRequest {
		public string categoryId { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetProductSearchValuesRequest : GetProductSearchValuesBaseRequest {
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetProductSearchValuesBulkRequest : GetProductSearchValuesBaseRequest {
		[XmlElement("propertyName")]
		public string[] propertyName { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetProductSearchNamesResponse : BaseServiceResponse {
		[XmlElement("properties")]
		public CategoryProperties[] properties { get; set; }
	}

	/// <summary>
	/// The search names of one category: each propertyName entry is a Property.
	/// </summary>
	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class CategoryProperties {
		[XmlElement("propertyName")]
		public Property[] propertyName { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetCompatibilitySearchValuesBulkResponse : BaseServiceResponse {
		public PropertyNameValue propertyValuesTree { get; set; }
	}

	[Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetProductSearchDataVersionResponse : BaseServiceResponse {
		public VersionDetails namesDetails { get; set; }
		public VersionDetails valueDetails { get; set; }
	}
}
