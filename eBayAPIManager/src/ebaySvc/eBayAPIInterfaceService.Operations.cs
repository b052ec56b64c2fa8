/*
 * Exposes synchronous SOAP calls to the eBay trading service, plus the plumbing that turns
 * asynchronous completions into events. It is one part of a partial proxy class. Each public
 * method passes its single request object to Invoke, which sends it as the bare, literal SOAP body
 * with the RequesterCredentials header. The reply's first result is then cast to the matching
 * response type. That header is shared by every call and is both sent and rewritten from each
 * reply, so whatever one call leaves in it is what the next call sends. The private completion
 * handlers repackage InvokeCompletedEventArgs into operation-specific event arguments and raise
 * the public event only when it has subscribers, and a small helper tests whether a URL names a
 * high port on localhost.
 */
namespace eBayAPIManager.ebaySvc {

    public partial class eBayAPIInterfaceService {

        /// <summary>
        /// Each of these reference-typed fields holds a delegate of the completed-event handler
        /// type named in its declaration, one type per operation. Like any such field, each stays
        /// null until code assigns it.
        /// </summary>
        private AddItemsCompletedEventHandler au;
        private AddMemberMessageAAQToPartnerCompletedEventHandler av;
        private AddMemberMessageRTQCompletedEventHandler aw;
        private AddMemberMessagesAAQToBidderCompletedEventHandler ax;
        private AddOrderCompletedEventHandler ay;
        private AddSecondChanceItemCompletedEventHandler az;
        private AddSellingManagerInventoryFolderCompletedEventHandler ba;
        private AddSellingManagerProductCompletedEventHandler bb;
        private AddSellingManagerTemplateCompletedEventHandler bc;
        private AddToItemDescriptionCompletedEventHandler bd;
        private AddToWatchListCompletedEventHandler be;
        private AddTransactionConfirmationItemCompletedEventHandler bf;
        private CompleteSaleCompletedEventHandler bg;
        private ConfirmIdentityCompletedEventHandler bh;
        private DeleteMyMessagesCompletedEventHandler bi;
        private DeleteSellingManagerInventoryFolderCompletedEventHandler bj;
        private DeleteSellingManagerItemAutomationRuleCompletedEventHandler bk;
        private DeleteSellingManagerProductCompletedEventHandler bl;
        private DeleteSellingManagerTemplateCompletedEventHandler bm;
        private DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler bn;
        private DisableUnpaidItemAssistanceCompletedEventHandler bo;
        private EndFixedPriceItemCompletedEventHandler bp;
        private EndItemCompletedEventHandler bq;
        private EndItemsCompletedEventHandler br;
        private ExtendSiteHostedPicturesCompletedEventHandler bs;
        private FetchTokenCompletedEventHandler bt;
        private GeteBayOfficialTimeCompletedEventHandler ey;
        private IssueRefundCompletedEventHandler ez;
        private LeaveFeedbackCompletedEventHandler fa;
        private MoveSellingManagerInventoryFolderCompletedEventHandler fb;
        private PlaceOfferCompletedEventHandler fc;
        private RelistFixedPriceItemCompletedEventHandler fd;
        private RelistItemCompletedEventHandler fe;
        private RemoveFromWatchListCompletedEventHandler ff;
        private RespondToBestOfferCompletedEventHandler fg;
        private RespondToFeedbackCompletedEventHandler fh;
        private RespondToWantItNowPostCompletedEventHandler fi;
        private ReviseCheckoutStatusCompletedEventHandler fj;
        private ReviseFixedPriceItemCompletedEventHandler fk;
        private ReviseInventoryStatusCompletedEventHandler fl;
        private ReviseItemCompletedEventHandler fm;
        private ReviseMyMessagesCompletedEventHandler fn;
        private ReviseMyMessagesFoldersCompletedEventHandler fo;
        private ReviseSellingManagerInventoryFolderCompletedEventHandler fp;
        private ReviseSellingManagerProductCompletedEventHandler fq;
        private ReviseSellingManagerSaleRecordCompletedEventHandler fr;
        private ReviseSellingManagerTemplateCompletedEventHandler fs;
        private RevokeTokenCompletedEventHandler ft;
        private SaveItemToSellingManagerTemplateCompletedEventHandler fu;
        private SellerReverseDisputeCompletedEventHandler fv;
        private SendInvoiceCompletedEventHandler fw;
        private SetMessagePreferencesCompletedEventHandler fx;
        private SetNotificationPreferencesCompletedEventHandler fy;
        private SetPictureManagerDetailsCompletedEventHandler fz;
        private SetPromotionalSaleCompletedEventHandler ga;
        private SetPromotionalSaleListingsCompletedEventHandler gb;
        private SetSellingManagerFeedbackOptionsCompletedEventHandler gc;
        private SetSellingManagerItemAutomationRuleCompletedEventHandler gd;
        private SetSellingManagerTemplateAutomationRuleCompletedEventHandler ge;
        private SetShippingDiscountProfilesCompletedEventHandler gf;
        private SetStoreCompletedEventHandler gg;
        private SetStoreCategoriesCompletedEventHandler gh;
        private SetStoreCustomPageCompletedEventHandler gi;
        private SetStorePreferencesCompletedEventHandler gj;
        private SetTaxTableCompletedEventHandler gk;
        private SetUserNotesCompletedEventHandler gl;
        private SetUserPreferencesCompletedEventHandler gm;
        private UploadSiteHostedPicturesCompletedEventHandler gn;
        private ValidateChallengeInputCompletedEventHandler go;
        private ValidateTestUserRegistrationCompletedEventHandler gp;
        private VeROReportItemsCompletedEventHandler gq;
        private VerifyAddFixedPriceItemCompletedEventHandler gr;
        private VerifyAddItemCompletedEventHandler gs;
        private VerifyAddSecondChanceItemCompletedEventHandler gt;
        private VerifyRelistItemCompletedEventHandler gu;

