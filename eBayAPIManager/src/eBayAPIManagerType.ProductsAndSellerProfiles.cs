using Common;
using System;
using System.Reflection;

//Include references to all Services used for querying eBay API endpoints
using ProductMetadataServiceClient = eBayAPIManager.ProductMetadataService.ProductMetadataService;
using ProductServiceClient = eBayAPIManager.ProductService.ProductService;
using SellerProfilesManagementServiceClient = eBayAPIManager.SellerProfilesManagementService.SellerProfilesManagementService;

using LogManagerType = Common.LogManagerType;
using EntityNameEnum = Common.DataObject.EntityNameEnum;
using MessageSource = Common.DataObject.MessageSource;
using NameValuePairType = Common.NameValuePairType;
using StopWatchType = Common.StopWatchType;

using GetCompatibilitySearchNamesRequest = eBayAPIManager.ProductMetadataService.GetCompatibilitySearchNamesRequest;

using GetProductSearchNamesRequest = eBayAPIManager.ProductMetadataService.GetProductSearchNamesRequest;
using GetProductSearchNamesResponse = eBayAPIManager.ProductMetadataService.GetProductSearchNamesResponse;

using GetProductSearchValuesBulkRequest = eBayAPIManager.ProductMetadataService.GetProductSearchValuesBulkRequest;
using GetCompatibilitySearchValuesBulkResponse = eBayAPIManager.ProductMetadataService.GetCompatibilitySearchValuesBulkResponse;

using FindProductsRequest = eBayAPIManager.ProductService.FindProductsRequest;
using FindProductsResponse = eBayAPIManager.ProductService.FindProductsResponse;

using GetProductDetailsRequest = eBayAPIManager.ProductService.GetProductDetailsRequest;
using GetProductDetailsResponse = eBayAPIManager.ProductService.GetProductDetailsResponse;
using GetProductDetailsRequestType = eBayAPIManager.ProductService.ProductDetailsRequestType;

using GetSellerProfilesRequest = eBayAPIManager.SellerProfilesManagementService.GetSellerProfilesRequest;
using GetSellerProfilesResponse = eBayAPIManager.SellerProfilesManagementService.GetSellerProfilesResponse;

using RemoveProfileRequest = eBayAPIManager.SellerProfilesManagementService.RemoveProfileRequest;
using RemoveProfileResponse = eBayAPIManager.SellerProfilesManagementService.RemoveProfileResponse;

using AddSellerProfileRequest = eBayAPIManager.SellerProfilesManagementService.AddSellerProfileRequest;
using AddSellerProfileResponse = eBayAPIManager.SellerProfilesManagementService.AddSellerProfileResponse;
using PaymentProfile = eBayAPIManager.SellerProfilesManagementService.PaymentProfile;
using ReturnPolicyProfile = eBayAPIManager.SellerProfilesManagementService.ReturnPolicyProfile;
using ShippingPolicyProfile = eBayAPIManager.SellerProfilesManagementService.ShippingPolicyProfile;


