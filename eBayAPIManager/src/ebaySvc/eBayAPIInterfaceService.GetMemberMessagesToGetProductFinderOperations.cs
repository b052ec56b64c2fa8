/*
 * Exposes a run of SOAP operations on the shared proxy class, each as a blocking call and an
 * event-based asynchronous pair. A blocking call hands its one request object to Invoke under the
 * operation's name. The base protocol then serializes the request as the bare SOAP body, sends it
 * with the RequesterCredentials header, and returns the decoded response as the first element of
 * an object array. An asynchronous call creates its operation's completion callback on first use
 * and reuses it, queues the request through InvokeAsync, and later raises the matching Completed
 * event with the outcome if anyone has subscribed. Operation-name strings, method names and
 * response element names must agree, because the base class finds the method and decodes the reply
 * by them.
 */
namespace eBayAPIManager.ebaySvc {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void GetMemberMessagesAsync(GetMemberMessagesRequestType GetMemberMessagesRequest) {
            // Passing a null userState means this call's Completed event reports a null UserState.
            // Concurrent GetMemberMessages calls made this way therefore cannot be told apart by
            // that value. Otherwise the call takes the same path as the two-argument overload.
            this.GetMemberMessagesAsync(GetMemberMessagesRequest, null);
        }
        
        /// <remarks/>
        public void GetMemberMessagesAsync(GetMemberMessagesRequestType GetMemberMessagesRequest, object userState) {
            // The delegate is built only on the first asynchronous call and then kept. One
            // callback instance therefore serves every later GetMemberMessages call on this proxy,
            // and no new delegate is allocated per request.
            if ((this.GetMemberMessagesOperationCompleted == null)) {
                this.GetMemberMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMemberMessagesOperationCompleted);
            }
            // InvokeAsync looks the operation up by this string. The string must stay equal to the
            // name of the synchronous method, whose SOAP attributes then govern this call as well.
            // The call returns at once and the request runs in the background. The callback is
            // later run through the synchronization context captured here, for example the UI
            // thread in a Windows Forms application. A non-null userState must differ from that of
            // every call still pending, since pending calls are tracked by it.
            this.InvokeAsync("GetMemberMessages", new object[] {
                        GetMemberMessagesRequest}, this.GetMemberMessagesOperationCompleted, userState);
        }
        
        /// <summary>
        /// The argument is the InvokeCompletedEventArgs that the base class builds for the finished
        /// call, whether it succeeded, failed or was cancelled. The cast on the next lines relies
        /// on that.
        /// </summary>
        private void OnGetMemberMessagesOperationCompleted(object arg) {
            // With no handler attached, the finished call's outcome is dropped, including any
            // error it carries. Nothing is stored for later retrieval.
            if ((this.GetMemberMessagesCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on unchanged, and the proxy
                // itself is the sender. A handler shared by several proxies can tell from the
                // sender which proxy raised the event.
                this.GetMemberMessagesCompletedEvent(this, new GetMemberMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetMessagePreferencesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetMessagePreferencesResponseType GetMessagePreferences([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetMessagePreferencesRequestType GetMessagePreferencesRequest) {
            // Invoke blocks until the reply arrives. Because the parameter style is Bare, the
            // request object becomes the body element itself rather than being wrapped in an
            // element named after the method. If the service answers with a SOAP fault or the
            // transport fails, Invoke throws and the cast below is never reached.
            object[] results = this.Invoke("GetMessagePreferences", new object[] {
                        GetMessagePreferencesRequest});
            // A bare response with only a return value decodes into a one-element array. Index 0
            // holds the GetMessagePreferencesResponse element, deserialized as
            // GetMessagePreferencesResponseType. For example, results.Length is 1 and results[0]
            // is the typed response.
            return ((GetMessagePreferencesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetMessagePreferencesAsync(GetMessagePreferencesRequestType GetMessagePreferencesRequest) {
            // This overload just forwards with a null userState. The lazily created callback and
            // the InvokeAsync path are shared with the overload below.
            this.GetMessagePreferencesAsync(GetMessagePreferencesRequest, null);
        }
        
        /// <remarks/>
        public void GetMessagePreferencesAsync(GetMessagePreferencesRequestType GetMessagePreferencesRequest, object userState) {
            // The null test keeps one callback per operation for the life of the proxy. The
            // callback refers to this instance's handler, so completions are always reported on
            // the proxy that started the call.
            if ((this.GetMessagePreferencesOperationCompleted == null)) {
                this.GetMessagePreferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessagePreferencesOperationCompleted);
            }
            // The request is wrapped in a one-element array because InvokeAsync takes its
            // parameters positionally, matching the single parameter of GetMessagePreferences. The
            // name string must match that method for the attributes to be found.
            this.InvokeAsync("GetMessagePreferences", new object[] {
                        GetMessagePreferencesRequest}, this.GetMessagePreferencesOperationCompleted, userState);
        }
        
        private void OnGetMessagePreferencesOperationCompleted(object arg) {
            // Only the event's presence is checked. The args object is created just when there is
            // a handler to receive it.
            if ((this.GetMessagePreferencesCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessagePreferencesCompletedEvent(this, new GetMessagePreferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetMyMessagesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetMyMessagesResponseType GetMyMessages([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetMyMessagesRequestType GetMyMessagesRequest) {
            // Because the header direction is InOut, the RequesterCredentials member is serialized
            // into the request. After the reply it is updated from the response header, so its
            // value on the proxy can change between calls.
            object[] results = this.Invoke("GetMyMessages", new object[] {
                        GetMyMessagesRequest});
            // The cast assumes the GetMyMessagesResponse element was decoded into
            // GetMyMessagesResponseType, as the return attribute names it. A reply with another
            // root element fails in deserialization inside Invoke rather than here.
            return ((GetMyMessagesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetMyMessagesAsync(GetMyMessagesRequestType GetMyMessagesRequest) {
            this.GetMyMessagesAsync(GetMyMessagesRequest, null);
        }
        
        /// <remarks/>
        public void GetMyMessagesAsync(GetMyMessagesRequestType GetMyMessagesRequest, object userState) {
            // The callback field belongs to GetMyMessages alone, so completions of different
            // operations never share a handler even when they overlap.
            if ((this.GetMyMessagesOperationCompleted == null)) {
                this.GetMyMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMyMessagesOperationCompleted);
            }
            // The callback passed here is the one cached above. InvokeAsync calls it once per
            // request, after the reply, an error or a cancellation.
            this.InvokeAsync("GetMyMessages", new object[] {
                        GetMyMessagesRequest}, this.GetMyMessagesOperationCompleted, userState);
        }
        
        /// <summary>
        /// The base class runs this handler once for each finished GetMyMessages call. With several
        /// calls pending, it runs once for each, carrying that call's own userState.
        /// </summary>
        private void OnGetMyMessagesOperationCompleted(object arg) {
            if ((this.GetMyMessagesCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The outcome is wrapped in GetMyMessagesCompletedEventArgs. The handler gets the
                // raw Results array, the error if any, the cancel flag and the caller's userState.
                this.GetMyMessagesCompletedEvent(this, new GetMyMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetMyeBayBuyingResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetMyeBayBuyingResponseType GetMyeBayBuying([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetMyeBayBuyingRequestType GetMyeBayBuyingRequest) {
            // Invoke picks up this method's attributes by the name passed here. Literal use means
            // the body is written exactly as the XML serializer lays out
            // GetMyeBayBuyingRequestType, with no SOAP encoding attributes.
            object[] results = this.Invoke("GetMyeBayBuying", new object[] {
                        GetMyeBayBuyingRequest});
            // The single return value sits at index 0 of the array. For a successful call this is
            // the GetMyeBayBuyingResponse element deserialized into its typed form.
            return ((GetMyeBayBuyingResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetMyeBayBuyingAsync(GetMyeBayBuyingRequestType GetMyeBayBuyingRequest) {
            this.GetMyeBayBuyingAsync(GetMyeBayBuyingRequest, null);
        }
        
        /// <remarks/>
        public void GetMyeBayBuyingAsync(GetMyeBayBuyingRequestType GetMyeBayBuyingRequest, object userState) {
            if ((this.GetMyeBayBuyingOperationCompleted == null)) {
                this.GetMyeBayBuyingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMyeBayBuyingOperationCompleted);
            }
            // Control returns to the caller before any network traffic completes. Results reach
            // the caller only through GetMyeBayBuyingCompletedEvent.
            this.InvokeAsync("GetMyeBayBuying", new object[] {
                        GetMyeBayBuyingRequest}, this.GetMyeBayBuyingOperationCompleted, userState);
        }
        
        private void OnGetMyeBayBuyingOperationCompleted(object arg) {
            // A handler attached after the call started still receives the result, because the
            // event is read only when the call finishes.
            if ((this.GetMyeBayBuyingCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMyeBayBuyingCompletedEvent(this, new GetMyeBayBuyingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetMyeBayRemindersResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetMyeBayRemindersResponseType GetMyeBayReminders([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetMyeBayRemindersRequestType GetMyeBayRemindersRequest) {
            // The reminders request follows the same bare literal layout. The RequesterCredentials
            // header travels with it in both directions.
            object[] results = this.Invoke("GetMyeBayReminders", new object[] {
                        GetMyeBayRemindersRequest});
            return ((GetMyeBayRemindersResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetMyeBayRemindersAsync(GetMyeBayRemindersRequestType GetMyeBayRemindersRequest) {
            this.GetMyeBayRemindersAsync(GetMyeBayRemindersRequest, null);
        }
        
        /// <remarks/>
        public void GetMyeBayRemindersAsync(GetMyeBayRemindersRequestType GetMyeBayRemindersRequest, object userState) {
            if ((this.GetMyeBayRemindersOperationCompleted == null)) {
                this.GetMyeBayRemindersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMyeBayRemindersOperationCompleted);
            }
            // The string "GetMyeBayReminders" is the lookup key for the operation's metadata.
            // Renaming the synchronous method without changing this string breaks only the
            // asynchronous path.
            this.InvokeAsync("GetMyeBayReminders", new object[] {
                        GetMyeBayRemindersRequest}, this.GetMyeBayRemindersOperationCompleted, userState);
        }
        
        private void OnGetMyeBayRemindersOperationCompleted(object arg) {
            // If no one listens, a failed reminders call goes unnoticed, because the error is
            // carried only inside the event args.
            if ((this.GetMyeBayRemindersCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMyeBayRemindersCompletedEvent(this, new GetMyeBayRemindersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetMyeBaySellingResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetMyeBaySellingResponseType GetMyeBaySelling([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetMyeBaySellingRequestType GetMyeBaySellingRequest) {
            // Each call sends one GetMyeBaySellingRequestType as the whole SOAP body. The response
            // element named in the return attribute is the only root that is decoded into the
            // result.
            object[] results = this.Invoke("GetMyeBaySelling", new object[] {
                        GetMyeBaySellingRequest});
            return ((GetMyeBaySellingResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetMyeBaySellingAsync(GetMyeBaySellingRequestType GetMyeBaySellingRequest) {
            this.GetMyeBaySellingAsync(GetMyeBaySellingRequest, null);
        }
        
        /// <remarks/>
        public void GetMyeBaySellingAsync(GetMyeBaySellingRequestType GetMyeBaySellingRequest, object userState) {
            if ((this.GetMyeBaySellingOperationCompleted == null)) {
                this.GetMyeBaySellingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMyeBaySellingOperationCompleted);
            }
            // The userState given here comes back unchanged in the completion event. A caller
            // running several selling queries at once can match each reply to its request by it.
            this.InvokeAsync("GetMyeBaySelling", new object[] {
                        GetMyeBaySellingRequest}, this.GetMyeBaySellingOperationCompleted, userState);
        }
        
        private void OnGetMyeBaySellingOperationCompleted(object arg) {
            if ((this.GetMyeBaySellingCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args carry Results unread, so decoding the first element into the
                // response type is left to the args type or the handler.
                this.GetMyeBaySellingCompletedEvent(this, new GetMyeBaySellingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNotificationPreferencesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetNotificationPreferencesResponseType GetNotificationPreferences([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetNotificationPreferencesRequestType GetNotificationPreferencesRequest) {
            // Notification preferences are fetched synchronously here. The thread that calls this
            // method waits for the whole round trip.
            object[] results = this.Invoke("GetNotificationPreferences", new object[] {
                        GetNotificationPreferencesRequest});
            return ((GetNotificationPreferencesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetNotificationPreferencesAsync(GetNotificationPreferencesRequestType GetNotificationPreferencesRequest) {
            this.GetNotificationPreferencesAsync(GetNotificationPreferencesRequest, null);
        }
        
        /// <remarks/>
        public void GetNotificationPreferencesAsync(GetNotificationPreferencesRequestType GetNotificationPreferencesRequest, object userState) {
            if ((this.GetNotificationPreferencesOperationCompleted == null)) {
                this.GetNotificationPreferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNotificationPreferencesOperationCompleted);
            }
            // The asynchronous overloads share one callback per operation. Starting many calls
            // therefore adds entries to the base class's pending-call tracking but creates no new
            // delegates.
            this.InvokeAsync("GetNotificationPreferences", new object[] {
                        GetNotificationPreferencesRequest}, this.GetNotificationPreferencesOperationCompleted, userState);
        }
        
        private void OnGetNotificationPreferencesOperationCompleted(object arg) {
            if ((this.GetNotificationPreferencesCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is passed as received. A cancelled call still raises this event, with
                // the cancel flag set instead of a response.
                this.GetNotificationPreferencesCompletedEvent(this, new GetNotificationPreferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNotificationsUsageResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetNotificationsUsageResponseType GetNotificationsUsage([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetNotificationsUsageRequestType GetNotificationsUsageRequest) {
            // Usage figures come back as GetNotificationsUsageResponseType. Any SOAP fault is
            // raised from Invoke as an exception, not returned as a value.
            object[] results = this.Invoke("GetNotificationsUsage", new object[] {
                        GetNotificationsUsageRequest});
            return ((GetNotificationsUsageResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetNotificationsUsageAsync(GetNotificationsUsageRequestType GetNotificationsUsageRequest) {
            this.GetNotificationsUsageAsync(GetNotificationsUsageRequest, null);
        }
        
        /// <remarks/>
        public void GetNotificationsUsageAsync(GetNotificationsUsageRequestType GetNotificationsUsageRequest, object userState) {
            if ((this.GetNotificationsUsageOperationCompleted == null)) {
                this.GetNotificationsUsageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNotificationsUsageOperationCompleted);
            }
            // A duplicate non-null userState among pending calls is rejected by the base class.
            // Callers reusing one state object must wait for the earlier call to complete.
            this.InvokeAsync("GetNotificationsUsage", new object[] {
                        GetNotificationsUsageRequest}, this.GetNotificationsUsageOperationCompleted, userState);
        }
        
        private void OnGetNotificationsUsageOperationCompleted(object arg) {
            if ((this.GetNotificationsUsageCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy and the args hold the caller's userState. These two
                // values are what a shared handler can use to route the result.
                this.GetNotificationsUsageCompletedEvent(this, new GetNotificationsUsageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetOrderTransactionsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetOrderTransactionsResponseType GetOrderTransactions([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetOrderTransactionsRequestType GetOrderTransactionsRequest) {
            // The request object is sent as-is. Whatever fields the caller set on it are
            // serialized, and fields left unset are omitted or take their serializer defaults.
            object[] results = this.Invoke("GetOrderTransactions", new object[] {
                        GetOrderTransactionsRequest});
            return ((GetOrderTransactionsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetOrderTransactionsAsync(GetOrderTransactionsRequestType GetOrderTransactionsRequest) {
            this.GetOrderTransactionsAsync(GetOrderTransactionsRequest, null);
        }
        
        /// <remarks/>
        public void GetOrderTransactionsAsync(GetOrderTransactionsRequestType GetOrderTransactionsRequest, object userState) {
            if ((this.GetOrderTransactionsOperationCompleted == null)) {
                this.GetOrderTransactionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOrderTransactionsOperationCompleted);
            }
            // As with the other operations, the operation name and the cached callback go to
            // InvokeAsync together. The callback is the only route by which the order-transactions
            // result reaches caller code.
            this.InvokeAsync("GetOrderTransactions", new object[] {
                        GetOrderTransactionsRequest}, this.GetOrderTransactionsOperationCompleted, userState);
        }
        
        private void OnGetOrderTransactionsOperationCompleted(object arg) {
            if ((this.GetOrderTransactionsCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // This handler runs on the context captured when the call started. A handler that
                // updates UI does so on the thread that issued the request.
                this.GetOrderTransactionsCompletedEvent(this, new GetOrderTransactionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetOrdersResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetOrdersResponseType GetOrders([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetOrdersRequestType GetOrdersRequest) {
            // Attribute order on this method differs from its neighbours. That has no effect: each
            // attribute is read by type, not by position.
            object[] results = this.Invoke("GetOrders", new object[] {
                        GetOrdersRequest});
            // Index 0 is the only slot a bare, return-only response fills. For example, a
            // successful call yields an array of length 1 holding a GetOrdersResponseType.
            return ((GetOrdersResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetOrdersAsync(GetOrdersRequestType GetOrdersRequest) {
            this.GetOrdersAsync(GetOrdersRequest, null);
        }
        
        /// <remarks/>
        public void GetOrdersAsync(GetOrdersRequestType GetOrdersRequest, object userState) {
            if ((this.GetOrdersOperationCompleted == null)) {
                this.GetOrdersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOrdersOperationCompleted);
            }
            // Calling this method does not block. The orders response appears later as the first
            // element of Results in GetOrdersCompletedEvent's args.
            this.InvokeAsync("GetOrders", new object[] {
                        GetOrdersRequest}, this.GetOrdersOperationCompleted, userState);
        }
        
        private void OnGetOrdersOperationCompleted(object arg) {
            // Without a subscriber to GetOrdersCompletedEvent, the asynchronous call still runs to
            // completion, but its result is discarded.
            if ((this.GetOrdersCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOrdersCompletedEvent(this, new GetOrdersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetPictureManagerDetailsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetPictureManagerDetailsResponseType GetPictureManagerDetails([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetPictureManagerDetailsRequestType GetPictureManagerDetailsRequest) {
            // Picture manager details are requested with the same header handling. A changed
            // RequesterCredentials value returned by the service overwrites the proxy's copy.
            object[] results = this.Invoke("GetPictureManagerDetails", new object[] {
                        GetPictureManagerDetailsRequest});
            return ((GetPictureManagerDetailsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetPictureManagerDetailsAsync(GetPictureManagerDetailsRequestType GetPictureManagerDetailsRequest) {
            this.GetPictureManagerDetailsAsync(GetPictureManagerDetailsRequest, null);
        }
        
        /// <remarks/>
        public void GetPictureManagerDetailsAsync(GetPictureManagerDetailsRequestType GetPictureManagerDetailsRequest, object userState) {
            if ((this.GetPictureManagerDetailsOperationCompleted == null)) {
                this.GetPictureManagerDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPictureManagerDetailsOperationCompleted);
            }
            // The picture manager details request runs in the background. The caller's thread is
            // free as soon as this returns.
            this.InvokeAsync("GetPictureManagerDetails", new object[] {
                        GetPictureManagerDetailsRequest}, this.GetPictureManagerDetailsOperationCompleted, userState);
        }
        
        private void OnGetPictureManagerDetailsOperationCompleted(object arg) {
            if ((this.GetPictureManagerDetailsCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is forwarded so the handler can check it. Nothing here rethrows or logs
                // it.
                this.GetPictureManagerDetailsCompletedEvent(this, new GetPictureManagerDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetPictureManagerOptionsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetPictureManagerOptionsResponseType GetPictureManagerOptions([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetPictureManagerOptionsRequestType GetPictureManagerOptionsRequest) {
            // The options request shares the proxy's URL, timeout and credentials settings with
            // every other operation in this class, because they all go through the same Invoke.
            object[] results = this.Invoke("GetPictureManagerOptions", new object[] {
                        GetPictureManagerOptionsRequest});
            return ((GetPictureManagerOptionsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetPictureManagerOptionsAsync(GetPictureManagerOptionsRequestType GetPictureManagerOptionsRequest) {
            this.GetPictureManagerOptionsAsync(GetPictureManagerOptionsRequest, null);
        }
        
        /// <remarks/>
        public void GetPictureManagerOptionsAsync(GetPictureManagerOptionsRequestType GetPictureManagerOptionsRequest, object userState) {
            if ((this.GetPictureManagerOptionsOperationCompleted == null)) {
                this.GetPictureManagerOptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPictureManagerOptionsOperationCompleted);
            }
            // The cached callback and the name string together route this completion back to
            // OnGetPictureManagerOptionsOperationCompleted.
            this.InvokeAsync("GetPictureManagerOptions", new object[] {
                        GetPictureManagerOptionsRequest}, this.GetPictureManagerOptionsOperationCompleted, userState);
        }
        
        private void OnGetPictureManagerOptionsOperationCompleted(object arg) {
            if ((this.GetPictureManagerOptionsCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // GetPictureManagerOptionsCompletedEventArgs receives the raw outcome. Subscribers
                // of other operations' events are never called for this one.
                this.GetPictureManagerOptionsCompletedEvent(this, new GetPictureManagerOptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProductFamilyMembersResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetProductFamilyMembersResponseType GetProductFamilyMembers([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetProductFamilyMembersRequestType GetProductFamilyMembersRequest) {
            // Product family members are fetched synchronously. A slow reply holds the calling
            // thread until the proxy's timeout, if one is set, ends the call with an exception.
            object[] results = this.Invoke("GetProductFamilyMembers", new object[] {
                        GetProductFamilyMembersRequest});
            return ((GetProductFamilyMembersResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductFamilyMembersAsync(GetProductFamilyMembersRequestType GetProductFamilyMembersRequest) {
            this.GetProductFamilyMembersAsync(GetProductFamilyMembersRequest, null);
        }
        
        /// <remarks/>
        public void GetProductFamilyMembersAsync(GetProductFamilyMembersRequestType GetProductFamilyMembersRequest, object userState) {
            if ((this.GetProductFamilyMembersOperationCompleted == null)) {
                this.GetProductFamilyMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductFamilyMembersOperationCompleted);
            }
            // Several GetProductFamilyMembers calls may be pending at once. Each is matched to its
            // completion by the base class, not by order of issue.
            this.InvokeAsync("GetProductFamilyMembers", new object[] {
                        GetProductFamilyMembersRequest}, this.GetProductFamilyMembersOperationCompleted, userState);
        }
        
        private void OnGetProductFamilyMembersOperationCompleted(object arg) {
            if ((this.GetProductFamilyMembersCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The completion is turned into GetProductFamilyMembersCompletedEventArgs and
                // raised once per finished call.
                this.GetProductFamilyMembersCompletedEvent(this, new GetProductFamilyMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProductFinderResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetProductFinderResponseType GetProductFinder([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetProductFinderRequestType GetProductFinderRequest) {
            // The product finder request becomes the SOAP body element in the eBLBaseComponents
            // namespace, which the parameter's XmlElement attribute names.
            object[] results = this.Invoke("GetProductFinder", new object[] {
                        GetProductFinderRequest});
            // The response is cast from index 0, which holds the GetProductFinderResponse element
            // decoded into its typed form.
            return ((GetProductFinderResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductFinderAsync(GetProductFinderRequestType GetProductFinderRequest) {
            this.GetProductFinderAsync(GetProductFinderRequest, null);
        }
        
        /// <remarks/>
        public void GetProductFinderAsync(GetProductFinderRequestType GetProductFinderRequest, object userState) {
            if ((this.GetProductFinderOperationCompleted == null)) {
                this.GetProductFinderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductFinderOperationCompleted);
            }
            // InvokeAsync queues the product finder request and returns. The cached callback later
            // delivers the outcome on the captured context.
            this.InvokeAsync("GetProductFinder", new object[] {
                        GetProductFinderRequest}, this.GetProductFinderOperationCompleted, userState);
        }
        
        private void OnGetProductFinderOperationCompleted(object arg) {
            if ((this.GetProductFinderCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The args carry this call's Results, Error, Cancelled and UserState to
                // GetProductFinderCompletedEvent subscribers.
                this.GetProductFinderCompletedEvent(this, new GetProductFinderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProductFinderXSLResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public GetProductFinderXSLResponseType GetProductFinderXSL([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetProductFinderXSLRequestType GetProductFinderXSLRequest) {
            // The XSL variant is a separate operation with its own request and response types. Its
            // reply root is GetProductFinderXSLResponse, not the plain product finder response.
            object[] results = this.Invoke("GetProductFinderXSL", new object[] {
                        GetProductFinderXSLRequest});
            // The response sits at index 0 and is cast to GetProductFinderXSLResponseType. A SOAP
            // fault would have been thrown by Invoke before this line.
            return ((GetProductFinderXSLResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductFinderXSLAsync(GetProductFinderXSLRequestType GetProductFinderXSLRequest) {
            // A null userState is passed, so this call's completion carries no caller state to
            // match it with.
            this.GetProductFinderXSLAsync(GetProductFinderXSLRequest, null);
        }
        
        /// <remarks/>
        public void GetProductFinderXSLAsync(GetProductFinderXSLRequestType GetProductFinderXSLRequest, object userState) {
            // The callback for the XSL operation is created once, on the first asynchronous call,
            // and is then reused by every later one.
            if ((this.GetProductFinderXSLOperationCompleted == null)) {
                this.GetProductFinderXSLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductFinderXSLOperationCompleted);
            }
            // The name "GetProductFinderXSL" selects the synchronous method's metadata. The cached
            // callback is invoked once the request finishes, fails or is cancelled.
            this.InvokeAsync("GetProductFinderXSL", new object[] {
                        GetProductFinderXSLRequest}, this.GetProductFinderXSLOperationCompleted, userState);
        }
    }
}
