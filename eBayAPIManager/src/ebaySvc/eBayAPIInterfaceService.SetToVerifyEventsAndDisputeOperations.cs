/*
 * Part of a SOAP client class for calls in the eBLBaseComponents namespace. Each public event here
 * stores its handlers in a private delegate field through custom add and remove accessors. The
 * AddDispute and AddDisputeResponse operations each come in two forms. The blocking form sends the
 * request through Invoke and casts the first returned object. The Async form starts the call
 * through InvokeAsync, and a completion callback, created once and then reused, later raises the
 * matching Completed event with the result, error, cancel flag and caller state.
 */
namespace eBayAPIManager.ebaySvc {
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Subscribing and unsubscribing go straight to the field fy with delegate combine and
        /// remove, so handlers run in the order they were added, and removing a handler that was
        /// never added leaves the list unchanged.
        /// </summary>
        public event SetNotificationPreferencesCompletedEventHandler SetNotificationPreferencesCompleted {
            add {
                this.fy += value;
            }
            remove {
                this.fy -= value;
            }
        }

        public event SetPictureManagerDetailsCompletedEventHandler SetPictureManagerDetailsCompleted {
            add {
                this.fz += value;
            }
            remove {
                this.fz -= value;
            }
        }

        public event SetPromotionalSaleCompletedEventHandler SetPromotionalSaleCompleted {
            add {
                this.ga += value;
            }
            remove {
                this.ga -= value;
            }
        }

        public event SetPromotionalSaleListingsCompletedEventHandler SetPromotionalSaleListingsCompleted {
            add {
                this.gb += value;
            }
            remove {
                this.gb -= value;
            }
        }

        public event SetSellingManagerFeedbackOptionsCompletedEventHandler SetSellingManagerFeedbackOptionsCompleted {
            add {
                this.gc += value;
            }
            remove {
                this.gc -= value;
            }
        }

        public event SetSellingManagerItemAutomationRuleCompletedEventHandler SetSellingManagerItemAutomationRuleCompleted {
            add {
                this.gd += value;
            }
            remove {
                this.gd -= value;
            }
        }

        public event SetSellingManagerTemplateAutomationRuleCompletedEventHandler SetSellingManagerTemplateAutomationRuleCompleted {
            add {
                this.ge += value;
            }
            remove {
                this.ge -= value;
            }
        }

        public event SetShippingDiscountProfilesCompletedEventHandler SetShippingDiscountProfilesCompleted {
            add {
                this.gf += value;
            }
            remove {
                this.gf -= value;
            }
        }

        public event SetStoreCompletedEventHandler SetStoreCompleted {
            add {
                this.gg += value;
            }
            remove {
                this.gg -= value;
            }
        }

        public event SetStoreCategoriesCompletedEventHandler SetStoreCategoriesCompleted {
            add {
                this.gh += value;
            }
            remove {
                this.gh -= value;
            }
        }

        public event SetStoreCustomPageCompletedEventHandler SetStoreCustomPageCompleted {
            add {
                this.gi += value;
            }
            remove {
                this.gi -= value;
            }
        }

        public event SetStorePreferencesCompletedEventHandler SetStorePreferencesCompleted {
            add {
                this.gj += value;
            }
            remove {
                this.gj -= value;
            }
        }

        public event SetTaxTableCompletedEventHandler SetTaxTableCompleted {
            add {
                this.gk += value;
            }
            remove {
                this.gk -= value;
            }
        }

        public event SetUserNotesCompletedEventHandler SetUserNotesCompleted {
            add {
                this.gl += value;
            }
            remove {
                this.gl -= value;
            }
        }

        public event SetUserPreferencesCompletedEventHandler SetUserPreferencesCompleted {
            add {
                this.gm += value;
            }
            remove {
                this.gm -= value;
            }
        }

        /// <summary>
        /// Same accessor pattern as the events above, backed by gn; each event in this list has its
        /// own field, so handlers for one operation never see another operation's completion.
        /// </summary>
        public event UploadSiteHostedPicturesCompletedEventHandler UploadSiteHostedPicturesCompleted {
            add {
                this.gn += value;
            }
            remove {
                this.gn -= value;
            }
        }

        public event ValidateChallengeInputCompletedEventHandler ValidateChallengeInputCompleted {
            add {
                this.go += value;
            }
            remove {
                this.go -= value;
            }
        }

        public event ValidateTestUserRegistrationCompletedEventHandler ValidateTestUserRegistrationCompleted {
            add {
                this.gp += value;
            }
            remove {
                this.gp -= value;
            }
        }

        public event VeROReportItemsCompletedEventHandler VeROReportItemsCompleted {
            add {
                this.gq += value;
            }
            remove {
                this.gq -= value;
            }
        }

