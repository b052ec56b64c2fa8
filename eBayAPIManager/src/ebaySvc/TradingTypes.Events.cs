/*
 * Defines, for each asynchronous service operation, an event-argument class and a matching handler
 * delegate that carry the outcome of a completed call to its subscribers. Each argument class is
 * built by an internal constructor from a results array, an exception, a cancellation flag and a
 * caller-supplied state object. The last three go to AsyncCompletedEventArgs, and the array is
 * kept in a private field. Where a class declares a typed Result property, reading it first calls
 * RaiseExceptionIfNecessary, so a failed or cancelled call throws instead of yielding data. Only
 * after that check does it cast the first array element to the operation's response type. Each
 * delegate receives the raising object as sender and the matching argument class as e.
 */
namespace eBayAPIManager.ebaySvc {

    public partial class AddDisputeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the array given to the constructor by reference, not a copy, so any change to that
        /// array made elsewhere is seen here. The Result getter below reads only index 0, so later
        /// elements, if any, play no part in what a handler receives.
        /// </summary>
        private object[] results;
        /// <summary>
        /// Internal, so only code in the same assembly can create one. exception, cancelled and
        /// userState go to the AsyncCompletedEventArgs base, which exposes them as Error, Cancelled
        /// and UserState. Nothing is validated here: a null or empty results array is accepted and
        /// only fails later, when Result is read.
        /// </summary>
        internal AddDisputeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The base check runs before the array is touched. A non-null Error is rethrown wrapped in
        /// a TargetInvocationException whose InnerException is that error; otherwise a true
        /// Cancelled throws InvalidOperationException. Example: results {r}, exception null,
        /// cancelled false returns r as AddDisputeResponseType. With the same array and cancelled
        /// true, the getter throws and r is never returned.
        /// </summary>
        public AddDisputeResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((AddDisputeResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// sender is typed object, so a handler that needs the raising instance must cast it. Reading
    /// e.Result inside the handler is the point where a failed or cancelled call turns into an
    /// exception.
    /// </summary>
    public delegate void AddDisputeCompletedEventHandler(object sender, AddDisputeCompletedEventArgs e);

    public partial class AddDisputeResponseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Set once by the constructor below. The Result getter casts its first element to
        /// AddDisputeResponseResponseType.
        /// </summary>
        private object[] results;
        internal AddDisputeResponseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Error is checked before Cancelled, so if both are set the caller sees the
        /// TargetInvocationException, not the InvalidOperationException. Example: exception e1,
        /// cancelled true throws TargetInvocationException with InnerException e1. If results[0]
        /// holds an object of another type, the cast throws InvalidCastException. A null element is
        /// returned as null.
        /// </summary>
        public AddDisputeResponseResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((AddDisputeResponseResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// A handler that wants to avoid exceptions can test e.Error != null and e.Cancelled first,
    /// because Result rethrows exactly those two conditions.
    /// </summary>
    public delegate void AddDisputeResponseCompletedEventHandler(object sender, AddDisputeResponseCompletedEventArgs e);

    public partial class AddFixedPriceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the exception, cancellation flag and state object to AsyncCompletedEventArgs
        /// and keeps the array. A handler can read the inherited Error and Cancelled without
        /// triggering any exception, since neither calls RaiseExceptionIfNecessary.
        /// </summary>
        internal AddFixedPriceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handlers for this operation see the call's outcome through e.Error, e.Cancelled and
    /// e.UserState. UserState returns whatever object was given as userState to the argument
    /// constructor.
    /// </summary>
    public delegate void AddFixedPriceItemCompletedEventHandler(object sender, AddFixedPriceItemCompletedEventArgs e);

    public partial class AddItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The constructor stores the array by reference; an array that is null or has no elements
        /// is accepted here and only fails when Result indexes it.
        /// </summary>
        internal AddItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results = new object[] { resp } with no error and no cancellation yields resp
        /// cast to AddItemResponseType. results = new object[0] passes the base check and then
        /// throws IndexOutOfRangeException at index 0. results = null throws
        /// NullReferenceException.
        /// </summary>
        public AddItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((AddItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Invoked with this class's argument type, so subscribing a handler written for another
    /// operation's argument class does not compile.
    /// </summary>
    public delegate void AddItemCompletedEventHandler(object sender, AddItemCompletedEventArgs e);

    public partial class AddItemFromSellingManagerTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// exception, cancelled and userState pass straight to the base constructor. Error being
        /// non-null and Cancelled being true are independent here; this constructor does not
        /// reconcile them.
        /// </summary>
        internal AddItemFromSellingManagerTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// e.UserState lets a handler tell apart several overlapping calls that raise the same event,
    /// provided each call supplied a distinct userState object.
    /// </summary>
    public delegate void AddItemFromSellingManagerTemplateCompletedEventHandler(object sender, AddItemFromSellingManagerTemplateCompletedEventArgs e);

    public partial class AddItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Nothing in this constructor inspects results; it is stored as given, including null.
        /// </summary>
        internal AddItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handlers receive the AddItems argument class; the inherited Error property is null when the
    /// call reported no exception.
    /// </summary>
    public delegate void AddItemsCompletedEventHandler(object sender, AddItemsCompletedEventArgs e);

    public partial class AddMemberMessageAAQToPartnerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the results array and hands the other three arguments to AsyncCompletedEventArgs,
        /// which makes them read-only to handlers through Error, Cancelled and UserState.
        /// </summary>
        internal AddMemberMessageAAQToPartnerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// The second parameter is the AddMemberMessageAAQToPartner argument class; sender is whatever
    /// object raised the event.
    /// </summary>
    public delegate void AddMemberMessageAAQToPartnerCompletedEventHandler(object sender, AddMemberMessageAAQToPartnerCompletedEventArgs e);

    public partial class AddMemberMessageRTQCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Internal constructor: code outside this assembly can receive instances through the event
        /// but cannot build one.
        /// </summary>
        internal AddMemberMessageRTQCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Matches the AddMemberMessageRTQ argument class; a handler must check e.Cancelled itself if
    /// it has to distinguish a cancelled call from a successful one.
    /// </summary>
    public delegate void AddMemberMessageRTQCompletedEventHandler(object sender, AddMemberMessageRTQCompletedEventArgs e);

    public partial class AddMemberMessagesAAQToBidderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array is assigned to the field without a copy; two argument objects built from one
        /// array share it.
        /// </summary>
        internal AddMemberMessagesAAQToBidderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the AddMemberMessagesAAQToBidder completion; e.Error carries the failure, if
    /// any, exactly as passed to the constructor.
    /// </summary>
    public delegate void AddMemberMessagesAAQToBidderCompletedEventHandler(object sender, AddMemberMessagesAAQToBidderCompletedEventArgs e);

    public partial class AddOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Read only through index 0 by the Result getter, after the error and cancellation checks
        /// have passed.
        /// </summary>
        private object[] results;
        internal AddOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Order matters: if the cast ran first, a failed call with results = null would surface as
        /// a NullReferenceException instead of the real error. Example: exception set to a timeout
        /// error gives TargetInvocationException with that error inside. A clean call with results
        /// {order} returns order as AddOrderResponseType.
        /// </summary>
        public AddOrderResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((AddOrderResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// A handler reading e.Result should be ready for TargetInvocationException and
    /// InvalidOperationException, the two exceptions the base check can throw.
    /// </summary>
    public delegate void AddOrderCompletedEventHandler(object sender, AddOrderCompletedEventArgs e);

    public partial class AddSecondChanceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The base class receives exception, cancelled and userState unchanged; this type adds
        /// only the stored array.
        /// </summary>
        internal AddSecondChanceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for the AddSecondChanceItem completion event, taking the raising object
    /// and its argument class.
    /// </summary>
    public delegate void AddSecondChanceItemCompletedEventHandler(object sender, AddSecondChanceItemCompletedEventArgs e);

    public partial class AddSellingManagerInventoryFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the results reference and leaves error and cancellation reporting to
        /// AsyncCompletedEventArgs.
        /// </summary>
        internal AddSellingManagerInventoryFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// For this operation a handler checks e.Error and e.Cancelled; reading them never throws.
    /// </summary>
    public delegate void AddSellingManagerInventoryFolderCompletedEventHandler(object sender, AddSellingManagerInventoryFolderCompletedEventArgs e);

    public partial class AddSellingManagerProductCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Accepts any object array, of any length, without checks.
        /// </summary>
        internal AddSellingManagerProductCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate whose e argument is the AddSellingManagerProduct argument class.
    /// </summary>
    public delegate void AddSellingManagerProductCompletedEventHandler(object sender, AddSellingManagerProductCompletedEventArgs e);

    public partial class AddSellingManagerTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Internal construction keeps creation inside this assembly; exception, cancelled and
        /// userState become the inherited read-only properties.
        /// </summary>
        internal AddSellingManagerTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Subscribers of the AddSellingManagerTemplate completion get sender and the argument object;
    /// e.UserState is the state object given to the constructor.
    /// </summary>
    public delegate void AddSellingManagerTemplateCompletedEventHandler(object sender, AddSellingManagerTemplateCompletedEventArgs e);

    public partial class AddToItemDescriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The results array is kept as passed; exception, cancelled and userState flow to the base
        /// constructor in that order.
        /// </summary>
        internal AddToItemDescriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for the AddToItemDescription completion; e.Error is null unless the constructor
    /// received an exception.
    /// </summary>
    public delegate void AddToItemDescriptionCompletedEventHandler(object sender, AddToItemDescriptionCompletedEventArgs e);

    public partial class AddToWatchListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments unchanged; a cancelled call and a failed call are both
        /// recorded here without being thrown.
        /// </summary>
        internal AddToWatchListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate taking the AddToWatchList argument class; nothing is thrown when a handler reads
    /// e.Error or e.Cancelled.
    /// </summary>
    public delegate void AddToWatchListCompletedEventHandler(object sender, AddToWatchListCompletedEventArgs e);

    public partial class AddTransactionConfirmationItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array reference and relies on AsyncCompletedEventArgs for Error, Cancelled and
        /// UserState.
        /// </summary>
        internal AddTransactionConfirmationItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Signature for handling the AddTransactionConfirmationItem completion event.
    /// </summary>
    public delegate void AddTransactionConfirmationItemCompletedEventHandler(object sender, AddTransactionConfirmationItemCompletedEventArgs e);

    public partial class CompleteSaleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// First element is cast to CompleteSaleResponseType by Result; other positions in the
        /// array are not read.
        /// </summary>
        private object[] results;
        internal CompleteSaleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Throws before casting whenever Error is non-null or Cancelled is true, so a handler
        /// never gets a response object from a failed or cancelled call. Example: exception null,
        /// cancelled false, results {x} returns x. If x is of another type, the result is
        /// InvalidCastException rather than null.
        /// </summary>
        public CompleteSaleResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((CompleteSaleResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for CompleteSale completion; reading e.Result more than once repeats the same
    /// checks and cast and returns the same element.
    /// </summary>
    public delegate void CompleteSaleCompletedEventHandler(object sender, CompleteSaleCompletedEventArgs e);

    public partial class ConfirmIdentityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// exception, cancelled and userState go to the base; the array is stored without
        /// inspection.
        /// </summary>
        internal ConfirmIdentityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handlers for the ConfirmIdentity completion receive its argument class as e.
    /// </summary>
    public delegate void ConfirmIdentityCompletedEventHandler(object sender, ConfirmIdentityCompletedEventArgs e);

    public partial class DeleteMyMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the reference; a null results array is accepted.
        /// </summary>
        internal DeleteMyMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate whose e is the DeleteMyMessages argument class; e.Cancelled reflects the cancelled
    /// flag given at construction.
    /// </summary>
    public delegate void DeleteMyMessagesCompletedEventHandler(object sender, DeleteMyMessagesCompletedEventArgs e);

    public partial class DeleteSellingManagerInventoryFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Passes the failure, cancellation flag and caller state to AsyncCompletedEventArgs before
        /// keeping the array.
        /// </summary>
        internal DeleteSellingManagerInventoryFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Signature for the DeleteSellingManagerInventoryFolder completion handler.
    /// </summary>
    public delegate void DeleteSellingManagerInventoryFolderCompletedEventHandler(object sender, DeleteSellingManagerInventoryFolderCompletedEventArgs e);

    public partial class DeleteSellingManagerItemAutomationRuleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Internal constructor that records the outcome: the array in the field and the rest in
        /// the base class.
        /// </summary>
        internal DeleteSellingManagerItemAutomationRuleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for DeleteSellingManagerItemAutomationRule completions; e.Error and e.Cancelled
    /// can be read without risk of an exception.
    /// </summary>
    public delegate void DeleteSellingManagerItemAutomationRuleCompletedEventHandler(object sender, DeleteSellingManagerItemAutomationRuleCompletedEventArgs e);

    public partial class DeleteSellingManagerProductCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array is held by reference; the base class holds the exception, flag and state.
        /// </summary>
        internal DeleteSellingManagerProductCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate taking the raising object and the DeleteSellingManagerProduct argument class.
    /// </summary>
    public delegate void DeleteSellingManagerProductCompletedEventHandler(object sender, DeleteSellingManagerProductCompletedEventArgs e);

    public partial class DeleteSellingManagerTemplateAutomationRuleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments in order and assigns the array to the private field.
        /// </summary>
        internal DeleteSellingManagerTemplateAutomationRuleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handlers for this completion read the outcome from e.Error and e.Cancelled.
    /// </summary>
    public delegate void DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler(object sender, DeleteSellingManagerTemplateAutomationRuleCompletedEventArgs e);

    public partial class DeleteSellingManagerTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// No validation: a true cancelled together with a non-null exception is stored as is.
        /// </summary>
        internal DeleteSellingManagerTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the DeleteSellingManagerTemplate completion event.
    /// </summary>
    public delegate void DeleteSellingManagerTemplateCompletedEventHandler(object sender, DeleteSellingManagerTemplateCompletedEventArgs e);

    public partial class DisableUnpaidItemAssistanceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and hands exception, cancelled and userState to the base class.
        /// </summary>
        internal DisableUnpaidItemAssistanceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// e is the DisableUnpaidItemAssistance argument class; e.UserState is whatever object was
    /// passed to the constructor, possibly null.
    /// </summary>
    public delegate void DisableUnpaidItemAssistanceCompletedEventHandler(object sender, DisableUnpaidItemAssistanceCompletedEventArgs e);

    public partial class EndFixedPriceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome of the call; the array reference is stored without copying.
        /// </summary>
        internal EndFixedPriceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for the EndFixedPriceItem completion.
    /// </summary>
    public delegate void EndFixedPriceItemCompletedEventHandler(object sender, EndFixedPriceItemCompletedEventArgs e);

    public partial class EndItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Read at index 0 and cast to EndItemResponseType by the Result getter below.
        /// </summary>
        private object[] results;
        internal EndItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {resp}, exception null, cancelled true throws InvalidOperationException
        /// and never reaches resp. The same values with cancelled false return resp as
        /// EndItemResponseType.
        /// </summary>
        public EndItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((EndItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// A handler that reads e.Result without checking e.Error first should catch
    /// TargetInvocationException and look at its InnerException for the underlying failure.
    /// </summary>
    public delegate void EndItemCompletedEventHandler(object sender, EndItemCompletedEventArgs e);

    public partial class EndItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The base constructor receives the exception, cancellation flag and state object; the
        /// array is stored as passed.
        /// </summary>
        internal EndItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate whose argument is the EndItems class; it is called with the raising object as
    /// sender.
    /// </summary>
    public delegate void EndItemsCompletedEventHandler(object sender, EndItemsCompletedEventArgs e);

    public partial class ExtendSiteHostedPicturesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference for the Result getter.
        /// </summary>
        internal ExtendSiteHostedPicturesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Runs RaiseExceptionIfNecessary, then casts results[0] to
        /// ExtendSiteHostedPicturesResponseType. An empty array throws IndexOutOfRangeException,
        /// and a null element is returned as null.
        /// </summary>
        public ExtendSiteHostedPicturesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((ExtendSiteHostedPicturesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for the ExtendSiteHostedPictures completion event.
    /// </summary>
    public delegate void ExtendSiteHostedPicturesCompletedEventHandler(object sender, ExtendSiteHostedPicturesCompletedEventArgs e);

    public partial class FetchTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Exception, cancellation flag and caller state go to the base; only the array is kept
        /// here.
        /// </summary>
        internal FetchTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception e2 and cancelled false throw TargetInvocationException with
        /// InnerException e2. Exception null, cancelled false and results {t} return t as
        /// FetchTokenResponseType.
        /// </summary>
        public FetchTokenResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((FetchTokenResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the FetchToken completion; the typed response is reached through e.Result.
    /// </summary>
    public delegate void FetchTokenCompletedEventHandler(object sender, FetchTokenCompletedEventArgs e);

    public partial class GetAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array is held as given; no length check is made until Result indexes it.
        /// </summary>
        internal GetAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The cast to GetAccountResponseType happens only after the error and cancellation checks
        /// pass. A results element of another type throws InvalidCastException.
        /// </summary>
        public GetAccountResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetAccountResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature carrying the GetAccount argument class.
    /// </summary>
    public delegate void GetAccountCompletedEventHandler(object sender, GetAccountCompletedEventArgs e);

    public partial class GetAdFormatLeadsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array and forwards the other three arguments unchanged.
        /// </summary>
        internal GetAdFormatLeadsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Result checks Error, then Cancelled, then returns results[0] as
        /// GetAdFormatLeadsResponseType.
        /// </summary>
        public GetAdFormatLeadsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetAdFormatLeadsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetAdFormatLeads completion event.
    /// </summary>
    public delegate void GetAdFormatLeadsCompletedEventHandler(object sender, GetAdFormatLeadsCompletedEventArgs e);

    public partial class GetAllBiddersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array reference kept; base class keeps error, cancellation and state.
        /// </summary>
        internal GetAllBiddersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With results {b} and no error or cancellation, returns b as GetAllBiddersResponseType;
        /// with cancelled true it throws InvalidOperationException first.
        /// </summary>
        public GetAllBiddersResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetAllBiddersResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type whose e exposes the typed GetAllBidders response through Result.
    /// </summary>
    public delegate void GetAllBiddersCompletedEventHandler(object sender, GetAllBiddersCompletedEventArgs e);

    public partial class GetApiAccessRulesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome for later reading; nothing here throws.
        /// </summary>
        internal GetApiAccessRulesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Reading this property is where a stored error or cancellation becomes an exception; the
        /// element returned is results[0] cast to GetApiAccessRulesResponseType.
        /// </summary>
        public GetApiAccessRulesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetApiAccessRulesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetApiAccessRules completion.
    /// </summary>
    public delegate void GetApiAccessRulesCompletedEventHandler(object sender, GetApiAccessRulesCompletedEventArgs e);

    public partial class GetAttributesCSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The results array is stored without copying or checks.
        /// </summary>
        internal GetAttributesCSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Throws TargetInvocationException for a stored error, else InvalidOperationException if
        /// cancelled, else casts results[0] to GetAttributesCSResponseType.
        /// </summary>
        public GetAttributesCSResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetAttributesCSResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the GetAttributesCS completion event.
    /// </summary>
    public delegate void GetAttributesCSCompletedEventHandler(object sender, GetAttributesCSCompletedEventArgs e);

    public partial class GetAttributesXSLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Passes exception, cancelled and userState to the base constructor.
        /// </summary>
        internal GetAttributesXSLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {x}, exception null, cancelled false returns x as
        /// GetAttributesXSLResponseType. A null results array with the same flags throws
        /// NullReferenceException.
        /// </summary>
        public GetAttributesXSLResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetAttributesXSLResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate carrying the GetAttributesXSL argument class.
    /// </summary>
    public delegate void GetAttributesXSLCompletedEventHandler(object sender, GetAttributesXSLCompletedEventArgs e);

    public partial class GetBestOffersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference for Result.
        /// </summary>
        internal GetBestOffersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The first element is the response; it is cast to GetBestOffersResponseType only after
        /// the base check succeeds.
        /// </summary>
        public GetBestOffersResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetBestOffersResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for GetBestOffers completions.
    /// </summary>
    public delegate void GetBestOffersCompletedEventHandler(object sender, GetBestOffersCompletedEventArgs e);

    public partial class GetBidderListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the base arguments in order and keeps the array.
        /// </summary>
        internal GetBidderListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Checks Error before Cancelled, then returns results[0] as GetBidderListResponseType.
        /// </summary>
        public GetBidderListResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetBidderListResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetBidderList completion event.
    /// </summary>
    public delegate void GetBidderListCompletedEventHandler(object sender, GetBidderListCompletedEventArgs e);

    public partial class GetCategoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array kept by reference; a shared array would show later changes.
        /// </summary>
        internal GetCategoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetCategoriesResponseType when there is no error or cancellation.
        /// If results[0] is null, null is returned without an exception.
        /// </summary>
        public GetCategoriesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetCategoriesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for GetCategories completions.
    /// </summary>
    public delegate void GetCategoriesCompletedEventHandler(object sender, GetCategoriesCompletedEventArgs e);

    public partial class GetCategory2CSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records results, exception, cancellation flag and state.
        /// </summary>
        internal GetCategory2CSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check first, then cast of the first element to GetCategory2CSResponseType.
        /// </summary>
        public GetCategory2CSResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetCategory2CSResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetCategory2CS completion event.
    /// </summary>
    public delegate void GetCategory2CSCompletedEventHandler(object sender, GetCategory2CSCompletedEventArgs e);

    public partial class GetCategoryFeaturesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The constructor does no checking of its arguments.
        /// </summary>
        internal GetCategoryFeaturesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception null, cancelled false, results {f} returns f as
        /// GetCategoryFeaturesResponseType. Exception non-null throws regardless of what results
        /// holds.
        /// </summary>
        public GetCategoryFeaturesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetCategoryFeaturesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type carrying the GetCategoryFeatures argument class.
    /// </summary>
    public delegate void GetCategoryFeaturesCompletedEventHandler(object sender, GetCategoryFeaturesCompletedEventArgs e);

    public partial class GetCategoryMappingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array and forwards the remaining arguments.
        /// </summary>
        internal GetCategoryMappingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] cast to GetCategoryMappingsResponseType after
        /// RaiseExceptionIfNecessary passes.
        /// </summary>
        public GetCategoryMappingsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetCategoryMappingsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetCategoryMappings completions.
    /// </summary>
    public delegate void GetCategoryMappingsCompletedEventHandler(object sender, GetCategoryMappingsCompletedEventArgs e);

    public partial class GetCategorySpecificsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array reference for the typed getter.
        /// </summary>
        internal GetCategorySpecificsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A stored error wins over a cancellation, and either stops the cast to
        /// GetCategorySpecificsResponseType from running.
        /// </summary>
        public GetCategorySpecificsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetCategorySpecificsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the GetCategorySpecifics completion event.
    /// </summary>
    public delegate void GetCategorySpecificsCompletedEventHandler(object sender, GetCategorySpecificsCompletedEventArgs e);

    public partial class GetChallengeTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Exception, flag and state go to AsyncCompletedEventArgs; the array is kept as given.
        /// </summary>
        internal GetChallengeTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate taking the GetChallengeToken argument class; e.Error and e.Cancelled report the
    /// outcome.
    /// </summary>
    public delegate void GetChallengeTokenCompletedEventHandler(object sender, GetChallengeTokenCompletedEventArgs e);

    public partial class GetCharitiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results by reference and forwards the rest.
        /// </summary>
        internal GetCharitiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {c} with no error or cancellation returns c as
        /// GetCharitiesResponseType; an empty array throws IndexOutOfRangeException.
        /// </summary>
        public GetCharitiesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetCharitiesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for GetCharities completions.
    /// </summary>
    public delegate void GetCharitiesCompletedEventHandler(object sender, GetCharitiesCompletedEventArgs e);

    public partial class GetClientAlertsAuthTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Passes the three base arguments unchanged and stores the array.
        /// </summary>
        internal GetClientAlertsAuthTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the GetClientAlertsAuthToken completion; e.UserState returns the state object
    /// given at construction.
    /// </summary>
    public delegate void GetClientAlertsAuthTokenCompletedEventHandler(object sender, GetClientAlertsAuthTokenCompletedEventArgs e);

    public partial class GetContextualKeywordsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array is stored without checks; null is accepted.
        /// </summary>
        internal GetContextualKeywordsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for the GetContextualKeywords completion event.
    /// </summary>
    public delegate void GetContextualKeywordsCompletedEventHandler(object sender, GetContextualKeywordsCompletedEventArgs e);

    public partial class GetCrossPromotionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome in the field and in the base class.
        /// </summary>
        internal GetCrossPromotionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the GetCrossPromotions argument class.
    /// </summary>
    public delegate void GetCrossPromotionsCompletedEventHandler(object sender, GetCrossPromotionsCompletedEventArgs e);

    public partial class GetDescriptionTemplatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array for the typed getter below.
        /// </summary>
        internal GetDescriptionTemplatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Checks error, then cancellation, then casts results[0] to
        /// GetDescriptionTemplatesResponseType.
        /// </summary>
        public GetDescriptionTemplatesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetDescriptionTemplatesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for GetDescriptionTemplates completions.
    /// </summary>
    public delegate void GetDescriptionTemplatesCompletedEventHandler(object sender, GetDescriptionTemplatesCompletedEventArgs e);

    public partial class GetDisputeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState; stores the array.
        /// </summary>
        internal GetDisputeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the first element as GetDisputeResponseType only when the call neither failed
        /// nor was cancelled.
        /// </summary>
        public GetDisputeResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetDisputeResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetDispute completion event.
    /// </summary>
    public delegate void GetDisputeCompletedEventHandler(object sender, GetDisputeCompletedEventArgs e);

    public partial class GetFeedbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array stored by reference.
        /// </summary>
        internal GetFeedbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception null, cancelled false, results {fb} returns fb as
        /// GetFeedbackResponseType; exception set throws TargetInvocationException wrapping it.
        /// </summary>
        public GetFeedbackResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetFeedbackResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature carrying the GetFeedback argument class.
    /// </summary>
    public delegate void GetFeedbackCompletedEventHandler(object sender, GetFeedbackCompletedEventArgs e);

    public partial class GetHighBiddersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The base class receives the outcome flags; the array is kept without copying.
        /// </summary>
        internal GetHighBiddersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the GetHighBidders completion; handlers check e.Error and e.Cancelled.
    /// </summary>
    public delegate void GetHighBiddersCompletedEventHandler(object sender, GetHighBiddersCompletedEventArgs e);

    public partial class GetItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array for Result.
        /// </summary>
        internal GetItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetItemResponseType after the base check. A wrong element type
        /// throws InvalidCastException.
        /// </summary>
        public GetItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for GetItem completions.
    /// </summary>
    public delegate void GetItemCompletedEventHandler(object sender, GetItemCompletedEventArgs e);

    public partial class GetItemRecommendationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and forwards the remaining three arguments.
        /// </summary>
        internal GetItemRecommendationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate taking the GetItemRecommendations argument class.
    /// </summary>
    public delegate void GetItemRecommendationsCompletedEventHandler(object sender, GetItemRecommendationsCompletedEventArgs e);

    public partial class GetItemShippingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// No argument checks; the array reference is stored as given.
        /// </summary>
        internal GetItemShippingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for the GetItemShipping completion event.
    /// </summary>
    public delegate void GetItemShippingCompletedEventHandler(object sender, GetItemShippingCompletedEventArgs e);

    public partial class GetItemTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array kept for the typed getter.
        /// </summary>
        internal GetItemTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: cancelled true with no error throws InvalidOperationException; no error and no
        /// cancellation returns results[0] as GetItemTransactionsResponseType.
        /// </summary>
        public GetItemTransactionsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetItemTransactionsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetItemTransactions completions.
    /// </summary>
    public delegate void GetItemTransactionsCompletedEventHandler(object sender, GetItemTransactionsCompletedEventArgs e);

    public partial class GetItemsAwaitingFeedbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the base arguments and stores the array reference.
        /// </summary>
        internal GetItemsAwaitingFeedbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type carrying the GetItemsAwaitingFeedback argument class.
    /// </summary>
    public delegate void GetItemsAwaitingFeedbackCompletedEventHandler(object sender, GetItemsAwaitingFeedbackCompletedEventArgs e);

    public partial class GetMemberMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome; neither null results nor a null exception is rejected.
        /// </summary>
        internal GetMemberMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the GetMemberMessages completion event.
    /// </summary>
    public delegate void GetMemberMessagesCompletedEventHandler(object sender, GetMemberMessagesCompletedEventArgs e);

    public partial class GetMessagePreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference.
        /// </summary>
        internal GetMessagePreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check, then cast of results[0] to GetMessagePreferencesResponseType.
        /// </summary>
        public GetMessagePreferencesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetMessagePreferencesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for GetMessagePreferences completions.
    /// </summary>
    public delegate void GetMessagePreferencesCompletedEventHandler(object sender, GetMessagePreferencesCompletedEventArgs e);

    public partial class GetMyMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array; exception, cancelled and userState go to the base.
        /// </summary>
        internal GetMyMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the first element as GetMyMessagesResponseType when no error or cancellation was
        /// recorded.
        /// </summary>
        public GetMyMessagesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetMyMessagesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetMyMessages completion event.
    /// </summary>
    public delegate void GetMyMessagesCompletedEventHandler(object sender, GetMyMessagesCompletedEventArgs e);

    public partial class GetMyeBayBuyingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array stored by reference for Result.
        /// </summary>
        internal GetMyeBayBuyingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A stored error is rethrown wrapped before any cast to GetMyeBayBuyingResponseType is
        /// attempted.
        /// </summary>
        public GetMyeBayBuyingResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetMyeBayBuyingResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type carrying the GetMyeBayBuying argument class.
    /// </summary>
    public delegate void GetMyeBayBuyingCompletedEventHandler(object sender, GetMyeBayBuyingCompletedEventArgs e);

    public partial class GetMyeBayRemindersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome to the base and keeps the array.
        /// </summary>
        internal GetMyeBayRemindersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {r} with both flags clear returns r as GetMyeBayRemindersResponseType;
        /// results null throws NullReferenceException.
        /// </summary>
        public GetMyeBayRemindersResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetMyeBayRemindersResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetMyeBayReminders completions.
    /// </summary>
    public delegate void GetMyeBayRemindersCompletedEventHandler(object sender, GetMyeBayRemindersCompletedEventArgs e);

    public partial class GetMyeBaySellingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array without copying.
        /// </summary>
        internal GetMyeBaySellingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetMyeBaySellingResponseType after RaiseExceptionIfNecessary
        /// passes.
        /// </summary>
        public GetMyeBaySellingResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetMyeBaySellingResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the GetMyeBaySelling completion event.
    /// </summary>
    public delegate void GetMyeBaySellingCompletedEventHandler(object sender, GetMyeBaySellingCompletedEventArgs e);

    public partial class GetNotificationPreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and hands the other arguments to the base class.
        /// </summary>
        internal GetNotificationPreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Error is checked first, then Cancelled, then results[0] is cast to
        /// GetNotificationPreferencesResponseType.
        /// </summary>
        public GetNotificationPreferencesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetNotificationPreferencesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate taking the GetNotificationPreferences argument class.
    /// </summary>
    public delegate void GetNotificationPreferencesCompletedEventHandler(object sender, GetNotificationPreferencesCompletedEventArgs e);

    public partial class GetNotificationsUsageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference for the typed getter.
        /// </summary>
        internal GetNotificationsUsageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the first element as GetNotificationsUsageResponseType only for a call that
        /// neither failed nor was cancelled.
        /// </summary>
        public GetNotificationsUsageResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetNotificationsUsageResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for GetNotificationsUsage completions.
    /// </summary>
    public delegate void GetNotificationsUsageCompletedEventHandler(object sender, GetNotificationsUsageCompletedEventArgs e);

    public partial class GetOrderTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records results, error, cancellation flag and state.
        /// </summary>
        internal GetOrderTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {o} returns o as GetOrderTransactionsResponseType; an element of
        /// another type throws InvalidCastException.
        /// </summary>
        public GetOrderTransactionsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetOrderTransactionsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetOrderTransactions completion event.
    /// </summary>
    public delegate void GetOrderTransactionsCompletedEventHandler(object sender, GetOrderTransactionsCompletedEventArgs e);

    public partial class GetOrdersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array is kept as passed.
        /// </summary>
        internal GetOrdersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check first; only then is results[0] cast to GetOrdersResponseType.
        /// </summary>
        public GetOrdersResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetOrdersResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature carrying the GetOrders argument class.
    /// </summary>
    public delegate void GetOrdersCompletedEventHandler(object sender, GetOrdersCompletedEventArgs e);

    public partial class GetPictureManagerDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState; stores the array.
        /// </summary>
        internal GetPictureManagerDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetPictureManagerDetailsResponseType when no error or cancellation
        /// is recorded.
        /// </summary>
        public GetPictureManagerDetailsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetPictureManagerDetailsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetPictureManagerDetails completions.
    /// </summary>
    public delegate void GetPictureManagerDetailsCompletedEventHandler(object sender, GetPictureManagerDetailsCompletedEventArgs e);

    public partial class GetPictureManagerOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array by reference.
        /// </summary>
        internal GetPictureManagerOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Throws for a stored error or cancellation; otherwise casts the first element to
        /// GetPictureManagerOptionsResponseType.
        /// </summary>
        public GetPictureManagerOptionsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetPictureManagerOptionsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for the GetPictureManagerOptions completion event.
    /// </summary>
    public delegate void GetPictureManagerOptionsCompletedEventHandler(object sender, GetPictureManagerOptionsCompletedEventArgs e);

    public partial class GetProductFamilyMembersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and forwards the remaining arguments unchanged.
        /// </summary>
        internal GetProductFamilyMembersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception null, cancelled false, results {m} returns m as
        /// GetProductFamilyMembersResponseType.
        /// </summary>
        public GetProductFamilyMembersResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetProductFamilyMembersResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate carrying the GetProductFamilyMembers argument class.
    /// </summary>
    public delegate void GetProductFamilyMembersCompletedEventHandler(object sender, GetProductFamilyMembersCompletedEventArgs e);

    public partial class GetProductFinderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array reference stored for Result.
        /// </summary>
        internal GetProductFinderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetProductFinderResponseType after the error and cancellation
        /// checks.
        /// </summary>
        public GetProductFinderResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetProductFinderResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for GetProductFinder completions.
    /// </summary>
    public delegate void GetProductFinderCompletedEventHandler(object sender, GetProductFinderCompletedEventArgs e);

    public partial class GetProductFinderXSLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome to the base and stores the array.
        /// </summary>
        internal GetProductFinderXSLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null first element is returned as null; an element of another type throws
        /// InvalidCastException on the cast to GetProductFinderXSLResponseType.
        /// </summary>
        public GetProductFinderXSLResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetProductFinderXSLResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetProductFinderXSL completion event.
    /// </summary>
    public delegate void GetProductFinderXSLCompletedEventHandler(object sender, GetProductFinderXSLCompletedEventArgs e);

    public partial class GetProductSearchPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array and passes the rest to AsyncCompletedEventArgs.
        /// </summary>
        internal GetProductSearchPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type taking the GetProductSearchPage argument class.
    /// </summary>
    public delegate void GetProductSearchPageCompletedEventHandler(object sender, GetProductSearchPageCompletedEventArgs e);

    public partial class GetProductSearchResultsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results without copying; no checks are made.
        /// </summary>
        internal GetProductSearchResultsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for GetProductSearchResults completions; e.Error is null unless a failure was
    /// recorded.
    /// </summary>
    public delegate void GetProductSearchResultsCompletedEventHandler(object sender, GetProductSearchResultsCompletedEventArgs e);

    public partial class GetProductSellingPagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome in the field and the base class.
        /// </summary>
        internal GetProductSellingPagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for the GetProductSellingPages completion event.
    /// </summary>
    public delegate void GetProductSellingPagesCompletedEventHandler(object sender, GetProductSellingPagesCompletedEventArgs e);

    public partial class GetPromotionRulesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState in that order.
        /// </summary>
        internal GetPromotionRulesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the GetPromotionRules argument class.
    /// </summary>
    public delegate void GetPromotionRulesCompletedEventHandler(object sender, GetPromotionRulesCompletedEventArgs e);

    public partial class GetPromotionalSaleDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference as given.
        /// </summary>
        internal GetPromotionalSaleDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for GetPromotionalSaleDetails completions.
    /// </summary>
    public delegate void GetPromotionalSaleDetailsCompletedEventHandler(object sender, GetPromotionalSaleDetailsCompletedEventArgs e);

    public partial class GetSellerDashboardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and hands the flags and state to the base.
        /// </summary>
        internal GetSellerDashboardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the GetSellerDashboard completion event.
    /// </summary>
    public delegate void GetSellerDashboardCompletedEventHandler(object sender, GetSellerDashboardCompletedEventArgs e);

    public partial class GetSellerEventsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array for the typed getter.
        /// </summary>
        internal GetSellerEventsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetSellerEventsResponseType once the base check passes.
        /// </summary>
        public GetSellerEventsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellerEventsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature carrying the GetSellerEvents argument class.
    /// </summary>
    public delegate void GetSellerEventsCompletedEventHandler(object sender, GetSellerEventsCompletedEventArgs e);

    public partial class GetSellerListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array reference kept; the base holds error, flag and state.
        /// </summary>
        internal GetSellerListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception set and cancelled true throws TargetInvocationException, since Error
        /// is checked first. Both clear with results {s} returns s as GetSellerListResponseType.
        /// </summary>
        public GetSellerListResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellerListResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetSellerList completions.
    /// </summary>
    public delegate void GetSellerListCompletedEventHandler(object sender, GetSellerListCompletedEventArgs e);

    public partial class GetSellerPaymentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments and stores the array.
        /// </summary>
        internal GetSellerPaymentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for the GetSellerPayments completion event.
    /// </summary>
    public delegate void GetSellerPaymentsCompletedEventHandler(object sender, GetSellerPaymentsCompletedEventArgs e);

    public partial class GetSellerTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array by reference.
        /// </summary>
        internal GetSellerTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Casts the first element to GetSellerTransactionsResponseType after
        /// RaiseExceptionIfNecessary.
        /// </summary>
        public GetSellerTransactionsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellerTransactionsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate taking the GetSellerTransactions argument class.
    /// </summary>
    public delegate void GetSellerTransactionsCompletedEventHandler(object sender, GetSellerTransactionsCompletedEventArgs e);

    public partial class GetSellingManagerAlertsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records results and the outcome flags without validation.
        /// </summary>
        internal GetSellingManagerAlertsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for GetSellingManagerAlerts completions.
    /// </summary>
    public delegate void GetSellingManagerAlertsCompletedEventHandler(object sender, GetSellingManagerAlertsCompletedEventArgs e);

    public partial class GetSellingManagerEmailLogCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array and forwards the rest.
        /// </summary>
        internal GetSellingManagerEmailLogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the GetSellingManagerEmailLog completion event.
    /// </summary>
    public delegate void GetSellingManagerEmailLogCompletedEventHandler(object sender, GetSellingManagerEmailLogCompletedEventArgs e);

    public partial class GetSellingManagerInventoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array reference; the base keeps the exception, flag and state.
        /// </summary>
        internal GetSellingManagerInventoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type carrying the GetSellingManagerInventory argument class.
    /// </summary>
    public delegate void GetSellingManagerInventoryCompletedEventHandler(object sender, GetSellingManagerInventoryCompletedEventArgs e);

    public partial class GetSellingManagerInventoryFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState unchanged.
        /// </summary>
        internal GetSellingManagerInventoryFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for GetSellingManagerInventoryFolder completions.
    /// </summary>
    public delegate void GetSellingManagerInventoryFolderCompletedEventHandler(object sender, GetSellingManagerInventoryFolderCompletedEventArgs e);

    public partial class GetSellingManagerItemAutomationRuleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results for Result.
        /// </summary>
        internal GetSellingManagerItemAutomationRuleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetSellingManagerItemAutomationRuleResponseType unless an error or
        /// cancellation was recorded.
        /// </summary>
        public GetSellingManagerItemAutomationRuleResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellingManagerItemAutomationRuleResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the GetSellingManagerItemAutomationRule completion event.
    /// </summary>
    public delegate void GetSellingManagerItemAutomationRuleCompletedEventHandler(object sender, GetSellingManagerItemAutomationRuleCompletedEventArgs e);

    public partial class GetSellingManagerSaleRecordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array kept by reference.
        /// </summary>
        internal GetSellingManagerSaleRecordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {rec} with both flags clear returns rec as
        /// GetSellingManagerSaleRecordResponseType. An empty array throws IndexOutOfRangeException.
        /// </summary>
        public GetSellingManagerSaleRecordResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellingManagerSaleRecordResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate carrying the GetSellingManagerSaleRecord argument class.
    /// </summary>
    public delegate void GetSellingManagerSaleRecordCompletedEventHandler(object sender, GetSellingManagerSaleRecordCompletedEventArgs e);

    public partial class GetSellingManagerSoldListingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome and stores the array.
        /// </summary>
        internal GetSellingManagerSoldListingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check, then cast of the first element to GetSellingManagerSoldListingsResponseType.
        /// </summary>
        public GetSellingManagerSoldListingsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellingManagerSoldListingsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for GetSellingManagerSoldListings completions.
    /// </summary>
    public delegate void GetSellingManagerSoldListingsCompletedEventHandler(object sender, GetSellingManagerSoldListingsCompletedEventArgs e);

    public partial class GetSellingManagerTemplateAutomationRuleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array without copying.
        /// </summary>
        internal GetSellingManagerTemplateAutomationRuleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Throws on a recorded error or cancellation; otherwise returns results[0] as
        /// GetSellingManagerTemplateAutomationRuleResponseType.
        /// </summary>
        public GetSellingManagerTemplateAutomationRuleResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellingManagerTemplateAutomationRuleResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetSellingManagerTemplateAutomationRule completion event.
    /// </summary>
    public delegate void GetSellingManagerTemplateAutomationRuleCompletedEventHandler(object sender, GetSellingManagerTemplateAutomationRuleCompletedEventArgs e);

    public partial class GetSellingManagerTemplatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and passes the rest to the base.
        /// </summary>
        internal GetSellingManagerTemplatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the first element as GetSellingManagerTemplatesResponseType after the checks.
        /// </summary>
        public GetSellingManagerTemplatesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSellingManagerTemplatesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature carrying the GetSellingManagerTemplates argument class.
    /// </summary>
    public delegate void GetSellingManagerTemplatesCompletedEventHandler(object sender, GetSellingManagerTemplatesCompletedEventArgs e);

    public partial class GetSessionIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference.
        /// </summary>
        internal GetSessionIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: no error, not cancelled, results {sid} returns sid as GetSessionIDResponseType;
        /// cancelled true throws InvalidOperationException instead.
        /// </summary>
        public GetSessionIDResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSessionIDResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetSessionID completions.
    /// </summary>
    public delegate void GetSessionIDCompletedEventHandler(object sender, GetSessionIDCompletedEventArgs e);

    public partial class GetShippingDiscountProfilesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments and keeps the array.
        /// </summary>
        internal GetShippingDiscountProfilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Casts results[0] to GetShippingDiscountProfilesResponseType once
        /// RaiseExceptionIfNecessary passes.
        /// </summary>
        public GetShippingDiscountProfilesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetShippingDiscountProfilesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for the GetShippingDiscountProfiles completion event.
    /// </summary>
    public delegate void GetShippingDiscountProfilesCompletedEventHandler(object sender, GetShippingDiscountProfilesCompletedEventArgs e);

    public partial class GetStoreCategoryUpdateStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array as given.
        /// </summary>
        internal GetStoreCategoryUpdateStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the first element as GetStoreCategoryUpdateStatusResponseType for a call with no
        /// error or cancellation.
        /// </summary>
        public GetStoreCategoryUpdateStatusResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetStoreCategoryUpdateStatusResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate carrying the GetStoreCategoryUpdateStatus argument class.
    /// </summary>
    public delegate void GetStoreCategoryUpdateStatusCompletedEventHandler(object sender, GetStoreCategoryUpdateStatusCompletedEventArgs e);

    public partial class GetStoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results by reference.
        /// </summary>
        internal GetStoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check, then results[0] cast to GetStoreResponseType; a null array throws
        /// NullReferenceException after the check passes.
        /// </summary>
        public GetStoreResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetStoreResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for GetStore completions.
    /// </summary>
    public delegate void GetStoreCompletedEventHandler(object sender, GetStoreCompletedEventArgs e);

    public partial class GetStoreCustomPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState; stores the array.
        /// </summary>
        internal GetStoreCustomPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetStoreCustomPageResponseType after the checks.
        /// </summary>
        public GetStoreCustomPageResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetStoreCustomPageResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetStoreCustomPage completion event.
    /// </summary>
    public delegate void GetStoreCustomPageCompletedEventHandler(object sender, GetStoreCustomPageCompletedEventArgs e);

    public partial class GetStoreOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array for the getter.
        /// </summary>
        internal GetStoreOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception e3 throws TargetInvocationException with InnerException e3; no error
        /// and no cancellation returns results[0] as GetStoreOptionsResponseType.
        /// </summary>
        public GetStoreOptionsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetStoreOptionsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type carrying the GetStoreOptions argument class.
    /// </summary>
    public delegate void GetStoreOptionsCompletedEventHandler(object sender, GetStoreOptionsCompletedEventArgs e);

    public partial class GetStorePreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array and forwards the remaining arguments.
        /// </summary>
        internal GetStorePreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Checks Error, then Cancelled, then casts the first element to
        /// GetStorePreferencesResponseType.
        /// </summary>
        public GetStorePreferencesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetStorePreferencesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetStorePreferences completions.
    /// </summary>
    public delegate void GetStorePreferencesCompletedEventHandler(object sender, GetStorePreferencesCompletedEventArgs e);

    public partial class GetSuggestedCategoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array stored by reference.
        /// </summary>
        internal GetSuggestedCategoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GetSuggestedCategoriesResponseType once no error or cancellation
        /// is found.
        /// </summary>
        public GetSuggestedCategoriesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetSuggestedCategoriesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the GetSuggestedCategories completion event.
    /// </summary>
    public delegate void GetSuggestedCategoriesCompletedEventHandler(object sender, GetSuggestedCategoriesCompletedEventArgs e);

    public partial class GetTaxTableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome to the base and stores the array.
        /// </summary>
        internal GetTaxTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the GetTaxTable argument class; handlers read e.Error and e.Cancelled.
    /// </summary>
    public delegate void GetTaxTableCompletedEventHandler(object sender, GetTaxTableCompletedEventArgs e);

    public partial class GetTokenStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results without checks.
        /// </summary>
        internal GetTokenStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for GetTokenStatus completions.
    /// </summary>
    public delegate void GetTokenStatusCompletedEventHandler(object sender, GetTokenStatusCompletedEventArgs e);

    public partial class GetUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array reference for Result.
        /// </summary>
        internal GetUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {u} with both flags clear returns u as GetUserResponseType; an element
        /// of another type throws InvalidCastException.
        /// </summary>
        public GetUserResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetUserResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for the GetUser completion event.
    /// </summary>
    public delegate void GetUserCompletedEventHandler(object sender, GetUserCompletedEventArgs e);

    public partial class GetUserContactDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState and stores the array.
        /// </summary>
        internal GetUserContactDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature carrying the GetUserContactDetails argument class.
    /// </summary>
    public delegate void GetUserContactDetailsCompletedEventHandler(object sender, GetUserContactDetailsCompletedEventArgs e);

    public partial class GetUserDisputesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array by reference.
        /// </summary>
        internal GetUserDisputesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check first, then results[0] cast to GetUserDisputesResponseType.
        /// </summary>
        public GetUserDisputesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetUserDisputesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GetUserDisputes completions.
    /// </summary>
    public delegate void GetUserDisputesCompletedEventHandler(object sender, GetUserDisputesCompletedEventArgs e);

    public partial class GetUserPreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and forwards the rest to AsyncCompletedEventArgs.
        /// </summary>
        internal GetUserPreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the first element as GetUserPreferencesResponseType for a call that neither
        /// failed nor was cancelled.
        /// </summary>
        public GetUserPreferencesResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GetUserPreferencesResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for the GetUserPreferences completion event.
    /// </summary>
    public delegate void GetUserPreferencesCompletedEventHandler(object sender, GetUserPreferencesCompletedEventArgs e);

    public partial class GetVeROReasonCodeDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome; the array is stored as passed.
        /// </summary>
        internal GetVeROReasonCodeDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the GetVeROReasonCodeDetails argument class.
    /// </summary>
    public delegate void GetVeROReasonCodeDetailsCompletedEventHandler(object sender, GetVeROReasonCodeDetailsCompletedEventArgs e);

    public partial class GetVeROReportStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments unchanged.
        /// </summary>
        internal GetVeROReportStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for GetVeROReportStatus completions.
    /// </summary>
    public delegate void GetVeROReportStatusCompletedEventHandler(object sender, GetVeROReportStatusCompletedEventArgs e);

    public partial class GetWantItNowPostCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference without validation.
        /// </summary>
        internal GetWantItNowPostCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the GetWantItNowPost completion event.
    /// </summary>
    public delegate void GetWantItNowPostCompletedEventHandler(object sender, GetWantItNowPostCompletedEventArgs e);

    public partial class GetWantItNowSearchResultsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and hands the flags and state to the base class.
        /// </summary>
        internal GetWantItNowSearchResultsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type carrying the GetWantItNowSearchResults argument class.
    /// </summary>
    public delegate void GetWantItNowSearchResultsCompletedEventHandler(object sender, GetWantItNowSearchResultsCompletedEventArgs e);

    public partial class GeteBayDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array for the typed getter.
        /// </summary>
        internal GeteBayDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as GeteBayDetailsResponseType after RaiseExceptionIfNecessary.
        /// </summary>
        public GeteBayDetailsResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GeteBayDetailsResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for GeteBayDetails completions.
    /// </summary>
    public delegate void GeteBayDetailsCompletedEventHandler(object sender, GeteBayDetailsCompletedEventArgs e);

    public partial class GeteBayOfficialTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState and keeps the array.
        /// </summary>
        internal GeteBayOfficialTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: no error, not cancelled, results {t} returns t as
        /// GeteBayOfficialTimeResponseType; a recorded error throws before t is read.
        /// </summary>
        public GeteBayOfficialTimeResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((GeteBayOfficialTimeResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the GeteBayOfficialTime completion event.
    /// </summary>
    public delegate void GeteBayOfficialTimeCompletedEventHandler(object sender, GeteBayOfficialTimeCompletedEventArgs e);

    public partial class IssueRefundCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference and forwards the outcome.
        /// </summary>
        internal IssueRefundCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the IssueRefund argument class.
    /// </summary>
    public delegate void IssueRefundCompletedEventHandler(object sender, IssueRefundCompletedEventArgs e);

    public partial class LeaveFeedbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results by reference.
        /// </summary>
        internal LeaveFeedbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check, then the first element cast to LeaveFeedbackResponseType.
        /// </summary>
        public LeaveFeedbackResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((LeaveFeedbackResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for LeaveFeedback completions.
    /// </summary>
    public delegate void LeaveFeedbackCompletedEventHandler(object sender, LeaveFeedbackCompletedEventArgs e);

    public partial class MoveSellingManagerInventoryFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments and stores the array.
        /// </summary>
        internal MoveSellingManagerInventoryFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the MoveSellingManagerInventoryFolder completion event.
    /// </summary>
    public delegate void MoveSellingManagerInventoryFolderCompletedEventHandler(object sender, MoveSellingManagerInventoryFolderCompletedEventArgs e);

    public partial class PlaceOfferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results without checks.
        /// </summary>
        internal PlaceOfferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature carrying the PlaceOffer argument class.
    /// </summary>
    public delegate void PlaceOfferCompletedEventHandler(object sender, PlaceOfferCompletedEventArgs e);

    public partial class RelistFixedPriceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the array and passes the outcome to the base.
        /// </summary>
        internal RelistFixedPriceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for RelistFixedPriceItem completions.
    /// </summary>
    public delegate void RelistFixedPriceItemCompletedEventHandler(object sender, RelistFixedPriceItemCompletedEventArgs e);

    public partial class RelistItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Array stored by reference.
        /// </summary>
        internal RelistItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {rl}, no error, not cancelled returns rl as RelistItemResponseType;
        /// cancelled true throws InvalidOperationException.
        /// </summary>
        public RelistItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((RelistItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for the RelistItem completion event.
    /// </summary>
    public delegate void RelistItemCompletedEventHandler(object sender, RelistItemCompletedEventArgs e);

    public partial class RemoveFromWatchListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState unchanged.
        /// </summary>
        internal RemoveFromWatchListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the RemoveFromWatchList argument class.
    /// </summary>
    public delegate void RemoveFromWatchListCompletedEventHandler(object sender, RemoveFromWatchListCompletedEventArgs e);

    public partial class RespondToBestOfferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference as given.
        /// </summary>
        internal RespondToBestOfferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for RespondToBestOffer completions.
    /// </summary>
    public delegate void RespondToBestOfferCompletedEventHandler(object sender, RespondToBestOfferCompletedEventArgs e);

    public partial class RespondToFeedbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and forwards the remaining arguments.
        /// </summary>
        internal RespondToFeedbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the RespondToFeedback completion event.
    /// </summary>
    public delegate void RespondToFeedbackCompletedEventHandler(object sender, RespondToFeedbackCompletedEventArgs e);

    public partial class RespondToWantItNowPostCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the outcome without validating any argument.
        /// </summary>
        internal RespondToWantItNowPostCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type carrying the RespondToWantItNowPost argument class.
    /// </summary>
    public delegate void RespondToWantItNowPostCompletedEventHandler(object sender, RespondToWantItNowPostCompletedEventArgs e);

    public partial class ReviseCheckoutStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array for Result.
        /// </summary>
        internal ReviseCheckoutStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns results[0] as ReviseCheckoutStatusResponseType after the error and cancellation
        /// checks.
        /// </summary>
        public ReviseCheckoutStatusResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((ReviseCheckoutStatusResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Delegate for ReviseCheckoutStatus completions.
    /// </summary>
    public delegate void ReviseCheckoutStatusCompletedEventHandler(object sender, ReviseCheckoutStatusCompletedEventArgs e);

    public partial class ReviseFixedPriceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array reference and forwards the rest.
        /// </summary>
        internal ReviseFixedPriceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception set throws TargetInvocationException; otherwise results {fp} returns
        /// fp as ReviseFixedPriceItemResponseType.
        /// </summary>
        public ReviseFixedPriceItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((ReviseFixedPriceItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the ReviseFixedPriceItem completion event.
    /// </summary>
    public delegate void ReviseFixedPriceItemCompletedEventHandler(object sender, ReviseFixedPriceItemCompletedEventArgs e);

    public partial class ReviseInventoryStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments and stores the array.
        /// </summary>
        internal ReviseInventoryStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the ReviseInventoryStatus argument class.
    /// </summary>
    public delegate void ReviseInventoryStatusCompletedEventHandler(object sender, ReviseInventoryStatusCompletedEventArgs e);

    public partial class ReviseItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results by reference.
        /// </summary>
        internal ReviseItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check, then the cast of results[0] to ReviseItemResponseType.
        /// </summary>
        public ReviseItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((ReviseItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type for ReviseItem completions.
    /// </summary>
    public delegate void ReviseItemCompletedEventHandler(object sender, ReviseItemCompletedEventArgs e);

    public partial class ReviseMyMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array; exception, flag and state go to the base.
        /// </summary>
        internal ReviseMyMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the ReviseMyMessages completion event.
    /// </summary>
    public delegate void ReviseMyMessagesCompletedEventHandler(object sender, ReviseMyMessagesCompletedEventArgs e);

    public partial class ReviseMyMessagesFoldersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results without copying.
        /// </summary>
        internal ReviseMyMessagesFoldersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature carrying the ReviseMyMessagesFolders argument class.
    /// </summary>
    public delegate void ReviseMyMessagesFoldersCompletedEventHandler(object sender, ReviseMyMessagesFoldersCompletedEventArgs e);

    public partial class ReviseSellingManagerInventoryFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome and keeps the array.
        /// </summary>
        internal ReviseSellingManagerInventoryFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for ReviseSellingManagerInventoryFolder completions.
    /// </summary>
    public delegate void ReviseSellingManagerInventoryFolderCompletedEventHandler(object sender, ReviseSellingManagerInventoryFolderCompletedEventArgs e);

    public partial class ReviseSellingManagerProductCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference as passed.
        /// </summary>
        internal ReviseSellingManagerProductCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for the ReviseSellingManagerProduct completion event.
    /// </summary>
    public delegate void ReviseSellingManagerProductCompletedEventHandler(object sender, ReviseSellingManagerProductCompletedEventArgs e);

    public partial class ReviseSellingManagerSaleRecordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records results and forwards exception, cancelled and userState.
        /// </summary>
        internal ReviseSellingManagerSaleRecordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the ReviseSellingManagerSaleRecord argument class.
    /// </summary>
    public delegate void ReviseSellingManagerSaleRecordCompletedEventHandler(object sender, ReviseSellingManagerSaleRecordCompletedEventArgs e);

    public partial class ReviseSellingManagerTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array and hands the rest to the base.
        /// </summary>
        internal ReviseSellingManagerTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for ReviseSellingManagerTemplate completions.
    /// </summary>
    public delegate void ReviseSellingManagerTemplateCompletedEventHandler(object sender, ReviseSellingManagerTemplateCompletedEventArgs e);

    public partial class RevokeTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results without validation.
        /// </summary>
        internal RevokeTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the RevokeToken completion event.
    /// </summary>
    public delegate void RevokeTokenCompletedEventHandler(object sender, RevokeTokenCompletedEventArgs e);

    public partial class SaveItemToSellingManagerTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments unchanged.
        /// </summary>
        internal SaveItemToSellingManagerTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type carrying the SaveItemToSellingManagerTemplate argument class.
    /// </summary>
    public delegate void SaveItemToSellingManagerTemplateCompletedEventHandler(object sender, SaveItemToSellingManagerTemplateCompletedEventArgs e);

    public partial class SellerReverseDisputeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference.
        /// </summary>
        internal SellerReverseDisputeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for SellerReverseDispute completions.
    /// </summary>
    public delegate void SellerReverseDisputeCompletedEventHandler(object sender, SellerReverseDisputeCompletedEventArgs e);

    public partial class SendInvoiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results for the typed getter.
        /// </summary>
        internal SendInvoiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: no error, not cancelled, results {inv} returns inv as SendInvoiceResponseType;
        /// results of length zero throws IndexOutOfRangeException.
        /// </summary>
        public SendInvoiceResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((SendInvoiceResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the SendInvoice completion event.
    /// </summary>
    public delegate void SendInvoiceCompletedEventHandler(object sender, SendInvoiceCompletedEventArgs e);

    public partial class SetMessagePreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome and stores the array.
        /// </summary>
        internal SetMessagePreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the SetMessagePreferences argument class.
    /// </summary>
    public delegate void SetMessagePreferencesCompletedEventHandler(object sender, SetMessagePreferencesCompletedEventArgs e);

    public partial class SetNotificationPreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results by reference.
        /// </summary>
        internal SetNotificationPreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for SetNotificationPreferences completions.
    /// </summary>
    public delegate void SetNotificationPreferencesCompletedEventHandler(object sender, SetNotificationPreferencesCompletedEventArgs e);

    public partial class SetPictureManagerDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array; the base holds the exception, flag and state.
        /// </summary>
        internal SetPictureManagerDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the SetPictureManagerDetails completion event.
    /// </summary>
    public delegate void SetPictureManagerDetailsCompletedEventHandler(object sender, SetPictureManagerDetailsCompletedEventArgs e);

    public partial class SetPromotionalSaleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState and keeps the array.
        /// </summary>
        internal SetPromotionalSaleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature carrying the SetPromotionalSale argument class.
    /// </summary>
    public delegate void SetPromotionalSaleCompletedEventHandler(object sender, SetPromotionalSaleCompletedEventArgs e);

    public partial class SetPromotionalSaleListingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results without checks.
        /// </summary>
        internal SetPromotionalSaleListingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for SetPromotionalSaleListings completions.
    /// </summary>
    public delegate void SetPromotionalSaleListingsCompletedEventHandler(object sender, SetPromotionalSaleListingsCompletedEventArgs e);

    public partial class SetSellingManagerFeedbackOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the array and passes the outcome to the base.
        /// </summary>
        internal SetSellingManagerFeedbackOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for the SetSellingManagerFeedbackOptions completion event.
    /// </summary>
    public delegate void SetSellingManagerFeedbackOptionsCompletedEventHandler(object sender, SetSellingManagerFeedbackOptionsCompletedEventArgs e);

    public partial class SetSellingManagerItemAutomationRuleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference as given.
        /// </summary>
        internal SetSellingManagerItemAutomationRuleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the SetSellingManagerItemAutomationRule argument class.
    /// </summary>
    public delegate void SetSellingManagerItemAutomationRuleCompletedEventHandler(object sender, SetSellingManagerItemAutomationRuleCompletedEventArgs e);

    public partial class SetSellingManagerTemplateAutomationRuleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments unchanged.
        /// </summary>
        internal SetSellingManagerTemplateAutomationRuleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for SetSellingManagerTemplateAutomationRule completions.
    /// </summary>
    public delegate void SetSellingManagerTemplateAutomationRuleCompletedEventHandler(object sender, SetSellingManagerTemplateAutomationRuleCompletedEventArgs e);

    public partial class SetShippingDiscountProfilesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results and hands the rest to AsyncCompletedEventArgs.
        /// </summary>
        internal SetShippingDiscountProfilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the SetShippingDiscountProfiles completion event.
    /// </summary>
    public delegate void SetShippingDiscountProfilesCompletedEventHandler(object sender, SetShippingDiscountProfilesCompletedEventArgs e);

    public partial class SetStoreCategoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array by reference.
        /// </summary>
        internal SetStoreCategoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type carrying the SetStoreCategories argument class.
    /// </summary>
    public delegate void SetStoreCategoriesCompletedEventHandler(object sender, SetStoreCategoriesCompletedEventArgs e);

    public partial class SetStoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records results and forwards the outcome.
        /// </summary>
        internal SetStoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for SetStore completions.
    /// </summary>
    public delegate void SetStoreCompletedEventHandler(object sender, SetStoreCompletedEventArgs e);

    public partial class SetStoreCustomPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array without validation.
        /// </summary>
        internal SetStoreCustomPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for the SetStoreCustomPage completion event.
    /// </summary>
    public delegate void SetStoreCustomPageCompletedEventHandler(object sender, SetStoreCustomPageCompletedEventArgs e);

    public partial class SetStorePreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards exception, cancelled and userState; keeps the array.
        /// </summary>
        internal SetStorePreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the SetStorePreferences argument class.
    /// </summary>
    public delegate void SetStorePreferencesCompletedEventHandler(object sender, SetStorePreferencesCompletedEventArgs e);

    public partial class SetTaxTableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results as passed.
        /// </summary>
        internal SetTaxTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for SetTaxTable completions.
    /// </summary>
    public delegate void SetTaxTableCompletedEventHandler(object sender, SetTaxTableCompletedEventArgs e);

    public partial class SetUserNotesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array and forwards the rest.
        /// </summary>
        internal SetUserNotesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the SetUserNotes completion event.
    /// </summary>
    public delegate void SetUserNotesCompletedEventHandler(object sender, SetUserNotesCompletedEventArgs e);

    public partial class SetUserPreferencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference.
        /// </summary>
        internal SetUserPreferencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature carrying the SetUserPreferences argument class.
    /// </summary>
    public delegate void SetUserPreferencesCompletedEventHandler(object sender, SetUserPreferencesCompletedEventArgs e);

    public partial class UploadSiteHostedPicturesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the outcome to the base and stores the array.
        /// </summary>
        internal UploadSiteHostedPicturesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for UploadSiteHostedPictures completions.
    /// </summary>
    public delegate void UploadSiteHostedPicturesCompletedEventHandler(object sender, UploadSiteHostedPicturesCompletedEventArgs e);

    public partial class ValidateChallengeInputCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores results without checks.
        /// </summary>
        internal ValidateChallengeInputCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler type for the ValidateChallengeInput completion event.
    /// </summary>
    public delegate void ValidateChallengeInputCompletedEventHandler(object sender, ValidateChallengeInputCompletedEventArgs e);

    public partial class ValidateTestUserRegistrationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps the array; exception, flag and state go to the base.
        /// </summary>
        internal ValidateTestUserRegistrationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate carrying the ValidateTestUserRegistration argument class.
    /// </summary>
    public delegate void ValidateTestUserRegistrationCompletedEventHandler(object sender, ValidateTestUserRegistrationCompletedEventArgs e);

    public partial class VeROReportItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Forwards the three base arguments and stores the array.
        /// </summary>
        internal VeROReportItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Handler signature for VeROReportItems completions.
    /// </summary>
    public delegate void VeROReportItemsCompletedEventHandler(object sender, VeROReportItemsCompletedEventArgs e);

    public partial class VerifyAddFixedPriceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array reference as given.
        /// </summary>
        internal VerifyAddFixedPriceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for the VerifyAddFixedPriceItem completion event.
    /// </summary>
    public delegate void VerifyAddFixedPriceItemCompletedEventHandler(object sender, VerifyAddFixedPriceItemCompletedEventArgs e);

    public partial class VerifyAddItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results for the typed getter.
        /// </summary>
        internal VerifyAddItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Base check, then results[0] cast to VerifyAddItemResponseType; a recorded cancellation
        /// throws InvalidOperationException before the cast.
        /// </summary>
        public VerifyAddItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((VerifyAddItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler type carrying the VerifyAddItem argument class.
    /// </summary>
    public delegate void VerifyAddItemCompletedEventHandler(object sender, VerifyAddItemCompletedEventArgs e);

    public partial class VerifyAddSecondChanceItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Records the array and forwards the outcome.
        /// </summary>
        internal VerifyAddSecondChanceItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
    }

    /// <summary>
    /// Delegate for VerifyAddSecondChanceItem completions.
    /// </summary>
    public delegate void VerifyAddSecondChanceItemCompletedEventHandler(object sender, VerifyAddSecondChanceItemCompletedEventArgs e);

    public partial class VerifyRelistItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Stores the array by reference for Result.
        /// </summary>
        internal VerifyRelistItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: exception null, cancelled false, results {v} returns v as
        /// VerifyRelistItemResponseType. A non-null exception throws TargetInvocationException
        /// wrapping it, whatever results holds.
        /// </summary>
        public VerifyRelistItemResponseType Result { get { this.RaiseExceptionIfNecessary(); return ((VerifyRelistItemResponseType)(this.results[0])); } }
    }

    /// <summary>
    /// Handler signature for the VerifyRelistItem completion event; e.Result gives the typed
    /// response once the call has neither failed nor been cancelled.
    /// </summary>
    public delegate void VerifyRelistItemCompletedEventHandler(object sender, VerifyRelistItemCompletedEventArgs e);

}
