/*
 * Holds one queued request: its code, priority, schedule, status, retry count and the ids of what
 * it concerns. CopyFrom copies values through reflection, so a property added to the class is
 * copied with no change to that method. CreateFrom builds a fresh entry and fills it through
 * CopyFrom.
 */
using System;
using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DataObject
{
    /// <summary>
    /// One row of the Queue table. Properties carry the column names, so CreateDO fills them.
    /// </summary>
    public class QueueEntryDOType : BaseDOType
    {
        public long EntryID { get; set; }
        public RequestCodeType RequestCode { get; set; }
        public PriorityCodeType Priority { get; set; }
        public DateTime CreationTime { get; set; }
        public bool IsOneTimeOnly { get; set; }
        public CurrentStatusCodeType CurrentStatus { get; set; }
        public CompletionStatusCodeType? CompletionStatus { get; set; }
        public string CompletionMessage { get; set; }
        public DateTime? ScheduledTime { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public bool IsUserCreated { get; set; }
        public string ClientComputerName { get; set; }
        public int RetryCount { get; set; }
        public SiteCodeType? SiteID { get; set; }
        public string eBayUserID { get; set; }
        public string CategoryID { get; set; }
        public string eBayItemID { get; set; }
        public string TransactionID { get; set; }
        public string OrderLineItemID { get; set; }
        public string OrderID { get; set; }
        public long? ItemID { get; set; }
        public long? RuleID { get; set; }
        public long? ProductID { get; set; }
        public DateTime? StartDate_01 { get; set; }
        public DateTime? EndDate_01 { get; set; }
        public DateTime? StartDate_02 { get; set; }
        public DateTime? EndDate_02 { get; set; }

        /// <summary>
        /// Copies every property of source onto this entry.
        /// </summary>
        public void CopyFrom(QueueEntryDOType source)
        {
            // GetProperties also returns Message inherited from BaseDOType. Copying Message goes
            // through SetNotifyingProperty and can raise PropertyChanged on this entry.
            foreach (var property in typeof(QueueEntryDOType).GetProperties())
            {
                if (property.CanWrite)
                {
                    // The copy is shallow: strings and Message end up shared with source. A null
                    // source throws here, because GetValue needs an instance.
                    property.SetValue(this, property.GetValue(source, null), null);
                }
            }
        }

        /// <summary>
        /// The new entry matches source in every writable property, EntryID included, so it carries
        /// the same id until the caller sets another one.
        /// </summary>
        public static QueueEntryDOType CreateFrom(QueueEntryDOType source)
        {
            QueueEntryDOType newObj = new QueueEntryDOType();
            newObj.CopyFrom(source);
            return newObj;
        }
    }
}