        /// <summary>
        /// Backed by gr; the other Verify events that follow use gs, gt and gu in the same way.
        /// </summary>
        public event VerifyAddFixedPriceItemCompletedEventHandler VerifyAddFixedPriceItemCompleted {
            add {
                this.gr += value;
            }
            remove {
                this.gr -= value;
            }
        }

        public event VerifyAddItemCompletedEventHandler VerifyAddItemCompleted {
            add {
                this.gs += value;
            }
            remove {
                this.gs -= value;
            }
        }

        public event VerifyAddSecondChanceItemCompletedEventHandler VerifyAddSecondChanceItemCompleted {
            add {
                this.gt += value;
            }
            remove {
                this.gt -= value;
            }
        }

        public event VerifyRelistItemCompletedEventHandler VerifyRelistItemCompleted {
            add {
                this.gu += value;
            }
            remove {
                this.gu -= value;
            }
        }

        /// <summary>
        /// The RequesterCredentials member is sent as a SOAP header with the request, and because
        /// the direction is InOut, any header in the response is written back into that same
        /// member. With Bare parameter style, the request object itself is the body element, with
        /// no wrapper named after the method.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddDisputeResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddDisputeResponseType AddDispute([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddDisputeRequestType AddDisputeRequest) {
            // Invoke serializes the request, blocks until the HTTP response arrives, and throws if
            // the reply is a SOAP fault instead of returning a result.
            object[] results = this.Invoke("AddDispute", new object[] {
                        AddDisputeRequest});
            // Invoke puts the return value first in the array; this operation has no out
            // parameters, so index 0 is the only entry.
            return ((AddDisputeResponseType)(results[0]));
        }

        /// <summary>
        /// Passes a null userState, so a caller using this overload cannot tell its completions
        /// apart by state.
        /// </summary>
        public void AddDisputeAsync(AddDisputeRequestType AddDisputeRequest) {
            this.AddDisputeAsync(AddDisputeRequest, null);
        }

        /// <summary>
        /// userState travels untouched to the completion event args, which lets one handler match
        /// results to concurrent calls started with different states.
        /// </summary>
        public void AddDisputeAsync(AddDisputeRequestType AddDisputeRequest, object userState) {
            // The callback delegate is created lazily on first use and stored, so later async
            // calls reuse the same instance instead of allocating a new one each time.
            if ((this.AddDisputeOperationCompleted == null)) {
                this.AddDisputeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDisputeOperationCompleted);
            }
            // Returns at once; the callback is invoked when the call finishes, with an
            // InvokeCompletedEventArgs as its argument.
            this.InvokeAsync("AddDispute", new object[] {
                        AddDisputeRequest}, this.AddDisputeOperationCompleted, userState);
        }

        /// <summary>
        /// Runs once per finished async call, whether it succeeded, failed or was cancelled; all
        /// three cases arrive here.
        /// </summary>
        private void OnAddDisputeOperationCompleted(object arg) {
            // With no subscribers the result is dropped, and an error raised by the call goes
            // unreported.
            if ((this.AddDisputeCompleted != null)) {
                // The argument is always the InvokeCompletedEventArgs built by the protocol for
                // this callback, so the cast matches what InvokeAsync supplies.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the typed args; handlers
                // should check Error and Cancelled before reading the result, which holds nothing
                // useful after a failure.
                this.AddDisputeCompleted(this, new AddDisputeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same header and binding rules as AddDispute, but the reply element is
        /// AddDisputeResponseResponse, because this operation is itself named AddDisputeResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddDisputeResponseResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddDisputeResponseResponseType AddDisputeResponse([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddDisputeResponseRequestType AddDisputeResponseRequest) {
            // The operation name given to Invoke must match the method's SOAP mapping; it is the
            // name under which the protocol looks up the serialization attributes above.
            object[] results = this.Invoke("AddDisputeResponse", new object[] {
                        AddDisputeResponseRequest});
            // As with AddDispute, the single return value sits at index 0.
            return ((AddDisputeResponseResponseType)(results[0]));
        }

        /// <summary>
        /// Delegates to the two-argument overload with a null userState.
        /// </summary>
        public void AddDisputeResponseAsync(AddDisputeResponseRequestType AddDisputeResponseRequest) {
            this.AddDisputeResponseAsync(AddDisputeResponseRequest, null);
        }

        public void AddDisputeResponseAsync(AddDisputeResponseRequestType AddDisputeResponseRequest, object userState) {
            // Lazily creates and caches the callback for this operation, separately from the
            // AddDispute callback, so the two operations' completions stay routed to their own
            // handlers.
            if ((this.AddDisputeResponseOperationCompleted == null)) {
                this.AddDisputeResponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDisputeResponseOperationCompleted);
            }
            // Starts the call without blocking; completion goes through the cached callback with
            // the given userState.
            this.InvokeAsync("AddDisputeResponse", new object[] {
                        AddDisputeResponseRequest}, this.AddDisputeResponseOperationCompleted, userState);
        }
    }
}
