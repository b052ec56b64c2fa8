using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel;

namespace eBayAPIManager.ProductMetadataService {

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GroupProperty {
		
		private string propertyNameField;
		
		private Tag[] tagField;

		public string propertyName {
			get {
				return this.propertyNameField;
			}
			set {
				this.propertyNameField = value;
			}
		}

		[XmlElement("tag")]
		public Tag[] tag {
			get {
				return this.tagField;
			}
			set {
				this.tagField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class Tag {

		private string nameField;
		
		private string dataTypeField;
		
		private string[] valueField;
		
		private string descriptionField;

		[XmlElement(DataType = "token")]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string dataType {
			get {
				return this.dataTypeField;
			}
			set {
				this.dataTypeField = value;
			}
		}

		[XmlElement("value")]
		public string[] value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GroupProperties {
		
		private string groupTypeField;
		
		private string groupNameField;

		private GroupProperty[] groupPropertyField;

		private string descriptionField;

		[XmlElement(DataType = "token")]
		public string groupType {
			get {
				return this.groupTypeField;
			}
			set {
				this.groupTypeField = value;
			}
		}

		public string groupName {
			get {
				return this.groupNameField;
			}
			set {
				this.groupNameField = value;
			}
		}

		[XmlElement("groupProperty")]
		public GroupProperty[] groupProperty {
			get {
				return this.groupPropertyField;
			}
			set {
				this.groupPropertyField = value;
			}
		}

		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class StringTypeSpecificInformation {
		
		private string[] managedValueField;

		private int maximumCharactersAllowedField;

		[XmlElement("managedValue")]
		public string[] managedValue {
			get {
				return this.managedValueField;
			}
			set {
				this.managedValueField = value;
			}
		}

		public int maximumCharactersAllowed {
			get {
				return this.maximumCharactersAllowedField;
			}
			set {
				this.maximumCharactersAllowedField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class MediaTypeSpecificInformation {
		
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class NumericTypeSpecificInformation {
		
		private string unitOfMeasurementField;

		private long maximumValueAllowedField;

		[XmlElement(DataType = "token")]
		public string unitOfMeasurement {
			get {
				return this.unitOfMeasurementField;
			}
			set {
				this.unitOfMeasurementField = value;
			}
		}

		public long maximumValueAllowed {
			get {
				return this.maximumValueAllowedField;
			}
			set {
				this.maximumValueAllowedField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class URITypeSpecificInformation {
		
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class TypeSpecificInformation {
		
		private URITypeSpecificInformation uriTypeSpecificInformationField;
		
		private NumericTypeSpecificInformation numericTypeSpecificInformationField;
		
		private MediaTypeSpecificInformation mediaTypeSpecificInformationField;

		private StringTypeSpecificInformation stringTypeSpecificInformationField;

		public URITypeSpecificInformation uriTypeSpecificInformation {
			get {
				return this.uriTypeSpecificInformationField;
			}
			set {
				this.uriTypeSpecificInformationField = value;
			}
		}

		public NumericTypeSpecificInformation numericTypeSpecificInformation {
			get {
				return this.numericTypeSpecificInformationField;
			}
			set {
				this.numericTypeSpecificInformationField = value;
			}
		}

		public MediaTypeSpecificInformation mediaTypeSpecificInformation {
			get {
				return this.mediaTypeSpecificInformationField;
			}
			set {
				this.mediaTypeSpecificInformationField = value;
			}
		}

		public StringTypeSpecificInformation stringTypeSpecificInformation {
			get {
				return this.stringTypeSpecificInformationField;
			}
			set {
				this.stringTypeSpecificInformationField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class PropertyMetadata {
		
		private string propertyNameField;
		
		private string[] alternatePropertyNameField;
		
		private string dataTypeField;
		
		private TypeSpecificInformation typeSpecificInformationField;
		
		private bool multiValuedField;
		
		private string canonicalNameField;
		
		private Tag[] propertyTagsField;

		private string descriptionField;

		public string propertyName {
			get {
				return this.propertyNameField;
			}
			set {
				this.propertyNameField = value;
			}
		}

		[XmlElement("alternatePropertyName")]
		public string[] alternatePropertyName {
			get {
				return this.alternatePropertyNameField;
			}
			set {
				this.alternatePropertyNameField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string dataType {
			get {
				return this.dataTypeField;
			}
			set {
				this.dataTypeField = value;
			}
		}

		public TypeSpecificInformation typeSpecificInformation {
			get {
				return this.typeSpecificInformationField;
			}
			set {
				this.typeSpecificInformationField = value;
			}
		}

		public bool multiValued {
			get {
				return this.multiValuedField;
			}
			set {
				this.multiValuedField = value;
			}
		}

		public string canonicalName {
			get {
				return this.canonicalNameField;
			}
			set {
				this.canonicalNameField = value;
			}
		}

		[XmlElement("propertyTags")]
		public Tag[] propertyTags {
			get {
				return this.propertyTagsField;
			}
			set {
				this.propertyTagsField = value;
			}
		}

		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ProductMetadata {
		
		private PropertyMetadata[] propertyMetadataField;
		
		private GroupProperties[] groupPropertiesField;

		private string productMetadataVersionField;

		[XmlElement("propertyMetadata")]
		public PropertyMetadata[] propertyMetadata {
			get {
				return this.propertyMetadataField;
			}
			set {
				this.propertyMetadataField = value;
			}
		}

		[XmlElement("groupProperties")]
		public GroupProperties[] groupProperties {
			get {
				return this.groupPropertiesField;
			}
			set {
				this.groupPropertiesField = value;
			}
		}

		public string productMetadataVersion {
			get {
				return this.productMetadataVersionField;
			}
			set {
				this.productMetadataVersionField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	[XmlInclude(typeof(ProductMetadataBulkResponse))]
	[XmlInclude(typeof(ProductMetadataResponse))]
	public abstract class BaseResponse {
		
		private AckValue ackField;
		
		private ErrorData[] errorMessageField;
		
		private string versionField;
		
		private System.DateTime timestampField;
		
		private bool timestampFieldSpecified;

		private ExtensionType[] extensionField;

		public AckValue ack {
			get {
				return this.ackField;
			}
			set {
				this.ackField = value;
			}
		}

		[XmlArrayItem("error", IsNullable = false)]
		public ErrorData[] errorMessage {
			get {
				return this.errorMessageField;
			}
			set {
				this.errorMessageField = value;
			}
		}

		public string version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}

		public System.DateTime timestamp {
			get {
				return this.timestampField;
			}
			set {
				this.timestampField = value;
			}
		}

		[XmlIgnore()]
		public bool timestampSpecified {
			get {
				return this.timestampFieldSpecified;
			}
			set {
				this.timestampFieldSpecified = value;
			}
		}

		[XmlElement("extension")]
		public ExtensionType[] extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	[XmlInclude(typeof(GetProductSearchValuesBulkRequest))]
	[XmlInclude(typeof(GetProductSearchDataVersionRequest))]
	[XmlInclude(typeof(GetCompatibilitySearchNamesRequest))]
	[XmlInclude(typeof(GetProductSearchValuesBaseRequest))]
	[XmlInclude(typeof(GetProductSearchNamesRequest))]
	[XmlInclude(typeof(GetProductSearchValuesRequest))]
	public abstract class BaseServiceRequest {
		private System.Xml.XmlElement[] anyField;

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class GetProductSearchNamesRequest : BaseServiceRequest {

		private string categoryIdField;

		private string[] datasetField;

		public string categoryId {
			get {
				return this.categoryIdField;
			}
			set {
				this.categoryIdField = value;
			}
		}

		[XmlElement("dataset", DataType = "token")]
		public string[] dataset {
			get {
				return this.datasetField;
			}
			set {
				this.datasetField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ErrorData {
		
		private long errorIdField;
		
		private string domainField;
		
		private string subdomainField;
		
		private ErrorSeverity severityField;
		
		private ErrorCategory categoryField;
		
		private string messageField;
		
		private string exceptionIdField;

		private ErrorParameter[] parameterField;

		public long errorId {
			get {
				return this.errorIdField;
			}
			set {
				this.errorIdField = value;
			}
		}

		public string domain {
			get {
				return this.domainField;
			}
			set {
				this.domainField = value;
			}
		}

		public string subdomain {
			get {
				return this.subdomainField;
			}
			set {
				this.subdomainField = value;
			}
		}

		public ErrorSeverity severity {
			get {
				return this.severityField;
			}
			set {
				this.severityField = value;
			}
		}

		public ErrorCategory category {
			get {
				return this.categoryField;
			}
			set {
				this.categoryField = value;
			}
		}

		public string message {
			get {
				return this.messageField;
			}
			set {
				this.messageField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string exceptionId {
			get {
				return this.exceptionIdField;
			}
			set {
				this.exceptionIdField = value;
			}
		}

		[XmlElement("parameter")]
		public ErrorParameter[] parameter {
			get {
				return this.parameterField;
			}
			set {
				this.parameterField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ErrorParameter {
		
		private string nameField;

		private string valueField;

		[XmlAttribute()]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		[XmlText()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ExtensionType {
		
		private string idField;
		
		private string versionField;
		
		private string contentTypeField;
		
		private string valueField;

		private System.Xml.XmlElement[] anyField;

		[XmlElement(DataType = "positiveInteger")]
		public string id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		public string version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}

		public string contentType {
			get {
				return this.contentTypeField;
			}
			set {
				this.contentTypeField = value;
			}
		}

		public string value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ProductMetadataBulkResponse : BaseResponse {

		private ProductMetadataResponse[] productMetadataResponseField;

		[XmlElement("productMetadataResponse")]
		public ProductMetadataResponse[] productMetadataResponse {
			get {
				return this.productMetadataResponseField;
			}
			set {
				this.productMetadataResponseField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ProductMetadataResponse : BaseResponse {
		
		private ProductMetadata productMetadataField;

		private ProductMetadataRequest requestInformationField;

		public ProductMetadata productMetadata {
			get {
				return this.productMetadataField;
			}
			set {
				this.productMetadataField = value;
			}
		}

		public ProductMetadataRequest requestInformation {
			get {
				return this.requestInformationField;
			}
			set {
				this.requestInformationField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	[XmlInclude(typeof(ProductMetadataRequest))]
	[XmlInclude(typeof(ProductMetadataBulkRequest))]
	public abstract class BaseRequest {
		
		private ExtensionType[] extensionField;

		[XmlElement("extension")]
		public ExtensionType[] extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ProductMetadataRequest : BaseRequest {
		
		private string categoryIdField;
		
		private bool includeManagedValuesField;
		
		private bool includeManagedValuesFieldSpecified;
		
		private bool includeGroupPropertiesOnlyField;
		
		private bool includeGroupPropertiesOnlyFieldSpecified;

		private string[] groupTypeField;

		public string categoryId {
			get {
				return this.categoryIdField;
			}
			set {
				this.categoryIdField = value;
			}
		}

		public bool includeManagedValues {
			get {
				return this.includeManagedValuesField;
			}
			set {
				this.includeManagedValuesField = value;
			}
		}

		[XmlIgnore()]
		public bool includeManagedValuesSpecified {
			get {
				return this.includeManagedValuesFieldSpecified;
			}
			set {
				this.includeManagedValuesFieldSpecified = value;
			}
		}

		public bool includeGroupPropertiesOnly {
			get {
				return this.includeGroupPropertiesOnlyField;
			}
			set {
				this.includeGroupPropertiesOnlyField = value;
			}
		}

		[XmlIgnore()]
		public bool includeGroupPropertiesOnlySpecified {
			get {
				return this.includeGroupPropertiesOnlyFieldSpecified;
			}
			set {
				this.includeGroupPropertiesOnlyFieldSpecified = value;
			}
		}

		[XmlElement("groupType", DataType = "token")]
		public string[] groupType {
			get {
				return this.groupTypeField;
			}
			set {
				this.groupTypeField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class ProductMetadataBulkRequest : BaseRequest {
		
		private ProductMetadataRequest[] productMetadataRequestField;

		[XmlElement("productMetadataRequest")]
		public ProductMetadataRequest[] productMetadataRequest {
			get {
				return this.productMetadataRequestField;
			}
			set {
				this.productMetadataRequestField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class VersionDetails {
		
		private string versionField;
		
		private System.DateTime updateTimeField;

		private System.Xml.XmlElement[] anyField;

		public string version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}

		public System.DateTime updateTime {
			get {
				return this.updateTimeField;
			}
			set {
				this.updateTimeField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class PropertyNameValue {
		
		private string propertyNameField;
		
		private Value valueField;
		
		private PropertyNameValue[] childPropertyNameValueField;

		private System.Xml.XmlElement[] anyField;

		public string propertyName {
			get {
				return this.propertyNameField;
			}
			set {
				this.propertyNameField = value;
			}
		}

		public Value value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		[XmlElement("childPropertyNameValue")]
		public PropertyNameValue[] childPropertyNameValue {
			get {
				return this.childPropertyNameValueField;
			}
			set {
				this.childPropertyNameValueField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class Value {
		
		private object itemField;

		private System.Xml.XmlElement[] anyField;

		[XmlElement("text", typeof(StringValue))]
		[XmlElement("URL", typeof(URIValue))]
		[XmlElement("number", typeof(NumericValue))]
		public object Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class URIValue {
		
		private string valueField;

		private System.Xml.XmlElement[] anyField;

		[XmlElement(DataType = "anyURI")]
		public string value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class NumericValue {
		
		private string valueField;
		
		private string unitOfMeasurementField;

		private System.Xml.XmlElement[] anyField;

		public string value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string unitOfMeasurement {
			get {
				return this.unitOfMeasurementField;
			}
			set {
				this.unitOfMeasurementField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class StringValue {
		
		private string valueField;

		private System.Xml.XmlElement[] anyField;

		public string value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class PropertyNameMetadata {
		
		private int displaySequenceField;
		
		private bool displaySequenceFieldSpecified;

		private System.Xml.XmlElement[] anyField;

		public int displaySequence {
			get {
				return this.displaySequenceField;
			}
			set {
				this.displaySequenceField = value;
			}
		}

		[XmlIgnore()]
		public bool displaySequenceSpecified {
			get {
				return this.displaySequenceFieldSpecified;
			}
			set {
				this.displaySequenceFieldSpecified = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ebay.com/marketplace/marketplacecatalog/v1/services")]
	public class Property {
		
		private string propertyNameField;
		
		private PropertyNameMetadata propertyNameMetadataField;
		
		private string propertyDisplayNameField;

		private System.Xml.XmlElement[] anyField;

		public string propertyName {
			get {
				return this.propertyNameField;
			}
			set {
				this.propertyNameField = value;
			}
		}

		public PropertyNameMetadata propertyNameMetadata {
			get {
				return this.propertyNameMetadataField;
			}
			set {
				this.propertyNameMetadataField = value;
			}
		}

		public string propertyDisplayName {
			get {
				return this.propertyDisplayNameField;
			}
			set {
				this.propertyDisplayNameField = value;
			}
		}

		[XmlAnyElement()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}
}