namespace eBayAPIManager
{
    /// <summary>
    /// This type defines an intermediate manager class logic that interfaces between the actual service client and the caller of the service methods. 
    /// Any additional service function will be added to this class.
    /// </summary>
    public partial class eBayAPIManagerType
    {
        /// <summary>
        /// getCompatibilitySearchNames call returns the structure of compatibilty search names per category. 
        /// A client of the API can determine what compatibility search names are available 
        /// and how they are contained in a category hierarchy. 
        /// Such information is useful if you want to find listings which are compatible with a given car
        /// </summary>
        /// <returns> 1. APIManager request object 
        ///           2. Response object from the API
        ///           3. In case of exception, error details </returns>
        public MyProductMetadataResponseType GetCompatibilitySearchNames(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string categoryId)
        {
            // Every public method here follows the same order: create the custom response, start
            // the timer, build the request, attach it to the response, call the service, attach
            // and process the response, then write the XML log. Attaching the request before the
            // call means it is recorded on the response even if the call fails.
            MyProductMetadataResponseType myCompatibilityResponse = new MyProductMetadataResponseType();//Custom Response
            // The entity name is set before any call so the performance record is labelled even if
            // the method throws. No "Site" input is recorded here, unlike most of the other
            // methods in this class.
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCompatibilitySearchNames; //Perf Analytics !!

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            GetCompatibilitySearchNamesRequest myCompatibilitySearchNamesRequest = null;
            GetProductSearchNamesResponse myCompatibilitySearchNamesResponse = null;

            try
            {
                myCompatibilitySearchNamesRequest = new GetCompatibilitySearchNamesRequest();
                // categoryId is already a string, so ToString only has an effect on null: a null
                // categoryId throws NullReferenceException here. That exception is caught below,
                // the request is still non-null, and so the empty request is logged before the
                // wrapped exception is rethrown.
                myCompatibilitySearchNamesRequest.categoryId = categoryId.ToString();
                // The dataset is fixed to "Searchable"; callers cannot request any other dataset
                // through this method.
                myCompatibilitySearchNamesRequest.dataset = new string[] { "Searchable" };

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myCompatibilitySearchNamesRequest;

                //Create Compatibility Service Object
                ProductMetadataServiceClient myCompatibilityService = this.PrepareCallForProductMetadataService(eBaySiteId, eBayAPIProductMetadataCallName.getCompatibilitySearchNames.ToString());

                //Make API call
                myCompatibilitySearchNamesResponse = myCompatibilityService.getCompatibilitySearchNames(myCompatibilitySearchNamesRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myCompatibilitySearchNamesResponse;

                //Process Response Object
                this.ProcessProductMetadataServiceApiResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                // The request and response share one file name, so both are written under the
                // response type name and success flag rather than under separate names.
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                // When the response is non-null, only the response is written to XML, not the
                // request. Failures after the service returned, such as in response processing or
                // building the file name, therefore leave no request XML from this catch. The
                // request XML may already have been written in the try block if the failure came
                // after that point, so both files can exist for one call.
                if (myCompatibilitySearchNamesResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    // Reached only when the call itself or the client setup failed. The request is
                    // logged under its own type name with the success flag forced to false, so its
                    // XML file name differs from the one used for a request logged after a
                    // response.
                    if (myCompatibilitySearchNamesRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // Wrapping keeps the original exception as InnerException, with Source already set
                // to eBayAPIManager, so callers see one exception type whatever the service client
                // threw. The message is copied, but the stack trace of the new exception starts
                // here; the original trace is only on InnerException. The response object filled
                // above is never returned on this path, so the exception message added to it is
                // only visible to code that already holds a reference to it, which no caller can.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The finally block runs on both the success and the rethrow path, so the timer
                // started at the method start is always stopped and the end-of-method lines are
                // always logged, even when the call fails.
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                // This method records the elapsed time only in the log; unlike the product search
                // names, product and seller profile methods, it does not set
                // PerformanceDataObject.TotalExecutionTimeInMS, so that value keeps whatever the
                // response type starts with.
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// getCompatibilitySearchValuesBulk call returns the structure of compatibilty search values for a compatibility search name, 
        /// per category. A client of the API can determine what compatibility search values are associated with a compatibility search name 
        /// and how such search names are contained in a category hierarchy.
        /// </summary>
        /// <returns> 1. APIManager request object 
        ///           2. Response object from the API
        ///           3. In case of exception, error details </returns>
        public MyProductMetadataResponseType GetCompatibilitySearchValuesBulk(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string categoryId, string[] propertyNames = null)
        {
            MyProductMetadataResponseType myCompatibilityResponse = new MyProductMetadataResponseType(); //Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCompatibilitySearchValuesBulk;  //Perf Analytics !!

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            GetProductSearchValuesBulkRequest myGetProductSearchValuesBulkRequest = null;
            // The request type comes from the product search values family while the response type
            // is the compatibility values one; they are paired this way by the
            // getCompatibilitySearchValuesBulk call used below.
            GetCompatibilitySearchValuesBulkResponse myGetCompatibilitySearchValuesBulkResponse = null;

            try
            {
                myGetProductSearchValuesBulkRequest = new eBayAPIManager.ProductMetadataService.GetProductSearchValuesBulkRequest();
                // As in GetCompatibilitySearchNames, a null categoryId throws
                // NullReferenceException here, because ToString is called on it. That exception
                // goes to the catch below, which logs the empty request and rethrows.
                myGetProductSearchValuesBulkRequest.categoryId = categoryId.ToString();
                // propertyNames is passed through unchanged, so null and an empty array both reach
                // the service as given; unlike FindProducts and GetSellerProfiles, no empty check
                // is done here.
                myGetProductSearchValuesBulkRequest.propertyName = propertyNames;

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myGetProductSearchValuesBulkRequest;

                //Create Compatibility Service Object
                ProductMetadataServiceClient myProductMetadataService = this.PrepareCallForProductMetadataService(eBaySiteId, eBayAPIProductMetadataCallName.getCompatibilitySearchValuesBulk.ToString());

                //Make API call
                myGetCompatibilitySearchValuesBulkResponse = myProductMetadataService.getCompatibilitySearchValuesBulk(myGetProductSearchValuesBulkRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myGetCompatibilitySearchValuesBulkResponse;

                //Process Response Object
                this.ProcessProductMetadataServiceApiResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myGetCompatibilitySearchValuesBulkResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myGetProductSearchValuesBulkRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myGetCompatibilitySearchValuesBulkResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                // Same logging rule as the other methods: if a response exists only it is written
                // to XML; otherwise the request alone is written with the success flag forced to
                // false.
                if (myGetCompatibilitySearchValuesBulkResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myGetCompatibilitySearchValuesBulkResponse, this.GetXMLLogFileName(eBaySiteId, myGetCompatibilitySearchValuesBulkResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myGetProductSearchValuesBulkRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myGetProductSearchValuesBulkRequest, this.GetXMLLogFileName(eBaySiteId, myGetProductSearchValuesBulkRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // This method also logs the time without setting TotalExecutionTimeInMS on the
                // performance data.
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// This call returns the structure of product search names per category. 
        /// A client of the API can determine what product search names are available and how they are contained in a category hierarchy. 
        /// Such information is useful when the client would like to find all listings which belong to a given product
        /// </summary>
        /// <returns> 1. APIManager request object 
        ///           2. Response object from the API
        ///           3. In case of exception, error details </returns>
        public MyProductMetadataResponseType GetProductSearchNames(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string categoryId)
        {
            MyProductMetadataResponseType myCompatibilityResponse = new MyProductMetadataResponseType();//Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetProductSearchNames;   //Perf Analytics !!
            // The site is recorded as an input for performance analysis before the call, so it is
            // present even on failure.
            myCompatibilityResponse.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            GetProductSearchNamesRequest myCompatibilitySearchNamesRequest = null;
            GetProductSearchNamesResponse myCompatibilitySearchNamesResponse = null;

            try
            {
                myCompatibilitySearchNamesRequest = new GetProductSearchNamesRequest();
                // Unlike the compatibility methods, categoryId is assigned as is, so null is not
                // caught here and is passed on to the service unchanged.
                myCompatibilitySearchNamesRequest.categoryId = categoryId;
                myCompatibilitySearchNamesRequest.dataset = new string[] { "Searchable" };

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myCompatibilitySearchNamesRequest;

                //Create Compatibility Service Object
                ProductMetadataServiceClient myCompatibilityService = this.PrepareCallForProductMetadataService(eBaySiteId, eBayAPICallName.getProductSearchNames.ToString());

                //Make API call
                myCompatibilitySearchNamesResponse = myCompatibilityService.getProductSearchNames(myCompatibilitySearchNamesRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myCompatibilitySearchNamesResponse;

                //Process Response Object
                this.ProcessProductMetadataServiceApiResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                if (myCompatibilitySearchNamesResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myCompatibilitySearchNamesRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                // Stored in milliseconds on the performance data while the log line below reports
                // seconds; for example, 1.25 seconds is stored as 1250.
                myCompatibilityResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// This call returns a list of products from the eBay catalog that match find products request
        /// </summary>
        public MyProductServiceResponseType FindProducts(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string keywords, string categoryId, MyObservableCollection<NameValuePairType> nvpList, int pageNumber = 1)
        {
            MyProductServiceResponseType myCompatibilityResponse = new MyProductServiceResponseType();//Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayProducts; //Perf Analytics !!
            myCompatibilityResponse.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            FindProductsRequest myProductRequest = null;
            FindProductsResponse myProductResponse = null;

            try
            {
                myProductRequest = new FindProductsRequest();
                myProductRequest.productSearch = new eBayAPIManager.ProductService.ProductRequest[1];
                myProductRequest.productSearch[0] = new eBayAPIManager.ProductService.ProductRequest();
                // Only one product search is sent, so the invocation id is a constant "1".
                myProductRequest.productSearch[0].invocationId = "1";
                // Blank or whitespace-only values are left unset rather than sent as empty
                // strings, so the service sees a missing filter instead of an empty one. The same
                // applies to keywords below.
                if (!string.IsNullOrWhiteSpace(categoryId))
                {
                    myProductRequest.productSearch[0].categoryId = categoryId;
                }
                if (!string.IsNullOrWhiteSpace(keywords))
                {
                    myProductRequest.productSearch[0].keywords = keywords;
                }

                myProductRequest.productSearch[0].dataset = new string[] { "Searchable" };

                //Prep PropertyFilter (a.k.a NameValuePairList)
                if (nvpList != null && nvpList.Count > 0)
                {
                    // The array is sized to the collection count and filled with a running index,
                    // so the collection must not change while this loop runs.
                    eBayAPIManager.ProductService.PropertyValue[] pvList = new eBayAPIManager.ProductService.PropertyValue[nvpList.Count];
                    int i = 0;
                    foreach (NameValuePairType item in nvpList)
                    {
                        pvList[i] = new eBayAPIManager.ProductService.PropertyValue();
                        pvList[i].propertyName = item.Name;
                        // Each name-value pair becomes one property with exactly one value; a name
                        // that appears twice in nvpList is sent as two separate properties, not as
                        // one property with two values.
                        pvList[i].value = new ProductService.Value[1];
                        pvList[i].value[0] = new ProductService.Value();
                        pvList[i].value[0].Item = item.Value;
                        i++;
                    }

                    myProductRequest.productSearch[0].propertyFilter = pvList;
                }

                //Prep Pagination
                myProductRequest.productSearch[0].paginationInput = new eBayAPIManager.ProductService.PaginationInput();
                // pageNumber is sent as given, so zero or a negative number reaches the service
                // unchanged. The default of 1 asks for the first page.
                myProductRequest.productSearch[0].paginationInput.pageNumber = pageNumber;
                // The Specified flag must be true for the serializer to include pageNumber in the
                // request; without it the value is left out of the message.
                myProductRequest.productSearch[0].paginationInput.pageNumberSpecified = true;

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myProductRequest;

                //Create Product Service Object
                ProductServiceClient myProductService = this.PrepareCallForProductService(eBayAPICallName.findProducts.ToString(), eBaySiteId);

                //Make API call
                myProductResponse = myProductService.findProducts(myProductRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myProductResponse;

                //Process Response Object
                this.ProcessProductServiceResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myProductResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myProductRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myProductResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                // Same logging rule as the other methods: the response alone if it exists,
                // otherwise the request alone with the success flag false.
                if (myProductResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myProductResponse, this.GetXMLLogFileName(eBaySiteId, myProductResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myProductRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myProductRequest, this.GetXMLLogFileName(eBaySiteId, myProductRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                // Records the elapsed time on the performance data so it is set on both the
                // success path and the rethrow path.
                myCompatibilityResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// This method retrieves information about a product from the eBay product catalog, given its eBay product ID (ePID)
        /// </summary>
        public MyProductServiceResponseType GetProductDetails(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string ePID)
        {
            MyProductServiceResponseType myCompatibilityResponse = new MyProductServiceResponseType();//Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetProductDetails; //Perf Analytics !!
            myCompatibilityResponse.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            GetProductDetailsRequest myProductRequest = null;
            GetProductDetailsResponse myProductResponse = null;

            try
            {
                myProductRequest = new GetProductDetailsRequest();
                myProductRequest.productDetailsRequest = new GetProductDetailsRequestType[1];
                myProductRequest.productDetailsRequest[0] = new GetProductDetailsRequestType();
                myProductRequest.productDetailsRequest[0].productIdentifier = new eBayAPIManager.ProductService.ProductIdentifier();
                // ePID is passed through as given, with no check for null or blank values.
                myProductRequest.productDetailsRequest[0].productIdentifier.ePID = ePID;
                // This call asks for the "Sortable" dataset, while the search calls in this class
                // ask for "Searchable".
                myProductRequest.productDetailsRequest[0].dataset = new string[] { "Sortable" };

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myProductRequest;

                //Create Product Service Object
                ProductServiceClient myProductService = this.PrepareCallForProductService(eBayAPICallName.getProductDetails.ToString(), eBaySiteId);

                //Make API call
                myProductResponse = myProductService.getProductDetails(myProductRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myProductResponse;

                //Process Response Object
                this.ProcessProductServiceResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myProductResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myProductRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myProductResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                if (myProductResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myProductResponse, this.GetXMLLogFileName(eBaySiteId, myProductResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myProductRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myProductRequest, this.GetXMLLogFileName(eBaySiteId, myProductRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                myCompatibilityResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// This call returns the list of seller profiles that match on an optional, comma-separated list of profile IDs.
        /// The amount of data that returned will depend upon the specified level of detail
        /// </summary>
        public MySellerProfilesManagementServiceResponseType GetSellerProfiles(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, long[] profileIDs = null)
        {
            MySellerProfilesManagementServiceResponseType myCompatibilityResponse = new MySellerProfilesManagementServiceResponseType();//Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetSellerProfile; //Perf Analytics !!
            myCompatibilityResponse.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            GetSellerProfilesRequest myCompatibilitySearchNamesRequest = null;
            GetSellerProfilesResponse myCompatibilitySearchNamesResponse = null;

            try
            {
                myCompatibilitySearchNamesRequest = new GetSellerProfilesRequest();
                // includeDetails has no effect in the request unless includeDetailsSpecified is
                // also set, so both lines must change together. With details always requested,
                // callers cannot ask for a smaller response.
                myCompatibilitySearchNamesRequest.includeDetails = true;
                myCompatibilitySearchNamesRequest.includeDetailsSpecified = true;
                // A null or empty array leaves profileId unset, so the request carries no profile
                // filter at all; an empty array is not sent as an empty list.
                if (profileIDs != null && profileIDs.Length > 0)
                {
                    // The array reference is stored on the request, so changes the caller makes to
                    // it before the call completes affect what is sent.
                    myCompatibilitySearchNamesRequest.profileId = profileIDs;
                }

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myCompatibilitySearchNamesRequest;

                //Create Seller Profiles Management Service Object
                SellerProfilesManagementServiceClient mySellerProfileService = this.PrepareCallForSellerProfilesManagementService(eBayAPICallName.getSellerProfiles.ToString(), eBaySiteId);

                //Make API call
                myCompatibilitySearchNamesResponse = mySellerProfileService.getSellerProfiles(myCompatibilitySearchNamesRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myCompatibilitySearchNamesResponse;

                //Process Response Object
                this.ProcessSellerProfilesManagementServiceResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                if (myCompatibilitySearchNamesResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myCompatibilitySearchNamesRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                myCompatibilityResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// A seller can use this method to remove a seller profile from their account.
        /// This method removes only the specified profile - it does not remove the seller's entire opt-in settings
        /// (i.e. unsubscribing the seller from the Seller Profiles feature).
        /// </summary>
        public MySellerProfilesManagementServiceResponseType RemoveProfile(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, long profileID)
        {
            MySellerProfilesManagementServiceResponseType myCompatibilityResponse = new MySellerProfilesManagementServiceResponseType();//Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.RemoveSellerProfile; //Perf Analytics !!
            myCompatibilityResponse.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());
            // Only this method records the profile id as a performance input, so removal metrics
            // can be traced to the profile that was removed.
            myCompatibilityResponse.PerformanceDataObject.AddInput("Profile ID", profileID.ToString());

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            RemoveProfileRequest myCompatibilitySearchNamesRequest = null;
            RemoveProfileResponse myCompatibilitySearchNamesResponse = null;

            try
            {
                myCompatibilitySearchNamesRequest = new RemoveProfileRequest();
                // profileID is sent as given; zero or a negative number is not rejected here.
                myCompatibilitySearchNamesRequest.profileId = profileID;

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myCompatibilitySearchNamesRequest;

                //Create Seller Profiles Management Service Object
                SellerProfilesManagementServiceClient mySellerProfileService = this.PrepareCallForSellerProfilesManagementService(eBayAPICallName.removeProfile.ToString(), eBaySiteId);

                //Make API call
                myCompatibilitySearchNamesResponse = mySellerProfileService.removeProfile(myCompatibilitySearchNamesRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myCompatibilitySearchNamesResponse;

                //Process Response Object
                this.ProcessSellerProfilesManagementServiceResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                if (myCompatibilitySearchNamesResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myCompatibilitySearchNamesRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                myCompatibilityResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }

        /// <summary>
        /// A seller can use this method to create a seller profile for the specified site.
        /// If the seller does not already have seller profile support, or if any part of the request is missing or incorrect, 
        /// the request that would result in a failure response.
        /// </summary>
        public MySellerProfilesManagementServiceResponseType AddSellerProfile(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, PaymentProfile paymentProfile, ReturnPolicyProfile returnPolicyProfile, ShippingPolicyProfile shippingPolicyProfile)
        {
            MySellerProfilesManagementServiceResponseType myCompatibilityResponse = new MySellerProfilesManagementServiceResponseType();//Custom Response
            myCompatibilityResponse.PerformanceDataObject.EntityName = EntityNameEnum.AddSellerProfile; //Perf Analytics !!
            myCompatibilityResponse.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());

            string lclMethodName = MethodBase.GetCurrentMethod().Name; //Retrieve the current method name
            int lclIdentityCode = StopWatchType.Start(); //Start Timer 
            LogManagerType.LogAPICalls(this.LogManager, String.Format("Method Start executing: {0}.", lclMethodName)); //Log Beginning of the method call

            //API Specific Class Objects
            AddSellerProfileRequest myCompatibilitySearchNamesRequest = null;
            AddSellerProfileResponse myCompatibilitySearchNamesResponse = null;

            try
            {
                myCompatibilitySearchNamesRequest = new AddSellerProfileRequest();
                // The three profiles are assigned as given; any of them may be null and is then
                // left out of the request.
                myCompatibilitySearchNamesRequest.paymentProfile = paymentProfile;
                myCompatibilitySearchNamesRequest.returnPolicyProfile = returnPolicyProfile;
                myCompatibilitySearchNamesRequest.shippingPolicyProfile = shippingPolicyProfile;

                //Pass request object to the custom response
                myCompatibilityResponse.ApiRequest = myCompatibilitySearchNamesRequest;

                //Create Seller Profiles Management Service Object
                SellerProfilesManagementServiceClient mySellerProfileService = this.PrepareCallForSellerProfilesManagementService(eBayAPICallName.addSellerProfile.ToString(), eBaySiteId);

                //Make API call
                myCompatibilitySearchNamesResponse = mySellerProfileService.addSellerProfile(myCompatibilitySearchNamesRequest);

                //Attach Response Object from the API
                myCompatibilityResponse.ApiResponse = myCompatibilitySearchNamesResponse;

                //Process Response Object
                this.ProcessSellerProfilesManagementServiceResponse(myCompatibilityResponse);

                //XML View
                string XMLFileName = this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()); //Complete XML File Name
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, XMLFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, XMLFileName);
            }
            catch (Exception ex)
            {
                if (myCompatibilitySearchNamesResponse != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesResponse, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesResponse.GetType().Name, myCompatibilityResponse.IsSuccessful()));
                }
                else
                {
                    if (myCompatibilitySearchNamesRequest != null)
                    {
                        LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                        LogManagerType.LogApiCallAsXML(this.LogManager, myCompatibilitySearchNamesRequest, this.GetXMLLogFileName(eBaySiteId, myCompatibilitySearchNamesRequest.GetType().Name, false));
                    }
                }

                //Add Message to Response Object
                myCompatibilityResponse.AddExceptionMessage(ex);

                //Throw Exception to the calling application
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // As in the other methods, the original exception is kept as InnerException and
                // the response object is not returned.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan ts = StopWatchType.Stop(lclIdentityCode); //Stop Watch
                myCompatibilityResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Call {0} took {1}.", lclMethodName, ts.TotalSeconds.ToString() + " secs")); //Log total time taken for Method Call
                LogManagerType.LogAPICalls(this.LogManager, String.Format("Method End executing: {0}.", lclMethodName)); //Log End of the method call
            }

            //Return the response object
            return myCompatibilityResponse;
        }
    }
}
