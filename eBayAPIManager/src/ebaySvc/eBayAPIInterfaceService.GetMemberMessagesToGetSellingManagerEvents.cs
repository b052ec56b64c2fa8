namespace eBayAPIManager.ebaySvc {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Null means no handler is subscribed. This field and the ones below are written only
        /// through the event accessors, which replace the whole delegate atomically and never
        /// mutate it.
        /// </summary>
        private GetMemberMessagesCompletedEventHandler GetMemberMessagesCompletedEvent;
        
        private GetMessagePreferencesCompletedEventHandler GetMessagePreferencesCompletedEvent;
        
        private GetMyMessagesCompletedEventHandler GetMyMessagesCompletedEvent;
        
        private GetMyeBayBuyingCompletedEventHandler GetMyeBayBuyingCompletedEvent;
        
        private GetMyeBayRemindersCompletedEventHandler GetMyeBayRemindersCompletedEvent;
        
        private GetMyeBaySellingCompletedEventHandler GetMyeBaySellingCompletedEvent;
        
        private GetNotificationPreferencesCompletedEventHandler GetNotificationPreferencesCompletedEvent;
        
        private GetNotificationsUsageCompletedEventHandler GetNotificationsUsageCompletedEvent;
        
        private GetOrderTransactionsCompletedEventHandler GetOrderTransactionsCompletedEvent;
        
        private GetOrdersCompletedEventHandler GetOrdersCompletedEvent;
        
        private GetPictureManagerDetailsCompletedEventHandler GetPictureManagerDetailsCompletedEvent;
        
        private GetPictureManagerOptionsCompletedEventHandler GetPictureManagerOptionsCompletedEvent;
        
        private GetProductFamilyMembersCompletedEventHandler GetProductFamilyMembersCompletedEvent;
        
        private GetProductFinderCompletedEventHandler GetProductFinderCompletedEvent;
        
        private GetProductFinderXSLCompletedEventHandler GetProductFinderXSLCompletedEvent;
        
        private GetProductSearchPageCompletedEventHandler GetProductSearchPageCompletedEvent;
        
        private GetProductSearchResultsCompletedEventHandler GetProductSearchResultsCompletedEvent;
        
        private GetProductSellingPagesCompletedEventHandler GetProductSellingPagesCompletedEvent;
        
        private GetPromotionRulesCompletedEventHandler GetPromotionRulesCompletedEvent;
        
        private GetPromotionalSaleDetailsCompletedEventHandler GetPromotionalSaleDetailsCompletedEvent;
        
        private GetSellerDashboardCompletedEventHandler GetSellerDashboardCompletedEvent;
        
        private GetSellerEventsCompletedEventHandler GetSellerEventsCompletedEvent;
        
        private GetSellerListCompletedEventHandler GetSellerListCompletedEvent;
        
        private GetSellerPaymentsCompletedEventHandler GetSellerPaymentsCompletedEvent;
        
        private GetSellerTransactionsCompletedEventHandler GetSellerTransactionsCompletedEvent;
        
        private GetSellingManagerAlertsCompletedEventHandler GetSellingManagerAlertsCompletedEvent;
        
        private GetSellingManagerEmailLogCompletedEventHandler GetSellingManagerEmailLogCompletedEvent;
        
        /// <summary>
        /// Subscriptions for GetMemberMessagesCompleted live in GetMemberMessagesCompletedEvent and
        /// are updated without a lock. Each add or remove builds a new delegate and installs it
        /// with a compare-and-swap retry loop, so subscribers on different threads cannot overwrite
        /// each other.
        /// </summary>
        public event GetMemberMessagesCompletedEventHandler GetMemberMessagesCompleted {
            add {
                // Unsynchronised read of the current list. It may be stale by the time it is used,
                // which the CompareExchange below detects.
                GetMemberMessagesCompletedEventHandler h = this.GetMemberMessagesCompletedEvent;
                GetMemberMessagesCompletedEventHandler h2;
                // The loop ends only once a single CompareExchange has swapped in the list built
                // from the value it read. The exit test casts both sides to object so it compares
                // references. Delegate equality compares invocation lists, so an equal but
                // distinct instance would end the loop even though the swap did not happen.
                do {
                    // h2 keeps the exact instance the new list is derived from, because h is
                    // overwritten by the CompareExchange result.
                    h2 = h;
                    // Combine appends value to the end of h2's invocation list and returns a new
                    // delegate. h2 itself is never modified, so a thread already invoking the old
                    // list is unaffected. When the field is null the result is value alone; when
                    // value is null the result is h2, and the same instance is written back.
                    // Adding a handler that is already present adds it again, so it runs twice.
                    GetMemberMessagesCompletedEventHandler h3 = ((GetMemberMessagesCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    // Publishes h3 only if the field still holds h2, the snapshot the new list was
                    // built from. CompareExchange returns whatever the field held at that moment.
                    // If another thread subscribed or unsubscribed in between, that value differs
                    // from h2, so nothing is written and the loop rebuilds from the newer list.
                    // Neither change is lost.
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMemberMessagesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Unsubscribing mirrors add. A handler added twice needs two removals before it stops
            // being called.
            remove {
                GetMemberMessagesCompletedEventHandler h = this.GetMemberMessagesCompletedEvent;
                GetMemberMessagesCompletedEventHandler h2;
                do {
                    h2 = h;
                    // Remove takes the last occurrence of value's invocation list out of h2 and
                    // returns a new delegate. If value is null or not subscribed, the result is h2
                    // unchanged. Removing the only remaining handler yields null, so the field
                    // goes back to null once every handler is gone.
                    GetMemberMessagesCompletedEventHandler h3 = ((GetMemberMessagesCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    // Same retry rule as in add: the removal is applied only against the exact
                    // list it was computed from.
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMemberMessagesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Same lock-free add and remove scheme as GetMemberMessagesCompleted, applied to
        /// GetMessagePreferencesCompletedEvent.
        /// </summary>
        public event GetMessagePreferencesCompletedEventHandler GetMessagePreferencesCompleted {
            add {
                GetMessagePreferencesCompletedEventHandler h = this.GetMessagePreferencesCompletedEvent;
                GetMessagePreferencesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMessagePreferencesCompletedEventHandler h3 = ((GetMessagePreferencesCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMessagePreferencesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetMessagePreferencesCompletedEventHandler h = this.GetMessagePreferencesCompletedEvent;
                GetMessagePreferencesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMessagePreferencesCompletedEventHandler h3 = ((GetMessagePreferencesCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMessagePreferencesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by GetMyMessagesCompletedEvent.
        /// </summary>
        public event GetMyMessagesCompletedEventHandler GetMyMessagesCompleted {
            add {
                GetMyMessagesCompletedEventHandler h = this.GetMyMessagesCompletedEvent;
                GetMyMessagesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyMessagesCompletedEventHandler h3 = ((GetMyMessagesCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyMessagesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetMyMessagesCompletedEventHandler h = this.GetMyMessagesCompletedEvent;
                GetMyMessagesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyMessagesCompletedEventHandler h3 = ((GetMyMessagesCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyMessagesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetMyeBayBuyingCompletedEvent.
        /// </summary>
        public event GetMyeBayBuyingCompletedEventHandler GetMyeBayBuyingCompleted {
            add {
                GetMyeBayBuyingCompletedEventHandler h = this.GetMyeBayBuyingCompletedEvent;
                GetMyeBayBuyingCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyeBayBuyingCompletedEventHandler h3 = ((GetMyeBayBuyingCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyeBayBuyingCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetMyeBayBuyingCompletedEventHandler h = this.GetMyeBayBuyingCompletedEvent;
                GetMyeBayBuyingCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyeBayBuyingCompletedEventHandler h3 = ((GetMyeBayBuyingCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyeBayBuyingCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetMyeBayRemindersCompletedEvent.
        /// </summary>
        public event GetMyeBayRemindersCompletedEventHandler GetMyeBayRemindersCompleted {
            add {
                GetMyeBayRemindersCompletedEventHandler h = this.GetMyeBayRemindersCompletedEvent;
                GetMyeBayRemindersCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyeBayRemindersCompletedEventHandler h3 = ((GetMyeBayRemindersCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyeBayRemindersCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetMyeBayRemindersCompletedEventHandler h = this.GetMyeBayRemindersCompletedEvent;
                GetMyeBayRemindersCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyeBayRemindersCompletedEventHandler h3 = ((GetMyeBayRemindersCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyeBayRemindersCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetMyeBaySellingCompletedEvent.
        /// </summary>
        public event GetMyeBaySellingCompletedEventHandler GetMyeBaySellingCompleted {
            add {
                GetMyeBaySellingCompletedEventHandler h = this.GetMyeBaySellingCompletedEvent;
                GetMyeBaySellingCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyeBaySellingCompletedEventHandler h3 = ((GetMyeBaySellingCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyeBaySellingCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetMyeBaySellingCompletedEventHandler h = this.GetMyeBaySellingCompletedEvent;
                GetMyeBaySellingCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetMyeBaySellingCompletedEventHandler h3 = ((GetMyeBaySellingCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetMyeBaySellingCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetNotificationPreferencesCompletedEvent.
        /// </summary>
        public event GetNotificationPreferencesCompletedEventHandler GetNotificationPreferencesCompleted {
            add {
                GetNotificationPreferencesCompletedEventHandler h = this.GetNotificationPreferencesCompletedEvent;
                GetNotificationPreferencesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetNotificationPreferencesCompletedEventHandler h3 = ((GetNotificationPreferencesCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetNotificationPreferencesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetNotificationPreferencesCompletedEventHandler h = this.GetNotificationPreferencesCompletedEvent;
                GetNotificationPreferencesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetNotificationPreferencesCompletedEventHandler h3 = ((GetNotificationPreferencesCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetNotificationPreferencesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetNotificationsUsageCompletedEvent.
        /// </summary>
        public event GetNotificationsUsageCompletedEventHandler GetNotificationsUsageCompleted {
            add {
                GetNotificationsUsageCompletedEventHandler h = this.GetNotificationsUsageCompletedEvent;
                GetNotificationsUsageCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetNotificationsUsageCompletedEventHandler h3 = ((GetNotificationsUsageCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetNotificationsUsageCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetNotificationsUsageCompletedEventHandler h = this.GetNotificationsUsageCompletedEvent;
                GetNotificationsUsageCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetNotificationsUsageCompletedEventHandler h3 = ((GetNotificationsUsageCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetNotificationsUsageCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetOrderTransactionsCompletedEvent.
        /// </summary>
        public event GetOrderTransactionsCompletedEventHandler GetOrderTransactionsCompleted {
            add {
                GetOrderTransactionsCompletedEventHandler h = this.GetOrderTransactionsCompletedEvent;
                GetOrderTransactionsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetOrderTransactionsCompletedEventHandler h3 = ((GetOrderTransactionsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetOrderTransactionsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetOrderTransactionsCompletedEventHandler h = this.GetOrderTransactionsCompletedEvent;
                GetOrderTransactionsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetOrderTransactionsCompletedEventHandler h3 = ((GetOrderTransactionsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetOrderTransactionsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by GetOrdersCompletedEvent.
        /// </summary>
        public event GetOrdersCompletedEventHandler GetOrdersCompleted {
            add {
                GetOrdersCompletedEventHandler h = this.GetOrdersCompletedEvent;
                GetOrdersCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetOrdersCompletedEventHandler h3 = ((GetOrdersCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetOrdersCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetOrdersCompletedEventHandler h = this.GetOrdersCompletedEvent;
                GetOrdersCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetOrdersCompletedEventHandler h3 = ((GetOrdersCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetOrdersCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetPictureManagerDetailsCompletedEvent.
        /// </summary>
        public event GetPictureManagerDetailsCompletedEventHandler GetPictureManagerDetailsCompleted {
            add {
                GetPictureManagerDetailsCompletedEventHandler h = this.GetPictureManagerDetailsCompletedEvent;
                GetPictureManagerDetailsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPictureManagerDetailsCompletedEventHandler h3 = ((GetPictureManagerDetailsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPictureManagerDetailsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetPictureManagerDetailsCompletedEventHandler h = this.GetPictureManagerDetailsCompletedEvent;
                GetPictureManagerDetailsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPictureManagerDetailsCompletedEventHandler h3 = ((GetPictureManagerDetailsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPictureManagerDetailsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetPictureManagerOptionsCompletedEvent.
        /// </summary>
        public event GetPictureManagerOptionsCompletedEventHandler GetPictureManagerOptionsCompleted {
            add {
                GetPictureManagerOptionsCompletedEventHandler h = this.GetPictureManagerOptionsCompletedEvent;
                GetPictureManagerOptionsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPictureManagerOptionsCompletedEventHandler h3 = ((GetPictureManagerOptionsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPictureManagerOptionsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetPictureManagerOptionsCompletedEventHandler h = this.GetPictureManagerOptionsCompletedEvent;
                GetPictureManagerOptionsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPictureManagerOptionsCompletedEventHandler h3 = ((GetPictureManagerOptionsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPictureManagerOptionsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetProductFamilyMembersCompletedEvent.
        /// </summary>
        public event GetProductFamilyMembersCompletedEventHandler GetProductFamilyMembersCompleted {
            add {
                GetProductFamilyMembersCompletedEventHandler h = this.GetProductFamilyMembersCompletedEvent;
                GetProductFamilyMembersCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductFamilyMembersCompletedEventHandler h3 = ((GetProductFamilyMembersCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductFamilyMembersCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetProductFamilyMembersCompletedEventHandler h = this.GetProductFamilyMembersCompletedEvent;
                GetProductFamilyMembersCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductFamilyMembersCompletedEventHandler h3 = ((GetProductFamilyMembersCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductFamilyMembersCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetProductFinderCompletedEvent.
        /// </summary>
        public event GetProductFinderCompletedEventHandler GetProductFinderCompleted {
            add {
                GetProductFinderCompletedEventHandler h = this.GetProductFinderCompletedEvent;
                GetProductFinderCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductFinderCompletedEventHandler h3 = ((GetProductFinderCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductFinderCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetProductFinderCompletedEventHandler h = this.GetProductFinderCompletedEvent;
                GetProductFinderCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductFinderCompletedEventHandler h3 = ((GetProductFinderCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductFinderCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetProductFinderXSLCompletedEvent.
        /// </summary>
        public event GetProductFinderXSLCompletedEventHandler GetProductFinderXSLCompleted {
            add {
                GetProductFinderXSLCompletedEventHandler h = this.GetProductFinderXSLCompletedEvent;
                GetProductFinderXSLCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductFinderXSLCompletedEventHandler h3 = ((GetProductFinderXSLCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductFinderXSLCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetProductFinderXSLCompletedEventHandler h = this.GetProductFinderXSLCompletedEvent;
                GetProductFinderXSLCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductFinderXSLCompletedEventHandler h3 = ((GetProductFinderXSLCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductFinderXSLCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetProductSearchPageCompletedEvent.
        /// </summary>
        public event GetProductSearchPageCompletedEventHandler GetProductSearchPageCompleted {
            add {
                GetProductSearchPageCompletedEventHandler h = this.GetProductSearchPageCompletedEvent;
                GetProductSearchPageCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductSearchPageCompletedEventHandler h3 = ((GetProductSearchPageCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductSearchPageCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetProductSearchPageCompletedEventHandler h = this.GetProductSearchPageCompletedEvent;
                GetProductSearchPageCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductSearchPageCompletedEventHandler h3 = ((GetProductSearchPageCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductSearchPageCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetProductSearchResultsCompletedEvent.
        /// </summary>
        public event GetProductSearchResultsCompletedEventHandler GetProductSearchResultsCompleted {
            add {
                GetProductSearchResultsCompletedEventHandler h = this.GetProductSearchResultsCompletedEvent;
                GetProductSearchResultsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductSearchResultsCompletedEventHandler h3 = ((GetProductSearchResultsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductSearchResultsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetProductSearchResultsCompletedEventHandler h = this.GetProductSearchResultsCompletedEvent;
                GetProductSearchResultsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductSearchResultsCompletedEventHandler h3 = ((GetProductSearchResultsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductSearchResultsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetProductSellingPagesCompletedEvent.
        /// </summary>
        public event GetProductSellingPagesCompletedEventHandler GetProductSellingPagesCompleted {
            add {
                GetProductSellingPagesCompletedEventHandler h = this.GetProductSellingPagesCompletedEvent;
                GetProductSellingPagesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductSellingPagesCompletedEventHandler h3 = ((GetProductSellingPagesCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductSellingPagesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetProductSellingPagesCompletedEventHandler h = this.GetProductSellingPagesCompletedEvent;
                GetProductSellingPagesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetProductSellingPagesCompletedEventHandler h3 = ((GetProductSellingPagesCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetProductSellingPagesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetPromotionRulesCompletedEvent.
        /// </summary>
        public event GetPromotionRulesCompletedEventHandler GetPromotionRulesCompleted {
            add {
                GetPromotionRulesCompletedEventHandler h = this.GetPromotionRulesCompletedEvent;
                GetPromotionRulesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPromotionRulesCompletedEventHandler h3 = ((GetPromotionRulesCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPromotionRulesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetPromotionRulesCompletedEventHandler h = this.GetPromotionRulesCompletedEvent;
                GetPromotionRulesCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPromotionRulesCompletedEventHandler h3 = ((GetPromotionRulesCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPromotionRulesCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetPromotionalSaleDetailsCompletedEvent.
        /// </summary>
        public event GetPromotionalSaleDetailsCompletedEventHandler GetPromotionalSaleDetailsCompleted {
            add {
                GetPromotionalSaleDetailsCompletedEventHandler h = this.GetPromotionalSaleDetailsCompletedEvent;
                GetPromotionalSaleDetailsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPromotionalSaleDetailsCompletedEventHandler h3 = ((GetPromotionalSaleDetailsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPromotionalSaleDetailsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetPromotionalSaleDetailsCompletedEventHandler h = this.GetPromotionalSaleDetailsCompletedEvent;
                GetPromotionalSaleDetailsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetPromotionalSaleDetailsCompletedEventHandler h3 = ((GetPromotionalSaleDetailsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetPromotionalSaleDetailsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetSellerDashboardCompletedEvent.
        /// </summary>
        public event GetSellerDashboardCompletedEventHandler GetSellerDashboardCompleted {
            add {
                GetSellerDashboardCompletedEventHandler h = this.GetSellerDashboardCompletedEvent;
                GetSellerDashboardCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerDashboardCompletedEventHandler h3 = ((GetSellerDashboardCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerDashboardCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetSellerDashboardCompletedEventHandler h = this.GetSellerDashboardCompletedEvent;
                GetSellerDashboardCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerDashboardCompletedEventHandler h3 = ((GetSellerDashboardCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerDashboardCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetSellerEventsCompletedEvent.
        /// </summary>
        public event GetSellerEventsCompletedEventHandler GetSellerEventsCompleted {
            add {
                GetSellerEventsCompletedEventHandler h = this.GetSellerEventsCompletedEvent;
                GetSellerEventsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerEventsCompletedEventHandler h3 = ((GetSellerEventsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerEventsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetSellerEventsCompletedEventHandler h = this.GetSellerEventsCompletedEvent;
                GetSellerEventsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerEventsCompletedEventHandler h3 = ((GetSellerEventsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerEventsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by GetSellerListCompletedEvent.
        /// </summary>
        public event GetSellerListCompletedEventHandler GetSellerListCompleted {
            add {
                GetSellerListCompletedEventHandler h = this.GetSellerListCompletedEvent;
                GetSellerListCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerListCompletedEventHandler h3 = ((GetSellerListCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerListCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetSellerListCompletedEventHandler h = this.GetSellerListCompletedEvent;
                GetSellerListCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerListCompletedEventHandler h3 = ((GetSellerListCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerListCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetSellerPaymentsCompletedEvent.
        /// </summary>
        public event GetSellerPaymentsCompletedEventHandler GetSellerPaymentsCompleted {
            add {
                GetSellerPaymentsCompletedEventHandler h = this.GetSellerPaymentsCompletedEvent;
                GetSellerPaymentsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerPaymentsCompletedEventHandler h3 = ((GetSellerPaymentsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerPaymentsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetSellerPaymentsCompletedEventHandler h = this.GetSellerPaymentsCompletedEvent;
                GetSellerPaymentsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerPaymentsCompletedEventHandler h3 = ((GetSellerPaymentsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerPaymentsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetSellerTransactionsCompletedEvent.
        /// </summary>
        public event GetSellerTransactionsCompletedEventHandler GetSellerTransactionsCompleted {
            add {
                GetSellerTransactionsCompletedEventHandler h = this.GetSellerTransactionsCompletedEvent;
                GetSellerTransactionsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerTransactionsCompletedEventHandler h3 = ((GetSellerTransactionsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerTransactionsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Only the last occurrence of a duplicated handler is removed per call.
            remove {
                GetSellerTransactionsCompletedEventHandler h = this.GetSellerTransactionsCompletedEvent;
                GetSellerTransactionsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellerTransactionsCompletedEventHandler h3 = ((GetSellerTransactionsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellerTransactionsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetSellingManagerAlertsCompletedEvent.
        /// </summary>
        public event GetSellingManagerAlertsCompletedEventHandler GetSellingManagerAlertsCompleted {
            add {
                GetSellingManagerAlertsCompletedEventHandler h = this.GetSellingManagerAlertsCompletedEvent;
                GetSellingManagerAlertsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellingManagerAlertsCompletedEventHandler h3 = ((GetSellingManagerAlertsCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellingManagerAlertsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing a handler that is null or not subscribed leaves the list unchanged.
            remove {
                GetSellingManagerAlertsCompletedEventHandler h = this.GetSellingManagerAlertsCompletedEvent;
                GetSellingManagerAlertsCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellingManagerAlertsCompletedEventHandler h3 = ((GetSellingManagerAlertsCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellingManagerAlertsCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop, backed by
        /// GetSellingManagerEmailLogCompletedEvent.
        /// </summary>
        public event GetSellingManagerEmailLogCompletedEventHandler GetSellingManagerEmailLogCompleted {
            add {
                GetSellingManagerEmailLogCompletedEventHandler h = this.GetSellingManagerEmailLogCompletedEvent;
                GetSellingManagerEmailLogCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellingManagerEmailLogCompletedEventHandler h3 = ((GetSellingManagerEmailLogCompletedEventHandler)(System.Delegate.Combine(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellingManagerEmailLogCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
            // Removing the last handler sets the field back to null.
            remove {
                GetSellingManagerEmailLogCompletedEventHandler h = this.GetSellingManagerEmailLogCompletedEvent;
                GetSellingManagerEmailLogCompletedEventHandler h2;
                do {
                    h2 = h;
                    GetSellingManagerEmailLogCompletedEventHandler h3 = ((GetSellingManagerEmailLogCompletedEventHandler)(System.Delegate.Remove(h2, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.GetSellingManagerEmailLogCompletedEvent, h3, h2);
                }
                while ((object)h != (object)h2);
            }
        }
    }
}
