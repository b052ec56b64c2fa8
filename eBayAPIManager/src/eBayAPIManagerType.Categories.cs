/*
 * Wraps a set of category-related eBay Trading API calls, each returning a MyApiResponseType that
 * holds the inputs, the request, the response and timing data. Every wrapper except
 * GetCategoriesVersion records its inputs, starts a stopwatch, builds a typed request stamped with
 * eBayAPIVersion, gets a service proxy from PrepareCall for the call name and site, invokes it,
 * and passes the result through ProcessApiResponse. After a successful call, the request and
 * response are written as XML under one file name from GetXMLLogFileName. On any exception,
 * whatever was already built is logged and the exception is rethrown wrapped. A finally block
 * always stops the timer and logs the elapsed seconds. The methods share the LogManager and
 * eBayAPIVersion members of this partial class.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using Microsoft.Win32;
using System.Reflection;

using Common;
using Common.DataObject;

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {
        /// <summary>
        /// Fetches description templates for a site, optionally narrowed to one category; a null
        /// categoryID is recorded as an input and sent as a null CategoryID.
        /// </summary>
        public MyApiResponseType GetDescriptionTemplates(ebaySvc.SiteCodeType eBaySiteId, string categoryID = null)
        {
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            // Tags the performance record so its statistics are grouped under the Description
            // entity.
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.Description;
            MyApiResponse.AddInput("Site", eBaySiteId.ToString());
            MyApiResponse.AddInput("categoryID", categoryID);

            // Gets the name of the running method by reflection ("GetDescriptionTemplates" here),
            // so the shared start, duration and end log lines name the right call.
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The stopwatch handle is an int and must be passed to StopWatchType.Stop in the
            // finally block to get the elapsed TimeSpan.
            int stopWatch = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            // Declared outside the try and set to null so the catch block can tell how far the
            // call got: no request, request only, or a response.
            ebaySvc.GetDescriptionTemplatesRequestType ApiRequest = null;
            ebaySvc.GetDescriptionTemplatesResponseType ApiResponse = null;
            try
            {
                ApiRequest = new ebaySvc.GetDescriptionTemplatesRequestType();
                ApiRequest.Version = eBayAPIVersion;
                // ReturnAll asks the API for the full detail level.
                ApiRequest.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                ApiRequest.CategoryID = categoryID;

                // The request is attached before the network call, so it is already in
                // MyApiResponse if the call fails.
                MyApiResponse.ApiRequest = ApiRequest;

                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetDescriptionTemplates.ToString(), eBaySiteId);

                //call the method
                ApiResponse = service.GetDescriptionTemplates(ApiRequest);

                MyApiResponse.ApiResponse = ApiResponse;
                //process the response. calculate some stats based on the ApiResponse. /add exception,errors,warnings to MyApiResponse etc.
                ProcessApiResponse(MyApiResponse);
                // The file name depends on IsSuccessful, which is only known after
                // ProcessApiResponse has run, so this line must stay after it; the request and
                // response are both written under this one name.
                string logFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                // A non-null response means the call returned and a later step threw, for example
                // ProcessApiResponse or the logging, so the response is logged.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    // Reached when the request was built but the call or PrepareCall threw; the
                    // request is logged with the success flag forced to false.
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                MyApiResponse.AddExceptionMessage(ex);
                // Source is set on the original exception, which becomes the InnerException of the
                // new one; the outer exception keeps its default Source.
                ex.Source = MessageSource.eBay.ToString();
                // Wrapping keeps the original exception and its stack trace as InnerException
                // while the outer one carries the same message.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and failure alike, so every call gets its duration and end line
                // in the log.
                var rspTime = StopWatchType.Stop(stopWatch);
                MyApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = rspTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }


        /// <summary>
        /// Requests only category version data for a site by calling GetCategories with no parent
        /// filter and onlyVersionInfo true, which leaves DetailLevel unset.
        /// </summary>
        public MyApiResponseType GetCategoriesVersion(ebaySvc.SiteCodeType eBaySiteId)
        {
            return GetCategories(eBaySiteId, null, true);
        }

        /// <summary>
        /// Method to call the eBay api GetCategories
        /// </summary>
        /// <returns>Returns the MyApiResponseType object containing the API request, reponse and some statistics</returns>
        public MyApiResponseType GetCategories(ebaySvc.SiteCodeType eBaySiteId, string[] categoryParent = null, bool onlyVersionInfo = false)
        {
            // Keeps the caller's site because eBaySiteId may be replaced by US below for eBay
            // Motors; the success-path log file name uses this saved value, while the catch block
            // uses the possibly replaced eBaySiteId.
            var siteCode = eBaySiteId;
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.Category;
            MyApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            // The parent IDs are stored as one CSV string in the inputs; what a null array becomes
            // is up to UtilsType.StringArrayToCSV.
            MyApiResponse.AddInput("categoryParent", UtilsType.StringArrayToCSV(categoryParent));
            MyApiResponse.AddInput("onlyVersionInfo", onlyVersionInfo.ToString());
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatch = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            ebaySvc.GetCategoriesRequestType ApiRequest = null;
            ebaySvc.GetCategoriesResponseType ApiResponse = null;

            try
            {
                // The request is built inside the try so a failure here still reaches the catch
                // block with ApiRequest null, and nothing is logged as XML.
                ApiRequest = new ebaySvc.GetCategoriesRequestType();

                ApiRequest.Version = eBayAPIVersion;

                // A null categoryParent leaves CategoryParent null; the call is then not limited
                // to given parents.
                ApiRequest.CategoryParent = categoryParent;

                // Only include DetailLevel when needed, e.g. versions is not needed when calling only for version
                if (!onlyVersionInfo)
                    ApiRequest.DetailLevel = new ebaySvc.DetailLevelCodeType[1] { ebaySvc.DetailLevelCodeType.ReturnAll };

                // For eBay Motors, the Motors numeric ID goes into CategorySiteID and the call
                // itself is sent to the US site. For example, a Motors call ends up with
                // PrepareCall receiving US while CategorySiteID holds the number from
                // GetNumericSiteId.
                if (eBaySiteId == ebaySvc.SiteCodeType.eBayMotors)
                {
                    ApiRequest.CategorySiteID = Convert.ToString(GetNumericSiteId(eBaySiteId));
                    eBaySiteId = ebaySvc.SiteCodeType.US;
                }

                // ViewAllNodes is always true for this call. The generated proxy's XmlSerializer
                // omits a bool field unless its Specified flag is true, so both lines are needed.
                ApiRequest.ViewAllNodes = true;
                ApiRequest.ViewAllNodesSpecified = true;
                MyApiResponse.ApiRequest = ApiRequest;


                // The site passed here is US when the caller asked for eBay Motors, because of the
                // swap above.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetCategories.ToString(), eBaySiteId);

                //call the method
                ApiResponse = service.GetCategories(ApiRequest);
                MyApiResponse.ApiResponse = ApiResponse;
                //process the response. calculate some stats based on the ApiResponse. /add exception,errors,warnings to MyApiResponse etc.
                ProcessApiResponse(MyApiResponse);
                // Uses siteCode rather than eBaySiteId, so a Motors call's success log is named
                // after Motors, not US.
                string logFileName = GetXMLLogFileName(siteCode, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    // eBaySiteId here is already US for a Motors call if the swap ran before the
                    // failure.
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                MyApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBay.ToString();
                // Same wrap-and-rethrow as the other wrappers: the original exception, with Source
                // set, is the InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                var rspTime = StopWatchType.Stop(stopWatch);
                // Elapsed milliseconds are stored on the response object, and the duration is also
                // logged in seconds below.
                MyApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = rspTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }

        /// <summary>
        /// Wraps GetCategory2CS for a site and optional category; the response is tagged with the
        /// ConditionValue entity.
        /// </summary>
        public MyApiResponseType GetCategory2CS(ebaySvc.SiteCodeType eBaySiteId, string categoryID = null)
        {
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.ConditionValue;
            MyApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            MyApiResponse.AddInput("categoryID", categoryID);

            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatch = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            ebaySvc.GetCategory2CSRequestType ApiRequest = null;
            ebaySvc.GetCategory2CSResponseType ApiResponse = null;
            try
            {
                ApiRequest = new ebaySvc.GetCategory2CSRequestType();
                ApiRequest.Version = eBayAPIVersion;
                // Requests the full detail level; CategoryID is sent as given, including null.
                ApiRequest.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                ApiRequest.CategoryID = categoryID;

                MyApiResponse.ApiRequest = ApiRequest;

                // The proxy comes from PrepareCall, keyed by the call-name string and the site.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetCategory2CS.ToString(), eBaySiteId);

                //call the method
                 ApiResponse = service.GetCategory2CS(ApiRequest);

                MyApiResponse.ApiResponse = ApiResponse;
                //process the response. calculate some stats based on the ApiResponse. /add exception,errors,warnings to MyApiResponse etc.
                ProcessApiResponse(MyApiResponse);
                // Built after ProcessApiResponse so the success flag in the file name reflects the
                // processed response.
                string logFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                // Same three-way catch as the other wrappers: log the response if it exists,
                // otherwise the request if it exists, otherwise nothing.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                MyApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBay.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // In this method the elapsed time is only logged;
                // PerformanceDataObject.TotalExecutionTimeInMS is not assigned here.
                var rspTime = StopWatchType.Stop(stopWatch);
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }

        /// <summary>
        /// Wraps GetCategoryFeatures for a site, with an optional category and a caller-controlled
        /// ViewAllNodes flag that defaults to true.
        /// </summary>
        public MyApiResponseType GetCategoryFeatures(ebaySvc.SiteCodeType eBaySiteId, string categoryID = null, bool viewAllNodes = true)
        {
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.Feature;
            MyApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            MyApiResponse.AddInput("categoryID", categoryID);
            // The bool inputs are stored as their ToString text, "True" or "False".
            MyApiResponse.AddInput("viewAllNodes", viewAllNodes.ToString());

            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatch = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            ebaySvc.GetCategoryFeaturesRequestType ApiRequest = null;
            ebaySvc.GetCategoryFeaturesResponseType ApiResponse = null;
            try
            {
                ApiRequest = new ebaySvc.GetCategoryFeaturesRequestType();
                ApiRequest.Version = eBayAPIVersion;
                ApiRequest.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                ApiRequest.CategoryID = categoryID;
                // Unlike GetCategories, the caller's viewAllNodes value is sent, and
                // ViewAllNodesSpecified is set true so that even false is serialized.
                ApiRequest.ViewAllNodes = viewAllNodes;
                ApiRequest.ViewAllNodesSpecified = true;
                MyApiResponse.ApiRequest = ApiRequest;

                // The call name string comes from the eBayAPICallName enum member's name.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetCategoryFeatures.ToString(), eBaySiteId);

                //call the method
                ApiResponse = service.GetCategoryFeatures(ApiRequest);

                MyApiResponse.ApiResponse = ApiResponse;
                //process the response. calculate some stats based on the ApiResponse. /add exception,errors,warnings to MyApiResponse etc.
                ProcessApiResponse(MyApiResponse);

                // Request and response are both logged under this name; the success flag is taken
                // from the processed response.
                string logFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                // A response exists only if the API call itself returned, so this branch covers
                // failures in processing or logging.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                // The exception is recorded on MyApiResponse before rethrowing.
                MyApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBay.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // As in GetCategory2CS, the elapsed time goes only to the log, not to
                // TotalExecutionTimeInMS.
                var rspTime = StopWatchType.Stop(stopWatch);
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }

        /// <summary>
        /// Method to call the eBay api GetCategorySpecifics
        /// </summary>
        /// <returns>Returns the MyApiResponseType object containing the API request, reponse and some statistics</returns>
        public MyApiResponseType GetCategorySpecifics(ebaySvc.SiteCodeType eBaySiteId, string[] leafCategoryIDs, DateTime? dateLastUpdated = null)
        {
            // Only the site and the leaf IDs are recorded as inputs; dateLastUpdated is not.
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.CategorySpecific;
            MyApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            // The IDs are joined as CSV for the input record before the try block.
            MyApiResponse.AddInput("leafCategoryIDs", UtilsType.StringArrayToCSV(leafCategoryIDs));

            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatch = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            ebaySvc.GetCategorySpecificsRequestType ApiRequest = null;
            ebaySvc.GetCategorySpecificsResponseType ApiResponse = null;
            try
            {
                // A null leafCategoryIDs makes the array creation below throw inside the try, so
                // the catch logs this already-built request and rethrows wrapped.
                ApiRequest = new ebaySvc.GetCategorySpecificsRequestType();
                ApiRequest.Version = eBayAPIVersion;
                ApiRequest.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };

                //GetCategorySpecific requires multiple CategoryID inputs in form of an array.
                var categoryArray = new ebaySvc.CategoryItemSpecificsType[leafCategoryIDs.Length];
                // i is the write position in categoryArray; it is advanced only by the
                // post-increment on the CategoryID assignment. For example, {"100","200"} gives
                // two entries with CategoryID "100" and "200", and an empty array gives an empty
                // CategorySpecific.
                int i = 0;
                // Each ID becomes its own CategoryItemSpecificsType, so the request carries one
                // entry per leaf ID in input order.
                foreach (var catID in leafCategoryIDs)
                {
                    //instantiate CategoryItemSpecificsType
                    categoryArray[i] = new ebaySvc.CategoryItemSpecificsType();
                    //populate categoryid
                    categoryArray[i++].CategoryID = catID;
                }

                //populate the CategorySpecific field of the request
                ApiRequest.CategorySpecific = categoryArray;

                // When no date is given, LastUpdateTime stays unset and unspecified, so no date
                // filter is sent.
                if (dateLastUpdated != null)
                {
                    // Converted to UTC first; a Local or Unspecified DateTime is treated as local
                    // time by ToUniversalTime.
                    ApiRequest.LastUpdateTime = dateLastUpdated.Value.ToUniversalTime();
                    ApiRequest.LastUpdateTimeSpecified = true;
                }

                //optional parameters
                ApiRequest.MaxNames = 5000;
                // Each optional numeric field needs its Specified flag set true, or the serializer
                // leaves the value out of the request.
                ApiRequest.MaxNamesSpecified = true;
                // int.MaxValue is sent as the per-name value limit.
                ApiRequest.MaxValuesPerName = int.MaxValue;
                ApiRequest.MaxValuesPerNameSpecified = true;

                //the new request
                MyApiResponse.ApiRequest = ApiRequest;

                // The proxy is obtained after the request is fully built, so any PrepareCall
                // failure is logged together with this request.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetCategorySpecifics.ToString(), eBaySiteId);

                //call the method
                ApiResponse = service.GetCategorySpecifics(ApiRequest);

                // The response is attached before ProcessApiResponse, which reads it from
                // MyApiResponse.
                MyApiResponse.ApiResponse = ApiResponse;
                //process the response. calculate some stats based on the ApiResponse. /add exception,errors,warnings to MyApiResponse etc.

                ProcessApiResponse(MyApiResponse);

                // The file name depends on the success flag, so request and response are written
                // to one success-marked or failure-marked name.
                string logFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                // Catch logic matches the other wrappers: log the response if the call returned,
                // otherwise the request if it was built.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                MyApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBay.ToString();
                // Rethrows a new Exception with the same message and the original as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                var rspTime = StopWatchType.Stop(stopWatch);
                // This wrapper stores the elapsed milliseconds on the performance record as well
                // as logging them.
                MyApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = rspTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }

        /// <summary>
        /// Method to call the eBay api GetCategoryMappings
        /// </summary>
        /// <returns>Returns the MyApiResponseType object containing the API request, reponse and some statistics</returns>
        public MyApiResponseType GetCategoryMappings(ebaySvc.SiteCodeType eBaySiteId)
        {
            // Fetches the category mappings for a site with full detail and no other filters.
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.CategoryMapping;
            // Here the site input is added through PerformanceDataObject.AddInput, whereas the
            // other wrappers call MyApiResponse.AddInput.
            MyApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopWatch = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            ebaySvc.GetCategoryMappingsRequestType ApiRequest = null;
            ebaySvc.GetCategoryMappingsResponseType ApiResponse = null;
            try
            {
                ApiRequest = new ebaySvc.GetCategoryMappingsRequestType();
                ApiRequest.Version = eBayAPIVersion;
                // A one-element array holding ReturnAll, equal to the array initializers used in
                // the other wrappers.
                ApiRequest.DetailLevel = new ebaySvc.DetailLevelCodeType[1] { ebaySvc.DetailLevelCodeType.ReturnAll };
                MyApiResponse.ApiRequest = ApiRequest;

                // The site passed here decides which site's mappings come back.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetCategoryMappings.ToString(), eBaySiteId);

                //call the method
                ApiResponse = service.GetCategoryMappings(ApiRequest);

                MyApiResponse.ApiResponse = ApiResponse;
                //process the response. calculate some stats based on the ApiResponse. /add exception,errors,warnings to MyApiResponse etc.
                ProcessApiResponse(MyApiResponse);
                // The name is chosen after processing, so it reflects whether the processed
                // response counted as successful.
                string logFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                // The request is logged only when no response exists, so at most one of the two is
                // written in this path.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                // The exception is recorded on MyApiResponse before ex.Source is changed and the
                // wrapped exception is thrown.
                MyApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBay.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Stops the timer started before the try and records and logs the duration on both
                // the success and failure paths.
                var rspTime = StopWatchType.Stop(stopWatch);
                MyApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = rspTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }

        /// <summary>
        /// Method to call the eBay api GetSuggestedCategories
        /// </summary>
        /// <param name="queryKeywords">The keywords for which categories are suggested.</param>
        /// <returns>Returns the MyApiResponseType object containing the API request, reponse and some statistics</returns>
        public MyApiResponseType GetSuggestedCategories(ebaySvc.SiteCodeType eBaySiteId, string queryKeywords = null)
        {
            // Only the site is recorded as an input; queryKeywords appears only in the request and
            // the XML log.
            MyApiResponseType MyApiResponse = new MyApiResponseType();
            MyApiResponse.PerformanceDataObject.EntityName = EntityNameEnum.SuggestedCategory;
            MyApiResponse.AddInput("eBaySiteId", eBaySiteId.ToString());
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // In this method the start line is logged before the stopwatch starts, so the logging
            // is not part of the measured time.
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            int stopWatch = StopWatchType.Start();
            ebaySvc.GetSuggestedCategoriesRequestType ApiRequest = null;
            ebaySvc.GetSuggestedCategoriesResponseType ApiResponse = null;
            try
            {
                // PrepareCall runs before the request exists, so if it throws, ApiRequest is still
                // null and the catch block logs no XML.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetSuggestedCategories.ToString(), eBaySiteId);

                ApiRequest = new ebaySvc.GetSuggestedCategoriesRequestType();
                ApiRequest.Version = eBayAPIVersion;
                // The keywords are sent as given; a null value leaves Query unset in the request.
                ApiRequest.Query = queryKeywords;
                MyApiResponse.ApiRequest = ApiRequest;

                // This wrapper sets no DetailLevel and no other filters, only the version and the
                // query.
                ApiResponse = service.GetSuggestedCategories(ApiRequest);

                MyApiResponse.ApiResponse = ApiResponse;

                ProcessApiResponse(MyApiResponse);

                // Success-dependent file name shared by the request and response logs below.
                string logFileName = GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful());
                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, logFileName);
                LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, logFileName);
            }
            catch (Exception ex)
            {
                // Same response-then-request fallback logging as the other wrappers.
                if (ApiResponse != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiResponse, GetXMLLogFileName(eBaySiteId, ApiResponse.GetType().Name, MyApiResponse.IsSuccessful()));
                }
                else if (ApiRequest != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, ApiRequest, GetXMLLogFileName(eBaySiteId, ApiRequest.GetType().Name, false));
                }
                MyApiResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBay.ToString();
                // The caller receives a wrapped exception whose InnerException is the original,
                // with Source set.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Records the elapsed milliseconds and logs the duration whether or not the call
                // succeeded.
                var rspTime = StopWatchType.Stop(stopWatch);
                MyApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = rspTime.TotalMilliseconds;
                LogManagerType.LogAPICalls(LogManager, String.Format("Call {0} took {1}.", methodName, rspTime.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(LogManager, String.Format("Method End executing: {0}.", methodName));
            }
            return MyApiResponse;
        }
    }
}
