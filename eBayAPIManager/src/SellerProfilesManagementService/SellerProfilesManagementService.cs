using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace eBayAPIManager.SellerProfilesManagementService {

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "SellerProfilesManagementServiceSOAPBinding", Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class SellerProfilesManagementService : SoapHttpClientProtocol {

        public SellerProfilesManagementService() {
            this.Url = global::eBayAPIManager.Properties.Settings.Default.eBayAPIManager_SellerProfilesManagementService_SellerProfilesManagementService;
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("getSellerProfilesResponse", Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
        public GetSellerProfilesResponse getSellerProfiles([XmlElementAttribute(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")] GetSellerProfilesRequest getSellerProfilesRequest) {
            object[] results = this.Invoke("getSellerProfiles", new object[] { getSellerProfilesRequest });
            return ((GetSellerProfilesResponse)(results[0]));
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("addSellerProfileResponse", Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
        public AddSellerProfileResponse addSellerProfile([XmlElementAttribute(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")] AddSellerProfileRequest addSellerProfileRequest) {
            object[] results = this.Invoke("addSellerProfile", new object[] { addSellerProfileRequest });
            return ((AddSellerProfileResponse)(results[0]));
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("setSellerProfileResponse", Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
        public SetSellerProfileResponse setSellerProfile([XmlElementAttribute(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")] SetSellerProfileRequest setSellerProfileRequest) {
            object[] results = this.Invoke("setSellerProfile", new object[] { setSellerProfileRequest });
            return ((SetSellerProfileResponse)(results[0]));
        }

        [SoapDocumentMethodAttribute("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("removeProfileResponse", Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
        public RemoveProfileResponse removeProfile([XmlElementAttribute(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")] RemoveProfileRequest removeProfileRequest) {
            object[] results = this.Invoke("removeProfile", new object[] { removeProfileRequest });
            return ((RemoveProfileResponse)(results[0]));
        }
    }

    /// <summary>
    /// Picks which routing header SellerProfilesManagementServiceEx sets; the wire names are its constants.
    /// </summary>
    public enum SellerProfilesManagementServiceHeaderNames {
        CONTENT_TYPE,
        X_EBAY_SOA_GLOBAL_ID,
        X_EBAY_SOA_MESSAGE_ENCODING,
        X_EBAY_SOA_MESSAGE_PROTOCOL,
        X_EBAY_SOA_SERVICE_NAME,
        X_EBAY_SOA_OPERATION_NAME,
        X_EBAY_SOA_REQUEST_DATA_FORMAT,
        X_EBAY_SOA_RESPONSE_DATA_FORMAT,
        X_EBAY_SOA_SECURITY_TOKEN,
        X_EBAY_SOA_SERVICE_VERSION
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public abstract class BaseRequest {
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public abstract class BaseResponse {
        public AckValue ack { get; set; }
        [XmlArrayItem("error", IsNullable = false)]
        public ErrorData[] errorMessage { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public enum AckValue { Success, Failure, Warning, PartialFailure }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public enum ErrorSeverity { Error, Warning }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ErrorData {
        public ErrorSeverity severity { get; set; }
        public string message { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class GetSellerProfilesRequest : BaseRequest {
        [XmlElement("profileId")]
        public long[] profileId { get; set; }
        public bool includeDetails { get; set; }
        [XmlIgnore]
        public bool includeDetailsSpecified { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class GetSellerProfilesResponse : BaseResponse {
        [XmlArrayItem("PaymentProfile", IsNullable = false)]
        public PaymentProfile[] paymentProfileList { get; set; }
        [XmlArrayItem("ReturnPolicyProfile", IsNullable = false)]
        public ReturnPolicyProfile[] returnPolicyProfileList { get; set; }
        [XmlArrayItem("ShippingPolicyProfile", IsNullable = false)]
        public ShippingPolicyProfile[] shippingPolicyProfile { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class AddSellerProfileRequest : BaseRequest {
        public PaymentProfile paymentProfile { get; set; }
        public ReturnPolicyProfile returnPolicyProfile { get; set; }
        public ShippingPolicyProfile shippingPolicyProfile { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class AddSellerProfileResponse : BaseResponse {
        public PaymentProfile paymentProfile { get; set; }
        public ReturnPolicyProfile returnPolicyProfile { get; set; }
        public ShippingPolicyProfile shippingPolicyProfile { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class SetSellerProfileRequest : BaseRequest {
        public PaymentProfile paymentProfile { get; set; }
        public ReturnPolicyProfile returnPolicyProfile { get; set; }
        public ShippingPolicyProfile shippingPolicyProfile { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class SetSellerProfileResponse : BaseResponse {
        public PaymentProfile paymentProfile { get; set; }
        public ReturnPolicyProfile returnPolicyProfile { get; set; }
        public ShippingPolicyProfile shippingPolicyProfile { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class RemoveProfileRequest : BaseRequest {
        public long profileId { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class RemoveProfileResponse : BaseResponse {
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public enum ProfileType { [XmlEnum("PAYMENT")] SellerPaymentProfile, SHIPPING, RETURN_POLICY, SHIPPING_DISCOUNT, SHIPPING_EXCLUSION, SHIPPING_RATE }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public enum IsoCurrencyCode { AUD, CAD, CHF, EUR, GBP, HKD, INR, MYR, PHP, PLN, SGD, USD, ANG, ATS, AWG, BBD, BEF, BGN, BMD, BND, BOB, BRL, BSD, CLP, CNY, COP, CRC, CZK, DEM, DKK, DOP, ESP, FIM, FRF, GRD, GTQ, HNL, HUF, IDR, IEP, ILS, ITL, JMD, JPY, KRW, KYD, MVR, MXN, NIO, NLG, NOK, NZD, PEN, PTE, PYG, QAR, RON, RUB, RUR, SAR, SEK, THB, TRY, TTD, TWD, UAH, UYU, VEF, VND, XCD, XPF, ZAR }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public abstract class SellerProfile {
        public string profileName { get; set; }
        public long profileId { get; set; }
        [XmlIgnore]
        public bool profileIdSpecified { get; set; }
        public ProfileType profileType { get; set; }
        [XmlIgnore]
        public bool profileTypeSpecified { get; set; }
        public int profileVersion { get; set; }
        [XmlIgnore]
        public bool profileVersionSpecified { get; set; }
        public string profileDesc { get; set; }
        public int siteId { get; set; }
        [XmlIgnore]
        public bool siteIdSpecified { get; set; }
        [XmlArrayItem("categoryGroup", IsNullable = false)]
        public CategoryGroup[] categoryGroups { get; set; }
        public DateTime deletedDate { get; set; }
        [XmlIgnore]
        public bool deletedDateSpecified { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class CategoryGroup {
        public string name { get; set; }
        public bool @default { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class PaymentProfile : SellerProfile {
        public PaymentInfo paymentInfo { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class PaymentInfo {
        [XmlElement("acceptedPaymentMethod")]
        public string[] acceptedPaymentMethod { get; set; }
        public bool immediatePay { get; set; }
        [XmlIgnore]
        public bool immediatePaySpecified { get; set; }
        public string paymentInstructions { get; set; }
        public string paypalEmailAddress { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ReturnPolicyProfile : SellerProfile {
        public ReturnPolicyInfo returnPolicyInfo { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ReturnPolicyInfo {
        public string refundOption { get; set; }
        public string restockingFeeValue { get; set; }
        public string returnsAcceptedOption { get; set; }
        public string returnsWithinOption { get; set; }
        public string shippingCostPaidByOption { get; set; }
        public string warrantyDurationOption { get; set; }
        public string warrantyOfferedOption { get; set; }
        public string warrantyTypeOption { get; set; }
        public string description { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ShippingPolicyProfile : SellerProfile {
        public ShippingPolicyInfo shippingPolicyInfo { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ShippingPolicyInfo {
        public string domesticShippingType { get; set; }
        public string intlShippingType { get; set; }
        [XmlElement("domesticShippingPolicyInfoService")]
        public ShippingPolicyInfoService[] domesticShippingPolicyInfoService { get; set; }
        [XmlElement("intlShippingPolicyInfoService")]
        public ShippingPolicyInfoService[] intlShippingPolicyInfoService { get; set; }
        public Amount packagingHandlingCosts { get; set; }
        public Amount internationalPackagingHandlingCosts { get; set; }
        public string domesticRateTable { get; set; }
        public string intlRateTable { get; set; }
        public int dispatchTimeMax { get; set; }
        [XmlIgnore]
        public bool dispatchTimeMaxSpecified { get; set; }
        public string dispatchTimeReason { get; set; }
        [XmlElement("shipToLocations")]
        public string[] shipToLocations { get; set; }
        [XmlElement("excludeShipToLocation")]
        public string[] excludeShipToLocation { get; set; }
        public string shippingOption { get; set; }
        public IsoCurrencyCode shippingPolicyCurrency { get; set; }
        public ShippingProfileDiscountInfo shippingProfileDiscountInfo { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ShippingPolicyInfoService {
        [XmlElement("shipToLocation")]
        public string[] shipToLocation { get; set; }
        public string shippingService { get; set; }
        public int sortOrderId { get; set; }
        public bool freeShipping { get; set; }
        [XmlIgnore]
        public bool freeShippingSpecified { get; set; }
        public Amount shippingServiceCost { get; set; }
        public Amount shippingServiceAdditionalCost { get; set; }
        public Amount shippingSurcharge { get; set; }
        public Amount codFee { get; set; }
        public bool fastShipping { get; set; }
        [XmlIgnore]
        public bool fastShippingSpecified { get; set; }
        public bool buyerResponsibleForShipping { get; set; }
        [XmlIgnore]
        public bool buyerResponsibleForShippingSpecified { get; set; }
        public bool buyerResponsibleForPickup { get; set; }
        [XmlIgnore]
        public bool buyerResponsibleForPickupSpecified { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class ShippingProfileDiscountInfo {
        public long domesticFlatCalcDiscountProfileId { get; set; }
        [XmlIgnore]
        public bool domesticFlatCalcDiscountProfileIdSpecified { get; set; }
        public bool applyDomesticPromoShippingProfile { get; set; }
        [XmlIgnore]
        public bool applyDomesticPromoShippingProfileSpecified { get; set; }
        public long intlFlatCalcDiscountProfileId { get; set; }
        [XmlIgnore]
        public bool intlFlatCalcDiscountProfileIdSpecified { get; set; }
        public bool applyIntlPromoShippingProfile { get; set; }
        [XmlIgnore]
        public bool applyIntlPromoShippingProfileSpecified { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://www.ebay.com/marketplace/selling/v1/services")]
    public class Amount {
        [XmlAttribute]
        public string currencyId { get; set; }
        [XmlText]
        public double Value { get; set; }
    }
}
