/*
 * Lets callers subscribe to completion events on the SOAP client eBayAPIInterfaceService, one
 * event per web-service operation from GeteBayOfficialTime through SetMessagePreferences, listed
 * in alphabetical order of operation name. Each event has explicit add and remove accessors that
 * apply += and -= to its own backing member instead of compiler-generated storage. The members
 * follow letter order, from ey and ez through fa to fx, one per event, and no two events here
 * share a member. This code only registers and unregisters handlers and raises none of them.
 */
namespace eBayAPIManager.ebaySvc {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GeteBayOfficialTimeCompletedEventHandler GeteBayOfficialTimeCompleted {
            // Subscribing applies += to ey and unsubscribing applies -= to the same member; both
            // accessors must name one member, or handlers could be added but never removed.
            add { this.ey += value; }
            remove { this.ey -= value; }
        }
        
        /// <remarks/>
        public event IssueRefundCompletedEventHandler IssueRefundCompleted {
            // IssueRefundCompleted takes ez, the next member after the one
            // GeteBayOfficialTimeCompleted uses.
            add { this.ez += value; }
            remove { this.ez -= value; }
        }
        
        /// <remarks/>
        public event LeaveFeedbackCompletedEventHandler LeaveFeedbackCompleted {
            // After ez the run rolls over to fa, so an event's member cannot be worked out from
            // its name. To find it, read the event's accessors.
            add { this.fa += value; }
            remove { this.fa -= value; }
        }
        
        /// <remarks/>
        public event MoveSellingManagerInventoryFolderCompletedEventHandler MoveSellingManagerInventoryFolderCompleted {
            add { this.fb += value; }
            remove { this.fb -= value; }
        }
        
        /// <remarks/>
        public event PlaceOfferCompletedEventHandler PlaceOfferCompleted {
            add { this.fc += value; }
            remove { this.fc -= value; }
        }
        
        /// <remarks/>
        public event RelistFixedPriceItemCompletedEventHandler RelistFixedPriceItemCompleted {
            add { this.fd += value; }
            remove { this.fd -= value; }
        }
        
        /// <remarks/>
        public event RelistItemCompletedEventHandler RelistItemCompleted {
            // RelistItemCompleted and RelistFixedPriceItemCompleted have similar names but keep
            // their handlers apart, in fe and fd.
            add { this.fe += value; }
            remove { this.fe -= value; }
        }
        
        /// <remarks/>
        public event RemoveFromWatchListCompletedEventHandler RemoveFromWatchListCompleted {
            add { this.ff += value; }
            remove { this.ff -= value; }
        }
        
        /// <remarks/>
        public event RespondToBestOfferCompletedEventHandler RespondToBestOfferCompleted {
            add { this.fg += value; }
            remove { this.fg -= value; }
        }
        
        /// <remarks/>
        public event RespondToFeedbackCompletedEventHandler RespondToFeedbackCompleted {
            add { this.fh += value; }
            remove { this.fh -= value; }
        }
        
        /// <remarks/>
        public event RespondToWantItNowPostCompletedEventHandler RespondToWantItNowPostCompleted {
            add { this.fi += value; }
            remove { this.fi -= value; }
        }
        
        /// <remarks/>
        public event ReviseCheckoutStatusCompletedEventHandler ReviseCheckoutStatusCompleted {
            add { this.fj += value; }
            remove { this.fj -= value; }
        }
        
        /// <remarks/>
        public event ReviseFixedPriceItemCompletedEventHandler ReviseFixedPriceItemCompleted {
            add { this.fk += value; }
            remove { this.fk -= value; }
        }
        
        /// <remarks/>
        public event ReviseInventoryStatusCompletedEventHandler ReviseInventoryStatusCompleted {
            add { this.fl += value; }
            remove { this.fl -= value; }
        }
        
        /// <remarks/>
        public event ReviseItemCompletedEventHandler ReviseItemCompleted {
            add { this.fm += value; }
            remove { this.fm -= value; }
        }
        
        /// <remarks/>
        public event ReviseMyMessagesCompletedEventHandler ReviseMyMessagesCompleted {
            // ReviseMyMessagesCompleted uses fn while the similarly named
            // ReviseMyMessagesFoldersCompleted below uses fo. Swapping them would send handlers
            // for one operation to the other's member.
            add { this.fn += value; }
            remove { this.fn -= value; }
        }
        
        /// <remarks/>
        public event ReviseMyMessagesFoldersCompletedEventHandler ReviseMyMessagesFoldersCompleted {
            add { this.fo += value; }
            remove { this.fo -= value; }
        }
        
        /// <remarks/>
        public event ReviseSellingManagerInventoryFolderCompletedEventHandler ReviseSellingManagerInventoryFolderCompleted {
            // The four Selling Manager revise events, from here to
            // ReviseSellingManagerTemplateCompleted, take fp, fq, fr and fs in that order.
            add { this.fp += value; }
            remove { this.fp -= value; }
        }
        
        /// <remarks/>
        public event ReviseSellingManagerProductCompletedEventHandler ReviseSellingManagerProductCompleted {
            add { this.fq += value; }
            remove { this.fq -= value; }
        }
        
        /// <remarks/>
        public event ReviseSellingManagerSaleRecordCompletedEventHandler ReviseSellingManagerSaleRecordCompleted {
            add { this.fr += value; }
            remove { this.fr -= value; }
        }
        
        /// <remarks/>
        public event ReviseSellingManagerTemplateCompletedEventHandler ReviseSellingManagerTemplateCompleted {
            add { this.fs += value; }
            remove { this.fs -= value; }
        }
        
        /// <remarks/>
        public event RevokeTokenCompletedEventHandler RevokeTokenCompleted {
            // RevokeTokenCompleted uses ft. Removing a handler here touches only ft and leaves
            // subscribers of every other event in place.
            add { this.ft += value; }
            remove { this.ft -= value; }
        }
        
        /// <remarks/>
        public event SaveItemToSellingManagerTemplateCompletedEventHandler SaveItemToSellingManagerTemplateCompleted {
            add { this.fu += value; }
            remove { this.fu -= value; }
        }
        
        /// <remarks/>
        public event SellerReverseDisputeCompletedEventHandler SellerReverseDisputeCompleted {
            add { this.fv += value; }
            remove { this.fv -= value; }
        }
        
        /// <remarks/>
        public event SendInvoiceCompletedEventHandler SendInvoiceCompleted {
            add { this.fw += value; }
            remove { this.fw -= value; }
        }
        
        /// <remarks/>
        public event SetMessagePreferencesCompletedEventHandler SetMessagePreferencesCompleted {
            // SetMessagePreferencesCompleted is the last event here and uses fx, the final member
            // of the run that began at ey.
            add { this.fx += value; }
            remove { this.fx -= value; }
        }
    }
}
