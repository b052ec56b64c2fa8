/*
 * Keeps the subscriber lists for twenty-six events of the eBayAPIInterfaceService SOAP client,
 * each held as one immutable delegate in its own backing field, au through bt. Every add and
 * remove accessor follows the same lock-free pattern. It reads the field, builds a new delegate
 * with Delegate.Combine or Delegate.Remove, and stores it with Interlocked.CompareExchange only if
 * the field still holds the value that was read, retrying otherwise. Concurrent += and -= calls
 * made through these accessors therefore do not overwrite each other. No existing delegate is
 * changed in place, so anyone holding an earlier list keeps a consistent one.
 */
namespace eBayAPIManager.ebaySvc {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscribers use += and -= as with any event; each call runs one of the accessors below,
        /// which read and replace the delegate held in au.
        /// </summary>
        public event AddItemsCompletedEventHandler AddItemsCompleted {
            add {
                // The field is read once, before the loop; later passes reuse the value
                // CompareExchange returned, which is what au held at that moment, so no second
                // read is needed.
                AddItemsCompletedEventHandler AddItemsCompleted = au;
                AddItemsCompletedEventHandler AddItemsCompleted2;
                do {
                    // Snapshot taken at the start of each pass; it is both the base for the new
                    // list and the comparand that proves nobody changed au in between.
                    AddItemsCompleted2 = AddItemsCompleted;
                    // Combine never alters AddItemsCompleted2; it returns a new delegate whose
                    // invocation list is the old list followed by value. With au null,
                    // Combine(null, h) returns h itself, so the first subscriber becomes the whole
                    // list.
                    AddItemsCompletedEventHandler value2 = (AddItemsCompletedEventHandler)System.Delegate.Combine(AddItemsCompleted2, value);
                    // Atomically writes value2 into au only if au still references the snapshot,
                    // and returns what au held just before. Example: thread A snapshots null,
                    // thread B stores h2 first; A's exchange fails and returns h2, A retries from
                    // h2 and stores [h2, hA], so neither subscription is lost.
                    AddItemsCompleted = System.Threading.Interlocked.CompareExchange<AddItemsCompletedEventHandler>(ref au, value2, AddItemsCompleted2);
                } while ((object)AddItemsCompleted != (object)AddItemsCompleted2);
            }
            // Removal uses the same read, build and compare-and-swap loop, with Delegate.Remove
            // building the shorter list.
            remove {
                AddItemsCompletedEventHandler AddItemsCompleted = au;
                AddItemsCompletedEventHandler AddItemsCompleted2;
                do {
                    AddItemsCompleted2 = AddItemsCompleted;
                    // Remove deletes the last occurrence of value's invocation list: from [h1, h2,
                    // h1], removing h1 gives [h1, h2]. Removing the only handler returns null,
                    // leaving au empty again.
                    AddItemsCompletedEventHandler value2 = (AddItemsCompletedEventHandler)System.Delegate.Remove(AddItemsCompleted2, value);
                    AddItemsCompleted = System.Threading.Interlocked.CompareExchange<AddItemsCompletedEventHandler>(ref au, value2, AddItemsCompleted2);
                } while ((object)AddItemsCompleted != (object)AddItemsCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers for this event are kept in av and changed through the two accessors below, each
        /// a retry loop around one atomic swap.
        /// </summary>
        public event AddMemberMessageAAQToPartnerCompletedEventHandler AddMemberMessageAAQToPartnerCompleted {
            add {
                AddMemberMessageAAQToPartnerCompletedEventHandler AddMemberMessageAAQToPartnerCompleted = av;
                AddMemberMessageAAQToPartnerCompletedEventHandler AddMemberMessageAAQToPartnerCompleted2;
                do {
                    AddMemberMessageAAQToPartnerCompleted2 = AddMemberMessageAAQToPartnerCompleted;
                    // The cast back to the handler type is needed because Delegate.Combine is
                    // declared to return Delegate; Combine itself throws ArgumentException for
                    // delegates of different types, which the typed accessor signature rules out.
                    AddMemberMessageAAQToPartnerCompletedEventHandler value2 = (AddMemberMessageAAQToPartnerCompletedEventHandler)System.Delegate.Combine(AddMemberMessageAAQToPartnerCompleted2, value);
                    // The generic CompareExchange is given a reference type, so its test against
                    // the snapshot is by reference, not by the delegate's value equality.
                    AddMemberMessageAAQToPartnerCompleted = System.Threading.Interlocked.CompareExchange<AddMemberMessageAAQToPartnerCompletedEventHandler>(ref av, value2, AddMemberMessageAAQToPartnerCompleted2);
                } while ((object)AddMemberMessageAAQToPartnerCompleted != (object)AddMemberMessageAAQToPartnerCompleted2);
            }
            remove {
                AddMemberMessageAAQToPartnerCompletedEventHandler AddMemberMessageAAQToPartnerCompleted = av;
                AddMemberMessageAAQToPartnerCompletedEventHandler AddMemberMessageAAQToPartnerCompleted2;
                do {
                    AddMemberMessageAAQToPartnerCompleted2 = AddMemberMessageAAQToPartnerCompleted;
                    // If value was never subscribed, Remove returns the snapshot unchanged; the
                    // exchange stores that same reference back, the loop ends, and av is
                    // unaffected.
                    AddMemberMessageAAQToPartnerCompletedEventHandler value2 = (AddMemberMessageAAQToPartnerCompletedEventHandler)System.Delegate.Remove(AddMemberMessageAAQToPartnerCompleted2, value);
                    AddMemberMessageAAQToPartnerCompleted = System.Threading.Interlocked.CompareExchange<AddMemberMessageAAQToPartnerCompletedEventHandler>(ref av, value2, AddMemberMessageAAQToPartnerCompleted2);
                } while ((object)AddMemberMessageAAQToPartnerCompleted != (object)AddMemberMessageAAQToPartnerCompleted2);
            }
        }
        
        /// <summary>
        /// The subscription list for this event lives in aw. Adding the same handler twice keeps
        /// two entries, so it is invoked twice per call of the list, and one -= removes only one of
        /// them.
        /// </summary>
        public event AddMemberMessageRTQCompletedEventHandler AddMemberMessageRTQCompleted {
            add {
                AddMemberMessageRTQCompletedEventHandler AddMemberMessageRTQCompleted = aw;
                AddMemberMessageRTQCompletedEventHandler AddMemberMessageRTQCompleted2;
                do {
                    AddMemberMessageRTQCompleted2 = AddMemberMessageRTQCompleted;
                    // If value is null, Combine returns the snapshot itself, so the swap writes
                    // the same reference back and the list stays as it was.
                    AddMemberMessageRTQCompletedEventHandler value2 = (AddMemberMessageRTQCompletedEventHandler)System.Delegate.Combine(AddMemberMessageRTQCompleted2, value);
                    // The left-hand local receives aw's prior value, which becomes the next pass's
                    // snapshot if this swap did not happen.
                    AddMemberMessageRTQCompleted = System.Threading.Interlocked.CompareExchange<AddMemberMessageRTQCompletedEventHandler>(ref aw, value2, AddMemberMessageRTQCompleted2);
                } while ((object)AddMemberMessageRTQCompleted != (object)AddMemberMessageRTQCompleted2);
            }
            remove {
                AddMemberMessageRTQCompletedEventHandler AddMemberMessageRTQCompleted = aw;
                AddMemberMessageRTQCompletedEventHandler AddMemberMessageRTQCompleted2;
                do {
                    AddMemberMessageRTQCompleted2 = AddMemberMessageRTQCompleted;
                    // A multicast value is removed only as a contiguous run: from [a, b, c],
                    // removing a+b leaves [c], while removing a+c matches nothing and returns the
                    // list unchanged.
                    AddMemberMessageRTQCompletedEventHandler value2 = (AddMemberMessageRTQCompletedEventHandler)System.Delegate.Remove(AddMemberMessageRTQCompleted2, value);
                    AddMemberMessageRTQCompleted = System.Threading.Interlocked.CompareExchange<AddMemberMessageRTQCompletedEventHandler>(ref aw, value2, AddMemberMessageRTQCompleted2);
                } while ((object)AddMemberMessageRTQCompleted != (object)AddMemberMessageRTQCompleted2);
            }
        }
        
        /// <summary>
        /// The list in ax is replaced wholesale on each change; code that already copied the old
        /// delegate keeps calling the old list, so a handler added in the meantime is not called
        /// through that copy.
        /// </summary>
        public event AddMemberMessagesAAQToBidderCompletedEventHandler AddMemberMessagesAAQToBidderCompleted {
            add {
                // The local shares the event's name, so inside this accessor
                // AddMemberMessagesAAQToBidderCompleted means the local variable, not the event; a
                // rename must keep that distinction.
                AddMemberMessagesAAQToBidderCompletedEventHandler AddMemberMessagesAAQToBidderCompleted = ax;
                AddMemberMessagesAAQToBidderCompletedEventHandler AddMemberMessagesAAQToBidderCompleted2;
                do {
                    // Copying the current value into the second local fixes the comparand for this
                    // pass; the first local is then overwritten by the exchange's result, and the
                    // loop condition compares the two.
                    AddMemberMessagesAAQToBidderCompleted2 = AddMemberMessagesAAQToBidderCompleted;
                    AddMemberMessagesAAQToBidderCompletedEventHandler value2 = (AddMemberMessagesAAQToBidderCompletedEventHandler)System.Delegate.Combine(AddMemberMessagesAAQToBidderCompleted2, value);
                    AddMemberMessagesAAQToBidderCompleted = System.Threading.Interlocked.CompareExchange<AddMemberMessagesAAQToBidderCompletedEventHandler>(ref ax, value2, AddMemberMessagesAAQToBidderCompleted2);
                } while ((object)AddMemberMessagesAAQToBidderCompleted != (object)AddMemberMessagesAAQToBidderCompleted2);
            }
            remove {
                // Removal begins with the same single read of ax as add, after which every pass
                // works from the value returned by the previous exchange.
                AddMemberMessagesAAQToBidderCompletedEventHandler AddMemberMessagesAAQToBidderCompleted = ax;
                AddMemberMessagesAAQToBidderCompletedEventHandler AddMemberMessagesAAQToBidderCompleted2;
                do {
                    AddMemberMessagesAAQToBidderCompleted2 = AddMemberMessagesAAQToBidderCompleted;
                    AddMemberMessagesAAQToBidderCompletedEventHandler value2 = (AddMemberMessagesAAQToBidderCompletedEventHandler)System.Delegate.Remove(AddMemberMessagesAAQToBidderCompleted2, value);
                    AddMemberMessagesAAQToBidderCompleted = System.Threading.Interlocked.CompareExchange<AddMemberMessagesAAQToBidderCompletedEventHandler>(ref ax, value2, AddMemberMessagesAAQToBidderCompleted2);
                } while ((object)AddMemberMessagesAAQToBidderCompleted != (object)AddMemberMessagesAAQToBidderCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers for this event live in ay. Neither accessor takes a lock, so a thread that
        /// loses a race does not wait; it recomputes from the newer list and tries again.
        /// </summary>
        public event AddOrderCompletedEventHandler AddOrderCompleted {
            add {
                AddOrderCompletedEventHandler AddOrderCompleted = ay;
                AddOrderCompletedEventHandler AddOrderCompleted2;
                do {
                    AddOrderCompleted2 = AddOrderCompleted;
                    // Trace with ay = [h1]: Combine(h1, h2) yields a new two-entry delegate [h1,
                    // h2]; h1 itself is untouched, so code that read ay earlier still sees one
                    // entry.
                    AddOrderCompletedEventHandler value2 = (AddOrderCompletedEventHandler)System.Delegate.Combine(AddOrderCompleted2, value);
                    // If two threads both snapshot [h1] and both try to add, only the first
                    // exchange matches; the second gets back [h1, hX] and its thread rebuilds from
                    // that, ending with three entries.
                    AddOrderCompleted = System.Threading.Interlocked.CompareExchange<AddOrderCompletedEventHandler>(ref ay, value2, AddOrderCompleted2);
                } while ((object)AddOrderCompleted != (object)AddOrderCompleted2);
            }
            remove {
                AddOrderCompletedEventHandler AddOrderCompleted = ay;
                AddOrderCompletedEventHandler AddOrderCompleted2;
                do {
                    AddOrderCompleted2 = AddOrderCompleted;
                    // Remove compares entries by target and method, so a new delegate built from
                    // the same instance method on the same object removes a matching earlier
                    // subscription.
                    AddOrderCompletedEventHandler value2 = (AddOrderCompletedEventHandler)System.Delegate.Remove(AddOrderCompleted2, value);
                    AddOrderCompleted = System.Threading.Interlocked.CompareExchange<AddOrderCompletedEventHandler>(ref ay, value2, AddOrderCompleted2);
                } while ((object)AddOrderCompleted != (object)AddOrderCompleted2);
            }
        }
        
        /// <summary>
        /// Once the last handler is removed through these accessors, az holds null, since
        /// Delegate.Remove returns null rather than an empty delegate.
        /// </summary>
        public event AddSecondChanceItemCompletedEventHandler AddSecondChanceItemCompleted {
            add {
                AddSecondChanceItemCompletedEventHandler AddSecondChanceItemCompleted = az;
                AddSecondChanceItemCompletedEventHandler AddSecondChanceItemCompleted2;
                do {
                    AddSecondChanceItemCompleted2 = AddSecondChanceItemCompleted;
                    // Combine(null, null) returns null, so adding a null handler to an empty list
                    // leaves az null.
                    AddSecondChanceItemCompletedEventHandler value2 = (AddSecondChanceItemCompletedEventHandler)System.Delegate.Combine(AddSecondChanceItemCompleted2, value);
                    // The comparison with the snapshot and the write are one atomic step; a plain
                    // read followed by a separate write here could drop a handler another thread
                    // added between the two.
                    AddSecondChanceItemCompleted = System.Threading.Interlocked.CompareExchange<AddSecondChanceItemCompletedEventHandler>(ref az, value2, AddSecondChanceItemCompleted2);
                } while ((object)AddSecondChanceItemCompleted != (object)AddSecondChanceItemCompleted2);
            }
            remove {
                AddSecondChanceItemCompletedEventHandler AddSecondChanceItemCompleted = az;
                AddSecondChanceItemCompletedEventHandler AddSecondChanceItemCompleted2;
                do {
                    AddSecondChanceItemCompleted2 = AddSecondChanceItemCompleted;
                    // Removing from an empty list is harmless: Remove(null, value) returns null,
                    // the swap stores null over null, and the loop exits on the first pass.
                    AddSecondChanceItemCompletedEventHandler value2 = (AddSecondChanceItemCompletedEventHandler)System.Delegate.Remove(AddSecondChanceItemCompleted2, value);
                    AddSecondChanceItemCompleted = System.Threading.Interlocked.CompareExchange<AddSecondChanceItemCompletedEventHandler>(ref az, value2, AddSecondChanceItemCompleted2);
                } while ((object)AddSecondChanceItemCompleted != (object)AddSecondChanceItemCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers for this event are stored in ba; the add and remove bodies differ only in
        /// calling Delegate.Combine versus Delegate.Remove.
        /// </summary>
        public event AddSellingManagerInventoryFolderCompletedEventHandler AddSellingManagerInventoryFolderCompleted {
            add {
                AddSellingManagerInventoryFolderCompletedEventHandler AddSellingManagerInventoryFolderCompleted = ba;
                AddSellingManagerInventoryFolderCompletedEventHandler AddSellingManagerInventoryFolderCompleted2;
                do {
                    // Each pass re-bases on the freshest known value of ba; the loop ends only
                    // when the exchange reports that ba still held exactly this reference.
                    AddSellingManagerInventoryFolderCompleted2 = AddSellingManagerInventoryFolderCompleted;
                    AddSellingManagerInventoryFolderCompletedEventHandler value2 = (AddSellingManagerInventoryFolderCompletedEventHandler)System.Delegate.Combine(AddSellingManagerInventoryFolderCompleted2, value);
                    // A returned value equal to the snapshot means value2 is now in ba; any other
                    // returned reference means nothing was written and the loop goes around with
                    // that reference.
                    AddSellingManagerInventoryFolderCompleted = System.Threading.Interlocked.CompareExchange<AddSellingManagerInventoryFolderCompletedEventHandler>(ref ba, value2, AddSellingManagerInventoryFolderCompleted2);
                } while ((object)AddSellingManagerInventoryFolderCompleted != (object)AddSellingManagerInventoryFolderCompleted2);
            }
            remove {
                AddSellingManagerInventoryFolderCompletedEventHandler AddSellingManagerInventoryFolderCompleted = ba;
                AddSellingManagerInventoryFolderCompletedEventHandler AddSellingManagerInventoryFolderCompleted2;
                do {
                    AddSellingManagerInventoryFolderCompleted2 = AddSellingManagerInventoryFolderCompleted;
                    // The cast succeeds because Remove returns null, the source itself, or a
                    // delegate of the source's type built from part of its list.
                    AddSellingManagerInventoryFolderCompletedEventHandler value2 = (AddSellingManagerInventoryFolderCompletedEventHandler)System.Delegate.Remove(AddSellingManagerInventoryFolderCompleted2, value);
                    AddSellingManagerInventoryFolderCompleted = System.Threading.Interlocked.CompareExchange<AddSellingManagerInventoryFolderCompletedEventHandler>(ref ba, value2, AddSellingManagerInventoryFolderCompleted2);
                } while ((object)AddSellingManagerInventoryFolderCompleted != (object)AddSellingManagerInventoryFolderCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers live in bb. The field is swapped only as a whole reference, so a reader sees
        /// the list from before or after a change, never a partly built one.
        /// </summary>
        public event AddSellingManagerProductCompletedEventHandler AddSellingManagerProductCompleted {
            add {
                AddSellingManagerProductCompletedEventHandler AddSellingManagerProductCompleted = bb;
                AddSellingManagerProductCompletedEventHandler AddSellingManagerProductCompleted2;
                do {
                    AddSellingManagerProductCompleted2 = AddSellingManagerProductCompleted;
                    // Example with bb = [p, q] and value = r: the new delegate is [p, q, r], and
                    // invoking it calls p, then q, then r, in subscription order.
                    AddSellingManagerProductCompletedEventHandler value2 = (AddSellingManagerProductCompletedEventHandler)System.Delegate.Combine(AddSellingManagerProductCompleted2, value);
                    // The cost of contention is one extra Combine per lost race; the delegate
                    // built in a failed pass is simply discarded.
                    AddSellingManagerProductCompleted = System.Threading.Interlocked.CompareExchange<AddSellingManagerProductCompletedEventHandler>(ref bb, value2, AddSellingManagerProductCompleted2);
                } while ((object)AddSellingManagerProductCompleted != (object)AddSellingManagerProductCompleted2);
            }
            remove {
                AddSellingManagerProductCompletedEventHandler AddSellingManagerProductCompleted = bb;
                AddSellingManagerProductCompletedEventHandler AddSellingManagerProductCompleted2;
                do {
                    AddSellingManagerProductCompleted2 = AddSellingManagerProductCompleted;
                    // With bb = [p, q, r], removing q gives a fresh [p, r]; the three-entry
                    // delegate stays intact for anyone still holding it.
                    AddSellingManagerProductCompletedEventHandler value2 = (AddSellingManagerProductCompletedEventHandler)System.Delegate.Remove(AddSellingManagerProductCompleted2, value);
                    AddSellingManagerProductCompleted = System.Threading.Interlocked.CompareExchange<AddSellingManagerProductCompletedEventHandler>(ref bb, value2, AddSellingManagerProductCompleted2);
                } while ((object)AddSellingManagerProductCompleted != (object)AddSellingManagerProductCompleted2);
            }
        }
        
        /// <summary>
        /// The subscription list for this event is the delegate in bc; each += runs the add loop
        /// and each -= the remove loop.
        /// </summary>
        public event AddSellingManagerTemplateCompletedEventHandler AddSellingManagerTemplateCompleted {
            add {
                AddSellingManagerTemplateCompletedEventHandler AddSellingManagerTemplateCompleted = bc;
                AddSellingManagerTemplateCompletedEventHandler AddSellingManagerTemplateCompleted2;
                do {
                    AddSellingManagerTemplateCompleted2 = AddSellingManagerTemplateCompleted;
                    // value2 is computed from the snapshot, not from bc, so if bc moved on
                    // meanwhile this result is stale and the exchange below refuses it.
                    AddSellingManagerTemplateCompletedEventHandler value2 = (AddSellingManagerTemplateCompletedEventHandler)System.Delegate.Combine(AddSellingManagerTemplateCompleted2, value);
                    // CompareExchange returns the old contents of bc whether or not it wrote,
                    // which lets the loop tell success from failure without another read.
                    AddSellingManagerTemplateCompleted = System.Threading.Interlocked.CompareExchange<AddSellingManagerTemplateCompletedEventHandler>(ref bc, value2, AddSellingManagerTemplateCompleted2);
                } while ((object)AddSellingManagerTemplateCompleted != (object)AddSellingManagerTemplateCompleted2);
            }
            remove {
                AddSellingManagerTemplateCompletedEventHandler AddSellingManagerTemplateCompleted = bc;
                AddSellingManagerTemplateCompletedEventHandler AddSellingManagerTemplateCompleted2;
                do {
                    AddSellingManagerTemplateCompleted2 = AddSellingManagerTemplateCompleted;
                    // A failed removal pass loses nothing: the shorter list built from the stale
                    // snapshot is dropped and Remove runs again on the list another thread just
                    // stored.
                    AddSellingManagerTemplateCompletedEventHandler value2 = (AddSellingManagerTemplateCompletedEventHandler)System.Delegate.Remove(AddSellingManagerTemplateCompleted2, value);
                    AddSellingManagerTemplateCompleted = System.Threading.Interlocked.CompareExchange<AddSellingManagerTemplateCompletedEventHandler>(ref bc, value2, AddSellingManagerTemplateCompleted2);
                } while ((object)AddSellingManagerTemplateCompleted != (object)AddSellingManagerTemplateCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers are held in bd; these accessors do not invoke any handler, they only change
        /// which delegate bd references.
        /// </summary>
        public event AddToItemDescriptionCompletedEventHandler AddToItemDescriptionCompleted {
            add {
                AddToItemDescriptionCompletedEventHandler AddToItemDescriptionCompleted = bd;
                AddToItemDescriptionCompletedEventHandler AddToItemDescriptionCompleted2;
                do {
                    // Because the snapshot is a local copy, Combine and the later comparison both
                    // use the same reference even if bd changes during this pass.
                    AddToItemDescriptionCompleted2 = AddToItemDescriptionCompleted;
                    AddToItemDescriptionCompletedEventHandler value2 = (AddToItemDescriptionCompletedEventHandler)System.Delegate.Combine(AddToItemDescriptionCompleted2, value);
                    // CompareExchange tests identity, so two distinct delegates with equal
                    // invocation lists still count as different values of bd.
                    AddToItemDescriptionCompleted = System.Threading.Interlocked.CompareExchange<AddToItemDescriptionCompletedEventHandler>(ref bd, value2, AddToItemDescriptionCompleted2);
                } while ((object)AddToItemDescriptionCompleted != (object)AddToItemDescriptionCompleted2);
            }
            remove {
                AddToItemDescriptionCompletedEventHandler AddToItemDescriptionCompleted = bd;
                AddToItemDescriptionCompletedEventHandler AddToItemDescriptionCompleted2;
                do {
                    AddToItemDescriptionCompleted2 = AddToItemDescriptionCompleted;
                    // Example: bd = [d] and value = d; Remove returns null, and the swap sets bd
                    // to null so the event has no subscribers.
                    AddToItemDescriptionCompletedEventHandler value2 = (AddToItemDescriptionCompletedEventHandler)System.Delegate.Remove(AddToItemDescriptionCompleted2, value);
                    AddToItemDescriptionCompleted = System.Threading.Interlocked.CompareExchange<AddToItemDescriptionCompletedEventHandler>(ref bd, value2, AddToItemDescriptionCompleted2);
                } while ((object)AddToItemDescriptionCompleted != (object)AddToItemDescriptionCompleted2);
            }
        }
        
        /// <summary>
        /// The delegate in be is this event's entire subscriber list; there is no separate
        /// collection to keep in step with it.
        /// </summary>
        public event AddToWatchListCompletedEventHandler AddToWatchListCompleted {
            add {
                AddToWatchListCompletedEventHandler AddToWatchListCompleted = be;
                AddToWatchListCompletedEventHandler AddToWatchListCompleted2;
                do {
                    // The loop body runs at least once; without contention it runs exactly once:
                    // one read, one Combine and one successful exchange.
                    AddToWatchListCompleted2 = AddToWatchListCompleted;
                    AddToWatchListCompletedEventHandler value2 = (AddToWatchListCompletedEventHandler)System.Delegate.Combine(AddToWatchListCompleted2, value);
                    // After a successful exchange the returned value equals the snapshot, so the
                    // loop condition is false and the accessor returns with value2 stored in be.
                    AddToWatchListCompleted = System.Threading.Interlocked.CompareExchange<AddToWatchListCompletedEventHandler>(ref be, value2, AddToWatchListCompleted2);
                } while ((object)AddToWatchListCompleted != (object)AddToWatchListCompleted2);
            }
            remove {
                AddToWatchListCompletedEventHandler AddToWatchListCompleted = be;
                AddToWatchListCompletedEventHandler AddToWatchListCompleted2;
                do {
                    AddToWatchListCompleted2 = AddToWatchListCompleted;
                    // For a multicast value such as x+y, Remove looks for x directly followed by y
                    // at the last position where that pair occurs, and removes that pair.
                    AddToWatchListCompletedEventHandler value2 = (AddToWatchListCompletedEventHandler)System.Delegate.Remove(AddToWatchListCompleted2, value);
                    AddToWatchListCompleted = System.Threading.Interlocked.CompareExchange<AddToWatchListCompletedEventHandler>(ref be, value2, AddToWatchListCompleted2);
                } while ((object)AddToWatchListCompleted != (object)AddToWatchListCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers for this event are stored in bf under the same compare-and-swap scheme as the
        /// other events here.
        /// </summary>
        public event AddTransactionConfirmationItemCompletedEventHandler AddTransactionConfirmationItemCompleted {
            add {
                AddTransactionConfirmationItemCompletedEventHandler AddTransactionConfirmationItemCompleted = bf;
                AddTransactionConfirmationItemCompletedEventHandler AddTransactionConfirmationItemCompleted2;
                do {
                    AddTransactionConfirmationItemCompleted2 = AddTransactionConfirmationItemCompleted;
                    // Adding a multicast delegate appends its whole invocation list: bf = [a] plus
                    // value = [b, c] becomes [a, b, c].
                    AddTransactionConfirmationItemCompletedEventHandler value2 = (AddTransactionConfirmationItemCompletedEventHandler)System.Delegate.Combine(AddTransactionConfirmationItemCompleted2, value);
                    // If this exchange fails, bf already holds another thread's list, which the
                    // local now carries into the next pass as both base and comparand.
                    AddTransactionConfirmationItemCompleted = System.Threading.Interlocked.CompareExchange<AddTransactionConfirmationItemCompletedEventHandler>(ref bf, value2, AddTransactionConfirmationItemCompleted2);
                } while ((object)AddTransactionConfirmationItemCompleted != (object)AddTransactionConfirmationItemCompleted2);
            }
            remove {
                AddTransactionConfirmationItemCompletedEventHandler AddTransactionConfirmationItemCompleted = bf;
                AddTransactionConfirmationItemCompletedEventHandler AddTransactionConfirmationItemCompleted2;
                do {
                    AddTransactionConfirmationItemCompleted2 = AddTransactionConfirmationItemCompleted;
                    // Delegate.Remove returns a new delegate instead of editing the old one, so
                    // code already holding the old delegate from bf still calls every handler in
                    // it.
                    AddTransactionConfirmationItemCompletedEventHandler value2 = (AddTransactionConfirmationItemCompletedEventHandler)System.Delegate.Remove(AddTransactionConfirmationItemCompleted2, value);
                    AddTransactionConfirmationItemCompleted = System.Threading.Interlocked.CompareExchange<AddTransactionConfirmationItemCompletedEventHandler>(ref bf, value2, AddTransactionConfirmationItemCompleted2);
                } while ((object)AddTransactionConfirmationItemCompleted != (object)AddTransactionConfirmationItemCompleted2);
            }
        }
        
        /// <summary>
        /// bg holds this event's subscribers; += and -= reach it through the loops below.
        /// </summary>
        public event CompleteSaleCompletedEventHandler CompleteSaleCompleted {
            add {
                CompleteSaleCompletedEventHandler CompleteSaleCompleted = bg;
                CompleteSaleCompletedEventHandler CompleteSaleCompleted2;
                do {
                    CompleteSaleCompleted2 = CompleteSaleCompleted;
                    // When both sides are non-null, each call allocates a new delegate, so
                    // repeated subscribe and unsubscribe cycles create short-lived objects.
                    CompleteSaleCompletedEventHandler value2 = (CompleteSaleCompletedEventHandler)System.Delegate.Combine(CompleteSaleCompleted2, value);
                    // Race example: A and B both read bg = [s]; B swaps in [s, hB] first. A's
                    // exchange returns [s, hB], not [s], so A rebuilds [s, hB, hA] and stores that
                    // on its second pass.
                    CompleteSaleCompleted = System.Threading.Interlocked.CompareExchange<CompleteSaleCompletedEventHandler>(ref bg, value2, CompleteSaleCompleted2);
                } while ((object)CompleteSaleCompleted != (object)CompleteSaleCompleted2);
            }
            remove {
                CompleteSaleCompletedEventHandler CompleteSaleCompleted = bg;
                CompleteSaleCompletedEventHandler CompleteSaleCompleted2;
                do {
                    CompleteSaleCompleted2 = CompleteSaleCompleted;
                    // Remove keeps the surviving handlers in their order: removing m from [k, m,
                    // n] gives [k, n].
                    CompleteSaleCompletedEventHandler value2 = (CompleteSaleCompletedEventHandler)System.Delegate.Remove(CompleteSaleCompleted2, value);
                    CompleteSaleCompleted = System.Threading.Interlocked.CompareExchange<CompleteSaleCompletedEventHandler>(ref bg, value2, CompleteSaleCompleted2);
                } while ((object)CompleteSaleCompleted != (object)CompleteSaleCompleted2);
            }
        }
        
        /// <summary>
        /// Subscribers of this event are kept in bh; concurrent += and -= calls from different
        /// threads are merged by the retry loops rather than serialized by a lock.
        /// </summary>
        public event ConfirmIdentityCompletedEventHandler ConfirmIdentityCompleted {
            add {
                ConfirmIdentityCompletedEventHandler ConfirmIdentityCompleted = bh;
                ConfirmIdentityCompletedEventHandler ConfirmIdentityCompleted2;
                do {
                    ConfirmIdentityCompleted2 = ConfirmIdentityCompleted;
                    // value is the handler given to +=; value2 is the candidate list that replaces
                    // bh if no other thread got there first.
                    ConfirmIdentityCompletedEventHandler value2 = (ConfirmIdentityCompletedEventHandler)System.Delegate.Combine(ConfirmIdentityCompleted2, value);
                    // The third argument is the comparand; passing the snapshot rather than
                    // re-reading bh ties this write to the list value2 was built from.
                    ConfirmIdentityCompleted = System.Threading.Interlocked.CompareExchange<ConfirmIdentityCompletedEventHandler>(ref bh, value2, ConfirmIdentityCompleted2);
                } while ((object)ConfirmIdentityCompleted != (object)ConfirmIdentityCompleted2);
            }
            remove {
                ConfirmIdentityCompletedEventHandler ConfirmIdentityCompleted = bh;
                ConfirmIdentityCompletedEventHandler ConfirmIdentityCompleted2;
                do {
                    ConfirmIdentityCompleted2 = ConfirmIdentityCompleted;
                    // If another thread adds a handler while this removal is in flight, the
                    // exchange fails and Remove reruns on the longer list, so the added handler
                    // survives.
                    ConfirmIdentityCompletedEventHandler value2 = (ConfirmIdentityCompletedEventHandler)System.Delegate.Remove(ConfirmIdentityCompleted2, value);
                    ConfirmIdentityCompleted = System.Threading.Interlocked.CompareExchange<ConfirmIdentityCompletedEventHandler>(ref bh, value2, ConfirmIdentityCompleted2);
                } while ((object)ConfirmIdentityCompleted != (object)ConfirmIdentityCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers are held in bi; each accessor call ends with bi holding a list that reflects
        /// this call's change on top of every change other threads stored first.
        /// </summary>
        public event DeleteMyMessagesCompletedEventHandler DeleteMyMessagesCompleted {
            add {
                DeleteMyMessagesCompletedEventHandler DeleteMyMessagesCompleted = bi;
                DeleteMyMessagesCompletedEventHandler DeleteMyMessagesCompleted2;
                do {
                    // The comparand must be taken before Combine runs; building from one read and
                    // comparing against a later read would let a change in between go unnoticed.
                    DeleteMyMessagesCompleted2 = DeleteMyMessagesCompleted;
                    DeleteMyMessagesCompletedEventHandler value2 = (DeleteMyMessagesCompletedEventHandler)System.Delegate.Combine(DeleteMyMessagesCompleted2, value);
                    // A failed exchange writes nothing, so bi is never left holding the stale
                    // value2 from this pass.
                    DeleteMyMessagesCompleted = System.Threading.Interlocked.CompareExchange<DeleteMyMessagesCompletedEventHandler>(ref bi, value2, DeleteMyMessagesCompleted2);
                } while ((object)DeleteMyMessagesCompleted != (object)DeleteMyMessagesCompleted2);
            }
            remove {
                DeleteMyMessagesCompletedEventHandler DeleteMyMessagesCompleted = bi;
                DeleteMyMessagesCompletedEventHandler DeleteMyMessagesCompleted2;
                do {
                    DeleteMyMessagesCompleted2 = DeleteMyMessagesCompleted;
                    // Remove(bi, null) returns the list unchanged, so -= with a null handler
                    // leaves bi as it was after one pass.
                    DeleteMyMessagesCompletedEventHandler value2 = (DeleteMyMessagesCompletedEventHandler)System.Delegate.Remove(DeleteMyMessagesCompleted2, value);
                    DeleteMyMessagesCompleted = System.Threading.Interlocked.CompareExchange<DeleteMyMessagesCompletedEventHandler>(ref bi, value2, DeleteMyMessagesCompleted2);
                } while ((object)DeleteMyMessagesCompleted != (object)DeleteMyMessagesCompleted2);
            }
        }
        
        /// <summary>
        /// This event's subscriber list is the delegate in bj, replaced as a whole by each
        /// successful accessor pass.
        /// </summary>
        public event DeleteSellingManagerInventoryFolderCompletedEventHandler DeleteSellingManagerInventoryFolderCompleted {
            add {
                DeleteSellingManagerInventoryFolderCompletedEventHandler DeleteSellingManagerInventoryFolderCompleted = bj;
                DeleteSellingManagerInventoryFolderCompletedEventHandler DeleteSellingManagerInventoryFolderCompleted2;
                do {
                    DeleteSellingManagerInventoryFolderCompleted2 = DeleteSellingManagerInventoryFolderCompleted;
                    // Example: bj = null, value = f; Combine returns f, the exchange sees bj still
                    // null and stores f, and the loop stops after one pass.
                    DeleteSellingManagerInventoryFolderCompletedEventHandler value2 = (DeleteSellingManagerInventoryFolderCompletedEventHandler)System.Delegate.Combine(DeleteSellingManagerInventoryFolderCompleted2, value);
                    // When several threads subscribe at once, each successful swap publishes one
                    // more handler, so n concurrent adds end with n new entries, in the order
                    // their swaps won.
                    DeleteSellingManagerInventoryFolderCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerInventoryFolderCompletedEventHandler>(ref bj, value2, DeleteSellingManagerInventoryFolderCompleted2);
                } while ((object)DeleteSellingManagerInventoryFolderCompleted != (object)DeleteSellingManagerInventoryFolderCompleted2);
            }
            remove {
                DeleteSellingManagerInventoryFolderCompletedEventHandler DeleteSellingManagerInventoryFolderCompleted = bj;
                DeleteSellingManagerInventoryFolderCompletedEventHandler DeleteSellingManagerInventoryFolderCompleted2;
                do {
                    DeleteSellingManagerInventoryFolderCompleted2 = DeleteSellingManagerInventoryFolderCompleted;
                    // The remove loop mirrors the add loop line for line; the only difference is
                    // Delegate.Remove in place of Delegate.Combine.
                    DeleteSellingManagerInventoryFolderCompletedEventHandler value2 = (DeleteSellingManagerInventoryFolderCompletedEventHandler)System.Delegate.Remove(DeleteSellingManagerInventoryFolderCompleted2, value);
                    DeleteSellingManagerInventoryFolderCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerInventoryFolderCompletedEventHandler>(ref bj, value2, DeleteSellingManagerInventoryFolderCompleted2);
                } while ((object)DeleteSellingManagerInventoryFolderCompleted != (object)DeleteSellingManagerInventoryFolderCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers for this event sit in bk; each accessor call reads it once directly and
        /// afterwards only through the values CompareExchange returns.
        /// </summary>
        public event DeleteSellingManagerItemAutomationRuleCompletedEventHandler DeleteSellingManagerItemAutomationRuleCompleted {
            add {
                DeleteSellingManagerItemAutomationRuleCompletedEventHandler DeleteSellingManagerItemAutomationRuleCompleted = bk;
                DeleteSellingManagerItemAutomationRuleCompletedEventHandler DeleteSellingManagerItemAutomationRuleCompleted2;
                do {
                    DeleteSellingManagerItemAutomationRuleCompleted2 = DeleteSellingManagerItemAutomationRuleCompleted;
                    // Combine keeps duplicates: adding g to bk = [g] yields [g, g], and both
                    // entries run when the list is invoked.
                    DeleteSellingManagerItemAutomationRuleCompletedEventHandler value2 = (DeleteSellingManagerItemAutomationRuleCompletedEventHandler)System.Delegate.Combine(DeleteSellingManagerItemAutomationRuleCompleted2, value);
                    // CompareExchange returns the snapshot only when bk still referenced it, which
                    // is exactly when it also stored value2.
                    DeleteSellingManagerItemAutomationRuleCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerItemAutomationRuleCompletedEventHandler>(ref bk, value2, DeleteSellingManagerItemAutomationRuleCompleted2);
                } while ((object)DeleteSellingManagerItemAutomationRuleCompleted != (object)DeleteSellingManagerItemAutomationRuleCompleted2);
            }
            remove {
                DeleteSellingManagerItemAutomationRuleCompletedEventHandler DeleteSellingManagerItemAutomationRuleCompleted = bk;
                DeleteSellingManagerItemAutomationRuleCompletedEventHandler DeleteSellingManagerItemAutomationRuleCompleted2;
                do {
                    DeleteSellingManagerItemAutomationRuleCompleted2 = DeleteSellingManagerItemAutomationRuleCompleted;
                    // With bk = [g, g], one -= of g gives [g]; the handler stays subscribed until
                    // a second removal.
                    DeleteSellingManagerItemAutomationRuleCompletedEventHandler value2 = (DeleteSellingManagerItemAutomationRuleCompletedEventHandler)System.Delegate.Remove(DeleteSellingManagerItemAutomationRuleCompleted2, value);
                    DeleteSellingManagerItemAutomationRuleCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerItemAutomationRuleCompletedEventHandler>(ref bk, value2, DeleteSellingManagerItemAutomationRuleCompleted2);
                } while ((object)DeleteSellingManagerItemAutomationRuleCompleted != (object)DeleteSellingManagerItemAutomationRuleCompleted2);
            }
        }
        
        /// <summary>
        /// Subscribers are kept in bl; because each change builds a new delegate, a caller can copy
        /// bl once and invoke the copy without the list changing under it.
        /// </summary>
        public event DeleteSellingManagerProductCompletedEventHandler DeleteSellingManagerProductCompleted {
            add {
                DeleteSellingManagerProductCompletedEventHandler DeleteSellingManagerProductCompleted = bl;
                DeleteSellingManagerProductCompletedEventHandler DeleteSellingManagerProductCompleted2;
                do {
                    DeleteSellingManagerProductCompleted2 = DeleteSellingManagerProductCompleted;
                    // Example: bl = [r1, r2] and value = r3; the new delegate [r1, r2, r3] is not
                    // visible to other threads until the exchange below stores it.
                    DeleteSellingManagerProductCompletedEventHandler value2 = (DeleteSellingManagerProductCompletedEventHandler)System.Delegate.Combine(DeleteSellingManagerProductCompleted2, value);
                    // If the exchange finds bl changed, the unpublished value2 is dropped, so no
                    // other thread sees a list built from an outdated snapshot.
                    DeleteSellingManagerProductCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerProductCompletedEventHandler>(ref bl, value2, DeleteSellingManagerProductCompleted2);
                } while ((object)DeleteSellingManagerProductCompleted != (object)DeleteSellingManagerProductCompleted2);
            }
            remove {
                DeleteSellingManagerProductCompletedEventHandler DeleteSellingManagerProductCompleted = bl;
                DeleteSellingManagerProductCompletedEventHandler DeleteSellingManagerProductCompleted2;
                do {
                    DeleteSellingManagerProductCompleted2 = DeleteSellingManagerProductCompleted;
                    // Remove matches by target and method, so unsubscribing a lambda needs the
                    // same delegate or an equal one; a lambda written again elsewhere compiles to
                    // a different method and does not match.
                    DeleteSellingManagerProductCompletedEventHandler value2 = (DeleteSellingManagerProductCompletedEventHandler)System.Delegate.Remove(DeleteSellingManagerProductCompleted2, value);
                    DeleteSellingManagerProductCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerProductCompletedEventHandler>(ref bl, value2, DeleteSellingManagerProductCompleted2);
                } while ((object)DeleteSellingManagerProductCompleted != (object)DeleteSellingManagerProductCompleted2);
            }
        }
        
        /// <summary>
        /// The delegate in bm is this event's list; once emptied through -=, it is null.
        /// </summary>
        public event DeleteSellingManagerTemplateCompletedEventHandler DeleteSellingManagerTemplateCompleted {
            add {
                DeleteSellingManagerTemplateCompletedEventHandler DeleteSellingManagerTemplateCompleted = bm;
                DeleteSellingManagerTemplateCompletedEventHandler DeleteSellingManagerTemplateCompleted2;
                do {
                    DeleteSellingManagerTemplateCompleted2 = DeleteSellingManagerTemplateCompleted;
                    // The new list is the old entries followed by value's, so handler order in bm
                    // follows the order in which adds succeeded.
                    DeleteSellingManagerTemplateCompletedEventHandler value2 = (DeleteSellingManagerTemplateCompletedEventHandler)System.Delegate.Combine(DeleteSellingManagerTemplateCompleted2, value);
                    // A thread that keeps losing the race keeps retrying; each loss means another
                    // thread's change to bm took effect.
                    DeleteSellingManagerTemplateCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerTemplateCompletedEventHandler>(ref bm, value2, DeleteSellingManagerTemplateCompleted2);
                } while ((object)DeleteSellingManagerTemplateCompleted != (object)DeleteSellingManagerTemplateCompleted2);
            }
            remove {
                DeleteSellingManagerTemplateCompletedEventHandler DeleteSellingManagerTemplateCompleted = bm;
                DeleteSellingManagerTemplateCompletedEventHandler DeleteSellingManagerTemplateCompleted2;
                do {
                    DeleteSellingManagerTemplateCompleted2 = DeleteSellingManagerTemplateCompleted;
                    // Remove keeps the relative order of the handlers it leaves; from [v1, v2,
                    // v3], removing v1 gives [v2, v3].
                    DeleteSellingManagerTemplateCompletedEventHandler value2 = (DeleteSellingManagerTemplateCompletedEventHandler)System.Delegate.Remove(DeleteSellingManagerTemplateCompleted2, value);
                    DeleteSellingManagerTemplateCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerTemplateCompletedEventHandler>(ref bm, value2, DeleteSellingManagerTemplateCompleted2);
                } while ((object)DeleteSellingManagerTemplateCompleted != (object)DeleteSellingManagerTemplateCompleted2);
            }
        }
        
        /// <summary>
        /// Subscriber list held in bn, changed by read, rebuild and compare-and-swap in both
        /// accessors.
        /// </summary>
        public event DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler DeleteSellingManagerTemplateAutomationRuleCompleted {
            add {
                DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler DeleteSellingManagerTemplateAutomationRuleCompleted = bn;
                DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler DeleteSellingManagerTemplateAutomationRuleCompleted2;
                do {
                    DeleteSellingManagerTemplateAutomationRuleCompleted2 = DeleteSellingManagerTemplateAutomationRuleCompleted;
                    // Combine's result has the same delegate type as its inputs, which the cast to
                    // the handler type relies on.
                    DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler value2 = (DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler)System.Delegate.Combine(DeleteSellingManagerTemplateAutomationRuleCompleted2, value);
                    // The returned old value goes back into the local that started the loop, so
                    // the next pass begins from the newest bn without touching the field again.
                    DeleteSellingManagerTemplateAutomationRuleCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler>(ref bn, value2, DeleteSellingManagerTemplateAutomationRuleCompleted2);
                } while ((object)DeleteSellingManagerTemplateAutomationRuleCompleted != (object)DeleteSellingManagerTemplateAutomationRuleCompleted2);
            }
            remove {
                DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler DeleteSellingManagerTemplateAutomationRuleCompleted = bn;
                DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler DeleteSellingManagerTemplateAutomationRuleCompleted2;
                do {
                    DeleteSellingManagerTemplateAutomationRuleCompleted2 = DeleteSellingManagerTemplateAutomationRuleCompleted;
                    // Example under contention: bn = [a, b]; this thread removes a while another
                    // adds c. If the add lands first, the exchange returns [a, b, c], and Remove
                    // then yields [b, c].
                    DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler value2 = (DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler)System.Delegate.Remove(DeleteSellingManagerTemplateAutomationRuleCompleted2, value);
                    DeleteSellingManagerTemplateAutomationRuleCompleted = System.Threading.Interlocked.CompareExchange<DeleteSellingManagerTemplateAutomationRuleCompletedEventHandler>(ref bn, value2, DeleteSellingManagerTemplateAutomationRuleCompleted2);
                } while ((object)DeleteSellingManagerTemplateAutomationRuleCompleted != (object)DeleteSellingManagerTemplateAutomationRuleCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers for this event are held in bo; the accessor pair keeps bo consistent without
        /// blocking any caller.
        /// </summary>
        public event DisableUnpaidItemAssistanceCompletedEventHandler DisableUnpaidItemAssistanceCompleted {
            add {
                DisableUnpaidItemAssistanceCompletedEventHandler DisableUnpaidItemAssistanceCompleted = bo;
                DisableUnpaidItemAssistanceCompletedEventHandler DisableUnpaidItemAssistanceCompleted2;
                do {
                    DisableUnpaidItemAssistanceCompleted2 = DisableUnpaidItemAssistanceCompleted;
                    // value is appended whether or not it is already in bo, and a null value
                    // leaves bo unchanged.
                    DisableUnpaidItemAssistanceCompletedEventHandler value2 = (DisableUnpaidItemAssistanceCompletedEventHandler)System.Delegate.Combine(DisableUnpaidItemAssistanceCompleted2, value);
                    // Both locals hold references; the loop condition casts them to object so it
                    // tests identity, matching the identity test CompareExchange made.
                    DisableUnpaidItemAssistanceCompleted = System.Threading.Interlocked.CompareExchange<DisableUnpaidItemAssistanceCompletedEventHandler>(ref bo, value2, DisableUnpaidItemAssistanceCompleted2);
                } while ((object)DisableUnpaidItemAssistanceCompleted != (object)DisableUnpaidItemAssistanceCompleted2);
            }
            remove {
                DisableUnpaidItemAssistanceCompletedEventHandler DisableUnpaidItemAssistanceCompleted = bo;
                DisableUnpaidItemAssistanceCompletedEventHandler DisableUnpaidItemAssistanceCompleted2;
                do {
                    DisableUnpaidItemAssistanceCompleted2 = DisableUnpaidItemAssistanceCompleted;
                    // Removal searches from the end of the list, so in [p, x, q, x] removing x
                    // takes out the second x and leaves [p, x, q].
                    DisableUnpaidItemAssistanceCompletedEventHandler value2 = (DisableUnpaidItemAssistanceCompletedEventHandler)System.Delegate.Remove(DisableUnpaidItemAssistanceCompleted2, value);
                    DisableUnpaidItemAssistanceCompleted = System.Threading.Interlocked.CompareExchange<DisableUnpaidItemAssistanceCompletedEventHandler>(ref bo, value2, DisableUnpaidItemAssistanceCompleted2);
                } while ((object)DisableUnpaidItemAssistanceCompleted != (object)DisableUnpaidItemAssistanceCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers live in bp; each accessor is a small compare-and-swap loop around a Combine or
        /// Remove on that one field.
        /// </summary>
        public event EndFixedPriceItemCompletedEventHandler EndFixedPriceItemCompleted {
            add {
                EndFixedPriceItemCompletedEventHandler EndFixedPriceItemCompleted = bp;
                EndFixedPriceItemCompletedEventHandler EndFixedPriceItemCompleted2;
                do {
                    EndFixedPriceItemCompleted2 = EndFixedPriceItemCompleted;
                    // Combine takes no lock and reads only its arguments, so many threads may run
                    // it at once against the same snapshot; only the exchange decides which result
                    // is kept.
                    EndFixedPriceItemCompletedEventHandler value2 = (EndFixedPriceItemCompletedEventHandler)System.Delegate.Combine(EndFixedPriceItemCompleted2, value);
                    // Losing threads receive the winner's list here and rebuild on it, so
                    // subscriptions accumulate without any handler being overwritten.
                    EndFixedPriceItemCompleted = System.Threading.Interlocked.CompareExchange<EndFixedPriceItemCompletedEventHandler>(ref bp, value2, EndFixedPriceItemCompleted2);
                } while ((object)EndFixedPriceItemCompleted != (object)EndFixedPriceItemCompleted2);
            }
            remove {
                EndFixedPriceItemCompletedEventHandler EndFixedPriceItemCompleted = bp;
                EndFixedPriceItemCompletedEventHandler EndFixedPriceItemCompleted2;
                do {
                    EndFixedPriceItemCompleted2 = EndFixedPriceItemCompleted;
                    // value is the handler passed to -=; value2 is bp minus one occurrence of it,
                    // or bp itself if it has none.
                    EndFixedPriceItemCompletedEventHandler value2 = (EndFixedPriceItemCompletedEventHandler)System.Delegate.Remove(EndFixedPriceItemCompleted2, value);
                    EndFixedPriceItemCompleted = System.Threading.Interlocked.CompareExchange<EndFixedPriceItemCompletedEventHandler>(ref bp, value2, EndFixedPriceItemCompleted2);
                } while ((object)EndFixedPriceItemCompleted != (object)EndFixedPriceItemCompleted2);
            }
        }
        
        /// <summary>
        /// The delegate in bq is the whole subscriber list for this event, swapped as one reference
        /// per change.
        /// </summary>
        public event EndItemCompletedEventHandler EndItemCompleted {
            add {
                EndItemCompletedEventHandler EndItemCompleted = bq;
                EndItemCompletedEventHandler EndItemCompleted2;
                do {
                    EndItemCompleted2 = EndItemCompleted;
                    // Combining [e1] with [e2] produces a delegate whose invocation list is [e1,
                    // e2]; e1 and e2 themselves stay single-entry.
                    EndItemCompletedEventHandler value2 = (EndItemCompletedEventHandler)System.Delegate.Combine(EndItemCompleted2, value);
                    // The exchange is the only write to bq in this accessor; every other step
                    // works on locals, so a failed pass leaves no trace.
                    EndItemCompleted = System.Threading.Interlocked.CompareExchange<EndItemCompletedEventHandler>(ref bq, value2, EndItemCompleted2);
                } while ((object)EndItemCompleted != (object)EndItemCompleted2);
            }
            remove {
                EndItemCompletedEventHandler EndItemCompleted = bq;
                EndItemCompletedEventHandler EndItemCompleted2;
                do {
                    EndItemCompleted2 = EndItemCompleted;
                    // Example: bq = [e1, e2]; removing e1 yields a delegate that calls only e2.
                    EndItemCompletedEventHandler value2 = (EndItemCompletedEventHandler)System.Delegate.Remove(EndItemCompleted2, value);
                    EndItemCompleted = System.Threading.Interlocked.CompareExchange<EndItemCompletedEventHandler>(ref bq, value2, EndItemCompleted2);
                } while ((object)EndItemCompleted != (object)EndItemCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers are stored in br, and these two accessors are the path += and -= take to change
        /// it.
        /// </summary>
        public event EndItemsCompletedEventHandler EndItemsCompleted {
            add {
                EndItemsCompletedEventHandler EndItemsCompleted = br;
                EndItemsCompletedEventHandler EndItemsCompleted2;
                do {
                    EndItemsCompleted2 = EndItemsCompleted;
                    // If the snapshot is null, the result is value itself, with no new delegate
                    // allocated.
                    EndItemsCompletedEventHandler value2 = (EndItemsCompletedEventHandler)System.Delegate.Combine(EndItemsCompleted2, value);
                    // The loop exits once the exchange returns the snapshot, proving br held it
                    // when value2 was written; any other return value triggers another pass.
                    EndItemsCompleted = System.Threading.Interlocked.CompareExchange<EndItemsCompletedEventHandler>(ref br, value2, EndItemsCompleted2);
                } while ((object)EndItemsCompleted != (object)EndItemsCompleted2);
            }
            remove {
                EndItemsCompletedEventHandler EndItemsCompleted = br;
                EndItemsCompletedEventHandler EndItemsCompleted2;
                do {
                    EndItemsCompleted2 = EndItemsCompleted;
                    // Remove can return null, the snapshot, or a new shorter delegate; each is
                    // passed straight to the exchange as the next contents of br.
                    EndItemsCompletedEventHandler value2 = (EndItemsCompletedEventHandler)System.Delegate.Remove(EndItemsCompleted2, value);
                    EndItemsCompleted = System.Threading.Interlocked.CompareExchange<EndItemsCompletedEventHandler>(ref br, value2, EndItemsCompleted2);
                } while ((object)EndItemsCompleted != (object)EndItemsCompleted2);
            }
        }
        
        /// <summary>
        /// The subscriber list for this event is the delegate in bs, updated without locks like the
        /// other events in this class part.
        /// </summary>
        public event ExtendSiteHostedPicturesCompletedEventHandler ExtendSiteHostedPicturesCompleted {
            add {
                ExtendSiteHostedPicturesCompletedEventHandler ExtendSiteHostedPicturesCompleted = bs;
                ExtendSiteHostedPicturesCompletedEventHandler ExtendSiteHostedPicturesCompleted2;
                do {
                    ExtendSiteHostedPicturesCompleted2 = ExtendSiteHostedPicturesCompleted;
                    // Each successful add makes bs one entry longer than the list it replaced, or
                    // leaves it unchanged when value is null.
                    ExtendSiteHostedPicturesCompletedEventHandler value2 = (ExtendSiteHostedPicturesCompletedEventHandler)System.Delegate.Combine(ExtendSiteHostedPicturesCompleted2, value);
                    // If this exchange fails, the Combine result is discarded and recomputed, so
                    // handlers are never combined onto a list that another thread already
                    // replaced.
                    ExtendSiteHostedPicturesCompleted = System.Threading.Interlocked.CompareExchange<ExtendSiteHostedPicturesCompletedEventHandler>(ref bs, value2, ExtendSiteHostedPicturesCompleted2);
                } while ((object)ExtendSiteHostedPicturesCompleted != (object)ExtendSiteHostedPicturesCompleted2);
            }
            remove {
                ExtendSiteHostedPicturesCompletedEventHandler ExtendSiteHostedPicturesCompleted = bs;
                ExtendSiteHostedPicturesCompletedEventHandler ExtendSiteHostedPicturesCompleted2;
                do {
                    ExtendSiteHostedPicturesCompleted2 = ExtendSiteHostedPicturesCompleted;
                    // A handler subscribed inside a multicast value can still be removed on its
                    // own: removing y alone from [x, y, z] leaves [x, z].
                    ExtendSiteHostedPicturesCompletedEventHandler value2 = (ExtendSiteHostedPicturesCompletedEventHandler)System.Delegate.Remove(ExtendSiteHostedPicturesCompleted2, value);
                    ExtendSiteHostedPicturesCompleted = System.Threading.Interlocked.CompareExchange<ExtendSiteHostedPicturesCompletedEventHandler>(ref bs, value2, ExtendSiteHostedPicturesCompleted2);
                } while ((object)ExtendSiteHostedPicturesCompleted != (object)ExtendSiteHostedPicturesCompleted2);
            }
        }
        
        /// <summary>
        /// Last event in this part; its handlers are kept in bt using the same add and remove loops
        /// as the events above.
        /// </summary>
        public event FetchTokenCompletedEventHandler FetchTokenCompleted {
            add {
                FetchTokenCompletedEventHandler FetchTokenCompleted = bt;
                FetchTokenCompletedEventHandler FetchTokenCompleted2;
                do {
                    FetchTokenCompleted2 = FetchTokenCompleted;
                    // Example: bt = [t1], value = t2; the new delegate [t1, t2] is stored only if
                    // bt is still [t1] when the exchange runs.
                    FetchTokenCompletedEventHandler value2 = (FetchTokenCompletedEventHandler)System.Delegate.Combine(FetchTokenCompleted2, value);
                    // If another thread has removed t1 meanwhile and set bt to null, the exchange
                    // returns null, and the retry builds just [t2] from it.
                    FetchTokenCompleted = System.Threading.Interlocked.CompareExchange<FetchTokenCompletedEventHandler>(ref bt, value2, FetchTokenCompleted2);
                } while ((object)FetchTokenCompleted != (object)FetchTokenCompleted2);
            }
            remove {
                FetchTokenCompletedEventHandler FetchTokenCompleted = bt;
                FetchTokenCompletedEventHandler FetchTokenCompleted2;
                do {
                    FetchTokenCompleted2 = FetchTokenCompleted;
                    // A -= of a handler never added to bt leaves bt unchanged after a single pass,
                    // with no exception thrown.
                    FetchTokenCompletedEventHandler value2 = (FetchTokenCompletedEventHandler)System.Delegate.Remove(FetchTokenCompleted2, value);
                    // As in add, the result of a failed exchange becomes the new snapshot, so a
                    // concurrent add or remove on bt is folded into this removal rather than
                    // undone.
                    FetchTokenCompleted = System.Threading.Interlocked.CompareExchange<FetchTokenCompletedEventHandler>(ref bt, value2, FetchTokenCompleted2);
                } while ((object)FetchTokenCompleted != (object)FetchTokenCompleted2);
            }
        }
    }
}
