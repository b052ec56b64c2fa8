/*
 * Wraps seven eBay service calls in one repeated envelope: leaving feedback, reading feedback
 * received or left, opening a dispute, reading one dispute, paging through a user's disputes, and
 * combining transactions into an order. Each method creates a MyApiResponseType, records an entity
 * name and its inputs on PerformanceDataObject, and starts a timer. It then builds the typed
 * request and attaches it to the wrapper, gets a service proxy from PrepareCall, and runs the
 * call. The response is stored and passed to ProcessApiResponse, and both request and response are
 * written as XML under one file name. A failure logs whichever object exists and rethrows a
 * wrapping exception, and a finally block stores the elapsed time in every case.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Reflection;

using Common;
using Common.DataObject;

namespace eBayAPIManager
{
    /// <summary>
    /// Store the different calls to the eBaySvc_eBayAPIInterfaceService
    /// </summary>
    /// <remarks></remarks>

    public partial class eBayAPIManagerType
    {
        #region Feedback

        /// <summary>
        /// Leaves feedback on one transaction of one item for the user named by buyerUserID. On
        /// success it returns the wrapper holding request, response and timing; any exception is
        /// wrapped and rethrown instead of returned.
        /// </summary>
        public MyApiResponseType LeaveFeedbackForTransaction(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string buyerUserID, string itemID, string transactionID, string commentText, eBayAPIManager.ebaySvc.CommentTypeCodeType commentType)
        {
            // The wrapper is created before the try so that the catch and finally blocks can still
            // write the exception message and elapsed time onto it.
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.LeaveFeedback;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // The item ID is recorded under the input key "OrderLineItemID"; buyerUserID and
            // transactionID are sent in the request but not added as inputs here.
            objMyAPIResponse.PerformanceDataObject.AddInput("OrderLineItemID", itemID);
            objMyAPIResponse.PerformanceDataObject.AddInput("CommentText", commentText);
            objMyAPIResponse.PerformanceDataObject.AddInput("CommentType", commentType.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Start returns an int that is handed back to Stop in the finally block to get the
            // elapsed TimeSpan, so the measured span covers request building, the call and the XML
            // logging.
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.LeaveFeedbackRequestType request = null;
            // Both are declared null outside the try so the catch block can tell how far execution
            // got: a null request means construction itself failed, and a null response means the
            // failure came before or during the service call.
            eBayAPIManager.ebaySvc.LeaveFeedbackResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.LeaveFeedbackRequestType();
                request.Version = eBayAPIVersion;
                // A new one-element array holds the enum's default value, since array elements
                // start at zero; every method in this class sends DetailLevel the same way.
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];
                request.CommentText = commentText;
                request.CommentType = commentType;
                // The generated proxy is XML-serialized, and a value-type member with a Specified
                // companion is written only when that flag is true, so without this line
                // CommentType would be left out of the request.
                request.CommentTypeSpecified = true;
                request.ItemID = itemID;
                request.TransactionID = transactionID;
                request.TargetUser = buyerUserID;
                // Attaching the request before PrepareCall keeps it on the wrapper even if the
                // proxy setup or the service call throws.
                objMyAPIResponse.ApiRequest = request;

                // PrepareCall takes the call name as text plus the site and returns the proxy used
                // for this one call.
                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.LeaveFeedback.ToString(), eBaySiteId);

                // The proxy call is synchronous; a transport or SOAP failure surfaces here as an
                // exception, leaving response null.
                response = eBayAPIInterface.LeaveFeedback(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // ProcessApiResponse works from the wrapper, so ApiResponse has to be assigned
                // first, and IsSuccessful is queried only after it has run.
                ProcessApiResponse(objMyAPIResponse);
                // One file name is built from site, response type name and the success flag, and
                // both request and response XML are logged under it so the pair stays together.
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// On failure only one object is logged: the response if the call returned one,
				// otherwise the request. When the request is logged, its file name is built with
				// the success flag fixed to false.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId,
                                                                           response.GetType().Name,
                                                                           objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                // The message goes onto the wrapper, but the wrapper is not returned on this path;
                // the caller sees only the new exception.
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // Source is set on the original exception, which becomes InnerException of the new
                // one; the outer exception repeats only the message, so type and stack trace must
                // be read from InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // This runs on both the success and the exception path, so TotalExecutionTimeInMS
                // and the two closing log lines are always written.
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            // Reached only when the try finished without throwing; a failure status reported
            // inside the response still returns here, carrying what ProcessApiResponse recorded.
            return objMyAPIResponse;
        }

        /// <summary>
        /// Requests feedback of type FeedbackReceived for the given site. The request carries only
        /// feedback type, version and detail level, with no user, item or page filter.
        /// </summary>
        public MyApiResponseType GetFeedbackLeftByOthersForMe(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetFeedback;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.GetFeedbackRequestType request = null;
            eBayAPIManager.ebaySvc.GetFeedbackResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.GetFeedbackRequestType();
                // This enum value is the only difference from GetFeedbackLeftByMeForOthers; both
                // use the GetFeedback call name and record the same entity name.
                request.FeedbackType = eBayAPIManager.ebaySvc.FeedbackTypeCodeType.FeedbackReceived;
                // Without the Specified flag the FeedbackType value would not be serialized, and
                // the request would go out with no type selected.
                request.FeedbackTypeSpecified = true;
                request.Version = eBayAPIVersion;
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];
                objMyAPIResponse.ApiRequest = request;
                // The call name is taken from the enum member's text, so the same GetFeedback name
                // serves both feedback readers.
                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetFeedback.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetFeedback(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // As in the other methods, ProcessApiResponse has to run before IsSuccessful on
                // the next line, which feeds the log file name.
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// Failure handling matches LeaveFeedbackForTransaction: response logged if
				// present, otherwise the request under a failure file name, then wrap and rethrow.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId,
                                                                           response.GetType().Name,
                                                                           objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Elapsed time is stored whether or not the call threw.
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }

        /// <summary>
        /// Same as GetFeedbackLeftByOthersForMe except FeedbackLeft is requested; since both record
        /// the same entity name and only SiteId as input, the FeedbackType on the stored ApiRequest
        /// is what tells the two apart.
        /// </summary>
        public MyApiResponseType GetFeedbackLeftByMeForOthers(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetFeedback;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.GetFeedbackRequestType request = null;
            eBayAPIManager.ebaySvc.GetFeedbackResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.GetFeedbackRequestType();
                // FeedbackLeft selects feedback written by this account for others rather than
                // feedback received.
                request.FeedbackType = eBayAPIManager.ebaySvc.FeedbackTypeCodeType.FeedbackLeft;
                request.FeedbackTypeSpecified = true;
                request.Version = eBayAPIVersion;
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];
                objMyAPIResponse.ApiRequest = request;

                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetFeedback.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetFeedback(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                ProcessApiResponse(objMyAPIResponse);
                // The success flag is read after ProcessApiResponse, so a response reporting
                // failure is logged under a file name built with false.
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name,
                                                       objMyAPIResponse.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// If the call returned before the failure, only the response is logged, not the
				// request.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, 
                                                                           response.GetType().Name,
                                                                           objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId,
                                                                          request.GetType().Name,
                                                                          false));
                }
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // The rethrown exception hides the original type; callers must inspect
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }

        #endregion

        #region Disputes

        /// <summary>
        /// Opens a dispute on one order line item with the given explanation and reason. Both enum
        /// values are always sent, because their Specified flags are set unconditionally.
        /// </summary>
        public MyApiResponseType AddDispute(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string orderLineItemID, eBayAPIManager.ebaySvc.DisputeExplanationCodeType disputeExplanation, eBayAPIManager.ebaySvc.DisputeReasonCodeType disputeReason)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.AddDispute;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // All four arguments are recorded as inputs, with the enums converted to their member
            // names.
            objMyAPIResponse.PerformanceDataObject.AddInput("OrderLineItemID", orderLineItemID);
            objMyAPIResponse.PerformanceDataObject.AddInput("Dispute Explanation", disputeExplanation.ToString());
            objMyAPIResponse.PerformanceDataObject.AddInput("Dispute Reason", disputeReason.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.AddDisputeRequestType request = null;
            eBayAPIManager.ebaySvc.AddDisputeResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.AddDisputeRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];
                request.OrderLineItemID = orderLineItemID;
                request.DisputeExplanation = disputeExplanation;
                // Each enum needs its Specified flag set, or the proxy omits it from the request
                // XML.
                request.DisputeExplanationSpecified = true;
                request.DisputeReason = disputeReason;
                request.DisputeReasonSpecified = true;
                objMyAPIResponse.ApiRequest = request;

                // AddDispute uses its own call name and entity name, unlike the two feedback
                // readers, which share theirs.
                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.AddDispute.ToString(), eBaySiteId);

                response = eBayAPIInterface.AddDispute(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // ProcessApiResponse reads the stored response, so the assignment just above must
                // come first.
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// Only one object is logged on failure: the response when one came back, else the
				// request.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId,
                                                                           response.GetType().Name,
                                                                           objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // The new exception keeps only the message; the original is its InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }

        /// <summary>
        /// Looks up a single dispute by its ID, which is passed through to the request unchanged
        /// and without validation.
        /// </summary>
        public MyApiResponseType GetDispute(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string disputeID)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetDispute;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // The dispute ID is recorded as given, so a null or empty ID shows up as such in the
            // performance inputs.
            objMyAPIResponse.PerformanceDataObject.AddInput("Dispute ID", disputeID);
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.GetDisputeRequestType request = null;
            eBayAPIManager.ebaySvc.GetDisputeResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.GetDisputeRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];
                // DisputeID is a reference-type field with no Specified flag, so it is serialized
                // whenever it is non-null.
                request.DisputeID = disputeID;
                objMyAPIResponse.ApiRequest = request;

                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetDispute.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetDispute(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // The success flag used in the log file name depends on this step having run.
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// Failure logging follows the same response-or-request rule as the other methods.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId,
                                                                           response.GetType().Name,
                                                                           objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Timing is recorded in finally, so a failed lookup still gets a duration.
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }

        /// <summary>
        /// Fetches one page of disputes. When summaryOnly is true, the request carries only the
        /// page number, with no date range and no filter.
        /// </summary>
        public MyApiResponseType GetUserDisputes(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, 
                                                 DateTime? startDate, DateTime? endDate, 
                                                 bool summaryOnly, int pageNumber)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetUserDisputes;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // Nullable DateTime.ToString returns an empty string for null, so a missing date
            // appears as an empty input. Dates are logged as given, before the UTC conversion
            // below.
            objMyAPIResponse.PerformanceDataObject.AddInput("Start Date", startDate.ToString());
            // summaryOnly and pageNumber are not recorded as inputs, only site and the two dates.
            objMyAPIResponse.PerformanceDataObject.AddInput("End Date", endDate.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.GetUserDisputesRequestType request = null;
            eBayAPIManager.ebaySvc.GetUserDisputesResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.GetUserDisputesRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];

                // The whole date and filter block is skipped in summary mode, so any dates passed
                // are ignored there.
                if (!summaryOnly)
                {
                    if (startDate != null)
                    {
                        // ToUniversalTime treats Local and Unspecified values as local time and
                        // leaves Utc values unchanged; for example, 10:00 local at UTC+2 is sent
                        // as 08:00 UTC.
                        request.ModTimeFrom = startDate.Value.ToUniversalTime();
                        request.ModTimeFromSpecified = true;
                    }

                    // Each bound is set on its own: passing only startDate sends a range open at
                    // the end, and passing neither sends no time range.
                    if (endDate != null)
                    {
                        request.ModTimeTo = endDate.Value.ToUniversalTime();
                        request.ModTimeToSpecified = true;
                    }

                    // AllInvolvedDisputes is sent only in full mode; summary requests carry no
                    // filter type.
                    request.DisputeFilterType = eBayAPIManager.ebaySvc.DisputeFilterTypeCodeType.AllInvolvedDisputes;
                    request.DisputeFilterTypeSpecified = true;
                }

                // Pagination is created only if the request does not already have one, so the page
                // number below always has an object to go on.
                if (request.Pagination == null)
                {
                    request.Pagination = new eBayAPIManager.ebaySvc.PaginationType();
                }

                // The page number is sent in both modes and is not range-checked; fetching more
                // results means calling again with the next number.
                request.Pagination.PageNumber = pageNumber;
                request.Pagination.PageNumberSpecified = true;

                objMyAPIResponse.ApiRequest = request;

                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetUserDisputes.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetUserDisputes(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // ProcessApiResponse is given the wrapper after the response is attached, as in
                // every method here.
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name,
                                                       objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// Only the response is logged when one exists; otherwise the request, under a file
				// name built with false.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId,
						                                                  response.GetType().Name,
						                                                  objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);

            }
            finally
            {
                // Elapsed time covers request building, the call and logging, and is recorded even
                // when an exception is rethrown.
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }
        #endregion

        #region Orders

        /// <summary>
        /// Combines existing transactions into one order created in the seller role. Each row in
        /// orderWithTransaction must supply ItemID, TransactionID, SubTotal and Currency columns.
        /// </summary>
        public MyApiResponseType AddOrder(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId,
                                          Collection<DataRowView> orderWithTransaction, eBayAPIManager.ebaySvc.BuyerPaymentMethodCodeType[] paymentMethods,
                                          eBayAPIManager.ebaySvc.ShippingServiceOptionsType[] shippingServiceOptions,
                                          eBayAPIManager.ebaySvc.InternationalShippingServiceOptionsType[] internationalShippingServiceOptions)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            
            // Only SiteId is recorded as input; the rows, payment methods and shipping options are
            // not.
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.AddOrder;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            eBayAPIManager.ebaySvc.AddOrderRequestType request = null;
            eBayAPIManager.ebaySvc.AddOrderResponseType response = null;

            try
            {
                request = new eBayAPIManager.ebaySvc.AddOrderRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new eBayAPIManager.ebaySvc.DetailLevelCodeType[1];

                // The order is built in place on the request, and every part below hangs off this
                // object.
                request.Order = new eBayAPIManager.ebaySvc.OrderType();           
                
                request.Order.CreatingUserRole = eBayAPIManager.ebaySvc.TradingRoleCodeType.Seller;
                request.Order.CreatingUserRoleSpecified = true;
                // The payment method array is attached as passed, including when it is null.
                request.Order.PaymentMethods = paymentMethods;
                request.Order.ShippingDetails = new eBayAPIManager.ebaySvc.ShippingDetailsType();
				
                // Domestic and international shipping options are mutually exclusive here.
                // International options are used only when shippingServiceOptions is null, and
                // when both are given only the domestic ones are sent.
                if (shippingServiceOptions != null)
                {
                    request.Order.ShippingDetails.ShippingServiceOptions = shippingServiceOptions;
                }
                else
                {
                    request.Order.ShippingDetails.InternationalShippingServiceOption = internationalShippingServiceOptions;
                }
				
                // The array is sized from the row count up front and filled in row order through
                // counter, so each slot is set once; a null collection throws here, after request
                // has been created.
                request.Order.TransactionArray = new eBayAPIManager.ebaySvc.TransactionType[orderWithTransaction.Count];

                int counter = 0;

                string strCurrency = null;
                // dtlTotal sums SubTotal over all rows; for example, rows of 12.50 and 7.25 give
                // an order total of 19.75.
                double dtlTotal = 0;
                foreach (DataRowView dropTimeItem in orderWithTransaction)
                {
                    // The currency is overwritten on every row, so the last row's value is the one
                    // sent; as string yields null for DBNull or non-string values.
                    strCurrency = dropTimeItem["Currency"] as string;
                    dtlTotal += Convert.ToDouble(dropTimeItem["SubTotal"]);
                    eBayAPIManager.ebaySvc.TransactionType ttOrder = new eBayAPIManager.ebaySvc.TransactionType();
                    ttOrder.Item = new eBayAPIManager.ebaySvc.ItemType();
                    // A DBNull or non-string column yields null through as string, leaving ItemID
                    // or TransactionID unset for that transaction.
                    ttOrder.Item.ItemID = dropTimeItem["ItemID"] as string;
                    ttOrder.TransactionID = dropTimeItem["TransactionID"] as string;
                    request.Order.TransactionArray[counter++] = ttOrder;
                }

                request.Order.Total = new eBayAPIManager.ebaySvc.AmountType();
                // Enum.Parse is case-sensitive here, so the text must match a CurrencyCodeType
                // member exactly. An empty collection leaves strCurrency null and makes Enum.Parse
                // throw ArgumentNullException before any service call, and an unknown code throws
                // ArgumentException; in both cases the catch logs the request.
                request.Order.Total.currencyID = (eBayAPIManager.ebaySvc.CurrencyCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.CurrencyCodeType), strCurrency);
                // The total is the summed SubTotal as a double, with no rounding applied.
                request.Order.Total.Value = dtlTotal;
                
                objMyAPIResponse.ApiRequest = request;

                // The proxy is prepared only after the whole order is built, so a bad row fails
                // before any network call.
                eBayAPIManager.ebaySvc.eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.AddOrder.ToString(), eBaySiteId);

                response = eBayAPIInterface.AddOrder(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // ProcessApiResponse runs on the stored response before the success flag is read
                // for the log name.
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
				// A response that came back is logged alone; otherwise the partly or fully built
				// request is logged under a failure file name.
				if (response != null)
				{
					LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId,
						                                                   response.GetType().Name,
						                                                   objMyAPIResponse.IsSuccessful()));
				}
                else if (request != null)
                {
					LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // The caller receives a new exception with the same message, and the original sits
                // in InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            // Returned only when no exception occurred; the caller checks the wrapper for the
            // service's own success status.
            return objMyAPIResponse;
        }

        #endregion

   }
}
