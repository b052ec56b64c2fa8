namespace eBayAPIManager.ebaySvc {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Each request goes out with an empty SOAPAction. With Bare style the request object is
        /// the whole SOAP body element, not wrapped in an element named after the method. The
        /// parameter's XmlElement attribute gives no name, so the parameter name becomes the body
        /// element name, and renaming the parameter changes what is sent. The response element
        /// name, by contrast, is fixed explicitly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("ExtendSiteHostedPicturesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public ExtendSiteHostedPicturesResponseType ExtendSiteHostedPictures([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] ExtendSiteHostedPicturesRequestType ExtendSiteHostedPicturesRequest) {
            // The string passed to Invoke has to equal this method's own name, because the SOAP
            // attributes above are looked up through it. The call blocks until the response
            // arrives. A SOAP fault surfaces as a SoapException and a transport failure as a
            // WebException, so an error never comes back as a null result.
            object[] results = this.Invoke("ExtendSiteHostedPictures", new object[] {
                        ExtendSiteHostedPicturesRequest});
            // With no out or ref parameters the result array holds exactly one element, the
            // deserialized response body, so index zero is always the return value.
            return ((ExtendSiteHostedPicturesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void ExtendSiteHostedPicturesAsync(ExtendSiteHostedPicturesRequestType ExtendSiteHostedPicturesRequest) {
            // A null userState is allowed, but outstanding calls are told apart by userState.
            // Starting a second call with null before the first one completes is therefore
            // rejected. Pass a distinct object per call to run calls side by side or to cancel one
            // with CancelAsync.
            this.ExtendSiteHostedPicturesAsync(ExtendSiteHostedPicturesRequest, null);
        }
        
        /// <remarks/>
        public void ExtendSiteHostedPicturesAsync(ExtendSiteHostedPicturesRequestType ExtendSiteHostedPicturesRequest, object userState) {
            // The callback delegate is built on first use and reused for every later call on this
            // instance. Two threads racing here at worst build two equivalent delegates, so no
            // lock is needed.
            if ((this.ExtendSiteHostedPicturesOperationCompleted == null)) {
                this.ExtendSiteHostedPicturesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExtendSiteHostedPicturesOperationCompleted);
            }
            // Returns at once. Completion is posted through the synchronization context current at
            // the time of this call, so a call started on a UI thread completes back on that
            // thread.
            this.InvokeAsync("ExtendSiteHostedPictures", new object[] {
                        ExtendSiteHostedPicturesRequest}, this.ExtendSiteHostedPicturesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the InvokeCompletedEventArgs posted by InvokeAsync and repackages it into this
        /// operation's own completed arguments.
        /// </summary>
        private void OnExtendSiteHostedPicturesOperationCompleted(object arg) {
            // When bs is null the completion is dropped silently, including any error or
            // cancellation it carries.
            if ((this.bs != null)) {
                // The cast holds because InvokeAsync is the only caller and always posts
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are handed on as values, not thrown here, so a failed call
                // shows up only through the arguments built on this line.
                this.bs(this, new ExtendSiteHostedPicturesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("FetchTokenResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public FetchTokenResponseType FetchToken([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] FetchTokenRequestType FetchTokenRequest) {
            // Same Invoke rule as above: the operation string must match the method name, and a
            // fault is thrown rather than returned.
            object[] results = this.Invoke("FetchToken", new object[] {
                        FetchTokenRequest});
            return ((FetchTokenResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void FetchTokenAsync(FetchTokenRequestType FetchTokenRequest) {
            // Passes a null userState, so only one FetchToken call started this way may be
            // outstanding at a time.
            this.FetchTokenAsync(FetchTokenRequest, null);
        }
        
        /// <remarks/>
        public void FetchTokenAsync(FetchTokenRequestType FetchTokenRequest, object userState) {
            // Built once per instance and shared by every FetchToken call made through it.
            if ((this.FetchTokenOperationCompleted == null)) {
                this.FetchTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFetchTokenOperationCompleted);
            }
            // The userState passed in comes back unchanged in the completed arguments, which is
            // how a caller matches a result to its request.
            this.InvokeAsync("FetchToken", new object[] {
                        FetchTokenRequest}, this.FetchTokenOperationCompleted, userState);
        }
        
        private void OnFetchTokenOperationCompleted(object arg) {
            // When bt is null the result and any error it carries are discarded.
            if ((this.bt != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results may be null when Error is set or the call was cancelled. Both flags
                // travel with it so the receiver can tell which case applies.
                this.bt(this, new FetchTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAccountResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetAccountResponseType GetAccount([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetAccountRequestType GetAccountRequest) {
            // Blocks the calling thread for the full round trip, so calls from a UI thread should
            // use GetAccountAsync.
            object[] results = this.Invoke("GetAccount", new object[] {
                        GetAccountRequest});
            return ((GetAccountResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetAccountAsync(GetAccountRequestType GetAccountRequest) {
            // Null userState: a second overlapping call made through this overload is rejected
            // until the first completes.
            this.GetAccountAsync(GetAccountRequest, null);
        }
        
        /// <remarks/>
        public void GetAccountAsync(GetAccountRequestType GetAccountRequest, object userState) {
            if ((this.GetAccountOperationCompleted == null)) {
                this.GetAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccountOperationCompleted);
            }
            // Completion arrives through OnGetAccountOperationCompleted, never on the calling
            // stack.
            this.InvokeAsync("GetAccount", new object[] {
                        GetAccountRequest}, this.GetAccountOperationCompleted, userState);
        }
        
        private void OnGetAccountOperationCompleted(object arg) {
            // Only subscribers attached to GetAccountCompleted by the time the callback runs are
            // notified. A handler added later misses this result.
            if ((this.GetAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccountCompleted(this, new GetAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAdFormatLeadsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetAdFormatLeadsResponseType GetAdFormatLeads([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetAdFormatLeadsRequestType GetAdFormatLeadsRequest) {
            // The request element is named GetAdFormatLeadsRequest after the parameter, and the
            // expected response element is GetAdFormatLeadsResponse, both in the eBLBaseComponents
            // namespace.
            object[] results = this.Invoke("GetAdFormatLeads", new object[] {
                        GetAdFormatLeadsRequest});
            return ((GetAdFormatLeadsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetAdFormatLeadsAsync(GetAdFormatLeadsRequestType GetAdFormatLeadsRequest) {
            // Same single-outstanding-call limit as the other overloads that pass a null
            // userState.
            this.GetAdFormatLeadsAsync(GetAdFormatLeadsRequest, null);
        }
        
        /// <remarks/>
        public void GetAdFormatLeadsAsync(GetAdFormatLeadsRequestType GetAdFormatLeadsRequest, object userState) {
            if ((this.GetAdFormatLeadsOperationCompleted == null)) {
                this.GetAdFormatLeadsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAdFormatLeadsOperationCompleted);
            }
            this.InvokeAsync("GetAdFormatLeads", new object[] {
                        GetAdFormatLeadsRequest}, this.GetAdFormatLeadsOperationCompleted, userState);
        }
        
        private void OnGetAdFormatLeadsOperationCompleted(object arg) {
            // No subscriber means the result and any error are lost without notice.
            if ((this.GetAdFormatLeadsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAdFormatLeadsCompleted(this, new GetAdFormatLeadsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllBiddersResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetAllBiddersResponseType GetAllBidders([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetAllBiddersRequestType GetAllBiddersRequest) {
            // Throws on a SOAP fault or a network failure. A successful call always yields a
            // GetAllBiddersResponseType instance at index zero.
            object[] results = this.Invoke("GetAllBidders", new object[] {
                        GetAllBiddersRequest});
            return ((GetAllBiddersResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllBiddersAsync(GetAllBiddersRequestType GetAllBiddersRequest) {
            this.GetAllBiddersAsync(GetAllBiddersRequest, null);
        }
        
        /// <remarks/>
        public void GetAllBiddersAsync(GetAllBiddersRequestType GetAllBiddersRequest, object userState) {
            if ((this.GetAllBiddersOperationCompleted == null)) {
                this.GetAllBiddersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllBiddersOperationCompleted);
            }
            // The request object is only referenced in the argument array, so changing it before
            // completion may change what is sent.
            this.InvokeAsync("GetAllBidders", new object[] {
                        GetAllBiddersRequest}, this.GetAllBiddersOperationCompleted, userState);
        }
        
        private void OnGetAllBiddersOperationCompleted(object arg) {
            // Handlers run on the context captured when GetAllBiddersAsync was called.
            if ((this.GetAllBiddersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllBiddersCompleted(this, new GetAllBiddersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetApiAccessRulesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetApiAccessRulesResponseType GetApiAccessRules([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetApiAccessRulesRequestType GetApiAccessRulesRequest) {
            // The operation name string and the method name must stay in step if either is
            // renamed.
            object[] results = this.Invoke("GetApiAccessRules", new object[] {
                        GetApiAccessRulesRequest});
            return ((GetApiAccessRulesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetApiAccessRulesAsync(GetApiAccessRulesRequestType GetApiAccessRulesRequest) {
            this.GetApiAccessRulesAsync(GetApiAccessRulesRequest, null);
        }
        
        /// <remarks/>
        public void GetApiAccessRulesAsync(GetApiAccessRulesRequestType GetApiAccessRulesRequest, object userState) {
            if ((this.GetApiAccessRulesOperationCompleted == null)) {
                this.GetApiAccessRulesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetApiAccessRulesOperationCompleted);
            }
            // Returns before any network work is finished. Failures are reported only through the
            // completed handler.
            this.InvokeAsync("GetApiAccessRules", new object[] {
                        GetApiAccessRulesRequest}, this.GetApiAccessRulesOperationCompleted, userState);
        }
        
        private void OnGetApiAccessRulesOperationCompleted(object arg) {
            if ((this.GetApiAccessRulesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetApiAccessRulesCompleted(this, new GetApiAccessRulesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAttributesCSResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetAttributesCSResponseType GetAttributesCS([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetAttributesCSRequestType GetAttributesCSRequest) {
            // The response is read from the GetAttributesCSResponse element; a body with another
            // root element fails to deserialize.
            object[] results = this.Invoke("GetAttributesCS", new object[] {
                        GetAttributesCSRequest});
            return ((GetAttributesCSResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetAttributesCSAsync(GetAttributesCSRequestType GetAttributesCSRequest) {
            this.GetAttributesCSAsync(GetAttributesCSRequest, null);
        }
        
        /// <remarks/>
        public void GetAttributesCSAsync(GetAttributesCSRequestType GetAttributesCSRequest, object userState) {
            if ((this.GetAttributesCSOperationCompleted == null)) {
                this.GetAttributesCSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAttributesCSOperationCompleted);
            }
            // Uses the shared callback created just above, so every GetAttributesCS call on this
            // instance completes through the same method.
            this.InvokeAsync("GetAttributesCS", new object[] {
                        GetAttributesCSRequest}, this.GetAttributesCSOperationCompleted, userState);
        }
        
        private void OnGetAttributesCSOperationCompleted(object arg) {
            if ((this.GetAttributesCSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAttributesCSCompleted(this, new GetAttributesCSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAttributesXSLResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetAttributesXSLResponseType GetAttributesXSL([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetAttributesXSLRequestType GetAttributesXSLRequest) {
            // Synchronous form; the RequesterCredentials header is written into this request and
            // refreshed from the response the same way as for every other operation.
            object[] results = this.Invoke("GetAttributesXSL", new object[] {
                        GetAttributesXSLRequest});
            return ((GetAttributesXSLResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetAttributesXSLAsync(GetAttributesXSLRequestType GetAttributesXSLRequest) {
            this.GetAttributesXSLAsync(GetAttributesXSLRequest, null);
        }
        
        /// <remarks/>
        public void GetAttributesXSLAsync(GetAttributesXSLRequestType GetAttributesXSLRequest, object userState) {
            if ((this.GetAttributesXSLOperationCompleted == null)) {
                this.GetAttributesXSLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAttributesXSLOperationCompleted);
            }
            // Overlapping calls need distinct userState objects to be told apart.
            this.InvokeAsync("GetAttributesXSL", new object[] {
                        GetAttributesXSLRequest}, this.GetAttributesXSLOperationCompleted, userState);
        }
        
        private void OnGetAttributesXSLOperationCompleted(object arg) {
            if ((this.GetAttributesXSLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAttributesXSLCompleted(this, new GetAttributesXSLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBestOffersResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetBestOffersResponseType GetBestOffers([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetBestOffersRequestType GetBestOffersRequest) {
            // The result index and cast assume exactly one return value and no out parameters,
            // which the Bare style with a single request object keeps true.
            object[] results = this.Invoke("GetBestOffers", new object[] {
                        GetBestOffersRequest});
            return ((GetBestOffersResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetBestOffersAsync(GetBestOffersRequestType GetBestOffersRequest) {
            this.GetBestOffersAsync(GetBestOffersRequest, null);
        }
        
        /// <remarks/>
        public void GetBestOffersAsync(GetBestOffersRequestType GetBestOffersRequest, object userState) {
            if ((this.GetBestOffersOperationCompleted == null)) {
                this.GetBestOffersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBestOffersOperationCompleted);
            }
            // The completed arguments carry the userState given here so a caller can match
            // responses to requests.
            this.InvokeAsync("GetBestOffers", new object[] {
                        GetBestOffersRequest}, this.GetBestOffersOperationCompleted, userState);
        }
        
        private void OnGetBestOffersOperationCompleted(object arg) {
            if ((this.GetBestOffersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBestOffersCompleted(this, new GetBestOffersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBidderListResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetBidderListResponseType GetBidderList([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetBidderListRequestType GetBidderListRequest) {
            // Blocks until the response is fully read and deserialized.
            object[] results = this.Invoke("GetBidderList", new object[] {
                        GetBidderListRequest});
            return ((GetBidderListResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetBidderListAsync(GetBidderListRequestType GetBidderListRequest) {
            this.GetBidderListAsync(GetBidderListRequest, null);
        }
        
        /// <remarks/>
        public void GetBidderListAsync(GetBidderListRequestType GetBidderListRequest, object userState) {
            if ((this.GetBidderListOperationCompleted == null)) {
                this.GetBidderListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBidderListOperationCompleted);
            }
            // Completion is reported through OnGetBidderListOperationCompleted, which drops the
            // result when no handler is attached.
            this.InvokeAsync("GetBidderList", new object[] {
                        GetBidderListRequest}, this.GetBidderListOperationCompleted, userState);
        }
        
        private void OnGetBidderListOperationCompleted(object arg) {
            if ((this.GetBidderListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBidderListCompleted(this, new GetBidderListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetCategoriesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetCategoriesResponseType GetCategories([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetCategoriesRequestType GetCategoriesRequest) {
            // A GetCategories response can be large, and this call holds the thread until all of
            // it has been deserialized.
            object[] results = this.Invoke("GetCategories", new object[] {
                        GetCategoriesRequest});
            return ((GetCategoriesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetCategoriesAsync(GetCategoriesRequestType GetCategoriesRequest) {
            this.GetCategoriesAsync(GetCategoriesRequest, null);
        }
        
        /// <remarks/>
        public void GetCategoriesAsync(GetCategoriesRequestType GetCategoriesRequest, object userState) {
            if ((this.GetCategoriesOperationCompleted == null)) {
                this.GetCategoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoriesOperationCompleted);
            }
            // Returns immediately; cancel through CancelAsync with the same userState object
            // passed here.
            this.InvokeAsync("GetCategories", new object[] {
                        GetCategoriesRequest}, this.GetCategoriesOperationCompleted, userState);
        }
        
        private void OnGetCategoriesOperationCompleted(object arg) {
            if ((this.GetCategoriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoriesCompleted(this, new GetCategoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetCategory2CSResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetCategory2CSResponseType GetCategory2CS([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetCategory2CSRequestType GetCategory2CSRequest) {
            // Like every operation here, the request element name comes from the parameter name,
            // so the parameter must not be renamed.
            object[] results = this.Invoke("GetCategory2CS", new object[] {
                        GetCategory2CSRequest});
            return ((GetCategory2CSResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetCategory2CSAsync(GetCategory2CSRequestType GetCategory2CSRequest) {
            this.GetCategory2CSAsync(GetCategory2CSRequest, null);
        }
        
        /// <remarks/>
        public void GetCategory2CSAsync(GetCategory2CSRequestType GetCategory2CSRequest, object userState) {
            if ((this.GetCategory2CSOperationCompleted == null)) {
                this.GetCategory2CSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategory2CSOperationCompleted);
            }
            // Raises GetCategory2CSCompleted through the shared callback, on the context captured
            // at this call.
            this.InvokeAsync("GetCategory2CS", new object[] {
                        GetCategory2CSRequest}, this.GetCategory2CSOperationCompleted, userState);
        }
        
        private void OnGetCategory2CSOperationCompleted(object arg) {
            if ((this.GetCategory2CSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategory2CSCompleted(this, new GetCategory2CSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetCategoryFeaturesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetCategoryFeaturesResponseType GetCategoryFeatures([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetCategoryFeaturesRequestType GetCategoryFeaturesRequest) {
            // Synchronous; errors are thrown, not returned.
            object[] results = this.Invoke("GetCategoryFeatures", new object[] {
                        GetCategoryFeaturesRequest});
            return ((GetCategoryFeaturesResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetCategoryFeaturesAsync(GetCategoryFeaturesRequestType GetCategoryFeaturesRequest) {
            this.GetCategoryFeaturesAsync(GetCategoryFeaturesRequest, null);
        }
        
        /// <remarks/>
        public void GetCategoryFeaturesAsync(GetCategoryFeaturesRequestType GetCategoryFeaturesRequest, object userState) {
            if ((this.GetCategoryFeaturesOperationCompleted == null)) {
                this.GetCategoryFeaturesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoryFeaturesOperationCompleted);
            }
            // A null userState here limits this operation to one outstanding call at a time.
            this.InvokeAsync("GetCategoryFeatures", new object[] {
                        GetCategoryFeaturesRequest}, this.GetCategoryFeaturesOperationCompleted, userState);
        }
        
        private void OnGetCategoryFeaturesOperationCompleted(object arg) {
            if ((this.GetCategoryFeaturesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoryFeaturesCompleted(this, new GetCategoryFeaturesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetCategoryMappingsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetCategoryMappingsResponseType GetCategoryMappings([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetCategoryMappingsRequestType GetCategoryMappingsRequest) {
            // Same name-matching rule between the Invoke string and the method name.
            object[] results = this.Invoke("GetCategoryMappings", new object[] {
                        GetCategoryMappingsRequest});
            return ((GetCategoryMappingsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetCategoryMappingsAsync(GetCategoryMappingsRequestType GetCategoryMappingsRequest) {
            this.GetCategoryMappingsAsync(GetCategoryMappingsRequest, null);
        }
        
        /// <remarks/>
        public void GetCategoryMappingsAsync(GetCategoryMappingsRequestType GetCategoryMappingsRequest, object userState) {
            if ((this.GetCategoryMappingsOperationCompleted == null)) {
                this.GetCategoryMappingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoryMappingsOperationCompleted);
            }
            // Results reach the caller only through GetCategoryMappingsCompleted.
            this.InvokeAsync("GetCategoryMappings", new object[] {
                        GetCategoryMappingsRequest}, this.GetCategoryMappingsOperationCompleted, userState);
        }
        
        private void OnGetCategoryMappingsOperationCompleted(object arg) {
            if ((this.GetCategoryMappingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoryMappingsCompleted(this, new GetCategoryMappingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetCategorySpecificsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetCategorySpecificsResponseType GetCategorySpecifics([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetCategorySpecificsRequestType GetCategorySpecificsRequest) {
            // Blocks until the GetCategorySpecificsResponse element has been read and
            // deserialized.
            object[] results = this.Invoke("GetCategorySpecifics", new object[] {
                        GetCategorySpecificsRequest});
            return ((GetCategorySpecificsResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void GetCategorySpecificsAsync(GetCategorySpecificsRequestType GetCategorySpecificsRequest) {
            this.GetCategorySpecificsAsync(GetCategorySpecificsRequest, null);
        }
        
        /// <remarks/>
        public void GetCategorySpecificsAsync(GetCategorySpecificsRequestType GetCategorySpecificsRequest, object userState) {
            // Creates the shared callback on first use; later calls reuse it.
            if ((this.GetCategorySpecificsOperationCompleted == null)) {
                this.GetCategorySpecificsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategorySpecificsOperationCompleted);
            }
            // Completion is posted through OnGetCategorySpecificsOperationCompleted on the context
            // captured at this call.
            this.InvokeAsync("GetCategorySpecifics", new object[] {
                        GetCategorySpecificsRequest}, this.GetCategorySpecificsOperationCompleted, userState);
        }
    }
}
