/*
 * Wraps three marketplace calls and defines the wrapper types they return. SetSellerProfile and
 * FindProductsUsingShoppingService follow one pattern: build the service request, store it on a
 * wrapper, get a proxy from a PrepareCall helper, invoke it, process the reply, then log request
 * and reply XML under one file name. That name is built from the site, the reply type name and the
 * success flag. On an exception they log whichever object exists, record the error and throw a new
 * wrapping exception; a finally block always records elapsed time. UploadPicture skips the proxy
 * and wrapper and posts a hand-built multipart body over HttpWebRequest.
 */
using Common;
using System;
using System.IO;
using System.Net;
using System.Xml;
using eBayAPIManager.ebaySvc;
using System.Collections.Generic;
using Common.DataObject;
using eBayAPIManager.SellerProfilesManagementService;
using eBayAPIManager.ShoppingService;
using eBayAPIManager.BulkDataExchangeService;
using System.Data;
using System.Reflection;

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {
        /// <summary>
        /// Static, so every instance shares this pair of maps from site enum to numeric id and
        /// back; an entry added to one map without its mirror in the other would make the two
        /// lookup directions disagree.
        /// </summary>
        static internal Dictionary<ebaySvc.SiteCodeType, long> mapOfSiteCodeTypeToNumericSiteId = new Dictionary<ebaySvc.SiteCodeType, long>();
        static internal Dictionary<long, ebaySvc.SiteCodeType> mapOfNumericSiteIdToSiteCodeType = new Dictionary<long, ebaySvc.SiteCodeType>();

        /// <summary>
        /// Members are turned into strings with ToString() and passed as the call name to the
        /// PrepareCall helpers, so a member's exact spelling and case, such as findProducts or
        /// setSellerProfile, is the string those helpers receive.
        /// </summary>
        enum eBayAPICallName
        {
            GetCharities,
            GeteBayOfficialTime,
            GeteBayDetails,
            GetCategories,
            GetCategoryFeatures,
            GetCategorySpecifics,
            GetSellerList,
            GetItem,
            GetBestOffers,
            GetDescriptionTemplates,
            GetOrders,
            GetSessionID,
            FetchToken,
            GetSellerTransactions,
            GetUserPreferences,
            GetUser,
            GetCategoryMappings,
            findProducts,
            getProductSearchNames,
            VerifyAddItem,
            AddItem,
            VerifyRelistItem,
            ReviseItem,
            RelistItem,
            GetAccount,
            RespondToBestOffer,
            GetOrderTransactions,
            GetStore,
            GetMyeBaySelling,
            getSellerProfiles,
            ReviseFixedPriceItem,
            removeProfile,
            addSellerProfile,
            setSellerProfile,
            getProductDetails,
            GetCategory2CS,
            GetSuggestedCategories,
            ReviseCheckoutStatus,
            CompleteSale,
            LeaveFeedback,
            GetFeedback,
            AddOrder,
            GetSellerEvents,
            EndItem,
            GetItemTransactions,
            SendInvoice,
            GetAllBidders,
            GetMyMessages,
            AddDispute,
            GetDispute,
            GetUserDisputes,
            GetApiAccessRules
        }

        private enum ItemListType
        {
            ActiveList,
            DeletedFromSoldList,
            DeletedFromUnsoldList,
            ScheduledList,
            SoldList,
            UnsoldList
        }

        enum eBayAPIProductMetadataCallName
        {
            getCompatibilitySearchDataVersion,
            getCompatibilitySearchNames,
            getCompatibilitySearchValuesBulk
        }

        /// <summary>
        /// Static, so one lock object is shared by every instance of the class rather than one per
        /// instance.
        /// </summary>
        private static Object _xmlLogFileNameLock = new Object();

        /// <summary>
        /// Sends the payment, return and shipping profiles together in one setSellerProfile request
        /// for the given site and returns the wrapper holding request, reply, timing and whatever
        /// ProcessSellerProfilesManagementServiceResponse records. On any exception the caller gets
        /// a new Exception instead of the wrapper, with the original as InnerException.
        /// </summary>
        public MySellerProfilesManagementServiceResponseType SetSellerProfile(ebaySvc.SiteCodeType eBaySiteId, PaymentProfile paymentProfile, ReturnPolicyProfile returnPolicyProfile, ShippingPolicyProfile shippingPolicyProfile)
        {
            // Created before the try so the catch and finally blocks can write the error and the
            // timing into it whatever fails.
            MySellerProfilesManagementServiceResponseType response = new MySellerProfilesManagementServiceResponseType();

            response.PerformanceDataObject.EntityName = EntityNameEnum.SellerProfilesManagementService;
            response.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The returned reference id is what Stop needs in the finally block to get this call's
            // own elapsed time.
            int stopWatchReferenceId = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            SellerProfilesManagementService.SetSellerProfileRequest ApiRequest = null;
            SellerProfilesManagementService.SetSellerProfileResponse ApiResponse = null;
            try
            {

                ApiRequest = new SetSellerProfileRequest();
                ApiRequest.paymentProfile = paymentProfile;
                ApiRequest.returnPolicyProfile = returnPolicyProfile;
                ApiRequest.shippingPolicyProfile = shippingPolicyProfile;
                // Attached as soon as it is built, before the network call, so the wrapper carries
                // the request even when the reply never arrives.
                response.ApiRequest = ApiRequest;


                SellerProfilesManagementService.SellerProfilesManagementService apiService = PrepareCallForSellerProfilesManagementService(eBayAPICallName.setSellerProfile.ToString(), eBaySiteId, 0);
                ApiResponse = apiService.setSellerProfile(ApiRequest);
                response.ApiResponse = ApiResponse;
                // Processing runs before IsSuccessful() is read on the next line, so the success
                // flag in the log file name reflects the processed reply.
                ProcessSellerProfilesManagementServiceResponse(response);
                // Computed once and used for both request and reply, so the two XML logs of one
                // call go under the same name.
                string XMLLogFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, response.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, XMLLogFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, XMLLogFileName);
            }
            catch (Exception ex)
            {
                // ApiResponse is assigned only after the service call returns, so a non-null reply
                // means the failure came later, in processing or logging; otherwise only the
                // request is logged, under a name built with success false.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, response.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                // The exception is recorded on the wrapper, but the wrapper is not returned from
                // this path because a new exception is thrown just after.
                response.AddExceptionMessage(ex);
                // Source is set on the original exception before it is wrapped, so callers see it
                // through InnerException.Source.
                ex.Source = MessageSource.Ralvavex.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both the success and the exception path, so the timing and the end log
                // line are always written.
                TimeSpan stopWatchDataObject = StopWatchType.Stop(stopWatchReferenceId);
                // Milliseconds go to the performance object while the log line below reports the
                // same span in seconds.
                response.PerformanceDataObject.TotalExecutionTimeInMS = stopWatchDataObject.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchDataObject.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            return response;
        }


        /// <summary>
        /// Reads the whole image file into memory, posts it with an XML request part as
        /// multipart/form-data, parses the XML reply and returns the FullURL text. When the reply's
        /// Ack is a failure it returns an empty string with errorMessage filled. There is no catch
        /// here, so file, network and XML exceptions reach the caller unwrapped, and no performance
        /// object is filled.
        /// </summary>
        public string UploadPicture(string imagefile, ebaySvc.SiteCodeType siteCode, out string errorMessage)
        {
            // An out parameter must be assigned on every return path; it stays empty unless the
            // reply reports a failure.
            errorMessage = string.Empty;

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatchReferenceId = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            string FullURL = string.Empty;
            FileStream fs = new FileStream(imagefile, FileMode.Open, FileAccess.Read);

            // Set up stream reader
            fs.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(fs);

            // Read binary data in
            Byte[] PictureData = br.ReadBytes((int)fs.Length);
            // Reader and file are closed before any network work, so the file is not held open
            // during the upload.
            br.Close();
            fs.Close();

            //Set up the API call connection
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(eBayEPSURL);
            HttpWebResponse ServerResponse = null;

            // The same text appears in the Content-Type header, before each part, and with a
            // trailing "--" in request2 to end the body; all of these must match.
            string boundary = "MIME_boundary";
            string CrLf = "\r\n";

            request.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL", eBayAPIVersion);
            request.Headers.Add("X-EBAY-API-DEV-NAME", eBayDevId);
            request.Headers.Add("X-EBAY-API-APP-NAME", eBayAppId);
            request.Headers.Add("X-EBAY-API-CERT-NAME", eBayCertId);
            // The site is sent as its numeric id, obtained through GetNumericSiteId from the enum
            // value.
            request.Headers.Add("X-EBAY-API-SITEID", GetNumericSiteId(siteCode).ToString());
            request.Headers.Add("X-EBAY-API-DETAIL-LEVEL", "0");
            request.Headers.Add("X-EBAY-API-CALL-NAME", "UploadSiteHostedPictures");

            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Method = "POST";
            request.ProtocolVersion = HttpVersion.Version10;

            string strToken = eBayToken;

            // Holds every byte before the image: the XML part with its headers, the token and the
            // picture set, then the image part's headers ending in a blank line so the raw image
            // bytes follow directly.
            string request1 = "--" + boundary + CrLf +
                "Content-Disposition: form-data; name=document" + CrLf +
                "Content-Type: text/xml; charset=\"UTF-8\"" + CrLf + CrLf +
                @"<?xml version=""1.0"" encoding=""utf-8""?>" +
                @"<UploadSiteHostedPicturesRequest xmlns=""urn:ebay:apis:eBLBaseComponents"">" +
                   @"<RequesterCredentials>" +
                      @"<eBayAuthToken>" + strToken + @"</eBayAuthToken>" +
                   @"</RequesterCredentials>" +
                   @"<PictureSet>Supersize</PictureSet>" +
                @"</UploadSiteHostedPicturesRequest>" + CrLf +
            "--" + boundary + CrLf +
            "Content-Disposition: form-data; name=image; filename=image" + CrLf +
            "Content-Type: application/octet-stream" + CrLf +
            "Content-Transfer-Encoding: binary" + CrLf + CrLf;

            
            // The leading CrLf ends the image part before the closing delimiter; this string is 21
            // ASCII bytes: 2 for CrLf, 2 for "--", 13 for the boundary, 2 for "--", 2 for CrLf.
            string request2 = CrLf + "--" + boundary + "--" + CrLf;

            byte[] firstCommandBytes = System.Text.Encoding.ASCII.GetBytes(request1);
            byte[] lastCommandBytes = System.Text.Encoding.ASCII.GetBytes(request2);
            // Must equal exactly the bytes written below; for example a 500-byte request1, a
            // 1000-byte image and the 21-byte trailer give 1521.
            int length = firstCommandBytes.Length + lastCommandBytes.Length + PictureData.Length;
            request.ContentLength = length;

            // Stays true unless an Ack element exists and is a failure; with no Ack element at all
            // the FullURL lookup still runs.
            bool flBool = true;
            try
            {


                // The three writes must keep this order (header, image, trailer) to form the body
                // whose length was declared above.
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(firstCommandBytes, 0, firstCommandBytes.Length);
                requestStream.Write(PictureData, 0, PictureData.Length);
                requestStream.Write(lastCommandBytes, 0, lastCommandBytes.Length);
                requestStream.Close();

                //gets the response
                ServerResponse = (HttpWebResponse)request.GetResponse();

                //Get response stream into a String
                var reader = new StreamReader(ServerResponse.GetResponseStream(), System.Text.Encoding.UTF8);
                String strXMLResponse = reader.ReadToEnd();
                ServerResponse.Close();

                XmlDocument xmlResponse = new XmlDocument();
                // The whole body must be well-formed XML; otherwise LoadXml throws XmlException.
                xmlResponse.LoadXml(strXMLResponse);

                // Lookups match only elements in this namespace, so same-named elements under
                // another namespace are ignored.
                XmlNodeList nodeAck = xmlResponse.GetElementsByTagName("Ack", "urn:ebay:apis:eBLBaseComponents");
                if (nodeAck.Count > 0)
                {
                    string ack = nodeAck[0].InnerText;
                    // Any Ack other than the exact strings "Success" or "Warning" is treated as
                    // failure. Only the first LongMessage is copied into errorMessage, and the
                    // method then returns an empty string instead of throwing.
                    if (!ack.Equals("Success") && !ack.Equals("Warning"))
                    {
                        flBool = false;
                        XmlNodeList nodefullURL = xmlResponse.GetElementsByTagName("LongMessage", "urn:ebay:apis:eBLBaseComponents");
                        if (nodefullURL.Count > 0)
                        {
                            errorMessage = nodefullURL[0].InnerText;
                        }

                    }
                }

                if (flBool)
                {

                    // Only the first FullURL element's text is used.
                    XmlNodeList nodefullURL = xmlResponse.GetElementsByTagName("FullURL", "urn:ebay:apis:eBLBaseComponents");
                    FullURL = nodefullURL[0].InnerText;
                }
            }
            finally
            {
                // Only timing and the end line are logged here; unlike the other methods no
                // request or reply XML is written.
                TimeSpan stopWatchDataObject = StopWatchType.Stop(stopWatchReferenceId);  

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchDataObject.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            // Empty when the Ack reported a failure; otherwise the hosted picture's full URL from
            // the reply.
            return FullURL;
        }


        /// <summary>
        /// Builds a FindProducts request in one of three modes, sends it through the Shopping
        /// proxy, and returns the wrapper, using the same logging and exception handling as
        /// SetSellerProfile.
        /// </summary>
        public MyShoppingServiceResponseType FindProductsUsingShoppingService(ebaySvc.SiteCodeType eBaySiteId, ShoppingService.ProductIDCodeType productIDCodeType,
            string searchValue,string[] domainNames=null, string categoryId=null, int pageNumber = 1)
        {
            MyShoppingServiceResponseType response = new MyShoppingServiceResponseType();

            response.PerformanceDataObject.EntityName = EntityNameEnum.ShoppingService;
            response.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatchReferenceId = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            ShoppingService.FindProductsRequestType ApiRequest = null;
            ShoppingService.FindProductsResponseType ApiResponse = null;
            try
            {
                ApiRequest = new ShoppingService.FindProductsRequestType();

                // A non-blank categoryId wins over everything else: for example categoryId "123"
                // with type Keywords sets only CategoryID, and searchValue is not sent.
                if (!string.IsNullOrWhiteSpace(categoryId))
                    ApiRequest.CategoryID = categoryId;
                else if (productIDCodeType == ShoppingService.ProductIDCodeType.Keywords)
                {
                    ApiRequest.QueryKeywords = searchValue;
                    // With domain names given they filter the keyword search; without them the
                    // DomainHistogram selector is requested instead, and the two are never set
                    // together.
                    if (domainNames != null)
                        ApiRequest.DomainName = domainNames;
                    else
                        ApiRequest.IncludeSelector = "DomainHistogram";
                }
                else
                {
                    ApiRequest.ProductID = new ShoppingService.ProductIDType();
                    ApiRequest.ProductID.type = productIDCodeType;
                    // XmlSerializer omits a value-type field unless its matching Specified flag is
                    // true, so without this the type would not be sent.
                    ApiRequest.ProductID.typeSpecified = true;
                    ApiRequest.ProductID.Value = searchValue;
                }

                // Page size is fixed at 20, so pageNumber 3 asks for entries 41 to 60; the
                // Specified flags make both values serialize.
                ApiRequest.MaxEntries = 20;
                ApiRequest.MaxEntriesSpecified = true;
                ApiRequest.PageNumber = pageNumber;
                ApiRequest.PageNumberSpecified = true;

                response.ApiRequest = ApiRequest;

                // The call name passed is the lowercase enum text "findProducts", while the proxy
                // method invoked is FindProducts.
                ShoppingService.Shopping apiService = PrepareCallForShoppingService(eBayAPICallName.findProducts.ToString(), eBaySiteId, 0);
                ApiResponse = apiService.FindProducts(ApiRequest);
                response.ApiResponse = ApiResponse;
                ProcessShoppingServiceResponse(response);
                string XMLLogFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, response.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, XMLLogFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, XMLLogFileName);
            }
            catch (Exception ex)
            {
                // Same rule as in SetSellerProfile: a non-null reply means the failure came after
                // the service call returned.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, response.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                response.AddExceptionMessage(ex);
                ex.Source = MessageSource.Ralvavex.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan stopWatchDataObject = StopWatchType.Stop(stopWatchReferenceId);
                response.PerformanceDataObject.TotalExecutionTimeInMS = stopWatchDataObject.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchDataObject.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            return response;
        }


    }




    /// <summary>
    /// Pairs a ProductMetadataService request and reply with the base result data, always with
    /// entity type Other. The setters are internal, so code outside this assembly can read the pair
    /// but not replace it.
    /// </summary>
    public abstract class MyProductMetadataAbstractResponseType : MyAbstractResponseType
    {
        private ProductMetadataService.BaseServiceRequest _apiRequest;
        private ProductMetadataService.BaseServiceResponse _apiResponse;

        /// <summary>
        /// Leaves both request and reply null until the internal setters fill them.
        /// </summary>
        internal MyProductMetadataAbstractResponseType()
            : base(EntityTypeEnum.Other)
        {

        }
        internal MyProductMetadataAbstractResponseType(ProductMetadataService.BaseServiceRequest apiRequest, ProductMetadataService.BaseServiceResponse apiResponse)
            : base(EntityTypeEnum.Other)
        {
            _apiRequest = apiRequest;
            _apiResponse = apiResponse;
        }

        public ProductMetadataService.BaseServiceRequest ApiRequest
        {
            get { return _apiRequest; }
            internal set { _apiRequest = value; }
        }

        public ProductMetadataService.BaseServiceResponse ApiResponse
        {
            get { return _apiResponse; }
            internal set { _apiResponse = value; }
        }
    }

    /// <summary>
    /// Constructors are internal, so only this assembly can create instances.
    /// </summary>
    public class MyProductMetadataResponseType : MyProductMetadataAbstractResponseType
    {
        internal MyProductMetadataResponseType() { }
        internal MyProductMetadataResponseType(ProductMetadataService.BaseServiceRequest apiRequest, ProductMetadataService.BaseServiceResponse apiResponse)
            : base(apiRequest, apiResponse) { }
    }

    /// <summary>
    /// Same pairing as the other wrappers, for the main ebaySvc request and response base types.
    /// </summary>
    public abstract class MyApiAbstractResponseType : MyAbstractResponseType
    {
        private ebaySvc.AbstractRequestType _apiRequest;
        private ebaySvc.AbstractResponseType _apiResponse;

        internal MyApiAbstractResponseType()
            : base(EntityTypeEnum.Other)
        {

        }
        internal MyApiAbstractResponseType(ebaySvc.AbstractRequestType apiRequest, ebaySvc.AbstractResponseType apiResponse)
            : base(EntityTypeEnum.Other)
        {
            _apiRequest = apiRequest;
            _apiResponse = apiResponse;
        }

        public ebaySvc.AbstractRequestType ApiRequest
        {
            get { return _apiRequest; }
            internal set { _apiRequest = value; }
        }

        public ebaySvc.AbstractResponseType ApiResponse
        {
            get { return _apiResponse; }
            internal set { _apiResponse = value; }
        }
    }

    public class MyApiResponseType : MyApiAbstractResponseType
    {
        internal MyApiResponseType() { }
        internal MyApiResponseType(ebaySvc.AbstractRequestType apiRequest, ebaySvc.AbstractResponseType apiResponse)
            : base(apiRequest, apiResponse) { }
    }

    /// <summary>
    /// Same pairing, for ProductService request and reply base types.
    /// </summary>
    public abstract class MyProductServiceAbstractResponseType : MyAbstractResponseType
    {
        private ProductService.BaseServiceRequest _apiRequest;
        private ProductService.BaseServiceResponse _apiResponse;

        internal MyProductServiceAbstractResponseType()
            : base(EntityTypeEnum.Other)
        {

        }
        internal MyProductServiceAbstractResponseType(ProductService.BaseServiceRequest apiRequest, ProductService.BaseServiceResponse apiResponse)
            : base(EntityTypeEnum.Other)
        {
            _apiRequest = apiRequest;
            _apiResponse = apiResponse;
        }

        public ProductService.BaseServiceRequest ApiRequest
        {
            get { return _apiRequest; }
            internal set { _apiRequest = value; }
        }

        public ProductService.BaseServiceResponse ApiResponse
        {
            get { return _apiResponse; }
            internal set { _apiResponse = value; }
        }
    }

    public class MyProductServiceResponseType : MyProductServiceAbstractResponseType
    {
        internal MyProductServiceResponseType() { }
        internal MyProductServiceResponseType(ProductService.BaseServiceRequest apiRequest, ProductService.BaseServiceResponse apiResponse)
            : base(apiRequest, apiResponse) { }
    }

    /// <summary>
    /// Same pairing, for SellerProfilesManagementService base types; SetSellerProfile stores its
    /// setSellerProfile request and reply in these fields through the internal setters.
    /// </summary>
    public abstract class MySellerProfilesManagementServiceAbstractResponseType : MyAbstractResponseType
    {
        private SellerProfilesManagementService.BaseRequest _apiRequest;
        private SellerProfilesManagementService.BaseResponse _apiResponse;

        internal MySellerProfilesManagementServiceAbstractResponseType()
            : base(EntityTypeEnum.Other)
        {

        }
        internal MySellerProfilesManagementServiceAbstractResponseType(SellerProfilesManagementService.BaseRequest apiRequest, SellerProfilesManagementService.BaseResponse apiResponse)
            : base(EntityTypeEnum.Other)
        {
            _apiRequest = apiRequest;
            _apiResponse = apiResponse;
        }

        public SellerProfilesManagementService.BaseRequest ApiRequest
        {
            get { return _apiRequest; }
            internal set { _apiRequest = value; }
        }

        public SellerProfilesManagementService.BaseResponse ApiResponse
        {
            get { return _apiResponse; }
            internal set { _apiResponse = value; }
        }
    }

    public class MySellerProfilesManagementServiceResponseType : MySellerProfilesManagementServiceAbstractResponseType
    {
        internal MySellerProfilesManagementServiceResponseType() { }
        internal MySellerProfilesManagementServiceResponseType(SellerProfilesManagementService.BaseRequest apiRequest, SellerProfilesManagementService.BaseResponse apiResponse)
            : base(apiRequest, apiResponse) { }
    }

    /// <summary>
    /// Same pairing, for Shopping service base types; FindProductsUsingShoppingService fills it
    /// with a FindProducts request and reply.
    /// </summary>
    public abstract class MyShoppingServiceAbstractResponseType : MyAbstractResponseType
    {
        private ShoppingService.AbstractRequestType _apiRequest;
        private ShoppingService.AbstractResponseType _apiResponse;

        internal MyShoppingServiceAbstractResponseType()
            : base(EntityTypeEnum.Other)
        {

        }
        internal MyShoppingServiceAbstractResponseType(ShoppingService.AbstractRequestType apiRequest, ShoppingService.AbstractResponseType apiResponse)
            : base(EntityTypeEnum.Other)
        {
            _apiRequest = apiRequest;
            _apiResponse = apiResponse;
        }

        public ShoppingService.AbstractRequestType ApiRequest
        {
            get { return _apiRequest; }
            internal set { _apiRequest = value; }
        }

        public ShoppingService.AbstractResponseType ApiResponse
        {
            get { return _apiResponse; }
            internal set { _apiResponse = value; }
        }
    }

    /// <summary>
    /// Concrete wrapper returned by FindProductsUsingShoppingService; its internal constructors
    /// keep creation inside this assembly.
    /// </summary>
    public class MyShoppingServiceResponseType : MyShoppingServiceAbstractResponseType
    {
        internal MyShoppingServiceResponseType() { }
        internal MyShoppingServiceResponseType(ShoppingService.AbstractRequestType apiRequest, ShoppingService.AbstractResponseType apiResponse)
            : base(apiRequest, apiResponse) { }
    }

}