        /// <summary>
        /// The InOut header binds the class member named RequesterCredentials. Its value is
        /// serialized into the outgoing SOAP header, and the header in the reply is written back
        /// into that member. A caller that sets credentials once therefore keeps them, as updated
        /// by the service, across every method here.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddItemResponseType AddItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddItemRequestType AddItemRequest) {
            // Invoke builds the message from this array in order. Because the style is Bare, the
            // request object itself becomes the body element in the eBLBaseComponents namespace,
            // rather than being wrapped in an element named after the method. The call blocks
            // until the reply arrives. A SOAP fault surfaces as a SoapException and a transport
            // failure as a WebException, so in those cases no response object is returned.
            object[] results = this.Invoke("AddItem", new object[] {
                        AddItemRequest});
            // results[0] holds the deserialized AddItemResponse element. If that element
            // deserializes to null, the cast passes null through, so callers should not assume a
            // non-null response.
            return ((AddItemResponseType)(results[0]));
        }

        /// <summary>
        /// Same round trip as AddItem, carrying an order request. The string passed to Invoke must
        /// equal this method's name, because Invoke finds the SOAP attributes to use by looking up
        /// the calling method by that name.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddOrderResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddOrderResponseType AddOrder([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddOrderRequestType AddOrderRequest) {
            // Renaming the C# method without changing this string, or the reverse, breaks the
            // lookup at run time, not at compile time.
            object[] results = this.Invoke("AddOrder", new object[] {
                        AddOrderRequest});
            return ((AddOrderResponseType)(results[0]));
        }

        /// <summary>
        /// Sends the CompleteSale request and returns the decoded CompleteSaleResponse element.
        /// Apart from the shared credentials header, the method keeps no state between calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CompleteSaleResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public CompleteSaleResponseType CompleteSale([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] CompleteSaleRequestType CompleteSaleRequest) {
            object[] results = this.Invoke("CompleteSale", new object[] {
                        CompleteSaleRequest});
            return ((CompleteSaleResponseType)(results[0]));
        }

        /// <summary>
        /// Ends a listing through the EndItem operation. The response element name in the return
        /// attribute must match what the service sends, or deserialization does not find the
        /// element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("EndItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public EndItemResponseType EndItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] EndItemRequestType EndItemRequest) {
            object[] results = this.Invoke("EndItem", new object[] {
                        EndItemRequest});
            return ((EndItemResponseType)(results[0]));
        }

        /// <summary>
        /// Read-only lookup through GetCharities. Like every call here, it still sends and
        /// refreshes RequesterCredentials.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetCharitiesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetCharitiesResponseType GetCharities([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetCharitiesRequestType GetCharitiesRequest) {
            object[] results = this.Invoke("GetCharities", new object[] {
                        GetCharitiesRequest});
            return ((GetCharitiesResponseType)(results[0]));
        }

        /// <summary>
        /// Fetches description templates. The request and response element names differ only by the
        /// Request and Response suffixes, the pattern every method in this part follows.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDescriptionTemplatesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetDescriptionTemplatesResponseType GetDescriptionTemplates([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetDescriptionTemplatesRequestType GetDescriptionTemplatesRequest) {
            object[] results = this.Invoke("GetDescriptionTemplates", new object[] {
                        GetDescriptionTemplatesRequest});
            return ((GetDescriptionTemplatesResponseType)(results[0]));
        }

        /// <summary>
        /// Retrieves one dispute through GetDispute. Errors reported by the service inside a normal
        /// response body are not turned into exceptions, so callers must inspect the returned
        /// object themselves.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDisputeResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetDisputeResponseType GetDispute([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetDisputeRequestType GetDisputeRequest) {
            object[] results = this.Invoke("GetDispute", new object[] {
                        GetDisputeRequest});
            return ((GetDisputeResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GetFeedback. The return value is whatever the serializer built from the
        /// GetFeedbackResponse element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFeedbackResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetFeedbackResponseType GetFeedback([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetFeedbackRequestType GetFeedbackRequest) {
            object[] results = this.Invoke("GetFeedback", new object[] {
                        GetFeedbackRequest});
            return ((GetFeedbackResponseType)(results[0]));
        }

        /// <summary>
        /// GetItem round trip. The request object is serialized as given, so any fields the caller
        /// leaves unset are simply omitted or defaulted by the serializer.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetItemResponseType GetItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetItemRequestType GetItemRequest) {
            object[] results = this.Invoke("GetItem", new object[] {
                        GetItemRequest});
            return ((GetItemResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GetItemTransactions and returns its response type. The request travels as the body
        /// element itself because of the Bare parameter style.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetItemTransactionsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetItemTransactionsResponseType GetItemTransactions([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetItemTransactionsRequestType GetItemTransactionsRequest) {
            object[] results = this.Invoke("GetItemTransactions", new object[] {
                        GetItemTransactionsRequest});
            return ((GetItemTransactionsResponseType)(results[0]));
        }

        /// <summary>
        /// Wraps GetSellerEvents. Each call blocks the calling thread for the full network round
        /// trip.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellerEventsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellerEventsResponseType GetSellerEvents([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellerEventsRequestType GetSellerEventsRequest) {
            object[] results = this.Invoke("GetSellerEvents", new object[] {
                        GetSellerEventsRequest});
            return ((GetSellerEventsResponseType)(results[0]));
        }

        /// <summary>
        /// Wraps GetSellerList. Large result sets arrive in a single blocking call, and the whole
        /// reply is deserialized before this method returns.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellerListResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellerListResponseType GetSellerList([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellerListRequestType GetSellerListRequest) {
            object[] results = this.Invoke("GetSellerList", new object[] {
                        GetSellerListRequest});
            return ((GetSellerListResponseType)(results[0]));
        }

        /// <summary>
        /// Wraps GetSellerTransactions. The cast on the result assumes Invoke produced exactly this
        /// response type.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSellerTransactionsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetSellerTransactionsResponseType GetSellerTransactions([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetSellerTransactionsRequestType GetSellerTransactionsRequest) {
            object[] results = this.Invoke("GetSellerTransactions", new object[] {
                        GetSellerTransactionsRequest});
            return ((GetSellerTransactionsResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GetUser with the shared credentials header attached.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetUserResponseType GetUser([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetUserRequestType GetUserRequest) {
            object[] results = this.Invoke("GetUser", new object[] {
                        GetUserRequest});
            return ((GetUserResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GetUserDisputes. Nothing is cached between calls; each request goes to the
        /// service.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserDisputesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetUserDisputesResponseType GetUserDisputes([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetUserDisputesRequestType GetUserDisputesRequest) {
            object[] results = this.Invoke("GetUserDisputes", new object[] {
                        GetUserDisputesRequest});
            return ((GetUserDisputesResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GetUserPreferences and returns the deserialized preferences response.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserPreferencesResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GetUserPreferencesResponseType GetUserPreferences([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GetUserPreferencesRequestType GetUserPreferencesRequest) {
            object[] results = this.Invoke("GetUserPreferences", new object[] {
                        GetUserPreferencesRequest});
            return ((GetUserPreferencesResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GeteBayDetails. The odd capitalisation must be kept in the Invoke string and the
        /// element names, since each must match the service contract exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GeteBayDetailsResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GeteBayDetailsResponseType GeteBayDetails([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GeteBayDetailsRequestType GeteBayDetailsRequest) {
            object[] results = this.Invoke("GeteBayDetails", new object[] {
                        GeteBayDetailsRequest});
            return ((GeteBayDetailsResponseType)(results[0]));
        }

        /// <summary>
        /// Calls GeteBayOfficialTime. The request carries no data beyond what the caller puts in
        /// the request object and the credentials header.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GeteBayOfficialTimeResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public GeteBayOfficialTimeResponseType GeteBayOfficialTime([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] GeteBayOfficialTimeRequestType GeteBayOfficialTimeRequest) {
            object[] results = this.Invoke("GeteBayOfficialTime", new object[] {
                        GeteBayOfficialTimeRequest});
            return ((GeteBayOfficialTimeResponseType)(results[0]));
        }

        /// <summary>
        /// Calls LeaveFeedback, a call that changes state on the service side, so repeating it
        /// after a timeout may act twice.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LeaveFeedbackResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public LeaveFeedbackResponseType LeaveFeedback([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] LeaveFeedbackRequestType LeaveFeedbackRequest) {
            object[] results = this.Invoke("LeaveFeedback", new object[] {
                        LeaveFeedbackRequest});
            return ((LeaveFeedbackResponseType)(results[0]));
        }

        /// <summary>
        /// Calls RelistItem and returns the RelistItemResponse element decoded into its type.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("RelistItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public RelistItemResponseType RelistItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] RelistItemRequestType RelistItemRequest) {
            object[] results = this.Invoke("RelistItem", new object[] {
                        RelistItemRequest});
            return ((RelistItemResponseType)(results[0]));
        }

        /// <summary>
        /// Calls ReviseCheckoutStatus. Like the other calls, it throws on transport or SOAP faults
        /// rather than returning null.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ReviseCheckoutStatusResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public ReviseCheckoutStatusResponseType ReviseCheckoutStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] ReviseCheckoutStatusRequestType ReviseCheckoutStatusRequest) {
            object[] results = this.Invoke("ReviseCheckoutStatus", new object[] {
                        ReviseCheckoutStatusRequest});
            return ((ReviseCheckoutStatusResponseType)(results[0]));
        }

        /// <summary>
        /// Calls ReviseFixedPriceItem with the caller's request object sent as the bare body.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ReviseFixedPriceItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public ReviseFixedPriceItemResponseType ReviseFixedPriceItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] ReviseFixedPriceItemRequestType ReviseFixedPriceItemRequest) {
            object[] results = this.Invoke("ReviseFixedPriceItem", new object[] {
                        ReviseFixedPriceItemRequest});
            return ((ReviseFixedPriceItemResponseType)(results[0]));
        }

        /// <summary>
        /// Calls ReviseItem. Its element names follow the same Request and Response suffix pattern
        /// as the rest.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ReviseItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public ReviseItemResponseType ReviseItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] ReviseItemRequestType ReviseItemRequest) {
            object[] results = this.Invoke("ReviseItem", new object[] {
                        ReviseItemRequest});
            return ((ReviseItemResponseType)(results[0]));
        }

        /// <summary>
        /// Calls SendInvoice, which changes state on the service side; its response type reports
        /// the outcome.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendInvoiceResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public SendInvoiceResponseType SendInvoice([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] SendInvoiceRequestType SendInvoiceRequest) {
            object[] results = this.Invoke("SendInvoice", new object[] {
                        SendInvoiceRequest});
            return ((SendInvoiceResponseType)(results[0]));
        }

        /// <summary>
        /// Calls VerifyAddItem, whose request and response types are separate from AddItem's even
        /// though the listing data is similar.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("VerifyAddItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public VerifyAddItemResponseType VerifyAddItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] VerifyAddItemRequestType VerifyAddItemRequest) {
            object[] results = this.Invoke("VerifyAddItem", new object[] {
                        VerifyAddItemRequest});
            return ((VerifyAddItemResponseType)(results[0]));
        }

        /// <summary>
        /// Calls VerifyRelistItem, the last synchronous wrapper in this part, built the same way as
        /// the others.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("VerifyRelistItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public VerifyRelistItemResponseType VerifyRelistItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] VerifyRelistItemRequestType VerifyRelistItemRequest) {
            object[] results = this.Invoke("VerifyRelistItem", new object[] {
                        VerifyRelistItemRequest});
            return ((VerifyRelistItemResponseType)(results[0]));
        }

        /// <summary>
        /// Takes the completion data as object and casts it to InvokeCompletedEventArgs. Any other
        /// argument type would throw InvalidCastException, but that cast runs only when the event
        /// has subscribers.
        /// </summary>
        private void OnAddDisputeResponseOperationCompleted(object arg) {
            // With no subscribers, the method returns without touching arg, so the result of the
            // call is dropped.
            if ((this.AddDisputeResponseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied across unchanged. A failed or
                // cancelled call still raises the event, with the exception in Error, so handlers
                // must check Error and Cancelled before reading the result.
                this.AddDisputeResponseCompleted(this, new AddDisputeResponseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same pattern for GetCategorySpecifics. The event arguments type decides how the raw
        /// Results array is exposed to handlers.
        /// </summary>
        private void OnGetCategorySpecificsOperationCompleted(object arg) {
            if ((this.GetCategorySpecificsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passing UserState through lets a handler tell apart several outstanding calls
                // that share this one event.
                this.GetCategorySpecificsCompleted(this, new GetCategorySpecificsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same pattern again, except that the event member is named
        /// GetProductFinderXSLCompletedEvent. The null check and the raise must name the same
        /// member.
        /// </summary>
        private void OnGetProductFinderXSLOperationCompleted(object arg) {
            if ((this.GetProductFinderXSLCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler runs on whatever thread calls this method. Nothing here marshals the
                // call to another thread.
                this.GetProductFinderXSLCompletedEvent(this, new GetProductFinderXSLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private bool IsLocalFileSystemWebService(string url) {
            // Null or empty input returns false here, before the Uri constructor, which would
            // otherwise throw on it.
            if (((url == null) || (url == string.Empty))) {
                return false;
            }
            // Any other string that is not an absolute URI makes this constructor throw
            // UriFormatException. Only the null and empty cases are handled quietly.
            System.Uri wsUri = new System.Uri(url);
            // When the URL omits a port, Port takes the scheme's default, such as 80 for http or
            // 443 for https. So only an explicit port of 1024 or above can pass this test.
            if (((wsUri.Port >= 1024) && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
