using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;


namespace eBayAPIManager
{
    /// <summary>
    /// Interface with eBay API
    /// Developers can take the source code and add more API calls
    /// </summary>
    public partial class eBayAPIManagerType
    {
        #region Public methods

        /// <summary>
        /// Get items for a specific seller - settings for call are set to retrieve much more data than ordinarily stored
        /// This type of call must be in sync with GetAllSellerListFileProducerType
        /// </summary>
        /// <param name="eBaySiteId">Site ID for eBay country</param>
        /// <param name="startDateFrom">Start date of listing - from date - specify either none or both</param>
        /// <param name="startDateTo">Start date of listing - to date</param>
        /// <param name="endDateFrom">End date of listing - from date</param>
        /// <param name="endDateTo">End date of listing - to date</param>
        /// <param name="adminEndedItemsOnly">true if only admin ended items needed</param>
        /// <param name="includeVariations">true if only variations are needed</param>
        /// <param name="includeWatchCount">true if count of number of people watching the listing should be included</param>
        /// <param name="pageNumber">Page number of data to return - doesn't make sense during call</param>
        /// <returns></returns>
        public MyApiResponseType GetSellerList(SiteCodeType eBaySiteId, DateTime? startDateFrom = null, DateTime? startDateTo = null,
            DateTime? endDateFrom = null, DateTime? endDateTo = null,
            bool adminEndedItemsOnly = false, bool includeVariations = false, bool includeWatchCount = false, int? pageNumber = null)
        {
            // Create output object and fill input properties for performance logging
            MyApiResponseType output = new MyApiResponseType();
            output.PerformanceDataObject.EntityName = EntityNameEnum.GetSellerListAllType;
            output.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());
            output.PerformanceDataObject.AddInput("Start date from", startDateFrom.HasValue == false ? "Not specified" : startDateFrom.Value.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("Start date till", startDateTo.HasValue == false ? "Not specified" : startDateTo.Value.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("End date from", endDateFrom.HasValue == false ? "Not specified" : endDateFrom.Value.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("End date till", endDateTo.HasValue == false ? "Not specified" : endDateTo.Value.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("Admin Ended Items Only", adminEndedItemsOnly.ToString());
            output.PerformanceDataObject.AddInput("Include Variations", includeVariations.ToString());
            output.PerformanceDataObject.AddInput("Include Watch Count", includeWatchCount.ToString());
            output.PerformanceDataObject.AddInput("Page Number", pageNumber.HasValue == false ? "Not specified" : pageNumber.ToString());

            // Log input
            string methodName = MethodInfo.GetCurrentMethod().Name;
            int callId = StopWatchType.Start();
            LogManagerType.LogAPICalls(this.LogManager, string.Format("Method Start executing: {0}.", methodName));


            GetSellerListRequestType request = null;
            GetSellerListResponseType response = null;

            try
            {
                // Prepare data
                request = new GetSellerListRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                if (adminEndedItemsOnly == true)
                {
                    request.AdminEndedItemsOnly = true;
                    // Each optional value-type field is only sent when its matching Specified flag
                    // is true. Setting the value alone leaves it out of the request.
                    request.AdminEndedItemsOnlySpecified = true;
                }

                if (includeVariations == true)
                {
                    request.IncludeVariations = true;
                    request.IncludeVariationsSpecified = true;
                }

                if (includeWatchCount == true)
                {
                    request.IncludeWatchCount = true;
                    request.IncludeWatchCountSpecified = true;
                }
        

                if(startDateFrom.HasValue==true)
                {
                    // ToUniversalTime treats Unspecified kinds as local time, so callers should
                    // pass local or UTC values, not site-local times.
                    request.StartTimeFrom = startDateFrom.Value.ToUniversalTime();
                    request.StartTimeFromSpecified = true;

                    if(startDateTo.HasValue==true)
                    {
                        request.StartTimeTo = startDateTo.Value.ToUniversalTime();
                        request.StartTimeToSpecified = true;
                    }
                    else 
                    {
                        // With only a start-from date, the window is 120 days long but never
                        // reaches past now. For example, a start of 1 March gives 29 June, or the
                        // current time if that is earlier.
                        DateTime dtTemp = startDateFrom.Value.AddDays(120);

                        if(dtTemp>DateTime.Now)
                        {
                            dtTemp = DateTime.Now;
                        }

                        request.StartTimeTo = dtTemp.ToUniversalTime();
                        request.StartTimeToSpecified = true;
                    }
                }
                else if(startDateTo.HasValue==true)
                {
                    request.StartTimeTo = startDateTo.Value.ToUniversalTime();
                    request.StartTimeToSpecified = true;

                    // With only a start-to date, the window reaches 120 days back from it, with no
                    // lower clamp.
                    DateTime dtTemp = startDateTo.Value.AddDays(-120);

                    request.StartTimeFrom = dtTemp.ToUniversalTime();
                    request.StartTimeFromSpecified = true;
                }
                else if (endDateFrom.HasValue == true)
                {
                    request.EndTimeFrom = endDateFrom.Value.ToUniversalTime();
                    request.EndTimeFromSpecified = true;

                    if(endDateTo.HasValue==true){
                        request.EndTimeTo = endDateTo.Value.ToUniversalTime();
                        request.EndTimeToSpecified = true;
                    }
                    else 
                    {
                        DateTime dtTemp = endDateFrom.Value.AddDays(120);

                        if(dtTemp>DateTime.Now)
                        {
                            dtTemp = DateTime.Now;
                        }

                        request.EndTimeTo = dtTemp.ToUniversalTime();
                        request.EndTimeToSpecified = true;
                    }
                }
                else if (endDateTo.HasValue == true)
                {
                    request.EndTimeTo = endDateTo.Value.ToUniversalTime();
                    request.EndTimeToSpecified = true;

                    DateTime dtTemp = endDateTo.Value.AddDays(-120);

                    request.EndTimeFrom = dtTemp.ToUniversalTime();
                    request.EndTimeFromSpecified = true;
                }
                else 
                {
                    // With no dates at all, the call covers items ending in the last 120 days up
                    // to now.
                    DateTime dtTo = DateTime.Now;
                    DateTime dtFrom = dtTo.AddDays(-120);

                    request.EndTimeTo = dtTo.ToUniversalTime();
                    request.EndTimeToSpecified = true;
                    request.EndTimeFrom = dtFrom.ToUniversalTime();
                    request.EndTimeFromSpecified = true;
                }

                if (request.Pagination == null)
                {
                    request.Pagination = new PaginationType();
                }
                // Every page holds up to 200 entries. Callers page through results by calling
                // again with pageNumber 2, 3 and so on.
                request.Pagination.EntriesPerPage = 200; // Maximum number of items
                request.Pagination.EntriesPerPageSpecified = true;

                if(pageNumber.HasValue==true)
                {
                    request.Pagination.PageNumber = pageNumber.Value;
                }
                else
                {
                    // A null pageNumber means the first page.
                    request.Pagination.PageNumber = 1;
                }
                request.Pagination.PageNumberSpecified = true;

                request.Sort = 2;

                output.ApiRequest = request;

                // Prepares and performs the API call
                eBayAPIInterfaceService apiInterface = PrepareCall(eBayAPICallName.GetSellerList.ToString(), eBaySiteId);

                response = apiInterface.GetSellerList(request);
                output.ApiResponse = response;

                // This must run before IsSuccessful is read for the log file name, since it
                // evaluates the response held in output.
                ProcessApiResponse(output);

                //Log the results
                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful());
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, request, xmlFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, response, xmlFileName);
            }
            catch (Exception ex)
            {
                // If the call returned, only the response is logged here. If it failed before a
                // response arrived, only the request is logged, under a name marked unsuccessful.
                if (response != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful()));
                }
                else if( request!=null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name,false));
                }

