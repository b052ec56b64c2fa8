/*
 * Supplies compile-time constants for calling the marketplace's web services: API and service
 * version strings, service endpoints and sign-in URL templates for three environments (production,
 * sandbox, QA), plus test account identifiers. The class has no methods or state. A caller selects
 * an environment by using the constant with the matching PROD_, SBOX_ or QA_ prefix. Because the
 * members are const, their values are copied into any assembly that references them, so changing
 * one takes effect only after those assemblies are rebuilt.
 */
namespace eBayAPIManager
{
    /// <summary>
    /// Summary description for APINonUIConstants
    /// </summary>
    public class ApiNonUIConstants
    {
        #region Identity Framework and Test Constants

        /// <summary>
        /// Version strings carry no environment prefix, so the same version is used whichever
        /// environment's endpoint is chosen.
        /// </summary>
        public const string EBAY_API_VERSION = "847";
        public const string EBAY_PRODUCT_SERVICE_VERSION = "1.4.0";
        public const string EBAY_PRODUCT_METADATA_SERVICE_VERSION = "1.3.0";
        public const string EBAY_SELLER_PROFILES_MGMT_SERVICE_VERSION = "1.0.0";
        public const string EBAY_SHOPPING_SERVICE_VERSION = "843";

        /// <summary>
        /// The production block has nine entries. The sandbox and QA blocks below repeat the same
        /// nine suffixes, which keeps the three sets interchangeable by prefix.
        /// </summary>
        public const string PROD_TRADING_API_ENDPOINT = "https://api.ebay.com/wsapi";
        public const string PROD_EPS_URL = "https://api.ebay.com/ws/api.dll";

       
        public const string PROD_PRODUCT_SERVICE_ENDPOINT = "http://svcs.ebay.com/services/marketplacecatalog/ProductService/v1";
        public const string PROD_PRODUCT_METADATA_SERVICE_ENDPOINT = "http://svcs.ebay.com/services/marketplacecatalog/ProductMetadataService/v1";
        /// <summary>
        /// This is a composite format string. {0} takes the RuName and {1} the session ID, as in
        /// string.Format(PROD_SIGNIN_URL, ruName, sessionId). Calling it without two arguments
        /// throws a FormatException.
        /// </summary>
        public const string PROD_SIGNIN_URL = "https://signin.ebay.com/ws/eBayISAPI.dll?SignIn&RuName={0}&SessID={1}";
        public const string PROD_SELLER_PROFILES_MGMT_SERVICE_ENDPOINT = "https://svcs.ebay.com/services/selling/v1/SellerProfilesManagementService";
        public const string PROD_SHOPPING_SERVICE_ENDPOINT = "http://open.api.ebay.com/shopping";
        public const string PROD_BULK_DATA_EXCHANGE_SERVICE_ENDPOINT = "https://webservices.ebay.com/BulkDataExchangeService";
        public const string PROD_FILE_XFER_SERVICE_ENDPOINT = "https://storage.ebay.com/FileTransferService";

        /// <summary>
        /// Sandbox counterparts of the production entries above, in the same order.
        /// </summary>
        public const string SBOX_TRADING_API_ENDPOINT = "https://api.sandbox.ebay.com/wsapi";
        public const string SBOX_EPS_URL = "https://api.sandbox.ebay.com/ws/api.dll";
        public const string SBOX_PRODUCT_SERVICE_ENDPOINT = "http://svcs.sandbox.ebay.com/services/marketplacecatalog/ProductService/v1";
        public const string SBOX_PRODUCT_METADATA_SERVICE_ENDPOINT = "http://svcs.sandbox.ebay.com/services/marketplacecatalog/ProductMetadataService/v1";
        /// <summary>
        /// Uses the same {0} RuName and {1} SessID placeholders as the production sign-in template.
        /// </summary>
        public const string SBOX_SIGNIN_URL = "https://signin.sandbox.ebay.com/ws/eBayISAPI.dll?SignIn&RuName={0}&SessID={1}";
        public const string SBOX_SELLER_PROFILES_MGMT_SERVICE_ENDPOINT = "http://svcs.sandbox.ebay.com/services/selling/v1/SellerProfilesManagementService";
        public const string SBOX_SHOPPING_SERVICE_ENDPOINT = "http://open.api.sandbox.ebay.com/shopping";
        public const string SBOX_BULK_DATA_EXCHANGE_SERVICE_ENDPOINT = "https://webservices.sandbox.ebay.com/BulkDataExchangeService";
        public const string SBOX_FILE_XFER_SERVICE_ENDPOINT = "https://storage.sandbox.ebay.com/FileTransferService";

        

