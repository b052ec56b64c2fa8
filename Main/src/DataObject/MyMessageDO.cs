using System;

using Common;
using Common.DataObject;


using eBayAPIManager.ebaySvc;

namespace Main.DataObject
{
    /// <summary>
    /// Represents eBay message object wrapper.
    /// </summary>
    public class MyMessageDO : BaseDOType
    {

        // eBay Message unique constant id
        private String messageID;
        /// <summary>
        /// eBay Message unique constant id
        /// </summary>
        public String MessageID
        {
            // The constructor sets nothing. A new message starts with null strings and dates,
            // false flags, FolderID 0 and SiteCode at the enum value 0, until the caller fills the
            // fields in.
            get { return messageID; }
            set { messageID = value; }
        }

        // eBay Sender name
        private String sender;
        /// <summary>
        /// eBay Sender name
        /// </summary>
        public String Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        // eBay Recipient name
        private String recipientUserID;
        /// <summary>
        /// eBay Recipient name
        /// </summary>
        public String RecipientUserID
        {
            get { return recipientUserID; }
            set { recipientUserID = value; }
        }

        // eBay Message subject
        private String subject;
        /// <summary>
        /// eBay Message subject
        /// </summary>
        public String Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        // eBay Content
        private String content;
        /// <summary>
        /// eBay Content
        /// </summary>
        public String Content
        {
            get { return content; }
            set { content = value; }
        }

        // Indicates whether the message has been flagged
        private Boolean flagged;
        /// <summary>
        /// Indicates whether the message has been flagged
        /// </summary>
        public Boolean Flagged
        {
            get { return flagged; }
            set { flagged = value; }
        }

        // Indicates whether the eBay message has been read or unread
        private Boolean read;
        /// <summary>
        /// Indicates whether the eBay message has been read or unread
        /// </summary>
        public Boolean Read
        {
            // Read, Flagged, Replied and HighPriority are plain booleans with no "unknown" state;
            // an unset value reads as false.
            get { return read; }
            set { read = value; }
        }

        // The date and time that the message was received.
        private Nullable<DateTime> receiveDate;
        /// <summary>
        /// The date and time that the message was received.
        /// </summary>
        public Nullable<DateTime> ReceiveDate
        {
            // Null here means no date was supplied. It is never replaced by DateTime.MinValue or
            // any other placeholder.
            get { return receiveDate; }
            set { receiveDate = value; }
        }

        // The date and time that the message expires.
        private Nullable<DateTime> expirationDate;
        /// <summary>
        /// The date and time that the message expires.
        /// </summary>
        public Nullable<DateTime> ExpirationDate
        {
            // Nullable like ReceiveDate, so a message without an expiry keeps null instead of a
            // sentinel date.
            get { return expirationDate; }
            set { expirationDate = value; }
        }

        // Whether or not the recipient can respond to the message
        private Boolean responseEnabled;
        /// <summary>
        /// Whether or not the recipient can respond to the message
        /// </summary>
        public Boolean ResponseEnabled
        {
            // False by default, so a newly built message reads as not answerable until the caller
            // sets this.
            get { return responseEnabled; }
            set { responseEnabled = value; }
        }

        // The ID of the Message Folder in which the message resides. Standard, Unsorted, Trash, and Archived folders always have folder IDs.
        private  Int64 folderID;
        /// <summary>
        /// The ID of the Message Folder in which the message resides. Standard, Unsorted, Trash, and Archived folders always have folder IDs.
        /// </summary>
        public Int64 FolderID
        {
            // Int64 defaults to 0, so this type alone cannot tell folder 0 apart from a folder
            // that was never assigned.
            get { return folderID; }
            set { folderID = value; }
        }

        // Whether the message has been replied
        private Boolean replied;
        /// <summary>
        /// Whether the message has been replied
        /// </summary>
        public Boolean Replied
        {
            get { return replied; }
            set { replied = value; }
        }

        // Indicates whether the customer or eBay has set the message to high priority
        private Boolean highPriority;
        /// <summary>
        /// Indicates whether the customer or eBay has set the message to high priority
        /// </summary>
        public Boolean HighPriority
        {
            get { return highPriority; }
            set { highPriority = value; }
        }

        // If the message was sent in reference to an item, the unique identifier of that item
        private String itemID;
        /// <summary>
        /// If the message was sent in reference to an item, the unique identifier of that item
        /// </summary>
        public String ItemID
        {
            // ItemID, ItemTitle and ItemEndTime stay null for messages not tied to an item.
            // Nothing here checks that the three agree with each other.
            get { return itemID; }
            set { itemID = value; }
        }

        // If the message was sent in reference to an item, the title of that item
        private String itemTitle;
        /// <summary>
        /// If the message was sent in reference to an item, the title of that item
        /// </summary>
        public String ItemTitle
        {
            get { return itemTitle; }
            set { itemTitle = value; }
        }

        // If the message was sent in reference to an item, the end time of that item
        private Nullable<DateTime> itemEndTime;
        /// <summary>
        /// If the message was sent in reference to an item, the end time of that item
        /// </summary>
        public Nullable<DateTime> ItemEndTime
        {
            get { return itemEndTime; }
            set { itemEndTime = value; }
        }

        // Indicates whether the item is still active on eBay or has ended either as a result
        // of a purchase, a cancellation, or a failure to meet the reserve price.
        private String listingStatus;
        /// <summary>
        /// Indicates whether the item is still active on eBay or has ended either as a result
        /// </summary>
        public String ListingStatus
        {
            // Plain text rather than an enum: whatever string the caller sets is kept as is,
            // including null or an unrecognised status.
            get { return listingStatus; }
            set { listingStatus = value; }
        }

        // The HTML body of the message
        private String messageText;
        /// <summary>
        /// The HTML body of the message
        /// </summary>
        public String MessageText
        {
            // Kept exactly as assigned. This class neither escapes nor strips markup, and it is
            // stored apart from Content.
            get { return messageText; }
            set { messageText = value; }
        }
        
        // The eBay Site to which this message is related
        private SiteCodeType siteCode;
        /// <summary>
        /// The eBay Site to which this message is related
        /// </summary>
        public SiteCodeType SiteCode
        {
            // Unlike the nullable dates, an enum field cannot be empty; an unset site reads as the
            // enum's zero value.
            get { return siteCode; }
            set { siteCode = value; }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public MyMessageDO()
        {
            
        }



    }
}
