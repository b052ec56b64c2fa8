/*
 * Each public method follows the same path through this partial class. It builds a
 * MyApiResponseType that records its inputs and timing, fills an ebaySvc request, gets a proxy
 * from PrepareCall for the call name and site, and sends the request. ProcessApiResponse then
 * reads the result, and the request and response are written as XML to a log file named by
 * GetXMLLogFileName. On an exception the method logs whatever object it reached, records the error
 * on the wrapper and throws a new Exception instead of returning. GetMyMessages and
 * GetMyMessageDetails both send the GetMyMessages call and differ only in detail level and
 * filters.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {
        #region Best Offers and Bidders

        /// <summary>
        /// Gets one page of the best offers made on the seller's items, or on one item when itemID
        /// is given. bestOfferID and bestOfferStatus narrow the result when not null.
        /// </summary>
        public MyApiResponseType GetBestOffers(SiteCodeType eBaySiteId, string itemID, string bestOfferID, BestOfferStatusCodeType? bestOfferStatus, int pageNumber)
        {
            // Created before the try block so that both the catch and the finally blocks can write
            // to it; it is the object the caller receives on success.
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetBestOffers;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            objMyAPIResponse.PerformanceDataObject.AddInput("Item ID", itemID);
            objMyAPIResponse.PerformanceDataObject.AddInput("Best Offer ID", bestOfferID);
            // A nullable enum has no useful text when empty, so an absent status is recorded as
            // the literal "Not specified".
            objMyAPIResponse.PerformanceDataObject.AddInput("Best Offer Status", bestOfferStatus.HasValue ? bestOfferStatus.Value.ToString() : "Not specified");
            objMyAPIResponse.PerformanceDataObject.AddInput("Pagenumber", pageNumber.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Start returns an int handle; the finally block passes that same handle to Stop to
            // get the elapsed TimeSpan, so the two must stay paired.
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            GetBestOffersRequestType request = null;
            // Both start as null and are declared outside the try block; the catch block uses
            // which of them is non-null to tell how far the call got before it failed.
            GetBestOffersResponseType response = null;

            try
            {
                request = new GetBestOffersRequestType();
                request.Version = eBayAPIVersion;
                // ReturnAll asks for the full detail of each offer rather than a summary level.
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };
                // Blank IDs are left out rather than sent empty.
                if (!string.IsNullOrWhiteSpace(itemID))
                {
                    request.ItemID = itemID;
                }
                if (!string.IsNullOrWhiteSpace(bestOfferID))
                {
                    request.BestOfferID = bestOfferID;
                }
                // With XmlSerializer a value-type member is written only when its companion
                // Specified flag is true, so without that flag the status filter would silently
                // never be sent.
                if (bestOfferStatus.HasValue)
                {
                    request.BestOfferStatus = bestOfferStatus.Value;
                    request.BestOfferStatusSpecified = true;
                }
                // Only the page number is set; no entries-per-page value is given here, so the
                // page size is not chosen by this method. PageNumberSpecified must be true for the
                // number to be serialized.
                request.Pagination = new PaginationType();
                request.Pagination.PageNumber = pageNumber;
                request.Pagination.PageNumberSpecified = true;
                // Stored before the call so the wrapper already holds the request if the call
                // throws.
                objMyAPIResponse.ApiRequest = request;

                // The call name comes from eBayAPICallName as text and, together with the site,
                // selects how PrepareCall sets up the proxy; it must match the operation invoked
                // on the next line.
                eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetBestOffers.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetBestOffers(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                // Must run after ApiResponse is assigned, and before IsSuccessful is read on the
                // next line, because that result comes from the status ProcessApiResponse sets.
                ProcessApiResponse(objMyAPIResponse);
                // The name depends on site, response type name and success, so the request and
                // response of one call are written to the same file.
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                // On the success path the request is logged only after the call, next to its
                // response.
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
                // A non-null response means the failure came after the service replied, for
                // example in ProcessApiResponse or logging; a request alone means the build or the
                // send failed; if both are null nothing is logged.
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    // No response exists here, so the log name uses the request type and a forced
                    // false for success.
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }
                // The error is recorded on the wrapper, but because a new exception follows, the
                // caller does not receive this wrapper.
                objMyAPIResponse.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // Callers always get a plain Exception with the same message; the original, with
                // Source set on the line above, is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both return and throw, so the elapsed time is recorded and logged either
                // way.
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            // Reached only when no exception was thrown; check the wrapper's status rather than
            // assuming success.
            return objMyAPIResponse;
        }

        /// <summary>
        /// Gets every bid placed on one item.
        /// </summary>
        public MyApiResponseType GetAllBidders(SiteCodeType eBaySiteId, string itemID)
        {
            // Same wrapper setup as GetBestOffers, with only the site and item ID recorded as
            // inputs.
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetAllBidders;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            objMyAPIResponse.PerformanceDataObject.AddInput("Item ID", itemID);
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            GetAllBiddersRequestType request = null;
            GetAllBiddersResponseType response = null;

            try
            {
                request = new GetAllBiddersRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };
                // Unlike GetBestOffers, the item ID is set without a blank check, so a null or
                // blank value is sent as given.
                request.ItemID = itemID;
                objMyAPIResponse.ApiRequest = request;

                // The call name here must match the GetAllBidders operation used on the next line.
                eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetAllBidders.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetAllBidders(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful()));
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
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }
        #endregion

        #region My Messages

        /// <summary>
        /// Gets one page of message headers received in the date range; a null date leaves that
        /// end of the range open. The message bodies are fetched with GetMyMessageDetails.
        /// </summary>
        public MyApiResponseType GetMyMessages(SiteCodeType eBaySiteId, DateTime? startDate, DateTime? endDate, int pageNumber)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetMyMessages;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // Nullable DateTime.ToString gives an empty string when there is no value, so an open
            // end shows as blank input.
            objMyAPIResponse.PerformanceDataObject.AddInput("Start Date", startDate.ToString());
            objMyAPIResponse.PerformanceDataObject.AddInput("End Date", endDate.ToString());
            objMyAPIResponse.PerformanceDataObject.AddInput("Pagenumber", pageNumber.ToString());
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            GetMyMessagesRequestType request = null;
            GetMyMessagesResponseType response = null;

            try
            {
                request = new GetMyMessagesRequestType();
                request.Version = eBayAPIVersion;
                // ReturnHeaders gives only message headers; bodies need the ReturnMessages level
                // used in GetMyMessageDetails.
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnHeaders };
                // Each end of the range is sent only when given; its Specified flag is what makes
                // XmlSerializer write it.
                if (startDate != null)
                {
                    // ToUniversalTime treats Local and Unspecified kinds as local time and leaves
                    // a Utc value unchanged; for example 10:00 local at UTC+2 is sent as 08:00
                    // UTC.
                    request.StartTime = startDate.Value.ToUniversalTime();
                    request.StartTimeSpecified = true;
                }
                if (endDate != null)
                {
                    request.EndTime = endDate.Value.ToUniversalTime();
                    request.EndTimeSpecified = true;
                }
                // Paging works as in GetBestOffers: only the page number is set.
                request.Pagination = new PaginationType();
                request.Pagination.PageNumber = pageNumber;
                request.Pagination.PageNumberSpecified = true;
                objMyAPIResponse.ApiRequest = request;

                eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetMyMessages.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetMyMessages(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                ProcessApiResponse(objMyAPIResponse);
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful()));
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
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }

        /// <summary>
        /// Gets the full messages, with their text, for the given message IDs (callers send at
        /// most 10 at a time).
        /// </summary>
        public MyApiResponseType GetMyMessageDetails(SiteCodeType eBaySiteId, List<string> messageIDs)
        {
            MyApiResponseType objMyAPIResponse = new MyApiResponseType();
            objMyAPIResponse.PerformanceDataObject.EntityName = EntityNameEnum.GetMyMessageDetails;
            objMyAPIResponse.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // messageIDs.ToArray runs before the try block and the stopwatch, so a null list
            // throws NullReferenceException straight to the caller, unwrapped and untimed.
            objMyAPIResponse.PerformanceDataObject.AddInput("Message IDs", UtilsType.StringArrayToCSV(messageIDs.ToArray()));
            //log method call
            string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int functionStartTime = StopWatchType.Start();
            LogManager.LogAPICalls("Method Start executing: " + strMethodName + ".");

            //Declarations
            GetMyMessagesRequestType request = null;
            GetMyMessagesResponseType response = null;

            try
            {
                request = new GetMyMessagesRequestType();
                request.Version = eBayAPIVersion;
                // ReturnMessages makes the same GetMyMessages call return full message text
                // instead of headers.
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnMessages };
                // The IDs are copied to an array in the list's order; no date range or paging is
                // set, so the IDs alone select the messages.
                request.MessageIDs = messageIDs.ToArray();
                objMyAPIResponse.ApiRequest = request;

                // The GetMyMessages call name is used because this method sends that same
                // operation; only the detail level and the ID filter differ.
                eBayAPIInterfaceService eBayAPIInterface = PrepareCall(eBayAPICallName.GetMyMessages.ToString(), eBaySiteId);

                response = eBayAPIInterface.GetMyMessages(request);
                //Get the errors/failures and the status of the response
                objMyAPIResponse.ApiResponse = response;
                ProcessApiResponse(objMyAPIResponse);
                // The log file name comes from the response type, so this method's logs share a
                // naming scheme with GetMyMessages.
                string logFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful());

                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, logFileName);
                LogManager.LogApiCallAsXML(response, logFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, objMyAPIResponse.IsSuccessful()));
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
                TimeSpan functionExecutionTimeSpan = StopWatchType.Stop(functionStartTime);
                objMyAPIResponse.PerformanceDataObject.TotalExecutionTimeInMS = functionExecutionTimeSpan.TotalMilliseconds;
                LogManager.LogAPICalls("Call " + strMethodName + " took " + functionExecutionTimeSpan.TotalSeconds.ToString() + " secs.");
                LogManager.LogAPICalls("Method End executing: " + strMethodName + ".");
            }
            return objMyAPIResponse;
        }
        #endregion
    }
}