        /// <summary>
        /// QA counterparts, again nine entries with the same suffixes as the production and sandbox
        /// blocks.
        /// </summary>
        public const string QA_TRADING_API_ENDPOINT = "http://eazye.qa.ebay.com/wsapi";
        public const string QA_EPS_URL = "https://api.qa.ebay.com/ws/api.dll";
        public const string QA_PRODUCT_SERVICE_ENDPOINT = "http://apifinding.qa.ebay.com/services/marketplacecatalog/ProductService/v1";
        public const string QA_PRODUCT_METADATA_SERVICE_ENDPOINT = "http://apifinding.qa.ebay.com/services/marketplacecatalog/ProductMetadataService/v1";
        /// <summary>
        /// Uses the same two-placeholder format as the other sign-in templates.
        /// </summary>
        public const string QA_SIGNIN_URL = "https://signin.qa.ebay.com/ws/eBayISAPI.dll?SignIn&RuName={0}&SessID={1}";
        public const string QA_SELLER_PROFILES_MGMT_SERVICE_ENDPOINT = "http://sellerprof.qa.ebay.com/services/selling/v1/SellerProfilesManagementService";
        public const string QA_SHOPPING_SERVICE_ENDPOINT = "http://open.api.qa.ebay.com/shopping";
        public const string QA_BULK_DATA_EXCHANGE_SERVICE_ENDPOINT = "https://webservices.qa.ebay.com/BulkDataExchangeService";
        public const string QA_FILE_XFER_SERVICE_ENDPOINT = "https://storage.qa.ebay.com/FileTransferService";

        
        // Constants for testing against ClearQuest tests
        public const string ProdTestAccountAppid = "YOUR_PROD_APP_ID";
        /// <summary>
        /// Production and sandbox each define six account constants: app, developer and certificate
        /// IDs, RuName, user ID and token.
        /// </summary>
        public const string ProdTestAccountDevID = "YOUR_DEV_ID";
        public const string ProdTestAccountCertID = "YOUR_PROD_CERT_ID";
        public const string ProdTestAccountRuName = "YOUR_PROD_RUNAME";

        public const string ProdUserID = "";
        public const string ProdTestAccountToken = "";

        public const string SboxTestAccountAppid = "YOUR_SANDBOX_APP_ID";
        public const string SboxTestAccountDevID = "YOUR_DEV_ID";
        public const string SboxTestAccountCertID = "YOUR_SANDBOX_CERT_ID";
        public const string SboxTestAccountRuName = "YOUR_SANDBOX_RUNAME";

        /// <summary>
        /// The sandbox user ID and token pair with the sandbox app keys above and are meant for the
        /// SBOX_ endpoints.
        /// </summary>
        public const string SboxUserID = "testuser_example";
        public const string SboxTestAccountToken = "YOUR_SANDBOX_AUTH_TOKEN";

        /// <summary>
        /// The QA set has only the four application keys. No QA user ID or token constant exists in
        /// this class.
        /// </summary>
        public const string QATestAccountAppid = "YOUR_QA_APP_ID";
        public const string QATestAccountDevID = "YOUR_QA_DEV_ID";
        public const string QATestAccountCertID = "YOUR_QA_CERT_ID";
        public const string QATestAccountRuName = "YOUR_QA_RUNAME";

      
        #endregion    

    }
}
