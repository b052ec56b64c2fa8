/*
 * Wraps eight eBay Trading API calls (GetItem, VerifyAddItem, VerifyRelistItem, AddItem,
 * ReviseItem, ReviseFixedPriceItem, RelistItem and EndItem) as methods that each build a typed
 * SOAP request, send it through the service proxy returned by PrepareCall, and return a
 * MyApiResponseType holding the request, the response and timing data. Each method that sends a
 * request follows the same order: record the entity name and inputs on PerformanceDataObject,
 * start a stopwatch, build and send the request, pass the wrapper to ProcessApiResponse, then
 * write the request and response XML under a name from GetXMLLogFileName. A failure is logged with
 * whichever half of the exchange exists and is then rethrown wrapped in a new Exception. A finally
 * block stops the stopwatch and stores the elapsed time whether the call returned or threw.
 * ReviseItem passes any item whose Variations is non-null to ReviseFixedPriceItem instead of
 * sending a ReviseItem request.
 */
using System;
using System.Reflection;
using Common;

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {
        #region API Wrappers
        #region GetItem
        /// <summary>
        /// The GetItem call retrieves all the information about a specified item.
        /// This method abstracts eBay API's GetItem call
        /// Any additional method that needs to wrap GetItem should use GetItem method
        /// </summary>
        public MyApiResponseType GetItem(ebaySvc.SiteCodeType eBaySiteId, string itemID, bool includeCrossPromotion = false, bool includeItemCompatibilityList = true, bool includeItemSpecifics = true, bool includeWatchCount = true)
        {
            // The wrapper is created before timing and logging start so the finally block can
            // write the elapsed time into it on every path; only when the try block completes is
            // it handed back to the caller.
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_GetItem;
            // Every argument is recorded as a string next to the entity name; with default
            // arguments the four flags are stored as False, True, True and True.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // A null itemID makes this ToString call throw before the stopwatch starts and outside
            // the try block, so no start message, timing or request XML is written for that case.
            myApiResponse.PerformanceDataObject.AddInput("ItemID", itemID.ToString());
            myApiResponse.PerformanceDataObject.AddInput("Include Cross Promotion", includeCrossPromotion.ToString());
            myApiResponse.PerformanceDataObject.AddInput("Include Item CompatibilityList", includeItemCompatibilityList.ToString());
            myApiResponse.PerformanceDataObject.AddInput("Include Item Specifics", includeItemSpecifics.ToString());
            myApiResponse.PerformanceDataObject.AddInput("Include Watch Count", includeWatchCount.ToString());
            #endregion Property
            #region RunStopWatch
            // Reflection gives the name of the running method, here GetItem, which labels the
            // start, duration and end messages so lines from different wrappers can be told apart
            // in the shared log.
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The returned ID pairs this start with the Stop call in the finally block, which runs
            // whether the API call returns normally or throws, so each watch started here is also
            // stopped.
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            // Both variables are declared outside the try and start as null so the catch block can
            // tell how far the call got: a non-null response means the service answered, while a
            // null response with a non-null request means the failure came while preparing or
            // sending.
            ebaySvc.GetItemRequestType request = null;
            ebaySvc.GetItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.GetItemRequestType();

                // Each request carries the API version shared by the class and asks for the
                // ReturnAll detail level; none of the wrappers lets the caller choose a different
                // level.
                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                request.ItemID = itemID;

                // Each optional flag is a value plus a Specified companion, and XmlSerializer
                // writes a value-type element only when its Specified flag is true, so a false
                // argument leaves the element out of the request entirely instead of sending
                // false.
                if (includeCrossPromotion)
                {
                    request.IncludeCrossPromotion = true;
                    request.IncludeCrossPromotionSpecified = true;
                }

                // With default arguments, GetItem(site, id) sends IncludeItemCompatibilityList,
                // IncludeItemSpecifics and IncludeWatchCount as true along with IncludeTaxTable,
                // and leaves out IncludeCrossPromotion because that parameter defaults to false.
                if (includeItemCompatibilityList)
                {
                    request.IncludeItemCompatibilityList = true;
                    request.IncludeItemCompatibilityListSpecified = true;
                }

                if (includeItemSpecifics)
                {
                    request.IncludeItemSpecifics = true;
                    request.IncludeItemSpecificsSpecified = true;
                }

                // The tax table is requested on every GetItem call; unlike the other four options
                // it has no parameter to turn it off.
                request.IncludeTaxTable = true;
                request.IncludeTaxTableSpecified = true;

                if (includeWatchCount)
                {
                    request.IncludeWatchCount = true;
                    request.IncludeWatchCountSpecified = true;
                }

                // The request is attached to the wrapper before the network call, so it is already
                // on the wrapper if PrepareCall, the service call or ProcessApiResponse throws.
                myApiResponse.ApiRequest = request;
                // PrepareCall receives the call name as a string together with the target site,
                // and returns the proxy used for this one request.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.GetItem.ToString(), eBaySiteId);
                response = service.GetItem(request);
                myApiResponse.ApiResponse = response;
                // ProcessApiResponse is given the wrapper only after both ApiRequest and
                // ApiResponse are set on it; because it runs inside the try, an exception it
                // raises goes through the catch below with response already non-null.
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                // The file name is built after ProcessApiResponse so that IsSuccessful reflects
                // the processed result; the site, the response type name and the outcome all go
                // into it.
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                // Request and response are written under the same file name so that the two XML
                // documents for one call can be found together.
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                // When the service did return a response, this path writes only the response XML,
                // named with the current IsSuccessful value; the request is not written here.
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    // Reached when the failure came before any response arrived, for example
                    // inside PrepareCall or the proxy call; the request is written with a success
                    // flag of false under a name built from the request type.
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                // The exception text is added to the wrapper, but because the method then throws,
                // the caller receives the exception and not this wrapper.
                myApiResponse.AddExceptionMessage(ex);
                // Source is set on the original exception, which becomes the InnerException of the
                // exception thrown on the next line; the outer one carries the same Message.
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // Callers have to catch the base Exception type here, and the original proxy or
                // processing exception is reached through InnerException.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                // This runs on success and on failure. TotalMilliseconds keeps the fraction, so a
                // call lasting one and a quarter seconds stores 1250 and logs "Call GetItem took
                // 1.25 secs.", with the decimal separator taken from the current culture.
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // Reached only when the try block finished without an exception; on failure the method
            // ends by throwing from the catch block instead.
            return myApiResponse;
            #endregion Result
        }
        #endregion GetItem

        #region VerifyAddItem
        /// <summary>
        /// Builds its request the same way AddItem does, setting only Version, DetailLevel and
        /// Item, but under the VerifyAddItem call name and entity name; the logging, timing and
        /// error handling match GetItem.
        /// </summary>
        public MyApiResponseType VerifyAddItem(ebaySvc.ItemType item, ebaySvc.SiteCodeType eBaySiteId)
        {
            // A fresh wrapper per call keeps the inputs, request, response and timing of this
            // verification separate from any later AddItem call on the same item.
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_VerifyAddItem;
            // Only the site ID is recorded as input; the item's contents are not copied into the
            // performance data, though they appear in the request XML written after the call.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            #endregion Property
            #region RunStopWatch
            // The name resolved here is VerifyAddItem, which lets its log lines be told apart from
            // those of AddItem even though both send the same kind of item.
            string methodName = MethodBase.GetCurrentMethod().Name;
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.VerifyAddItemRequestType request = null;
            ebaySvc.VerifyAddItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.VerifyAddItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // The item goes onto the request exactly as passed in; this method reads and
                // checks none of its fields before sending.
                request.Item = item;

                myApiResponse.ApiRequest = request;
                // The call name handed to PrepareCall comes from the eBayAPICallName member with
                // the same name as the proxy method invoked on the next line.
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.VerifyAddItem.ToString(), eBaySiteId);
                response = service.VerifyAddItem(request);
                myApiResponse.ApiResponse = response;
                // Any outcome checks on the verification result happen inside ProcessApiResponse;
                // this method itself only stores the response and uses IsSuccessful for the log
                // file name.
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                // A successful call and an unsuccessful one give different file names, because the
                // outcome is part of the name built here.
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                // A non-null response here means the failure came during or after
                // ProcessApiResponse or the logging steps, so the response XML is written again
                // under a freshly built name.
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    // Only the request is available on this path, so the log line says the call
                    // started rather than ended.
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // Setting Source before wrapping lets the InnerException identify the eBay manager
                // as the origin of the failure.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                // Stop must receive the same ID that Start returned at the top of this method; the
                // finally block makes that pairing hold even when the catch block rethrows.
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // The returned wrapper holds the request, the response, whatever ProcessApiResponse
            // recorded and the total execution time.
            return myApiResponse;
            #endregion Result
        }
        #endregion VerifyAddItem

        #region VerifyRelistItem
        /// <summary>
        /// Follows the same steps as VerifyAddItem, but sends a VerifyRelistItem request built from
        /// the caller's item under its own call and entity names.
        /// </summary>
        public MyApiResponseType VerifyRelistItem(ebaySvc.ItemType item, ebaySvc.SiteCodeType eBaySiteId)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_VerifyRelistItem;
            // As in the other item-based wrappers, the site is the only input recorded; the item
            // itself appears only in the XML logs.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            #endregion Property
            #region RunStopWatch
            string methodName = MethodBase.GetCurrentMethod().Name;
            int stopWatchID = StopWatchType.Start();
            // The start message is written before the try block, so it appears even when building
            // or sending the request fails.
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.VerifyRelistItemRequestType request = null;
            ebaySvc.VerifyRelistItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.VerifyRelistItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // Version, DetailLevel and Item are the only request fields set; whatever else the
                // relist check needs has to already be on the item.
                request.Item = item;

                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.VerifyRelistItem.ToString(), eBaySiteId);
                // The proxy call is synchronous and blocks until the service answers or throws;
                // its duration falls inside the stopwatch interval.
                response = service.VerifyRelistItem(request);
                myApiResponse.ApiResponse = response;
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                // The response is logged after the request under the same name, keeping the
                // request-then-response order in the log.
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    // The file name is recomputed in the catch block because the one built in the
                    // try may not exist yet when the exception was raised.
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // The outer exception keeps the message, so a caller that only shows Message sees
                // the original text without unwrapping.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                // TotalExecutionTimeInMS is overwritten on every call, since each call creates its
                // own wrapper.
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // Only reached after a clean pass through the try block; a failed relist check reaches
            // the caller as an exception.
            return myApiResponse;
            #endregion Result
        }
        #endregion VerifyRelistItem

        #region AddItem
        /// <summary>
        /// Sends the caller's item as an AddItem request, with the same request construction as
        /// VerifyAddItem but under the AddItem call name and entity name.
        /// </summary>
        public MyApiResponseType AddItem(ebaySvc.ItemType item, ebaySvc.SiteCodeType eBaySiteId)
        {
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_AddItem;
            // The performance record for AddItem carries the site ID as its only input.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            #endregion Property
            #region RunStopWatch
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Each wrapper starts its own stopwatch ID, so timing does not depend on any other
            // call in progress.
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.AddItemRequestType request = null;
            ebaySvc.AddItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.AddItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // The item is passed through untouched; building a valid listing is left to the
                // caller, and any problem is reported by the service or by ProcessApiResponse.
                request.Item = item;

                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.AddItem.ToString(), eBaySiteId);
                // The response type returned here is AddItemResponseType, whose type name is used
                // in the log file name below.
                response = service.AddItem(request);
                myApiResponse.ApiResponse = response;
                // ProcessApiResponse runs before logging, so its result decides the outcome part
                // of the file name on the next step.
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                // Both XML documents are written only after the call and processing succeed; the
                // catch path writes at most one of them.
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    // A response that arrived but failed processing is still written, so the
                    // service's answer is kept for diagnosis.
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // The wrapper built here is not returned on this path; the caller gets only the
                // thrown exception with the original as its InnerException.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                // Elapsed time is stored even for failed calls, but only a successful call returns
                // the wrapper that holds it.
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            return myApiResponse;
            #endregion Result
        }
        #endregion AddItem

        #region ReviseItem
        /// <summary>
        /// The ReviseItem call changes the properties of a listed item.
        /// This method abstracts eBay API's ReviseItem call
        /// Any additional method that needs to wrap ReviseItem should use ReviseItem method
        /// </summary>
        public MyApiResponseType ReviseItem(ebaySvc.ItemType item, ebaySvc.SiteCodeType eBaySiteId)
        {
            // Any non-null Variations, even one with no entries, sends the item to
            // ReviseFixedPriceItem; a null item throws NullReferenceException here, before any
            // wrapper, timing or logging exists.
            if (item.Variations != null)
            {
                // The delegated wrapper is returned as it is, so its entity name is
                // eBayAPIManager_ReviseFixedPriceItem, and no ReviseItem start message or timing
                // is written for that call.
                return ReviseFixedPriceItem(item, eBaySiteId);
            }

            // From here on only items with a null Variations remain, and they are sent as a plain
            // ReviseItem request.
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_ReviseItem;
            // The site ID is the only input recorded; which fields of the item change is visible
            // only in the request XML.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            #endregion Property
            #region RunStopWatch
            string methodName = MethodBase.GetCurrentMethod().Name;
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.ReviseItemRequestType request = null;
            ebaySvc.ReviseItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.ReviseItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // The whole item is placed on the request as given; this wrapper does not pick out
                // the fields being revised.
                request.Item = item;

                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.ReviseItem.ToString(), eBaySiteId);
                // ReviseItem is sent only for items without variations, because of the check at
                // the top of the method.
                response = service.ReviseItem(request);
                myApiResponse.ApiResponse = response;
                // The revision outcome is handed to ProcessApiResponse before any logging happens.
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                // The response is written after the request under one shared name for this
                // revision.
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    // With no response to record, the revise request is written with a false
                    // outcome, so the file name marks it as failed.
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // Wrapping keeps ReviseItem's failures in the same shape as the other wrappers': a
                // base Exception whose InnerException is the original.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                // The elapsed time covers only this ReviseItem path; calls passed on to
                // ReviseFixedPriceItem are timed there.
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // Returned only for items without variations whose call completed without an
            // exception.
            return myApiResponse;
            #endregion Result
        }

        /// <summary>
        /// ReviseFixedPriceItem call allows a seller to change a fixed-price item.
        /// This method abstracts eBay's ReviseFixedPriceItem call
        /// Any additional method that needs to wrap ReviseFixedPriceItem should use ReviseFixedPriceItem method
        /// </summary>
        public MyApiResponseType ReviseFixedPriceItem(ebaySvc.ItemType item, ebaySvc.SiteCodeType eBaySiteId)
        {
            // Reached either directly or from ReviseItem when the item has variations; in both
            // cases the timing and logs belong to ReviseFixedPriceItem.
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_ReviseFixedPriceItem;
            // The site is recorded the same way as in ReviseItem, so records from the two paths
            // differ only in entity name.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            #endregion Property
            #region RunStopWatch
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The stopwatch starts here rather than in ReviseItem, so a delegated call is timed
            // once and not twice.
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.ReviseFixedPriceItemRequestType request = null;
            ebaySvc.ReviseFixedPriceItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.ReviseFixedPriceItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // Version, DetailLevel and Item are the only fields set, matching ReviseItem, so
                // either path sends the same item contents.
                request.Item = item;

                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.ReviseFixedPriceItem.ToString(), eBaySiteId);
                // The proxy method is ReviseFixedPriceItem, matching the call name given to
                // PrepareCall on the line above.
                response = service.ReviseFixedPriceItem(request);
                myApiResponse.ApiResponse = response;
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                // The response type name here is ReviseFixedPriceItemResponseType, which keeps
                // these log files apart from ReviseItem's.
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    // The outcome in this file name comes from IsSuccessful at the moment of
                    // failure, after ProcessApiResponse may or may not have run.
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // The rethrow passes back through ReviseItem unchanged when that method delegated
                // here, since ReviseItem only returns this call's result.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                // The stored time covers only this method's own interval, from its Start call to
                // this Stop.
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // ReviseItem returns this wrapper directly when it delegated, so both entry points
            // give the caller the same object.
            return myApiResponse;
            #endregion Result
        }
        #endregion ReviseItem

        #region RelistItem
        public MyApiResponseType RelistItem(ebaySvc.ItemType item, ebaySvc.SiteCodeType eBaySiteId)
        {
            // Sends the caller's item as a RelistItem request, with the same construction, logging
            // and error handling as AddItem.
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_RelistItem;
            // The site is the only input recorded for a relist.
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            #endregion Property
            #region RunStopWatch
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The start entry for a relist is logged before the request is built.
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.RelistItemRequestType request = null;
            ebaySvc.RelistItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.RelistItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // The item goes onto the request unchanged and is not checked here.
                request.Item = item;

                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.RelistItem.ToString(), eBaySiteId);
                // The call name passed to PrepareCall and the proxy method invoked here are both
                // RelistItem.
                response = service.RelistItem(request);
                myApiResponse.ApiResponse = response;
                // Processing comes before the file name is chosen, so the name reflects whether
                // the relist succeeded.
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                // The relist request and response share one file name, as in the other wrappers.
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    // A received relist response is written even when processing it failed.
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    // A relist that failed before any response is written as a request only,
                    // marked unsuccessful.
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // Callers of RelistItem handle failures as a base Exception with the original
                // available through InnerException.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                // Timing for a relist is stored whether it succeeded or failed.
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // Reached only when the relist went through without an exception.
            return myApiResponse;
            #endregion Result
        }
        #endregion RelistItem

        #region EndItem
        /// <summary>
        /// The EndItem call ends an active listing before it ends naturally.
        /// This method abstracts eBay API's EndItem call
        /// Any additional method that needs to wrap EndItem should use EndItem method
        /// </summary>
        public MyApiResponseType EndItem(string itemID, ebaySvc.EndReasonCodeType endReason, ebaySvc.SiteCodeType eBaySiteId)
        {
            // The wrapper is created first so that the finally block can record the timing of this
            // end-listing call.
            MyApiResponseType myApiResponse = new MyApiResponseType();

            #region Property
            // set input and output
            myApiResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.eBayAPIManager_EndItem;
            myApiResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // A null itemID throws here, before the stopwatch starts and outside the try block,
            // just as it does in GetItem.
            myApiResponse.PerformanceDataObject.AddInput("ItemID", itemID.ToString());
            // The end reason is recorded as its enum name, so the performance data shows the
            // reason given for ending the listing.
            myApiResponse.PerformanceDataObject.AddInput("End Reason", endReason.ToString());
            #endregion Property
            #region RunStopWatch
            string methodName = MethodBase.GetCurrentMethod().Name;
            int stopWatchID = StopWatchType.Start();
            LogManagerType.LogAPICalls(LogManager, string.Format("Method Start executing: {0}.", methodName));
            #endregion RunStopWatch

            ebaySvc.EndItemRequestType request = null;
            ebaySvc.EndItemResponseType response = null;

            try
            {
                #region CallApiMethod
                request = new ebaySvc.EndItemRequestType();

                request.Version = eBayAPIVersion;
                request.DetailLevel = new ebaySvc.DetailLevelCodeType[] { ebaySvc.DetailLevelCodeType.ReturnAll };
                // Unlike the item-based wrappers, EndItem sends only an item ID and a reason, with
                // no item object.
                request.ItemID = itemID;
                // EndingReasonSpecified is set to true on every call, so the reason is always
                // serialized, including when endReason holds the enum's default value.
                request.EndingReason = endReason;
                request.EndingReasonSpecified = true;

                myApiResponse.ApiRequest = request;
                ebaySvc.eBayAPIInterfaceService service = PrepareCall(eBayAPICallName.EndItem.ToString(), eBaySiteId);
                // The proxy's EndItem is the only call that ends the listing, and it is sent once,
                // with no retry.
                response = service.EndItem(request);
                myApiResponse.ApiResponse = response;
                // ProcessApiResponse inspects the EndItem result before logging, so the file name
                // records whether ending the listing succeeded.
                ProcessApiResponse(myApiResponse);
                #endregion CallApiMethod

                #region LoggingApiCall
                string xmlLogFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful());

                LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(LogManager, request, xmlLogFileName);
                // The end request and response are written under the same name.
                LogManagerType.LogApiCallAsXML(LogManager, response, xmlLogFileName);
                #endregion LoggingApiCall
            }
            catch (Exception ex)
            {
                #region ExceptionManagement
                if (response != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Ended eBay API Call...");
                    // A response received before the failure is written so that the service's
                    // answer to the end request is kept.
                    LogManagerType.LogApiCallAsXML(LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, myApiResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(LogManager, "Started eBay API Call...");
                    // When the failure came before a response, only the end request is written,
                    // with a false outcome in its file name.
                    LogManagerType.LogApiCallAsXML(LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                myApiResponse.AddExceptionMessage(ex);
                ex.Source = Common.DataObject.MessageSource.eBayAPIManager.ToString();
                // The exception for a failed EndItem reaches the caller wrapped, with the original
                // as its InnerException.
                throw new Exception(ex.Message, ex);
                #endregion ExceptionManagement
            }
            finally
            {
                #region StopWatchEnd
                TimeSpan ts = StopWatchType.Stop(stopWatchID);
                // Elapsed time is saved on the wrapper whether or not ending the listing
                // succeeded.
                myApiResponse.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;

                LogManagerType.LogAPICalls(LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));

                LogManagerType.LogAPICalls(LogManager, string.Format("Method End executing: {0}.", methodName));
                #endregion
            }

            #region Result
            // Returned only when the EndItem call completed without an exception.
            return myApiResponse;
            #endregion Result
        }
        #endregion EndItem
        #endregion API Wrappers
    }
}
