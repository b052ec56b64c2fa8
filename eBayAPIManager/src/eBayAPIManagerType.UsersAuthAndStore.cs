#region using statements

using System;
using System.Linq;

using Common.DataObject;
using eBayAPIManager.ebaySvc;

#endregion

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {
        /// <summary>
        /// This method call eBay API Call "SendInvoice".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <param name="orderID">order ID/OrderLineItemID.</param>
        /// <param name="paymentMethods">Payment Methods</param>
        /// <param name="paypalEmailAddress">Paypal email address</param>
        /// <param name="shippingServiceOptions">shipping services and costs that buyers can select</param>
        /// <param name="internationalShippingServiceOptions">international shipping services and costs that buyers can select</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType SendInvoice(SiteCodeType eBaySiteId, string orderID, BuyerPaymentMethodCodeType[] paymentMethods, string paypalEmailAddress, ShippingServiceOptionsType[] shippingServiceOptions, InternationalShippingServiceOptionsType[] internationalShippingServiceOptions)
        {
            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.SendInvoice;
            // The cast leaves the value unchanged; ToString records the enum member name of the
            // site.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", ((SiteCodeType)eBaySiteId).ToString());

            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The stopwatch starts before the try so the hook id is always set when the finally
            // block stops it.
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            SendInvoiceRequestType apiRequest = null;
            SendInvoiceResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new SendInvoiceRequestType();

                apiRequest.Version = this.eBayAPIVersion;
                // ReturnAll asks the service for the fullest level of detail it offers for this
                // call.
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // Set the order ID
                apiRequest.OrderLineItemID = orderID;
                // The shipping options and payment methods are passed through as given. A null
                // array is assigned as null, and whether the serialiser then leaves that element
                // out depends on the generated request type.
                apiRequest.ShippingServiceOptions = shippingServiceOptions;
                apiRequest.InternationalShippingServiceOptions = internationalShippingServiceOptions;
                apiRequest.PaymentMethods = paymentMethods;
                apiRequest.PayPalEmailAddress = paypalEmailAddress;
                // The request is attached before the service call so it is already on the response
                // context if the call throws.
                myApiResponse.ApiRequest = apiRequest;

                // API Call
                apiService = PrepareCall(eBayAPICallName.SendInvoice.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.SendInvoice(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                // A non-null response means the service call returned and a later step failed,
                // such as ProcessApiResponse or writing the XML logs. In that case only the
                // response is logged here, not the request.
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                // The exception is recorded on myApiResponse, but that object never reaches the
                // caller on this path, because the method throws instead of returning.
                myApiResponse.AddExceptionMessage(exception);
                // Source is set on the original exception, which becomes the InnerException of the
                // wrapper. Callers must look there to see the API source.
                exception.Source = MessageSource.API.ToString();
                // Wrapping throws a plain Exception with the same message. Callers cannot catch
                // the original type directly; they find it, with its stack trace, in
                // InnerException.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                // The finally block runs on success and on failure, so the timing and the
                // end-of-method log lines are written even when an exception is rethrown.
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                // Both figures come from the same span. For example, 1.5 seconds is stored here as
                // 1500 ms and logged below as "1.5 secs".
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = processTimeSpan.TotalMilliseconds;
                // The timing is logged in seconds but stored in milliseconds. Keep the two units
                // apart when reading logs against performance data.
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            // A return here means no exception was thrown. The API status set by
            // ProcessApiResponse still has to be checked, because a failed call can still return
            // normally.
            return myApiResponse;
        }

        /// <summary>
        /// This method call eBay API Call "GetSessionID".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType GetSessionID(SiteCodeType eBaySiteId)
        {

            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();

            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            GetSessionIDRequestType apiRequest = null;
            GetSessionIDResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new GetSessionIDRequestType();

                // Every request carries the configured API version, so a change to eBayAPIVersion
                // affects all calls in this class at once.
                apiRequest.Version = this.eBayAPIVersion;
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // fill all required fields
                apiRequest.RuName = this.RuName;

                // set the request to return in the response context
                myApiResponse.ApiRequest = apiRequest;

                // API Call
                apiService = PrepareCall(eBayAPICallName.GetSessionID.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.GetSessionID(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                // GetSessionID records no performance entity or elapsed time; the timing here goes
                // only to the log.
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            // The response is returned even when IsSuccessful is false. Only exceptions stop a
            // return, so callers must check the status themselves.
            return myApiResponse;
        }

        /// <summary>
        /// This method call eBay API Call "FetchToken".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <param name="sessionID">Get sessionID from GetSessionIDResponseType.SessionID</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType FetchToken(SiteCodeType eBaySiteId, String sessionID)
        {
            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();

            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            FetchTokenRequestType apiRequest = null;
            FetchTokenResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new FetchTokenRequestType();

                apiRequest.Version = this.eBayAPIVersion;
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // fill all required fields
                apiRequest.SessionID = sessionID;

                // set the request to return in the response context
                myApiResponse.ApiRequest = apiRequest;

                // API Call
                apiService = PrepareCall(eBayAPICallName.FetchToken.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.FetchToken(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                // Only the request is written to the XML log in this method. The response stays
                // out of every log call here.
                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // the response holds the auth token, so it is not logged
            }
            catch (Exception exception)
            {

                // The response is not logged on the failure path either, which keeps it out of the
                // logs exactly as on the success path above.
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    // The failure file name always passes false, since no response status exists
                    // at this point.
                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }


        /// <summary>
        /// This method call eBay API Call "GetUserPreferences".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType GetUserPreferences(SiteCodeType eBaySiteId)
        {

            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetUserPreferences;
            myApiResponse.PerformanceDataObject.AddInput("SiteId", ((SiteCodeType)eBaySiteId).ToString());


            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            GetUserPreferencesRequestType apiRequest = null;
            GetUserPreferencesResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new GetUserPreferencesRequestType();

                apiRequest.Version = this.eBayAPIVersion;
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // fill all required fields
                myApiResponse.ApiRequest = apiRequest;

                // The preference flags below tell the service which preference blocks to return.
                // Remove a flag and that block is simply missing from the response.
                apiRequest.ShowBidderNoticePreferences = true; // flag used to kick out BidderNoticePreferencesType type object in response
                apiRequest.ShowCombinedPaymentPreferences = true; // flag used to kick out CombinedPaymentPreferenceType type object in response
                apiRequest.ShowCrossPromotionPreferences = true; // flag used to kick out CrossPromotionPreferencesType type object in response
                apiRequest.ShowEmailShipmentTrackingNumberPreference = true;  // flag used to kick out EmailShipmentTrackingPreferenceType type object in response
                // XmlSerializer writes an optional value-type element only when its matching
                // Specified property is true. Setting the value alone would leave the element out
                // of the request.
                apiRequest.ShowEmailShipmentTrackingNumberPreferenceSpecified = true;
                apiRequest.ShowEndOfAuctionEmailPreferences = true;  // flag used to kick out EndOfAuctionEmailPreferencesType type object in response
                apiRequest.ShowEndOfAuctionEmailPreferencesSpecified = true;
                apiRequest.ShowGlobalShippingProgramPreference = true;  // flag used to kick out GlobalShippingProgramPreferenceType type object in response
                apiRequest.ShowGlobalShippingProgramPreferenceSpecified = true;
                apiRequest.ShowProStoresPreferences = true;  // flag used to kick out ProStoresPreferencesType type object in response
                apiRequest.ShowProStoresPreferencesSpecified = true;
                apiRequest.ShowPurchaseReminderEmailPreferences = true;  // flag used to kick out PurchaseReminderEmailPreferencesType type object in response
                apiRequest.ShowPurchaseReminderEmailPreferencesSpecified = true;
                apiRequest.ShowRequiredShipPhoneNumberPreference = true;
                apiRequest.ShowRequiredShipPhoneNumberPreferenceSpecified = true;
                // Flags that have no Specified partner here are sent as soon as they are set. Only
                // the ones paired with a Specified line depend on both.
                apiRequest.ShowSellerExcludeShipToLocationPreference = true; // flag used to kick out string type object in response
                apiRequest.ShowSellerExcludeShipToLocationPreferenceSpecified = true; // flag used to kick out string type object in response
                apiRequest.ShowSellerFavoriteItemPreferences = true; // flag used to kick out SellerFavoriteItemPreferencesType type object in response
                apiRequest.ShowSellerFavoriteItemPreferencesSpecified = true; // flag used to kick out SellerFavoriteItemPreferencesType type object in response
                apiRequest.ShowSellerPaymentPreferences = true; // flag used to kick out SellerPaymentPreferenceType type object in response
                apiRequest.ShowSellerProfilePreferences = true; // flag used to kick out SellerProfilePreferencesType type object in response
                apiRequest.ShowSellerReturnPreferences = true; // flag used to kick out SellerReturnPreferencesType type object in response
                apiRequest.ShowSellerReturnPreferencesSpecified = true;
                apiRequest.ShowUnpaidItemAssistanceExclusionList = true; // flag used to kick out UnpaidItemAssistanceExclusionListType type object in response
                apiRequest.ShowUnpaidItemAssistanceExclusionListSpecified = true;
                apiRequest.ShowUnpaidItemAssistancePreference = true; // flag used to kick out UnpaidItemAssistancePreferenceType type object in response
                apiRequest.ShowUnpaidItemAssistancePreferenceSpecified = true;

                // API Call
                apiService = PrepareCall(eBayAPICallName.GetUserPreferences.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.GetUserPreferences(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = processTimeSpan.TotalMilliseconds;
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            // The response holds every preference block requested above, or has them missing if
            // the service chose not to return them.
            return myApiResponse;
        }

        /// <summary>
        /// This method call eBay API Call "GetUser".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType GetUser(SiteCodeType eBaySiteId)
        {
            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetUser;
            myApiResponse.PerformanceDataObject.AddInput("SiteId", ((SiteCodeType)eBaySiteId).ToString());


            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            GetUserRequestType apiRequest = null;
            GetUserResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new GetUserRequestType();

                apiRequest.Version = this.eBayAPIVersion;
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // fill all required fields
                myApiResponse.ApiRequest = apiRequest;

                apiRequest.IncludeFeatureEligibility = true;
                // Without this Specified flag, IncludeFeatureEligibility would not be serialised
                // and the request would go out without it.
                apiRequest.IncludeFeatureEligibilitySpecified = true;

                // API Call
                apiService = PrepareCall(eBayAPICallName.GetUser.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.GetUser(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = processTimeSpan.TotalMilliseconds;
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }
        /// <summary>
        /// This method call eBay API Call "GetUser" for the buyer.
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <param name="itemID">Item ID</param>
        /// <param name="buyerUserID">Buyer user ID</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType GetBuyerDetails(SiteCodeType eBaySiteId , String itemID , String buyerUserID)
        {
            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();
            // The performance entity recorded here is CalculateDispatchDate, not GetUser, so
            // performance data for this method is grouped under that name.
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.CalculateDispatchDate;
            myApiResponse.PerformanceDataObject.AddInput("SiteId", ((SiteCodeType)eBaySiteId).ToString());
            // itemID and buyerUserID must not be null. These calls run before the try, so a null
            // throws NullReferenceException with no logging and no timing stop.
            myApiResponse.PerformanceDataObject.AddInput("ItemID", itemID.ToString());
            myApiResponse.PerformanceDataObject.AddInput("Buyer UserID", buyerUserID.ToString());


            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            GetUserRequestType apiRequest = null;
            GetUserResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new GetUserRequestType();

                apiRequest.Version = this.eBayAPIVersion;
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // fill all required fields
                myApiResponse.ApiRequest = apiRequest;

                // Setting UserID makes GetUser describe the named buyer rather than the caller's
                // own account. ItemID is sent along with it.
                apiRequest.ItemID = itemID;
                apiRequest.UserID = buyerUserID;

                apiRequest.IncludeFeatureEligibility = true;
                apiRequest.IncludeFeatureEligibilitySpecified = true;

                // API Call
                apiService = PrepareCall(eBayAPICallName.GetUser.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.GetUser(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = processTimeSpan.TotalMilliseconds;
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }
        /// <summary>
        /// This method call eBay API Call "GetStore".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <returns>Returns MyApiResponseType</returns>
        public MyApiResponseType GetStore(SiteCodeType eBaySiteId)
        {
            // Get API Response that you will return
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetStore;
            myApiResponse.PerformanceDataObject.AddInput("SiteId", ((SiteCodeType)eBaySiteId).ToString());


            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // eBayAPIInterfaceService Request and Response
            GetStoreRequestType apiRequest = null;
            GetStoreResponseType apiResponse = null;

            eBayAPIInterfaceService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new GetStoreRequestType();

                apiRequest.Version = this.eBayAPIVersion;
                apiRequest.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // fill all required fields
                myApiResponse.ApiRequest = apiRequest;


                // API Call
                apiService = PrepareCall(eBayAPICallName.GetStore.ToString(), eBaySiteId);

                // Response from API Call
                apiResponse = apiService.GetStore(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                // Unlike the other calls, GetStore rethrows the original exception. Its type, its
                // stack trace and the Source set above all reach the caller unchanged.
                throw;
            }
            finally
            {
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = processTimeSpan.TotalMilliseconds;
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            // This is reached only when no exception escaped. Any failure before this point
            // reaches the caller as the original exception.
            return myApiResponse;
        }

        /// <summary>
        /// This method call eBay API Call "GetCompatibilitySearchDataVersion".
        /// </summary>
        /// <param name="eBaySiteId">eBaySite Id</param>
        /// <param name="categoryId">Category Id</param>
        /// <returns>Returns MyProductMetadataResponseType</returns>
        public MyProductMetadataResponseType GetCompatibilitySearchDataVersion(SiteCodeType eBaySiteId, string categoryId)
        {

            MyProductMetadataResponseType myApiResponse = new MyProductMetadataResponseType();
            // Only the entity name is recorded for this call; no site or category input is added
            // to the performance data.
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCompatibilityCatalog;

            // Log Method Start 
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int apiHookId = Common.StopWatchType.Start();
            Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));

            // ProductMetadataService Request and Response
            eBayAPIManager.ProductMetadataService.GetProductSearchDataVersionRequest apiRequest = null;
            eBayAPIManager.ProductMetadataService.GetProductSearchDataVersionResponse apiResponse = null;

            ProductMetadataService.ProductMetadataService apiService = null;
            string fileName;
            TimeSpan processTimeSpan;

            try
            {
                // initialize new request object
                apiRequest = new eBayAPIManager.ProductMetadataService.GetProductSearchDataVersionRequest();

                // The category id is passed through unchecked; the version returned applies to
                // that category.
                apiRequest.categoryId = categoryId;

                // set the request to return in the response context
                myApiResponse.ApiRequest = apiRequest;


                // API Call
                apiService = PrepareCallForProductMetadataService(eBaySiteId, eBayAPIProductMetadataCallName.getCompatibilitySearchDataVersion.ToString());

                // Response from API Call
                apiResponse = apiService.getCompatibilitySearchDataVersion(apiRequest);

                // Fill Response in Response Context
                myApiResponse.ApiResponse = apiResponse;

                // Process Response and set APIStatus in Response Context
                ProcessProductMetadataServiceApiResponse(myApiResponse);

                // Get the FileName from eBaySiteId and Status
                fileName = GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful());

                Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                // log the request object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest, fileName);

                // log the response object
                Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse, fileName);
            }
            catch (Exception exception)
            {
                if (apiResponse != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiResponse,
                        GetXMLLogFileName(eBaySiteId, apiResponse.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (apiRequest != null)
                {
                    Common.LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");

                    Common.LogManagerType.LogApiCallAsXML(LogManager, apiRequest,
                        GetXMLLogFileName(eBaySiteId, apiRequest.GetType().Name, false));
                }

                myApiResponse.AddExceptionMessage(exception);
                exception.Source = MessageSource.API.ToString();
                // As in the Trading API calls, the caller receives a plain wrapper Exception with
                // the original as InnerException.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                processTimeSpan = Common.StopWatchType.Stop(apiHookId);
                // This method does not store the elapsed time on the response; the timing only
                // reaches the log.
                Common.LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, processTimeSpan.TotalSeconds.ToString() + " secs"));

                Common.LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            // Callers get the response object only after a call completes without throwing. The
            // status on it may still mark an API failure.
            return myApiResponse;
        }
    }
}
