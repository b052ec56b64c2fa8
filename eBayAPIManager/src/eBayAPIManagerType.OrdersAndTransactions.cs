using System;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using eBayAPIManager.ebaySvc;
using Common;
using Common.DataObject;

namespace eBayAPIManager
{
    public partial class eBayAPIManagerType
    {
        #region Methods
        public MyApiResponseType GetOrders(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string[] orderIDs = null,
            DateTime? createTimeFrom = null, DateTime? createTimeTo = null, bool? includeFinalValueFee = true, bool inRefreshMode = false, Int32 pageNumber = 1)
        {
            MyApiResponseType retValue = new MyApiResponseType();
            retValue.PerformanceDataObject.EntityName = EntityNameEnum.GetOrders;
            retValue.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            retValue.PerformanceDataObject.AddInput("orderIDs", UtilsType.StringArrayToCSV(orderIDs));
            // Logged times use ToUniversalTime. A DateTime of Kind Unspecified is treated as local
            // and shifted, and one of Kind Utc is left unchanged. The same conversion is applied
            // when the request filters are built.
            retValue.PerformanceDataObject.AddInput("createTimeFrom", (createTimeFrom.HasValue) ? createTimeFrom.Value.ToUniversalTime().ToString() : "Not specified");
            retValue.PerformanceDataObject.AddInput("createTimeTo", (createTimeTo.HasValue) ? createTimeTo.Value.ToUniversalTime().ToString() : "Not specified");
            // A null includeFinalValueFee is logged as "Not specified", and the request field is
            // then left unset. The default argument is true, so callers must pass null explicitly
            // to omit it.
            retValue.PerformanceDataObject.AddInput("includeFinalValueFee", (includeFinalValueFee.HasValue) ? includeFinalValueFee.ToString() : "Not specified");
            retValue.PerformanceDataObject.AddInput("Pagenumber", pageNumber.ToString());
            retValue.PerformanceDataObject.AddInput("In Refresh Mode", inRefreshMode.ToString());
            
            // The method name is taken by reflection so that the start, duration and end log lines
            // all carry the same label.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopwatchID = StopWatchType.Start();
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", methodName));

            GetOrdersRequestType request = null;
            GetOrdersResponseType response = null;

            try
            {
                request = new GetOrdersRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };
                
                // The Specified flag must be set alongside the value. Without it the serializer
                // omits IncludeFinalValueFee, even when the value is false.
                if (includeFinalValueFee.HasValue)
                {
                    request.IncludeFinalValueFee = (bool)includeFinalValueFee;
                    request.IncludeFinalValueFeeSpecified = true;
                }

                // A non-null orderIDs array takes precedence over every date argument: none of the
                // date filters are set, and inRefreshMode has no effect. An empty array is still
                // non-null, so it also suppresses the date filters.
                if (orderIDs != null)
                {
                    request.OrderIDArray = orderIDs;
                }
                else if (createTimeFrom.HasValue)
                {
                    if (inRefreshMode) // As per eBay requirement when "refreshing" database we must work with ModTime filters
                    {
                        request.ModTimeFrom = createTimeFrom.Value.ToUniversalTime();
                        request.ModTimeFromSpecified = true;
                    }
                    else
                    {
                        request.CreateTimeFrom = createTimeFrom.Value.ToUniversalTime();
                        request.CreateTimeFromSpecified = true;
                    }
                    
                    if (createTimeTo.HasValue)
                    {
                        if (inRefreshMode) // As per eBay requirement when "refreshing" database we must work with ModTime filters
                        {
                            request.ModTimeTo = createTimeTo.Value.ToUniversalTime();
                            request.ModTimeToSpecified = true;
                        }
                        else
                        {
                            request.CreateTimeTo = createTimeTo.Value.ToUniversalTime();
                            request.CreateTimeToSpecified = true;
                        }
                    }
                    else
                    {
                        // Open-ended range: the upper bound is createTimeFrom plus 90 days, minus
                        // one hour. Starting at time T, the end is T + 89 days 23 hours.
                        DateTime timeToCheck = createTimeFrom.Value.AddDays(90);
                        DateTime adjustedTimeTo = timeToCheck.AddHours(-1);
                        // The end is capped at the current local time. Both values are compared
                        // before conversion to UTC, so they must share the same Kind.
                        if (adjustedTimeTo > DateTime.Now)
                        {
                            adjustedTimeTo = DateTime.Now;
                        }

                        // This branch sets only the To filter. The From filter of the same family
                        // was already set above, so refresh mode always sends a ModTime pair and
                        // normal mode always sends a CreateTime pair.
                        if (inRefreshMode)                        
                        {
                            request.ModTimeTo = adjustedTimeTo.ToUniversalTime();
                            request.ModTimeToSpecified = true;
                        }
                        else
                        {
                            request.CreateTimeTo = adjustedTimeTo.ToUniversalTime();
                            request.CreateTimeToSpecified = true;
                        }
                    }
                }
                else
                {
                    if (createTimeTo.HasValue)
                    {
                        if (inRefreshMode)
                        {
                            request.ModTimeTo = createTimeTo.Value.ToUniversalTime();
                            request.ModTimeToSpecified = true;
                        }
                        else
                        {
                            request.CreateTimeTo = createTimeTo.Value.ToUniversalTime();
                            request.CreateTimeToSpecified = true;
                        }

                        // Only an upper bound was given, so a lower bound is derived from it.
                        // Refresh mode looks back 30 days and normal mode 90 days, each shortened
                        // by one hour.
                        DateTime timeFrom = DateTime.MinValue;

                        if (inRefreshMode)
                        {
                            // The window ends at createTimeTo = T and starts at T - 29 days 23
                            // hours. For example, a T of noon gives a start of 13:00 thirty days
                            // earlier.
                            timeFrom = createTimeTo.Value.AddDays(-30).AddHours(1);
                            request.ModTimeFrom = timeFrom.ToUniversalTime();
                            request.ModTimeFromSpecified = true;
                        }
                        else
                        {
                            // The window ends at createTimeTo = T and starts at T - 89 days 23
                            // hours.
                            timeFrom = createTimeTo.Value.AddDays(-90).AddHours(1);
                            request.CreateTimeFrom = timeFrom.ToUniversalTime();
                            request.CreateTimeFromSpecified = true;
                        }
                    }
                    else
                    {
                        // With no bounds at all, the window ends at the current local time and
                        // reaches back the same 30- or 90-day span (minus one hour) used above.
                        DateTime timeTo = DateTime.Now;
                        DateTime timeFrom = DateTime.MinValue;

                        if (inRefreshMode)
                        {
                            timeFrom = timeTo.AddDays(-30).AddHours(1);

                            request.ModTimeTo = timeTo.ToUniversalTime();
                            request.ModTimeToSpecified = true;
                            request.ModTimeFrom = timeFrom.ToUniversalTime();
                            request.ModTimeFromSpecified = true;

                            // This reassignment replaces the ModTimeTo set a few lines above. The
                            // value actually sent is one hour before now in UTC, while the lower
                            // bound stays at now minus 30 days plus one hour.
                            request.ModTimeTo = timeTo.ToUniversalTime().AddHours(-1);
                        }
                        else
                        {
                            timeFrom = timeTo.AddDays(-90).AddHours(1);
                            request.CreateTimeTo = timeTo.ToUniversalTime();
                            request.CreateTimeToSpecified = true;
                            request.CreateTimeFrom = timeFrom.ToUniversalTime();
                            request.CreateTimeFromSpecified = true;
                        }
                    }
                }

                // pageNumber is sent unchanged with no range check. The caller is responsible for
                // stepping through pages and stopping at the last one.
                request.Pagination = new PaginationType();
                request.Pagination.PageNumber = pageNumber;
                request.Pagination.PageNumberSpecified = true;
                // The request is stored before the service call, so it is attached to retValue
                // even if the call throws.
                retValue.ApiRequest = request;          
     
                // The call name is passed as a string together with the site, so PrepareCall can
                // configure the service for this specific operation and site.
                eBayAPIInterfaceService service = PrepareCall(((eBayAPICallName)eBayAPICallName.GetOrders).ToString(), eBaySiteId);
                response = service.GetOrders(request);
                retValue.ApiResponse = response;

                // ProcessApiResponse runs before the XML logging. If it throws, the catch block
                // logs only the response, under a file name based on IsSuccessful at that point.
                // The request XML is then not written.
                ProcessApiResponse(retValue);

                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, xmlFileName);
                LogManager.LogApiCallAsXML(response, xmlFileName);
            }
            catch (Exception excep)
            {
                // On failure, the response is logged when one arrived. The request is logged only
                // when no response exists, and its file name is always built with success = false.
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                retValue.AddExceptionMessage(excep);
                // Source is set on the original exception, which becomes the inner exception. The
                // new outer exception carries the same message, so callers that need the original
                // type must read InnerException.
                excep.Source = MessageSource.APIManager.ToString();
                // The caller never receives retValue on this path. The messages added by
                // AddExceptionMessage stay only on the discarded object.
                throw new Exception(excep.Message, excep);
            }
            finally
            {
                // This runs on both success and failure, so every call is timed and the stopwatch
                // slot obtained from Start is always released through Stop.
                TimeSpan duration = StopWatchType.Stop(stopwatchID);
                retValue.PerformanceDataObject.TotalExecutionTimeInMS = duration.TotalMilliseconds;
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", methodName, duration.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", methodName));
            }

            return retValue;
        }

        /// <summary>
        /// <see cref="http://developer.ebay.com/DevZone/XML/docs/Reference/eBay/GetOrderTransactions.html"/> Use the GetOrderTransactions call to retrieve information about multiple order transactions.
        /// Transactions can be multi-line item or single-line item.A multi-line item transaction is one where a buyer purchases more than one item from a listing that has multiple items for same offering, by way of a Combined Payment order, usually as a result of using the Buy It Now option.
        /// This call accepts an array of order IDs (this call does not accept an array of order line item IDs).The call will retrieve all accessible transactions that are part of those orders.
        /// For example, if a combined payment order has 5 line items, then the call(exercised by the seller) will return all 5 line items in the payload, irrespective of the number of order line item IDs used as input filters in the call.The limit on the number of order IDs that can be passed in the call will intuitively limit the number of line items in the response.
        /// Note/ Implication: Because this call accepts only order IDs, it is strongly recommended that sellers use GetSellerTransactions(for multi-line item listings), or GetItemTransactions (for single-line item listings) call instead of this call, if they are interested in receiving information about orders placed only on order line items.
        /// Also, keeping in view the aforementioned use cases and API behaviors, and the resource implications of the APIs on the eBay platform, developers are advised to consider using the GetOrders call if multi-line item listing orders are to be retrieved, because the GetOrders call can be used to retrieve all orders with more flexible condition criteria in use, like time, payment or shipping status and so forth, so the use of the call can be self controlled by the seller.
        /// The GetOrders call also provides other conveniences like pagination as well.
        /// Call Specifics
        /// The level of information returned will vary based upon the preferences set by the buyer within the eBay web site.The identity of the person who purchased the item will be returned by default.If the buyer has enabled the 'Max Privacy' setting through their My eBay configuration, then the buyer identity will be returned as \"Couldn't Give A Hoot\".
        /// Also, it is possible that the withheld detail informs the seller about how to contact the buyer on separate sections of site (i.e. contact requests or from the messaging area).
        /// Calls should be throttled so that no more than 50 transactions are requested in a given call.
        /// </summary>
        public MyApiResponseType GetOrderTransactions(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string[] orderIDs = null)
        {
            MyApiResponseType retValue = new MyApiResponseType();
            retValue.PerformanceDataObject.EntityName = EntityNameEnum.GetOrderTransactions;
            retValue.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            retValue.PerformanceDataObject.AddInput("orderIDs", UtilsType.StringArrayToCSV(orderIDs));

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopwatchID = StopWatchType.Start();
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", methodName));

            GetOrderTransactionsRequestType request = null;
            GetOrderTransactionsResponseType response = null;

            try
            {
                request = new GetOrderTransactionsRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };
                                
                // orderIDs is passed through unchanged. A null array sends no OrderIDArray
                // element, and no date filter is available here to narrow the result.
                request.OrderIDArray = orderIDs;
                retValue.ApiRequest = request;

                // The same prepare, call, process and log sequence is used as in GetOrders. The
                // catch and finally blocks have the same logging and rethrow rules.
                eBayAPIInterfaceService service = PrepareCall(((eBayAPICallName)eBayAPICallName.GetOrderTransactions).ToString(), eBaySiteId);
                response = service.GetOrderTransactions(request);
                retValue.ApiResponse = response;

                ProcessApiResponse(retValue);

                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, xmlFileName);
                LogManager.LogApiCallAsXML(response, xmlFileName);
            }
            catch (Exception excep)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                retValue.AddExceptionMessage(excep);
                excep.Source = MessageSource.APIManager.ToString();
                throw new Exception(excep.Message, excep);
            }
            finally
            {
                TimeSpan duration = StopWatchType.Stop(stopwatchID);
                retValue.PerformanceDataObject.TotalExecutionTimeInMS = duration.TotalMilliseconds;
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", methodName, duration.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", methodName));
            }

            return retValue;
        }

        /// <summary>
        /// <see cref="http://developer.ebay.com/DevZone/XML/docs/Reference/eBay/GetItemTransactions.html"/>Use the GetItemTransactions call to retrieve information about sales of an item that used a Fixed Price Item format listing.If the item transactions resulted from a Buy It Now event, you can find the buyer's shipping address and shipping status information in the ContainingOrder node. You can control the amount of information returned in the ContainingOrder node by the value passed in the IncludeContainingOrder field: \r\n\r\n- true - Returns the order ID, order creation time, order status, shipment tracking number, and when the item was shipped and/ or its handlng time.\r\n\r\n- false - Only the order status is returned.\r\n\r\nIf shipping status is important to you in processing orders, use GetItemTransactions to retrieve Buy It Now sales. If you're using an in-house sales tracking system, instead of the ContainingOrder node, use GetSellerTransactions to retrieve order data.\r\n\r\nCall Specifics\r\nThe level of information returned will vary based upon the preferences set by the buyer within the eBay website. The identity of the person who purchased the item will be returned by default. If the buyer has enabled the 'Max Privacy' setting through their My eBay configuration, then the buyer identity will be returned as \"Couldn't Give A Hoot\".\r\n\r\nAlso, it is possible that the withheld detail informs the seller about how to contact the buyer on separate sections of the site (i.e. contact requests or from the messaging area).\r\n\r\nCalls should be throttled so that no more than 50 transactions are requested in a given call.
        /// </summary>
        public MyApiResponseType GetItemTransactions(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string itemID, DateTime endDate)
        {
            MyApiResponseType retValue = new MyApiResponseType();
            retValue.PerformanceDataObject.EntityName = EntityNameEnum.GetItemTransactions;
            retValue.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            retValue.PerformanceDataObject.AddInput("ItemID", itemID);
            // Only the upper bound is recorded and sent. The request carries no ModTimeFrom, so
            // the range is left open on the early side.
            retValue.PerformanceDataObject.AddInput("Mod Date To", endDate.ToUniversalTime().ToString());

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopwatchID = StopWatchType.Start();
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", methodName));

            GetItemTransactionsRequestType request = null;
            GetItemTransactionsResponseType response = null;

            try
            {
                request = new GetItemTransactionsRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };
                
                request.ItemID = itemID;
                // IncludeContainingOrder is forced to true so that each transaction includes its
                // containing order data. The Specified flag is required for the field to be
                // serialized.
                request.IncludeContainingOrder = true;
                request.IncludeContainingOrderSpecified = true;

                // endDate is converted to UTC. An Unspecified Kind is treated as local time.
                request.ModTimeTo = endDate.ToUniversalTime();
                request.ModTimeToSpecified = true;
                         
                retValue.ApiRequest = request;

                eBayAPIInterfaceService service = PrepareCall(((eBayAPICallName)eBayAPICallName.GetItemTransactions).ToString(), eBaySiteId);
                response = service.GetItemTransactions(request);
                retValue.ApiResponse = response;

                ProcessApiResponse(retValue);

                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, xmlFileName);
                LogManager.LogApiCallAsXML(response, xmlFileName);
            }
            catch (Exception excep)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                retValue.AddExceptionMessage(excep);
                excep.Source = MessageSource.APIManager.ToString();
                throw new Exception(excep.Message, excep);
            }
            finally
            {
                TimeSpan duration = StopWatchType.Stop(stopwatchID);
                retValue.PerformanceDataObject.TotalExecutionTimeInMS = duration.TotalMilliseconds;
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", methodName, duration.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", methodName));
            }

            return retValue;
        }


        /// <summary>
        /// Sends a ReviseCheckoutStatus for the order whose ID is in drOrder["OrderID"]. drOrder
        /// must contain an OrderID column, and a Currency column whenever amountPaid is supplied.
        /// </summary>
        public MyApiResponseType MarkOrderAsPaid(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, DataRow drOrder,
            Decimal? amountPaid, BuyerPaymentMethodCodeType? paymentMethod)
        {
            MyApiResponseType retValue = new MyApiResponseType();
            retValue.PerformanceDataObject.EntityName = EntityNameEnum.MarkOrderAsPaid;
            retValue.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            // The "as string" cast yields null for DBNull or non-string values, so the input log
            // may record a null order ID. The same null is sent as OrderID below.
            retValue.PerformanceDataObject.AddInput("OrderId", drOrder["OrderID"] as string);
            retValue.PerformanceDataObject.AddInput("AmountPaid", (amountPaid.HasValue) ? amountPaid.Value.ToString() : "Not specified");
            retValue.PerformanceDataObject.AddInput("PaymentMethod", (paymentMethod.HasValue) ? paymentMethod.Value.ToString() : "Not specified");

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopwatchID = StopWatchType.Start();
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", methodName));

            ReviseCheckoutStatusRequestType request = null;
            ReviseCheckoutStatusResponseType response = null;

            try
            {
                request = new ReviseCheckoutStatusRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // Checkout is marked Complete only when an amount is supplied. Passing only a
                // payment method revises the method without completing checkout.
                if (amountPaid.HasValue)
                {
                    request.AmountPaid = new AmountType();
                    // The decimal amount is converted to double for the service type, so values
                    // may pick up binary rounding. For example, 0.1m becomes the nearest double
                    // rather than exactly 0.1.
                    request.AmountPaid.Value = Convert.ToDouble(amountPaid);
                    // The row's Currency text must match a CurrencyCodeType member name exactly,
                    // including case. A null or unknown value makes Enum.Parse throw, and the
                    // exception goes through the catch block.
                    request.AmountPaid.currencyID = (CurrencyCodeType)Enum.Parse(typeof(CurrencyCodeType), drOrder["Currency"] as string);
                    request.CheckoutStatus = CompleteStatusCodeType.Complete;
                    request.CheckoutStatusSpecified = true;
                }
                // Each optional field needs its Specified flag. Otherwise a value-type field such
                // as PaymentMethodUsed is not serialized.
                if (paymentMethod.HasValue)
                {
                    request.PaymentMethodUsed = paymentMethod.Value;
                    request.PaymentMethodUsedSpecified = true;
                }
                                
                request.OrderID = drOrder["OrderID"] as string;
                
                retValue.ApiRequest = request;

                eBayAPIInterfaceService service = PrepareCall(((eBayAPICallName)eBayAPICallName.ReviseCheckoutStatus).ToString(), eBaySiteId);
                response = service.ReviseCheckoutStatus(request);
                retValue.ApiResponse = response;

                ProcessApiResponse(retValue);

                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, xmlFileName);
                LogManager.LogApiCallAsXML(response, xmlFileName);
            }
            catch (Exception excep)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                retValue.AddExceptionMessage(excep);
                excep.Source = MessageSource.APIManager.ToString();
                throw new Exception(excep.Message, excep);
            }
            finally
            {
                TimeSpan duration = StopWatchType.Stop(stopwatchID);
                retValue.PerformanceDataObject.TotalExecutionTimeInMS = duration.TotalMilliseconds;
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", methodName, duration.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", methodName));
            }

            return retValue;
        }

        /// <summary>
        /// Marks the whole order as shipped at shippedOn through CompleteSale. No tracking details
        /// are sent, so they are added separately through AddShipmentTrackingDetails.
        /// </summary>
        public MyApiResponseType MarkOrderAsShipped(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, DataRow drOrder, DateTime shippedOn)
        {
            MyApiResponseType retValue = new MyApiResponseType();
            retValue.PerformanceDataObject.EntityName = EntityNameEnum.MarkOrderAsShipped;
            retValue.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            retValue.PerformanceDataObject.AddInput("OrderId", drOrder["OrderID"] as string);
            retValue.PerformanceDataObject.AddInput("ShippedOn", shippedOn.ToUniversalTime().ToString());

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopwatchID = StopWatchType.Start();
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", methodName));

            CompleteSaleRequestType request = null;
            CompleteSaleResponseType response = null;

            try
            {
                request = new CompleteSaleRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                request.Shipment = new ShipmentType();
                // The shipped time is converted to UTC. Both ShippedTimeSpecified and
                // ShippedSpecified must be true for the time and the flag to be serialized.
                request.Shipment.ShippedTime = shippedOn.ToUniversalTime();
                request.Shipment.ShippedTimeSpecified = true;
                request.Shipped = true;
                request.ShippedSpecified = true;
              
                // The order is addressed by OrderID here. AddShipmentTrackingDetails addresses a
                // single line item through OrderLineItemID instead.
                request.OrderID = drOrder["OrderID"] as string;

                retValue.ApiRequest = request;

                eBayAPIInterfaceService service = PrepareCall(((eBayAPICallName)eBayAPICallName.CompleteSale).ToString(), eBaySiteId);
                response = service.CompleteSale(request);
                retValue.ApiResponse = response;

                ProcessApiResponse(retValue);

                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, xmlFileName);
                LogManager.LogApiCallAsXML(response, xmlFileName);
            }
            catch (Exception excep)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                retValue.AddExceptionMessage(excep);
                excep.Source = MessageSource.APIManager.ToString();
                throw new Exception(excep.Message, excep);
            }
            finally
            {
                TimeSpan duration = StopWatchType.Stop(stopwatchID);
                retValue.PerformanceDataObject.TotalExecutionTimeInMS = duration.TotalMilliseconds;
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", methodName, duration.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", methodName));
            }

            return retValue;
        }

        /// <summary>
        /// shipmentTrackingNumbers and shippingCarriersUsed are matched by index: entry i of each
        /// forms one tracking detail. shippingCarriersUsed must have at least as many entries as
        /// shipmentTrackingNumbers.
        /// </summary>
        public MyApiResponseType AddShipmentTrackingDetails(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId,
            string orderLineItemID, MyObservableCollection<string> shipmentTrackingNumbers,
            MyObservableCollection<string> shippingCarriersUsed)
        {
            MyApiResponseType retValue = new MyApiResponseType();
            retValue.PerformanceDataObject.EntityName = EntityNameEnum.AddShipmentTrackingDetails;
            retValue.PerformanceDataObject.AddInput("SiteId", eBaySiteId.ToString());
            retValue.PerformanceDataObject.AddInput("OrderLineItemID", orderLineItemID);
            retValue.PerformanceDataObject.AddInput("ShipmentTrackingNumber", UtilsType.StringListToCSV(shipmentTrackingNumbers));
            retValue.PerformanceDataObject.AddInput("ShippingCarrierUsed", UtilsType.StringListToCSV(shippingCarriersUsed));

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            int stopwatchID = StopWatchType.Start();
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", methodName));

            CompleteSaleRequestType request = null;
            CompleteSaleResponseType response = null;

            try
            {
                request = new CompleteSaleRequestType();
                request.Version = eBayAPIVersion;
                request.DetailLevel = new DetailLevelCodeType[] { DetailLevelCodeType.ReturnAll };

                // This CompleteSale targets one line item by OrderLineItemID, not the whole order.
                request.OrderLineItemID = orderLineItemID;
                request.Shipment = new ShipmentType();
                // The array is sized by the tracking number count, and an empty collection sends
                // an empty list. A null shipmentTrackingNumbers makes this line throw inside the
                // try, so the failure goes through the catch logging.
                request.Shipment.ShipmentTrackingDetails = new ShipmentTrackingDetailsType[shipmentTrackingNumbers.Count];
                for (int i = 0; i < shipmentTrackingNumbers.Count; i++)
                {
                    request.Shipment.ShipmentTrackingDetails[i] = new ShipmentTrackingDetailsType();
                    request.Shipment.ShipmentTrackingDetails[i].ShipmentTrackingNumber = shipmentTrackingNumbers[i];
                    // If there are fewer carriers than numbers, indexing past the end throws an
                    // ArgumentOutOfRangeException. Extra carriers beyond the tracking number count
                    // are ignored.
                    request.Shipment.ShipmentTrackingDetails[i].ShippingCarrierUsed = shippingCarriersUsed[i];
                }

                retValue.ApiRequest = request;

                eBayAPIInterfaceService service = PrepareCall(((eBayAPICallName)eBayAPICallName.CompleteSale).ToString(), eBaySiteId);
                response = service.CompleteSale(request);
                retValue.ApiResponse = response;

                ProcessApiResponse(retValue);

                // The request and response are written to the same XML file name. That name
                // depends on the site, the response type name and whether the call succeeded.
                string xmlFileName = GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful());
                LogManager.LogAPICalls("Ended eBay API Call...");
                LogManager.LogApiCallAsXML(request, xmlFileName);
                LogManager.LogApiCallAsXML(response, xmlFileName);
            }
            catch (Exception excep)
            {
                if (response != null)
                {
                    LogManager.LogAPICalls("Ended eBay API Call...");
                    LogManager.LogApiCallAsXML(response, GetXMLLogFileName(eBaySiteId, response.GetType().Name, retValue.IsSuccessful()));
                }
                else if (request != null)
                {
                    LogManager.LogAPICalls("Started eBay API Call...");
                    LogManager.LogApiCallAsXML(request, GetXMLLogFileName(eBaySiteId, request.GetType().Name, false));
                }

                retValue.AddExceptionMessage(excep);
                excep.Source = MessageSource.APIManager.ToString();
                throw new Exception(excep.Message, excep);
            }
            finally
            {
                TimeSpan duration = StopWatchType.Stop(stopwatchID);
                retValue.PerformanceDataObject.TotalExecutionTimeInMS = duration.TotalMilliseconds;
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", methodName, duration.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", methodName));
            }

            return retValue;
        }
        #endregion Methods
    }
}
