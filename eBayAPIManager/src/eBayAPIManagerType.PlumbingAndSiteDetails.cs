/*
 * Wraps eBay web-service calls for one partial class. It builds configured SOAP proxies for the
 * seller-profiles and Shopping services. It turns each service's response into a pass/fail result
 * plus error and warning messages, and reserves unique per-call XML log file names. Its public
 * Trading API wrappers share one sequence: record inputs on a MyApiResponseType, start a
 * stopwatch, build the request, send it through PrepareCall, classify the reply, then write
 * request and response XML into one reserved log file. On an exception they log whichever object
 * exists, record the exception and rethrow it wrapped; a finally block always logs the elapsed
 * time.
 */
using Common;
using Common.DataObject;
using eBayAPIManager.ProductService;
using eBayAPIManager.ShoppingService;
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Web.Services.Protocols;

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {

        #region Non Api Call Related

        /// <summary>
        /// Returns a SellerProfilesManagementServiceEx proxy for the configured endpoint, typed as
        /// its base service class. Every identifying value travels in HTTP headers set here rather
        /// than in the URL. Because the operation name is baked into the headers, each proxy fits
        /// only the call named by callName, so a new one is built per call.
        /// </summary>
        private SellerProfilesManagementService.SellerProfilesManagementService PrepareCallForSellerProfilesManagementService(string callName, ebaySvc.SiteCodeType eBaySiteId, int timeOut = 0)
        {
            // Converts the site code into the global-id string that the GlobalID header below
            // carries; the site is never sent any other way for this service.
            string eBayGlobalId = GetGlobalID(eBaySiteId);
            SellerProfilesManagementServiceEx apiAccessHeaderBasedSASProxy = new SellerProfilesManagementServiceEx(eBaySellerProfilesManagementServiceEndPoint);
            // Prepare for making the eBay API call
            if (timeOut > 0)
            {
                // A positive timeOut is used as given, in milliseconds (e.g. 60000 gives one
                // minute); zero or a negative value falls to the 300000 ms default below.
                apiAccessHeaderBasedSASProxy.Timeout = timeOut;
            }
            else
            {
                apiAccessHeaderBasedSASProxy.Timeout = 300000; // 5 minutes!
            }
            // API access headers
            apiAccessHeaderBasedSASProxy.SetHeaderContentType("text/xml");
            apiAccessHeaderBasedSASProxy.SetHeaderMessageProtocol("SOAP11");
            // callName is sent unchanged as the operation header, so it must be the exact
            // operation the service expects for the request that will be sent through this proxy.
            apiAccessHeaderBasedSASProxy.SetHeaderOperationName(callName);
            // The seller token held in eBayToken authenticates the call; a proxy built before that
            // field changes keeps the old token.
            apiAccessHeaderBasedSASProxy.SetHeaderSecurityToken(eBayToken);
            apiAccessHeaderBasedSASProxy.SetHeaderServiceName("SellerProfilesManagementService");
            apiAccessHeaderBasedSASProxy.SetHeaderServiceVersion(eBaySellerProfilesManagementServiceVersion);
            apiAccessHeaderBasedSASProxy.SetHeaderGlobalID(eBayGlobalId);
            apiAccessHeaderBasedSASProxy.SetHeaderRequestDataFormat("XML");
            apiAccessHeaderBasedSASProxy.SetHeaderResponseDataFormat("XML");
            return apiAccessHeaderBasedSASProxy;
        }

        /// <summary>
        /// Builds a Shopping service proxy. Unlike the seller-profiles proxy, the call name,
        /// application id, version and site travel in the query string. Each call still needs its
        /// own proxy because the URL encodes the call name.
        /// </summary>
        private ShoppingService.Shopping PrepareCallForShoppingService(string callName, ebaySvc.SiteCodeType eBaySiteId = ebaySvc.SiteCodeType.US, int timeOut = 0, string sellerToken = null)
        {
            // The site is appended with the enum's ToString, i.e. the member name. For example,
            // callName GetSingleItem on the default site gives
            // endpoint?callname=GetSingleItem&appid=<id>&version=<ver>&siteid=US.
            String endPoint = eBayShoppingServiceEndPoint + "?callname=" +
                                    callName +
                                    "&appid=" + eBayAppId +
                                    "&version=" + eBayShoppingServiceVersion +
                                    "&siteid=" + eBaySiteId;

            // Create the API service object
            ShoppingService.Shopping shoppingService = new ShoppingService.Shopping();

            // Prepare for making the eBay API call
            if (timeOut > 0)
            {
                // Same rule as the seller-profiles proxy: only a positive timeOut overrides the
                // 300000 ms default.
                shoppingService.Timeout = timeOut;
            }
            else
            {
                shoppingService.Timeout = 300000; // 5 minutes!
            }
            // Setting Url replaces the proxy's built-in address, so requests go to the
            // query-string URL assembled above.
            shoppingService.Url = endPoint;
            // Lets the proxy answer an authentication challenge with the current process's Windows
            // credentials.
            shoppingService.UseDefaultCredentials = true;
            return shoppingService;
        }
        #endregion

        #region Private methods


        /// <summary>
        /// Classifies a Trading API reply held in response.ApiResponse. Error-severity entries
        /// become error messages and Warning-severity entries become warning messages; other
        /// severities are dropped. It returns true only for an Ack of Success or Warning. Messages
        /// are recorded even when the result is true, so a successful call can still carry
        /// warnings.
        /// </summary>
        private bool ProcessApiResponse(MyApiResponseType response)
        {
            if (response.ApiResponse == null)
            {
                response.AddErrorMessage("NULL Response returned from API");
                return false;
            }

            // When AckSpecified is false the Ack element was absent, and the Ack field would only
            // hold its default enum value. The method therefore rejects the reply before reading
            // Ack.
            if (!response.ApiResponse.AckSpecified)
            {
                response.AddErrorMessage("API did not return any Ack Code");
                return false;
            }

            if (response.ApiResponse.Errors != null)
            {
                foreach (var error in response.ApiResponse.Errors)
                {
                    // Each entry's LongMessage is copied; an entry with a null LongMessage is
                    // still passed to AddErrorMessage or AddWarningMessage as is.
                    if (error.SeverityCode == ebaySvc.SeverityCodeType.Error)
                    {
                        response.AddErrorMessage(error.LongMessage);
                    }
                    else if (error.SeverityCode == ebaySvc.SeverityCodeType.Warning)
                    {
                        response.AddWarningMessage(error.LongMessage);
                    }
                }
            }

            // Any other acknowledgement code, such as Failure, yields false even if the Errors
            // list was empty.
            if (response.ApiResponse.Ack == ebaySvc.AckCodeType.Success || response.ApiResponse.Ack == ebaySvc.AckCodeType.Warning)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same classification for Product service replies, whose generated types use lower-case
        /// members (errorMessage, severity, message, ack). This version has no Specified check, so
        /// ack is read directly.
        /// </summary>
        private bool ProcessProductServiceResponse(MyProductServiceResponseType response)
        {
            if (response.ApiResponse == null)
            {
                response.AddErrorMessage("NULL Response returned from API");
                return false;
            }
            if (response.ApiResponse.errorMessage != null)
            {
                foreach (var error in response.ApiResponse.errorMessage)
                {
                    if (error.severity == ProductService.ErrorSeverity.Error)
                    {
                        response.AddErrorMessage(error.message);
                    }
                    else if (error.severity == ProductService.ErrorSeverity.Warning)
                    {
                        response.AddWarningMessage(error.message);
                    }
                }
            }

            if (response.ApiResponse.ack == ProductService.AckValue.Success || response.ApiResponse.ack == ProductService.AckValue.Warning)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Product metadata counterpart of the Product service check: it applies the same null
        /// check, message copying and Success-or-Warning rule against that service's own
        /// ErrorSeverity and AckValue enums.
        /// </summary>
        private bool ProcessProductMetadataServiceApiResponse(MyProductMetadataResponseType response)
        {
            if (response.ApiResponse == null)
            {
                response.AddErrorMessage("NULL Response returned from API");
                return false;
            }
            if (response.ApiResponse.errorMessage != null)
            {
                foreach (var error in response.ApiResponse.errorMessage)
                {
                    if (error.severity == ProductMetadataService.ErrorSeverity.Error)
                    {
                        response.AddErrorMessage(error.message);
                    }
                    else if (error.severity == ProductMetadataService.ErrorSeverity.Warning)
                    {
                        response.AddWarningMessage(error.message);
                    }
                }
            }

            if (response.ApiResponse.ack == ProductMetadataService.AckValue.Success || response.ApiResponse.ack == ProductMetadataService.AckValue.Warning)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Seller-profiles counterpart. It has the same shape and is the result check meant to pair
        /// with proxies from PrepareCallForSellerProfilesManagementService.
        /// </summary>
        private bool ProcessSellerProfilesManagementServiceResponse(MySellerProfilesManagementServiceResponseType response)
        {
            if (response.ApiResponse == null)
            {
                response.AddErrorMessage("NULL Response returned from API");
                return false;
            }
            if (response.ApiResponse.errorMessage != null)
            {
                foreach (var error in response.ApiResponse.errorMessage)
                {
                    if (error.severity == SellerProfilesManagementService.ErrorSeverity.Error)
                    {
                        response.AddErrorMessage(error.message);
                    }
                    else if (error.severity == SellerProfilesManagementService.ErrorSeverity.Warning)
                    {
                        response.AddWarningMessage(error.message);
                    }
                }
            }

            if (response.ApiResponse.ack == SellerProfilesManagementService.AckValue.Success || response.ApiResponse.ack == SellerProfilesManagementService.AckValue.Warning)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shopping service counterpart of ProcessApiResponse. It uses the same AckSpecified guard,
        /// because Shopping replies expose Ack/AckSpecified and Errors/LongMessage like the Trading
        /// types.
        /// </summary>
        private bool ProcessShoppingServiceResponse(MyShoppingServiceResponseType response)
        {
            if (response.ApiResponse == null)
            {
                response.AddErrorMessage("NULL Response returned from API");
                return false;
            }

            if (!response.ApiResponse.AckSpecified)
            {
                response.AddErrorMessage("API did not return any Ack Code");
                return false;
            }

            if (response.ApiResponse.Errors != null)
            {
                foreach (var error in response.ApiResponse.Errors)
                {
                    if (error.SeverityCode == ShoppingService.SeverityCodeType.Error)
                    {
                        response.AddErrorMessage(error.LongMessage);
                    }
                    else if (error.SeverityCode == ShoppingService.SeverityCodeType.Warning)
                    {
                        response.AddWarningMessage(error.LongMessage);
                    }
                }
            }

            if (response.ApiResponse.Ack == ShoppingService.AckCodeType.Success || response.ApiResponse.Ack == ShoppingService.AckCodeType.Warning)
            {
                return true;
            }
            return false;
        }

        #endregion


        /// <summary>
        /// Reserves and returns a full path for one call's XML log, or an empty string when there
        /// is no LogManager or XML logging is off. The name is site_call_ticks.txt, with _OK or
        /// _ERROR before .txt when a status is given. For example, US, GetCharitiesResponseType and
        /// true give US_GetCharitiesResponseType_&lt;ticks&gt;_OK.txt in the main log file's
        /// directory.
        /// </summary>
        public string GetXMLLogFileName(ebaySvc.SiteCodeType siteId, string apiCallName, bool? isResponseSuccessful = null)
        {
            if (LogManager == null || !LogManager.IsEnabled(LogCategory.XML))
            {
                return string.Empty;
            }

            // Log files go beside the configured main log file. If LogFileName has no directory
            // part, this is empty and Path.Combine leaves a relative file name.
            var logDirectory = Path.GetDirectoryName(LogManager.LogConfig.LogFileName);
            string fileName = string.Empty;
            bool fileNameUsed = true;
            // Checking existence and creating the file under one lock stops two threads sharing
            // _xmlLogFileNameLock from picking the same tick-based name between the check and the
            // create.
            lock (_xmlLogFileNameLock)
            {
                while (fileNameUsed)
                {
                    // A null status means the outcome is not yet known, so no _OK/_ERROR suffix is
                    // added.
                    if (!isResponseSuccessful.HasValue)
                    {
                        fileName = siteId + "_" + apiCallName + "_" + DateTime.Now.Ticks + ".txt";
                    } 
                    else
                    {
                        fileName = siteId + "_" + apiCallName + "_" + DateTime.Now.Ticks + (isResponseSuccessful.Value ? "_OK" : "_ERROR") + ".txt";
                    }
                    fileName = Path.Combine(logDirectory, fileName);
                    // A collision means another call already took this tick value. The loop sleeps
                    // 50 ms so DateTime.Now.Ticks advances before the name is rebuilt.
                    fileNameUsed = File.Exists(fileName);
                    if (fileNameUsed)
                    {
                        // delay for 50 milliseconds
                        System.Threading.Thread.Sleep(50);
                    }
                    else
                    {
                        // make this fileName unavailable by creating a file
                        File.AppendAllText(fileName, string.Empty);
                        break;
                    }
                }
            }
            // The empty file created above is what both LogApiCallAsXML calls in each wrapper
            // share; an empty return tells them XML logging is off.
            return fileName;
        }

        /// <summary>
        /// Calls GetCharities on the given site with descriptions included. A null
        /// charityNameStartingWith leaves CharityName null, which the XML serializer omits, so no
        /// name filter is sent. The built MyApiResponseType is returned on success; on any
        /// exception the method rethrows instead of returning it.
        /// </summary>
        public MyApiResponseType GetCharities(ebaySvc.SiteCodeType eBaySiteId, string charityNameStartingWith = null)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetCharities;
            myApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());

            string methodName = MethodBase.GetCurrentMethod().Name;
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            int stopWatchHandle = StopWatchType.Start();
            // request and response start as null so the catch block can tell how far the call got
            // before failing.
            ebaySvc.GetCharitiesRequestType request = null;
            ebaySvc.GetCharitiesResponseType response = null;
            try
            {
                // Passes 0 as the timeout argument to PrepareCall for the Trading service proxy.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPIManagerType.eBayAPICallName.GetCharities.ToString(), eBaySiteId, 0);
                request = new ebaySvc.GetCharitiesRequestType();
                request.Version = eBayAPIVersion;
                request.CharityName = charityNameStartingWith;
                // IncludeDescription is a value type, so the serializer writes it only when the
                // matching Specified flag is true; without the next line the flag would never be
                // sent.
                request.IncludeDescription = true;
                request.IncludeDescriptionSpecified = true;
                // The request is stored before sending, so it is kept on the result even if the
                // call throws.
                myApiResponse.ApiRequest = request;
                response = service.GetCharities(request);
                myApiResponse.ApiResponse = response;
                // The boolean result is not used here; the outcome is read later through
                // IsSuccessful when naming the log file.
                ProcessApiResponse(myApiResponse);
                // The file is named after the response type, and the request XML is written into
                // the same file first, so one file holds both halves of the exchange.
                var logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, (object)request, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, (object)response, logFileName);
            }
            catch (Exception ex)
            {
                // A non-null response means the failure happened after the service replied, while
                // classifying or logging, so only the response is written out.
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                // The exception is recorded on myApiResponse, but that object is not returned once
                // the throw below runs.
                myApiResponse.AddExceptionMessage(ex);
                // Source is set on the original exception, which becomes the InnerException of the
                // one thrown next.
                ex.Source = MessageSource.EBAY.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The finally block runs on both success and throw, so elapsed time is logged and
                // stored on the result either way.
                var stopWatchElapsedTime = StopWatchType.Stop(stopWatchHandle);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = stopWatchElapsedTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchElapsedTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }

        /// <summary>
        /// Fetches one page of account entries, optionally limited to a date range and an item.
        /// Nullable dates are sent only when given, and a blank itemID is omitted. Outside
        /// production it returns immediately with only the inputs recorded: no call, no ApiResponse
        /// and no timing.
        /// </summary>
        public MyApiResponseType GetAccount(ebaySvc.SiteCodeType eBaySiteId, DateTime? startDate, DateTime? endDate, string itemID, int pageNumber)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetAccount;
            myApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            // Input dates are logged in UTC, matching what is sent. A DateTime of Unspecified kind
            // is treated as local by ToUniversalTime, so both the log and the request shift it by
            // the local offset.
            myApiResponse.AddInput("StartDate", startDate.HasValue ? startDate.Value.ToUniversalTime().ToString() : "Not specified");
            myApiResponse.AddInput("EndDate", endDate.HasValue ? endDate.Value.ToUniversalTime().ToString() : "Not specified");
            // This check comes after the inputs are recorded, so the early-returned object still
            // shows what was asked for.
            if (IsNotInProductionEnvironment())
            {
                return myApiResponse;
            }
            string methodName = MethodBase.GetCurrentMethod().Name;
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            int stopWatchHandle = StopWatchType.Start();
            ebaySvc.GetAccountRequestType request = null;
            ebaySvc.GetAccountResponseType response = null;

            try
            {
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPIManagerType.eBayAPICallName.GetAccount.ToString(), eBaySiteId, 0);
                request = new ebaySvc.GetAccountRequestType();
                request.Version = eBayAPIVersion;
                if (startDate != null)
                {
                    request.BeginDate = startDate.Value.ToUniversalTime();
                    request.BeginDateSpecified = true;
                }
                if (endDate != null)
                {
                    request.EndDate = endDate.Value.ToUniversalTime();
                    request.EndDateSpecified = true;
                }
                // A null, empty or whitespace-only itemID leaves ItemID unset, so the request is
                // not limited to one item.
                if (!string.IsNullOrWhiteSpace(itemID))
                {
                    request.ItemID = itemID;
                }
                // Pagination is always sent with the given page number; EntriesPerPage is left
                // unset, so the page size is whatever the service applies by default.
                request.Pagination = new ebaySvc.PaginationType();
                request.Pagination.PageNumber = pageNumber;
                request.Pagination.PageNumberSpecified = true;

                myApiResponse.ApiRequest = request;

                response = service.GetAccount(request);

                myApiResponse.ApiResponse = response;
                ProcessApiResponse(myApiResponse);
                var logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, (object)request, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, (object)response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                // An exception whose message equals INTERNAL_ERROR_TO_APPLICATION is not rethrown.
                // The method then falls through and returns myApiResponse with no exception
                // message added, holding whatever request and response were set before the
                // failure.
                if (!ex.Message.Equals(INTERNAL_ERROR_TO_APPLICATION))
                {
                    myApiResponse.AddExceptionMessage(ex);
                    ex.Source = MessageSource.EBAY.ToString();
                    throw new Exception(ex.Message, ex);
                }
            }
            finally
            {
                // Timing is stored on the result here too, and it is visible to callers in the
                // swallowed-exception case above.
                var stopWatchElapsedTime = StopWatchType.Stop(stopWatchHandle);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = stopWatchElapsedTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchElapsedTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }

        /// <summary>
        /// Treats the Trading endpoint as non-production when its lower-cased text contains ".qa."
        /// or ".sandbox.". For example, a host with a sandbox label gives true, while any other
        /// endpoint gives false and lets calls such as GetAccount go ahead.
        /// </summary>
        private bool IsNotInProductionEnvironment()
        {
            return eBayTradingApiEndPoint.ToLower().Contains(".qa.") || eBayTradingApiEndPoint.ToLower().Contains(".sandbox.");
        }

        /// <summary>
        /// Requests the service's official time for a site. The request is built before PrepareCall
        /// here, so if preparing the proxy throws, the catch still finds a non-null request and
        /// logs it with an _ERROR name.
        /// </summary>
        public MyApiResponseType GeteBayOfficialTime(ebaySvc.SiteCodeType eBaySiteId)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GeteBayOfficialTime;
            string methodName = MethodBase.GetCurrentMethod().Name;
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            int stopWatchHandle = StopWatchType.Start();
            ebaySvc.GeteBayOfficialTimeRequestType request = null;
            ebaySvc.GeteBayOfficialTimeResponseType response = null;
            try
            {
                request = new ebaySvc.GeteBayOfficialTimeRequestType();
                request.Version = eBayAPIVersion;
                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPIManagerType.eBayAPICallName.GeteBayOfficialTime.ToString(), eBaySiteId, 0);
                response = service.GeteBayOfficialTime(request);
                myApiResponse.ApiResponse = response;
                ProcessApiResponse(myApiResponse);
                var logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, (object)request, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, (object)response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.EBAY.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // In this method the elapsed time is only written to the log;
                // TotalExecutionTimeInMS on the result is not set.
                var stopWatchElapsedTime = StopWatchType.Stop(stopWatchHandle);
                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchElapsedTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }

        /// <summary>
        /// Requests the API access rules with the same request-first ordering as
        /// GeteBayOfficialTime, so a failure in PrepareCall still logs the request.
        /// </summary>
        public MyApiResponseType GetApiAccessRules(ebaySvc.SiteCodeType eBaySiteId)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetApiAccessRules;
            string methodName = MethodBase.GetCurrentMethod().Name;
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            int stopWatchHandle = StopWatchType.Start();
            ebaySvc.GetApiAccessRulesRequestType request = null;
            ebaySvc.GetApiAccessRulesResponseType response = null;
            try
            {
                request = new ebaySvc.GetApiAccessRulesRequestType();
                request.Version = eBayAPIVersion;
                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPIManagerType.eBayAPICallName.GetApiAccessRules.ToString(), eBaySiteId, 0);
                response = service.GetApiAccessRules(request);
                myApiResponse.ApiResponse = response;
                ProcessApiResponse(myApiResponse);
                var logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, (object)request, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, (object)response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.EBAY.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // As with GeteBayOfficialTime, elapsed time is logged but not stored in
                // TotalExecutionTimeInMS.
                var stopWatchElapsedTime = StopWatchType.Stop(stopWatchHandle);
                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchElapsedTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }

        /// <summary>
        /// Requests site detail data. A null or empty detailNames leaves DetailName unset, so the
        /// request carries no detail filter; otherwise the given array is sent as is, including any
        /// duplicates.
        /// </summary>
        public MyApiResponseType GeteBayDetails(ebaySvc.SiteCodeType eBaySiteId, ebaySvc.DetailNameCodeType[] detailNames = null)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();
            myApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.GeteBayDetails;
            myApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            string methodName = MethodBase.GetCurrentMethod().Name;
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            int stopWatchHandle = StopWatchType.Start();
            ebaySvc.GeteBayDetailsRequestType request = null;
            ebaySvc.GeteBayDetailsResponseType response = null;
            try
            {
                request = new ebaySvc.GeteBayDetailsRequestType();
                request.Version = eBayAPIVersion;

                // Specific details fields
                if (detailNames != null && detailNames.Length > 0)
                {
                    request.DetailName = detailNames;
                }
                myApiResponse.ApiRequest = request;
                // The proxy is prepared after the request is stored, so a failure here is logged
                // as an unsent request like any other send failure.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPIManagerType.eBayAPICallName.GeteBayDetails.ToString(), eBaySiteId, 0);
                response = service.GeteBayDetails(request);
                myApiResponse.ApiResponse = response;
                ProcessApiResponse(myApiResponse);
                var logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, (object)request, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, (object)response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, (object)request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.EBAY.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Unlike the two preceding wrappers, this one also stores the elapsed milliseconds
                // on the result.
                var stopWatchElapsedTime = StopWatchType.Stop(stopWatchHandle);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = stopWatchElapsedTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, stopWatchElapsedTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
            }
            return myApiResponse;
        }
    }
}