                // The error is recorded on output, but output is not returned because the method
                // rethrows.
                output.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                // The original exception is kept as the inner exception, with its Source set to
                // mark this manager as the origin.
                throw new Exception(ex.Message, ex);

            }
            finally
            {
                //Determine length of execution and log the length of time the method was executing
                TimeSpan ts = StopWatchType.Stop(callId);
                output.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Method End executing: {0}." , methodName));
            }

            return output;
        }

        /// <summary>
        /// Gets list of itemIDs that where updated within dates specified - dates and times relate to time-zone of eBay site
        /// Ensure that the timezone of eBay site is taken into account e.g. for the UK which is GMT - 20 minutes will yield different results to
        /// if the eBay site is eBay.com, and the timezone of the site is US/Pacific
        /// </summary>
        /// <param name="itemIDsToReturn">Item IDs returned in this collection</param>
        /// <param name="eBaySiteId">Eg 3 for UK</param>
        /// <param name="modDateFrom">Date modified after this</param>
        /// <param name="modDateTo">Date modified before this</param>
        /// <returns></returns>
        public MyApiResponseType GetSellerEvents(out Collection<string> itemIDsToReturn, 
            SiteCodeType eBaySiteId, DateTime? modDateFrom = null, DateTime? modDateTo = null)
        {
            // Create output object and fill input properties for performance logging
            MyApiResponseType output = new MyApiResponseType();
            output.PerformanceDataObject.EntityName = EntityNameEnum.GetSellerEvents;
            output.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());
            output.PerformanceDataObject.AddInput("Mod date from", modDateFrom.HasValue == false ? "Not specified" : modDateFrom.Value.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("Mod date till", modDateTo.HasValue == false ? "Not specified" : modDateTo.Value.ToUniversalTime().ToString());

            // Log input
            string methodName = MethodInfo.GetCurrentMethod().Name;
            int callId = StopWatchType.Start();
            LogManagerType.LogAPICalls(this.LogManager, string.Format("Method Start executing: {0}.", methodName));

            //Initialise the return list
            itemIDsToReturn = new Collection<string>();

            try
            {
                // With no end given, the span ends now (local time). With no start given either,
                // it starts 48 hours before the end. For example, an end of 10:00 gives a start of
                // 08:00 two days earlier.
                if (modDateTo.HasValue == false)
                {
                    modDateTo = DateTime.Now;
                }

                if (modDateFrom.HasValue == false)
                {
                    modDateFrom = modDateTo.Value.AddHours(-48);
                }

                // dateTo and dateFrom are the moving window. modDateTo stays fixed as the upper
                // bound of the whole span.
                DateTime dateTo = (DateTime)modDateTo;
                DateTime dateFrom = (DateTime)modDateFrom;
                int errorNumber = 0;
                int maxResultsPerApiCall = 0;
                
                // Each pass asks for changes in [dateFrom, dateTo]. A success moves the window on
                // to the rest of the span up to modDateTo. An error that reports a result ceiling
                // halves the window instead. The loop ends when the window is empty (dateFrom
                // reaches modDateTo) or when one of the breaks below is hit.
                while (dateTo <= (DateTime)modDateTo && dateFrom < dateTo)
                {
                    MyApiResponseType apiResponseDateRange = this.GetSellerEventsInDateRange(eBaySiteId, dateFrom, dateTo);

                    // Every sub-response is merged, failed ones included, so the caller sees all
                    // errors and inputs from the narrowing attempts.
                    output.MergeResponse(apiResponseDateRange);
                    if (apiResponseDateRange.IsSuccessful() == true)
                    {
                        ItemType[] items = ((GetSellerEventsResponseType)apiResponseDateRange.ApiResponse).ItemArray;
        
                        // A successful response with no changed items has a null ItemArray, which
                        // is not an error.
                        if (items != null)
                        {
                            foreach (ItemType item in items)
                            {
                                itemIDsToReturn.Add(item.ItemID);

                            }
                        }

                        //Increment dateFrom to dateTo 
                        dateFrom = dateTo;
                        dateTo = (DateTime)modDateTo;

                    }
                    else if (apiResponseDateRange.HasErrors() == true)
                    {
                        // Cleared before parsing, so a ceiling reported by an earlier error cannot
                        // keep the loop going for this one.
                        maxResultsPerApiCall = 0; // Reset the allowed max results
                        GetSellerEventsResponseType rt = ((GetSellerEventsResponseType)apiResponseDateRange.ApiResponse);
                        // Only a single error is examined for a result ceiling. Anything with
                        // several errors ends the loop, keeping the IDs gathered so far.
                        if (rt.Errors.Length > 1)
                        {
                            //Multiple errors scenario doesnt seem to relate to large amount of records - will break to be safe
                            break;
                        }
                        ErrorType et = rt.Errors[0];
                        if (et.ErrorParameters != null)
                        {
                            foreach (ErrorParameterType p in et.ErrorParameters)
                            {
                                // The error parameter with ParamID "0" is read as the maximum
                                // number of results allowed per call. ParamID "1" is read as an
                                // error number. Convert.ToInt32 throws if either value is not
                                // numeric, and that exception is rethrown by the catch below.
                                if (p.ParamID.Equals("0"))
                                {
                                    maxResultsPerApiCall = Convert.ToInt32(p.Value);
                                }
                                else if (p.ParamID.Equals("1"))
                                {
                                    errorNumber = Convert.ToInt32(p.Value);
                                }
                            }
                        }

                        // Without a reported ceiling there is no sign that a smaller window would
                        // succeed, so stop rather than halve.
                        if (maxResultsPerApiCall == 0)
                        {
                            //Max number of results not specified - will have to break the loop
                            break;
                        }

                        //Hopefully the APi call fails because the number of results returned is too large
                        //Reduce the date range by half to reduce the amount of information returned
                        //to within the allowance
                        TimeSpan oldTimeSpan = dateTo - dateFrom;
                        // Halve the window and try the same start again. For example, with
                        // dateFrom 00:00 and dateTo 48:00 of the same span, the next try covers
                        // 00:00 to 24:00, then 00:00 to 12:00, and so on until a call succeeds.
                        dateTo = dateFrom.AddMilliseconds(oldTimeSpan.TotalMilliseconds / 2);
                    }

                }
                
            }
            catch (Exception ex)
            {
                output.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Determine length of execution and log the length of time the method was executing
                TimeSpan ts = StopWatchType.Stop(callId);
                output.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            return output;
        }

        /// <summary>
        /// Gets list of itemIDs that where updated within dates specified - dates and times relate to time-zone of eBay site
        /// Ensure that the timezone of eBay site is taken into account e.g. for the UK which is GMT - 20 minutes will yield different results to
        /// if the eBay site is eBay.com, and the timezone of the site is US/Pacific
        /// </summary>
        /// <param name="eBaySiteId">Eg 3 for UK</param>
        /// <param name="modDateFrom">Date modified after this</param>
        /// <param name="modDateTo">Date modified before this</param>
        /// <returns></returns>
        private MyApiResponseType GetSellerEventsInDateRange(
            SiteCodeType eBaySiteId, DateTime modDateFrom, DateTime modDateTo)
        {
            // Create output object and fill input properties for performance logging
            MyApiResponseType output = new MyApiResponseType();
            output.PerformanceDataObject.EntityName = EntityNameEnum.GetSellerEvents;
            output.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());
            output.PerformanceDataObject.AddInput("Mod date from", modDateFrom.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("Mod date till", modDateTo.ToUniversalTime().ToString());


            // Log input
            string methodName = MethodInfo.GetCurrentMethod().Name;
            int callId = StopWatchType.Start();
            LogManagerType.LogAPICalls(this.LogManager, string.Format("Method Start executing: {0}.", methodName));

            GetSellerEventsRequestType request = null;
            GetSellerEventsResponseType response = null;

            try
            {
                // Prepare data
                request = new GetSellerEventsRequestType();
                request.Version = eBayAPIVersion;
                // Variations are hidden and watch counts left out, since only item IDs are read
                // from this response.
                request.HideVariations = true;
                request.HideVariationsSpecified = true;
                request.IncludeVariationSpecifics = false;
                request.IncludeVariationSpecificsSpecified = true;
                request.IncludeWatchCount = false;
                request.IncludeWatchCountSpecified = true;
                // The server receives UTC times, while the dates logged as inputs above are also
                // shown in UTC.
                request.ModTimeFrom = modDateFrom.ToUniversalTime();
                request.ModTimeFromSpecified = true;
                request.ModTimeTo = modDateTo.ToUniversalTime();
                request.ModTimeToSpecified = true;
                output.ApiRequest = request;

                // Prepares and performs the API call
                eBayAPIInterfaceService apiInterface = PrepareCall(eBayAPICallName.GetSellerEvents.ToString(), eBaySiteId);
                response = apiInterface.GetSellerEvents(request);
                output.ApiResponse = response;
                ProcessApiResponse(output);

                //Log the results
                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful());
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, request, xmlFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, response, xmlFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                output.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);

            }
            finally
            {
                //Determine length of execution and log the length of time the method was executing
                TimeSpan ts = StopWatchType.Stop(callId);
                output.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            return output;
        }

        /// <summary>
        /// Gets list of sold items (or hold status) 
        /// </summary>
        /// <param name="eBaySiteId">Eg 3 for UK</param>
        /// <param name="modDateFrom">Date modified after this</param>
        /// <param name="modDateTo">Date modified before this</param>
        /// <param name="pageNumber">Current page number</param>
        /// <returns>Null if no timestamps at all where supplied</returns>
        public MyApiResponseType GetSellerTransactionsInDateRange(
            SiteCodeType eBaySiteId, DateTime? modDateFrom, DateTime? modDateTo, int pageNumber = 1)
        {
            // Create output object and fill input properties for performance logging
            MyApiResponseType output = new MyApiResponseType();
            output.PerformanceDataObject.EntityName = EntityNameEnum.GetSellerTransactions;
            output.PerformanceDataObject.AddInput("Site", eBaySiteId.ToString());
            output.PerformanceDataObject.AddInput("Mod date from", modDateFrom.HasValue == false ? "Not specified" : modDateFrom.Value.ToUniversalTime().ToString());
            output.PerformanceDataObject.AddInput("Mod date till", modDateTo.HasValue == false ? "Not specified" : modDateTo.Value.ToUniversalTime().ToString());

            // Log input
            string methodName = MethodInfo.GetCurrentMethod().Name;
            int callId = StopWatchType.Start();
            LogManagerType.LogAPICalls(this.LogManager, string.Format("Method Start executing: {0}.", methodName));

            GetSellerTransactionsRequestType request = null;
            GetSellerTransactionsResponseType response = null;

            try
            {
                request = new GetSellerTransactionsRequestType();
                request.Version = eBayAPIVersion;

                // Each bound is sent only when given. With neither bound, no modification-time
                // filter is sent at all.
                if (modDateFrom.HasValue == true)
                {
                    request.ModTimeFrom = modDateFrom.Value.ToUniversalTime();
                    request.ModTimeFromSpecified = true;
                }

                if (modDateTo.HasValue == true)
                {
                    request.ModTimeTo = modDateTo.Value.ToUniversalTime();
                    request.ModTimeToSpecified = true;
                }

                if (request.Pagination == null)
                {
                    request.Pagination = new PaginationType();
                }

                // The page number is sent as given, with no check for zero or negative values.
                request.Pagination.PageNumber = pageNumber;
                request.Pagination.PageNumberSpecified = true;

                // Asks for the containing order to be returned with each transaction.
                request.IncludeContainingOrder = true;
                request.IncludeContainingOrderSpecified = true;
                output.ApiRequest = request;

                // Prepares and performs the API call
                eBayAPIInterfaceService apiInterface = PrepareCall(eBayAPICallName.GetSellerTransactions.ToString(), eBaySiteId);
                response = apiInterface.GetSellerTransactions(request);
                output.ApiResponse = response;
                ProcessApiResponse(output);

                //Log the results
                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful());
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, request, xmlFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, response, xmlFileName);
            }
            catch (Exception ex)
            {
                if (response != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                output.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);

            }
            finally
            {
                //Determine length of execution and log the length of time the method was executing
                TimeSpan ts = StopWatchType.Stop(callId);
                output.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            return output;
        }

        /// <summary>
        /// Gets list of lists for a specific seller
        /// </summary>
        /// <param name="pageNumber">pageNumber of Active list to return, or 1 if null specified</param>
        /// <param name="eBaySiteId">Eg 3 for UK</param>
        /// <returns></returns>
        public MyApiResponseType GetMyeBaySelling(
            SiteCodeType eBaySiteId, 
            int? pageNumber = null)
        {
            // Create output object and fill input properties for performance logging
            MyApiResponseType output = new MyApiResponseType();
            output.PerformanceDataObject.EntityName = EntityNameEnum.GetMyeBaySelling;
            output.PerformanceDataObject.AddInput("Page Number", pageNumber.HasValue == false ? "Not specified" : pageNumber.ToString());

            // Log input
            string methodName = MethodInfo.GetCurrentMethod().Name;
            int callId = StopWatchType.Start();
            LogManagerType.LogAPICalls(this.LogManager, string.Format("Method Start executing: {0}.", methodName));

            GetMyeBaySellingRequestType request = null;
            GetMyeBaySellingResponseType response = null;

            try
            {
                PaginationType pagType = new PaginationType();
                // A null pageNumber means page 1. This one pagination object is shared by every
                // list below.
                pagType.PageNumber = pageNumber.HasValue == true ? pageNumber.Value : 1;
                pagType.PageNumberSpecified = true;

                // Prepare data
                request = new GetMyeBaySellingRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };
                request.HideVariations = false;
                request.HideVariationsSpecified = true;

                // A new request has no list settings, so each list is created here before its
                // defaults are set.
                if (request.ActiveList == null)
                {
                    request.ActiveList = new ItemListCustomizationType();
                }
                SetDefaultsForItemListCustomization(ItemListType.ActiveList, request.ActiveList, pagType);

                if (request.DeletedFromSoldList == null)
                {
                    request.DeletedFromSoldList = new ItemListCustomizationType();
                }
                SetDefaultsForItemListCustomization(ItemListType.DeletedFromSoldList, request.DeletedFromSoldList, pagType);

                if (request.DeletedFromUnsoldList == null)
                {
                    request.DeletedFromUnsoldList = new ItemListCustomizationType();
                }
                SetDefaultsForItemListCustomization(
                    ItemListType.DeletedFromUnsoldList, request.DeletedFromUnsoldList, pagType);

                if (request.ScheduledList == null)
                {
                    request.ScheduledList = new ItemListCustomizationType();
                }
                SetDefaultsForItemListCustomization(ItemListType.ScheduledList, request.ScheduledList, pagType);

                if (request.SoldList == null)
                {
                    request.SoldList = new ItemListCustomizationType();
                }
                SetDefaultsForItemListCustomization(ItemListType.SoldList, request.SoldList, pagType);

                if (request.UnsoldList == null)
                {
                    request.UnsoldList = new ItemListCustomizationType();
                }
                SetDefaultsForItemListCustomization(
                    ItemListType.UnsoldList, request.UnsoldList, pagType);

                output.ApiRequest = request;

                // Prepares and performs the API call
                eBayAPIInterfaceService apiInterface = PrepareCall(eBayAPICallName.GetMyeBaySelling.ToString(), eBaySiteId);
                response = apiInterface.GetMyeBaySelling(request);
                output.ApiResponse = response;
                ProcessApiResponse(output);

                //Log the results
                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful());
                LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                LogManagerType.LogApiCallAsXML(this.LogManager, request, xmlFileName);
                LogManagerType.LogApiCallAsXML(this.LogManager, response, xmlFileName);
            }
            catch (Exception ex)
            {

                if (response != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Ended eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, output.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManagerType.LogAPICalls(this.LogManager, "Started eBay API Call...");
                    LogManagerType.LogApiCallAsXML(this.LogManager, request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                output.AddExceptionMessage(ex);
                ex.Source = MessageSource.eBayAPIManager.ToString();
                throw new Exception(ex.Message, ex);

            }
            finally
            {
                //Determine length of execution and log the length of time the method was executing
                TimeSpan ts = StopWatchType.Stop(callId);
                output.PerformanceDataObject.TotalExecutionTimeInMS = ts.TotalMilliseconds;
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Call {0} took {1}.", methodName, ts.TotalSeconds.ToString() + " secs"));
                LogManagerType.LogAPICalls(this.LogManager, string.Format("Method End executing: {0}.", methodName));
            }

            return output;
        }

        #endregion

        #region Private methods
        
        /// <summary>
        /// Setup list collection
        /// </summary>
        /// <param name="listType">Type of list - functions for all types except certain exceptions that wont compile</param>
        /// <param name="list">List to setup</param>
        /// <param name="paginationType">Pagination type</param>
        private void SetDefaultsForItemListCustomization(ItemListType listType, ItemListCustomizationType list, PaginationType paginationType)
        {
            // Include must be true and flagged as specified, or the list is left out of the
            // response.
            list.Include = true;
            list.IncludeSpecified = true;
            list.IncludeNotes = true;
            list.IncludeNotesSpecified = true;
            // The same PaginationType instance is used for every list, so all six lists are
            // requested at the same page number. Changing it for one list changes it for all.
            list.Pagination = paginationType;  // Same pagination type used for every list!
            // Sorting by ItemID keeps page contents in a stable order across repeated page calls.
            list.Sort = ItemSortTypeCodeType.ItemID;
            list.SortSpecified = true;

            // Active and scheduled lists get no DurationInDays. Every other list is limited to the
            // last 60 days.
            if (listType == ItemListType.ScheduledList || listType == ItemListType.ActiveList)
            {
                //Cant have duration in days
            }
            else
            {
                list.DurationInDays = 60;  // History goes back this amount of days
                list.DurationInDaysSpecified = true;
            }

        }

        #endregion
    }
}
