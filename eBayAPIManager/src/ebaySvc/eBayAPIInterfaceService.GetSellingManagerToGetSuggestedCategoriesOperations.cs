/*
 * Wraps a run of eBay Trading API operations as SOAP calls on the partial client class, each
 * offered in a blocking form and an event-based asynchronous form. A caller hands a request object
 * to the blocking method, which passes it to the inherited Invoke and casts the first result back
 * to the matching response type. The asynchronous overloads pass the same request to InvokeAsync
 * together with a lazily built callback, and that callback later raises a per-operation Completed
 * event. Every blocking call here carries the RequesterCredentials SOAP header in both directions,
 * so that member must hold the credentials before a call and may be replaced from the reply
 * afterwards. Handlers must be attached to a Completed event before its asynchronous call
 * finishes, because a completion with no subscriber is dropped.
 */
namespace eBayAPIManager.ebaySvc {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion callback for the inventory-folder call, run after InvokeAsync finishes on the
        /// synchronization context that was current when the call started; it turns the framework's
        /// generic completion data into the operation-specific event args.
        /// </summary>
        private void OnGetSellingManagerInventoryFolderOperationCompleted(object arg) {
            // With no subscriber, the result, any error and the cancelled flag are all discarded
            // without an exception, so a failed asynchronous call goes unnoticed unless a handler
            // was attached.
            if ((this.GetSellingManagerInventoryFolderCompleted != null)) {
                // InvokeAsync hands its callback an InvokeCompletedEventArgs: Results holds the
                // deserialized response array, Error holds the exception if the call failed, and
                // Cancelled is true after CancelAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this client instance. UserState is the object the caller passed to
                // the two-argument Async overload, or null when the one-argument overload was
                // used, so one handler can tell several calls apart.
                this.GetSellingManagerInventoryFolderCompleted(this, new GetSellingManagerInventoryFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
                
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellingManagerItemAutomationRuleResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellingManagerItemAutomationRuleResponseType GetSellingManagerItemAutomationRule([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellingManagerItemAutomationRuleRequestType GetSellingManagerItemAutomationRuleRequest) {
            // Invoke serializes the request as the bare SOAP body element with no wrapper
            // (ParameterStyle.Bare) and attaches the RequesterCredentials header. It then posts to
            // the client's Url and blocks until the reply is parsed; a SOAP fault surfaces as a
            // SoapException and a transport failure as a WebException.
            object[] results = this.Invoke("GetSellingManagerItemAutomationRule", new object[] {
                        GetSellingManagerItemAutomationRuleRequest});
            // The reply is read as one element named GetSellingManagerItemAutomationRuleResponse
            // in the eBLBaseComponents namespace, so the only deserialized value sits at index 0
            // and is cast here.
            return ((GetSellingManagerItemAutomationRuleResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSellingManagerItemAutomationRuleAsync(GetSellingManagerItemAutomationRuleRequestType GetSellingManagerItemAutomationRuleRequest) {
            // Passes a null user state, so the Completed handler sees UserState as null and cannot
            // tell concurrent calls of this operation apart; use the other overload when several
            // may be in flight.
            this.GetSellingManagerItemAutomationRuleAsync(GetSellingManagerItemAutomationRuleRequest, null);
        }
        
        /// <remarks/>
        public void GetSellingManagerItemAutomationRuleAsync(GetSellingManagerItemAutomationRuleRequestType GetSellingManagerItemAutomationRuleRequest, object userState) {
            // The callback delegate is created on first use and cached in its field, so later
            // calls on this instance reuse one SendOrPostCallback instead of building a new one
            // each time.
            if ((this.GetSellingManagerItemAutomationRuleOperationCompleted == null)) {
                this.GetSellingManagerItemAutomationRuleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSellingManagerItemAutomationRuleOperationCompleted);
            }
            // InvokeAsync returns at once and sends the request in the background. When the call
            // ends, the cached callback is posted to the synchronization context captured here,
            // for example the UI thread of a forms application.
            this.InvokeAsync("GetSellingManagerItemAutomationRule", new object[] {
                        GetSellingManagerItemAutomationRuleRequest}, this.GetSellingManagerItemAutomationRuleOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished asynchronous call of this operation and re-raises it as
        /// GetSellingManagerItemAutomationRuleCompleted.
        /// </summary>
        private void OnGetSellingManagerItemAutomationRuleOperationCompleted(object arg) {
            if ((this.GetSellingManagerItemAutomationRuleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four completion values are forwarded unchanged, so a failure or cancellation
                // reaches the handler through Error and Cancelled rather than being thrown on this
                // thread.
                this.GetSellingManagerItemAutomationRuleCompleted(this, new GetSellingManagerItemAutomationRuleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellingManagerSaleRecordResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellingManagerSaleRecordResponseType GetSellingManagerSaleRecord([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellingManagerSaleRecordRequestType GetSellingManagerSaleRecordRequest) {
            // The operation name string must match the method name, because Invoke finds this
            // method's SOAP metadata by that name; renaming the method without changing the string
            // breaks the call.
            object[] results = this.Invoke("GetSellingManagerSaleRecord", new object[] {
                        GetSellingManagerSaleRecordRequest});
            // RequesterCredentials is InOut, so once this returns that member may hold the header
            // the service sent back rather than the one that went out.
            return ((GetSellingManagerSaleRecordResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSellingManagerSaleRecordAsync(GetSellingManagerSaleRecordRequestType GetSellingManagerSaleRecordRequest) {
            // Convenience overload: the same as calling the two-argument form with a null user
            // state.
            this.GetSellingManagerSaleRecordAsync(GetSellingManagerSaleRecordRequest, null);
        }
        
        /// <remarks/>
        public void GetSellingManagerSaleRecordAsync(GetSellingManagerSaleRecordRequestType GetSellingManagerSaleRecordRequest, object userState) {
            // The cached callback field is shared by every asynchronous sale-record call on this
            // instance and is only ever set here, never cleared.
            if ((this.GetSellingManagerSaleRecordOperationCompleted == null)) {
                this.GetSellingManagerSaleRecordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSellingManagerSaleRecordOperationCompleted);
            }
            // userState travels with the call and comes back in the completed args; a non-null
            // value also lets CancelAsync pick out this particular call.
            this.InvokeAsync("GetSellingManagerSaleRecord", new object[] {
                        GetSellingManagerSaleRecordRequest}, this.GetSellingManagerSaleRecordOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the generic completion into the typed GetSellingManagerSaleRecordCompleted
        /// event; its return value of nothing means errors are reported only through the event
        /// args.
        /// </summary>
        private void OnGetSellingManagerSaleRecordOperationCompleted(object arg) {
            if ((this.GetSellingManagerSaleRecordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed as the whole array; the typed args receive index 0 among it,
                // the same value the blocking method casts.
                this.GetSellingManagerSaleRecordCompleted(this, new GetSellingManagerSaleRecordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellingManagerSoldListingsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellingManagerSoldListingsResponseType GetSellingManagerSoldListings([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellingManagerSoldListingsRequestType GetSellingManagerSoldListingsRequest) {
            // Literal use means the request is written exactly as its XmlSerializer attributes
            // describe, with no SOAP encoding, so changes to the request type's serialization
            // attributes change the XML on the wire.
            object[] results = this.Invoke("GetSellingManagerSoldListings", new object[] {
                        GetSellingManagerSoldListingsRequest});
            // The cast is to GetSellingManagerSoldListingsResponseType, the type the return
            // attribute maps the GetSellingManagerSoldListingsResponse element to.
            return ((GetSellingManagerSoldListingsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSellingManagerSoldListingsAsync(GetSellingManagerSoldListingsRequestType GetSellingManagerSoldListingsRequest) {
            // Forwarding keeps one code path for starting the call; only the user state differs
            // between the two overloads.
            this.GetSellingManagerSoldListingsAsync(GetSellingManagerSoldListingsRequest, null);
        }
        
        /// <remarks/>
        public void GetSellingManagerSoldListingsAsync(GetSellingManagerSoldListingsRequestType GetSellingManagerSoldListingsRequest, object userState) {
            // The first asynchronous sold-listings call finds the field null and builds the
            // callback; every later call skips this branch and reuses it.
            if ((this.GetSellingManagerSoldListingsOperationCompleted == null)) {
                this.GetSellingManagerSoldListingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSellingManagerSoldListingsOperationCompleted);
            }
            // The request object is wrapped in a one-element array because Bare parameter style
            // maps exactly one parameter to the SOAP body.
            this.InvokeAsync("GetSellingManagerSoldListings", new object[] {
                        GetSellingManagerSoldListingsRequest}, this.GetSellingManagerSoldListingsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked by the framework, not by callers; it raises
        /// GetSellingManagerSoldListingsCompleted with this client as the sender.
        /// </summary>
        private void OnGetSellingManagerSoldListingsOperationCompleted(object arg) {
            if ((this.GetSellingManagerSoldListingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A handler that needs the response should check Error and Cancelled in the args
                // before using the result.
                this.GetSellingManagerSoldListingsCompleted(this, new GetSellingManagerSoldListingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellingManagerTemplateAutomationRuleResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellingManagerTemplateAutomationRuleResponseType GetSellingManagerTemplateAutomationRule([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellingManagerTemplateAutomationRuleRequestType GetSellingManagerTemplateAutomationRuleRequest) {
            // The request parameter is serialized into the eBLBaseComponents namespace, as its
            // XmlElement attribute states; the service's schema expects that namespace on the body
            // element.
            object[] results = this.Invoke("GetSellingManagerTemplateAutomationRule", new object[] {
                        GetSellingManagerTemplateAutomationRuleRequest});
            // If the service replies with a fault instead of a template-rule response, Invoke
            // throws before this cast is reached.
            return ((GetSellingManagerTemplateAutomationRuleResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSellingManagerTemplateAutomationRuleAsync(GetSellingManagerTemplateAutomationRuleRequestType GetSellingManagerTemplateAutomationRuleRequest) {
            // One-argument form of the template-rule call; the Completed event will report a null
            // user state.
            this.GetSellingManagerTemplateAutomationRuleAsync(GetSellingManagerTemplateAutomationRuleRequest, null);
        }
        
        /// <remarks/>
        public void GetSellingManagerTemplateAutomationRuleAsync(GetSellingManagerTemplateAutomationRuleRequestType GetSellingManagerTemplateAutomationRuleRequest, object userState) {
            // Lazy creation means an instance that only ever uses the blocking
            // GetSellingManagerTemplateAutomationRule never allocates this delegate.
            if ((this.GetSellingManagerTemplateAutomationRuleOperationCompleted == null)) {
                this.GetSellingManagerTemplateAutomationRuleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSellingManagerTemplateAutomationRuleOperationCompleted);
            }
            // Trace: GetSellingManagerTemplateAutomationRuleAsync(req) forwards to the
            // two-argument form with null, the field is filled on the first call, InvokeAsync
            // sends req, and later this operation's callback raises the Completed event with
            // UserState null.
            this.InvokeAsync("GetSellingManagerTemplateAutomationRule", new object[] {
                        GetSellingManagerTemplateAutomationRuleRequest}, this.GetSellingManagerTemplateAutomationRuleOperationCompleted, userState);
        }
        
        /// <summary>
        /// Final step of that trace, run on the captured synchronization context.
        /// </summary>
        private void OnGetSellingManagerTemplateAutomationRuleOperationCompleted(object arg) {
            if ((this.GetSellingManagerTemplateAutomationRuleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args are built even when Error is set, so the handler always receives
                // Cancelled and UserState.
                this.GetSellingManagerTemplateAutomationRuleCompleted(this, new GetSellingManagerTemplateAutomationRuleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellingManagerTemplatesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellingManagerTemplatesResponseType GetSellingManagerTemplates([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellingManagerTemplatesRequestType GetSellingManagerTemplatesRequest) {
            // Same blocking pattern for the Selling Manager templates request: serialize, send
            // with the credentials header, wait, deserialize.
            object[] results = this.Invoke("GetSellingManagerTemplates", new object[] {
                        GetSellingManagerTemplatesRequest});
            // The single response element comes back as results[0]; no other elements of the reply
            // body are returned to the caller.
            return ((GetSellingManagerTemplatesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSellingManagerTemplatesAsync(GetSellingManagerTemplatesRequestType GetSellingManagerTemplatesRequest) {
            // Defaults the user state to null for the templates call.
            this.GetSellingManagerTemplatesAsync(GetSellingManagerTemplatesRequest, null);
        }
        
        /// <remarks/>
        public void GetSellingManagerTemplatesAsync(GetSellingManagerTemplatesRequestType GetSellingManagerTemplatesRequest, object userState) {
            // One callback field per operation keeps completions of different operations from
            // reaching each other's events.
            if ((this.GetSellingManagerTemplatesOperationCompleted == null)) {
                this.GetSellingManagerTemplatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSellingManagerTemplatesOperationCompleted);
            }
            // The operation name passed here must be the same string the blocking method uses, so
            // both paths share one set of SOAP metadata.
            this.InvokeAsync("GetSellingManagerTemplates", new object[] {
                        GetSellingManagerTemplatesRequest}, this.GetSellingManagerTemplatesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion of a templates call and raises
        /// GetSellingManagerTemplatesCompleted.
        /// </summary>
        private void OnGetSellingManagerTemplatesOperationCompleted(object arg) {
            if ((this.GetSellingManagerTemplatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array is handed on as-is; the index-0 response lives inside it.
                this.GetSellingManagerTemplatesCompleted(this, new GetSellingManagerTemplatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSessionIDResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSessionIDResponseType GetSessionID([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSessionIDRequestType GetSessionIDRequest) {
            // GetSessionID also sends the RequesterCredentials header, so that member must be set
            // before this call like every other one here.
            object[] results = this.Invoke("GetSessionID", new object[] {
                        GetSessionIDRequest});
            // Cast of the GetSessionIDResponse element; a blocking caller gets the typed response
            // directly or an exception, never a null array.
            return ((GetSessionIDResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSessionIDAsync(GetSessionIDRequestType GetSessionIDRequest) {
            // Starts GetSessionID in the background with no user state.
            this.GetSessionIDAsync(GetSessionIDRequest, null);
        }
        
        /// <remarks/>
        public void GetSessionIDAsync(GetSessionIDRequestType GetSessionIDRequest, object userState) {
            // The delegate wraps OnGetSessionIDOperationCompleted bound to this instance, so
            // completions always reach this client's own event.
            if ((this.GetSessionIDOperationCompleted == null)) {
                this.GetSessionIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSessionIDOperationCompleted);
            }
            // Returns before the reply arrives; the caller must not expect any result until
            // GetSessionIDCompleted fires.
            this.InvokeAsync("GetSessionID", new object[] {
                        GetSessionIDRequest}, this.GetSessionIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the session-ID completion into GetSessionIDCompleted.
        /// </summary>
        private void OnGetSessionIDOperationCompleted(object arg) {
            if ((this.GetSessionIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState is passed back unchanged, so a caller that started several session
                // requests can match each reply to its request.
                this.GetSessionIDCompleted(this, new GetSessionIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetShippingDiscountProfilesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetShippingDiscountProfilesResponseType GetShippingDiscountProfiles([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetShippingDiscountProfilesRequestType GetShippingDiscountProfilesRequest) {
            // Shipping-discount profiles are fetched with the same bare, literal document call,
            // carrying the credentials header in both directions.
            object[] results = this.Invoke("GetShippingDiscountProfiles", new object[] {
                        GetShippingDiscountProfilesRequest});
            // Returns the response typed as GetShippingDiscountProfilesResponseType, read from the
            // first and only result slot.
            return ((GetShippingDiscountProfilesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetShippingDiscountProfilesAsync(GetShippingDiscountProfilesRequestType GetShippingDiscountProfilesRequest) {
            // Forwards with null so the one- and two-argument forms share the lazy setup below.
            this.GetShippingDiscountProfilesAsync(GetShippingDiscountProfilesRequest, null);
        }
        
        /// <remarks/>
        public void GetShippingDiscountProfilesAsync(GetShippingDiscountProfilesRequestType GetShippingDiscountProfilesRequest, object userState) {
            // If two shipping-profile calls are started in a row, the second finds the field
            // already set and goes straight to InvokeAsync.
            if ((this.GetShippingDiscountProfilesOperationCompleted == null)) {
                this.GetShippingDiscountProfilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShippingDiscountProfilesOperationCompleted);
            }
            // Each InvokeAsync call is a separate request; starting another before the first
            // completes does not cancel the first.
            this.InvokeAsync("GetShippingDiscountProfiles", new object[] {
                        GetShippingDiscountProfilesRequest}, this.GetShippingDiscountProfilesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for GetShippingDiscountProfiles calls; does nothing unless
        /// GetShippingDiscountProfilesCompleted has subscribers.
        /// </summary>
        private void OnGetShippingDiscountProfilesOperationCompleted(object arg) {
            if ((this.GetShippingDiscountProfilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Every subscriber attached to the event receives the same event args instance.
                this.GetShippingDiscountProfilesCompleted(this, new GetShippingDiscountProfilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStoreResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetStoreResponseType GetStore([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetStoreRequestType GetStoreRequest) {
            // GetStore follows the same path: the request becomes the SOAP body, the header is
            // attached, and the call blocks.
            object[] results = this.Invoke("GetStore", new object[] {
                        GetStoreRequest});
            // The GetStoreResponse element is deserialized and cast to GetStoreResponseType.
            return ((GetStoreResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetStoreAsync(GetStoreRequestType GetStoreRequest) {
            // Trace: GetStoreAsync(req) calls GetStoreAsync(req, null); on return the request is
            // already under way.
            this.GetStoreAsync(GetStoreRequest, null);
        }
        
        /// <remarks/>
        public void GetStoreAsync(GetStoreRequestType GetStoreRequest, object userState) {
            // On that first call GetStoreOperationCompleted is null, so the delegate to
            // OnGetStoreOperationCompleted is stored before InvokeAsync uses it.
            if ((this.GetStoreOperationCompleted == null)) {
                this.GetStoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStoreOperationCompleted);
            }
            // InvokeAsync("GetStore", [req], callback, null) sends the request; the callback runs
            // when the reply or an error arrives.
            this.InvokeAsync("GetStore", new object[] {
                        GetStoreRequest}, this.GetStoreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Ends the trace: GetStoreCompleted is raised with GetStoreCompletedEventArgs built from
        /// the completion values.
        /// </summary>
        private void OnGetStoreOperationCompleted(object arg) {
            if ((this.GetStoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // With a null user state the args carry UserState null, matching what the
                // one-argument overload passed in.
                this.GetStoreCompleted(this, new GetStoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStoreCategoryUpdateStatusResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetStoreCategoryUpdateStatusResponseType GetStoreCategoryUpdateStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetStoreCategoryUpdateStatusRequestType GetStoreCategoryUpdateStatusRequest) {
            // Queries store-category update status synchronously; the reply is awaited on the
            // calling thread.
            object[] results = this.Invoke("GetStoreCategoryUpdateStatus", new object[] {
                        GetStoreCategoryUpdateStatusRequest});
            // Cast to GetStoreCategoryUpdateStatusResponseType from index 0 of the deserialized
            // results.
            return ((GetStoreCategoryUpdateStatusResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetStoreCategoryUpdateStatusAsync(GetStoreCategoryUpdateStatusRequestType GetStoreCategoryUpdateStatusRequest) {
            // Starts the category-status query with no user state.
            this.GetStoreCategoryUpdateStatusAsync(GetStoreCategoryUpdateStatusRequest, null);
        }
        
        /// <remarks/>
        public void GetStoreCategoryUpdateStatusAsync(GetStoreCategoryUpdateStatusRequestType GetStoreCategoryUpdateStatusRequest, object userState) {
            // Ensures the status callback exists before the first asynchronous call; it is built
            // only once per instance.
            if ((this.GetStoreCategoryUpdateStatusOperationCompleted == null)) {
                this.GetStoreCategoryUpdateStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStoreCategoryUpdateStatusOperationCompleted);
            }
            // The same "GetStoreCategoryUpdateStatus" name is used by the blocking method, so both
            // paths use the same metadata.
            this.InvokeAsync("GetStoreCategoryUpdateStatus", new object[] {
                        GetStoreCategoryUpdateStatusRequest}, this.GetStoreCategoryUpdateStatusOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetStoreCategoryUpdateStatusCompleted for a finished asynchronous status query.
        /// </summary>
        private void OnGetStoreCategoryUpdateStatusOperationCompleted(object arg) {
            if ((this.GetStoreCategoryUpdateStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is forwarded rather than thrown, so a handler sees a failed query only by
                // checking the args.
                this.GetStoreCategoryUpdateStatusCompleted(this, new GetStoreCategoryUpdateStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStoreCustomPageResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetStoreCustomPageResponseType GetStoreCustomPage([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetStoreCustomPageRequestType GetStoreCustomPageRequest) {
            // Fetches store custom pages through the blocking Invoke path with the credentials
            // header.
            object[] results = this.Invoke("GetStoreCustomPage", new object[] {
                        GetStoreCustomPageRequest});
            // The GetStoreCustomPageResponse element maps to GetStoreCustomPageResponseType via
            // the return attribute.
            return ((GetStoreCustomPageResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetStoreCustomPageAsync(GetStoreCustomPageRequestType GetStoreCustomPageRequest) {
            // Null user state variant of the custom-page call.
            this.GetStoreCustomPageAsync(GetStoreCustomPageRequest, null);
        }
        
        /// <remarks/>
        public void GetStoreCustomPageAsync(GetStoreCustomPageRequestType GetStoreCustomPageRequest, object userState) {
            // Lazy, per-instance creation of the custom-page callback.
            if ((this.GetStoreCustomPageOperationCompleted == null)) {
                this.GetStoreCustomPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStoreCustomPageOperationCompleted);
            }
            // The request is handed to InvokeAsync with this operation's cached callback and the
            // caller's state.
            this.InvokeAsync("GetStoreCustomPage", new object[] {
                        GetStoreCustomPageRequest}, this.GetStoreCustomPageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for the custom-page call.
        /// </summary>
        private void OnGetStoreCustomPageOperationCompleted(object arg) {
            if ((this.GetStoreCustomPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised on the synchronization context captured at the start of the call, so UI
                // handlers can update controls directly.
                this.GetStoreCustomPageCompleted(this, new GetStoreCustomPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStoreOptionsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetStoreOptionsResponseType GetStoreOptions([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetStoreOptionsRequestType GetStoreOptionsRequest) {
            // Store options are requested with the same bare, literal SOAP call and InOut
            // credentials header.
            object[] results = this.Invoke("GetStoreOptions", new object[] {
                        GetStoreOptionsRequest});
            // Index 0 holds the GetStoreOptionsResponse element, cast to its response type.
            return ((GetStoreOptionsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetStoreOptionsAsync(GetStoreOptionsRequestType GetStoreOptionsRequest) {
            // Default-state overload for GetStoreOptions.
            this.GetStoreOptionsAsync(GetStoreOptionsRequest, null);
        }
        
        /// <remarks/>
        public void GetStoreOptionsAsync(GetStoreOptionsRequestType GetStoreOptionsRequest, object userState) {
            // The options callback is built on first use and kept for all later asynchronous
            // calls.
            if ((this.GetStoreOptionsOperationCompleted == null)) {
                this.GetStoreOptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStoreOptionsOperationCompleted);
            }
            // Background send of the options request; the user state comes back in
            // GetStoreOptionsCompleted.
            this.InvokeAsync("GetStoreOptions", new object[] {
                        GetStoreOptionsRequest}, this.GetStoreOptionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetStoreOptionsCompleted when an asynchronous options call ends.
        /// </summary>
        private void OnGetStoreOptionsOperationCompleted(object arg) {
            if ((this.GetStoreOptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is forwarded so the handler can tell a CancelAsync stop from a normal
                // reply.
                this.GetStoreOptionsCompleted(this, new GetStoreOptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStorePreferencesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetStorePreferencesResponseType GetStorePreferences([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetStorePreferencesRequestType GetStorePreferencesRequest) {
            // Store preferences use the same blocking path; the call does not return until the
            // reply is deserialized.
            object[] results = this.Invoke("GetStorePreferences", new object[] {
                        GetStorePreferencesRequest});
            // Cast of the GetStorePreferencesResponse element to its response type.
            return ((GetStorePreferencesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetStorePreferencesAsync(GetStorePreferencesRequestType GetStorePreferencesRequest) {
            // Starts the preferences call with a null state.
            this.GetStorePreferencesAsync(GetStorePreferencesRequest, null);
        }
        
        /// <remarks/>
        public void GetStorePreferencesAsync(GetStorePreferencesRequestType GetStorePreferencesRequest, object userState) {
            // Creates and caches the preferences callback on the first asynchronous call.
            if ((this.GetStorePreferencesOperationCompleted == null)) {
                this.GetStorePreferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStorePreferencesOperationCompleted);
            }
            // Passes the cached callback so completion lands in
            // OnGetStorePreferencesOperationCompleted.
            this.InvokeAsync("GetStorePreferences", new object[] {
                        GetStorePreferencesRequest}, this.GetStorePreferencesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge raising GetStorePreferencesCompleted.
        /// </summary>
        private void OnGetStorePreferencesOperationCompleted(object arg) {
            if ((this.GetStorePreferencesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args are created fresh for each completion and carry that call's own
                // results.
                this.GetStorePreferencesCompleted(this, new GetStorePreferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSuggestedCategoriesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSuggestedCategoriesResponseType GetSuggestedCategories([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSuggestedCategoriesRequestType GetSuggestedCategoriesRequest) {
            // Suggested categories follow the same pattern: the request goes out as the body
            // element and the credentials header goes with it.
            object[] results = this.Invoke("GetSuggestedCategories", new object[] {
                        GetSuggestedCategoriesRequest});
            // The GetSuggestedCategoriesResponse element at index 0 becomes the returned value.
            return ((GetSuggestedCategoriesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetSuggestedCategoriesAsync(GetSuggestedCategoriesRequestType GetSuggestedCategoriesRequest) {
            // Null user state overload for the suggested-categories call.
            this.GetSuggestedCategoriesAsync(GetSuggestedCategoriesRequest, null);
        }
        
        /// <remarks/>
        public void GetSuggestedCategoriesAsync(GetSuggestedCategoriesRequestType GetSuggestedCategoriesRequest, object userState) {
            // Lazy, once-per-instance callback creation for suggested categories.
            if ((this.GetSuggestedCategoriesOperationCompleted == null)) {
                this.GetSuggestedCategoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSuggestedCategoriesOperationCompleted);
            }
            // The request is sent in the background; the result arrives only through
            // GetSuggestedCategoriesCompleted.
            this.InvokeAsync("GetSuggestedCategories", new object[] {
                        GetSuggestedCategoriesRequest}, this.GetSuggestedCategoriesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts a finished suggested-categories call into the typed event.
        /// </summary>
        private void OnGetSuggestedCategoriesOperationCompleted(object arg) {
            if ((this.GetSuggestedCategoriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards results, error, cancelled flag and user state, so the handler gets
                // everything the framework reported.
                this.GetSuggestedCategoriesCompleted(this, new GetSuggestedCategoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
