using System;
using System.Collections.Generic;

using eBayAPIManager.ebaySvc;

using Common;
using Common.DataObject;

using eBayAPIManager;

namespace Main.DataObject
{
    /// <summary>
    /// ItemSpecifics DataObject wrapper
    /// </summary>
    public class ItemSpecificsValueDOType : BaseDOType
    {
        /// <summary>
        /// Source ItemSpecifics DataObject wrapper
        /// </summary>
        public ItemSpecificsDOType itemSpecificsDO;

        private SiteCodeType siteID;
        /// <summary>
        /// eBay Site ID
        /// </summary>
        public SiteCodeType SiteID
        {
            get { return siteID; }
            set { siteID = value; }
        }

        private String categoryID;
        /// <summary>
        /// The ID associated with the leaf category defined in the data collection, which is associated with the set of ItemSpecifics.
        /// </summary>
        public String CategoryID
        {
            get { return categoryID; }
            set { categoryID = value; }
        }

        private String name;
        /// <summary>
        /// The Name of the ItemSpecifics namevalue (as would be displayed in the CategoryName:ItemSpecifics pairlist found in the listing set-up page).
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private String value;
        /// <summary>
        /// The vendor's value for given ItemSpecifics. The seller's value hierarchy may include 3 levels.
        /// Each individual value is being stored as child node (&lt;Value></Value>) of parent (&lt;ValueList></ValueList>).
        /// The ValueListArrayList must be used to manage these values.
        /// </summary>
        public String Value
        {
            get { return value; }
            // "this." is required here. Without it, "value" refers to the setter parameter and the
            // field would never be assigned.
            set { this.value = value; }
        }

        private String selectionMode;
        /// <summary>
        /// Represents whether the name/value pair for the ItemSpecifics attribute has been marked as recommended by eBay. The possible values are:
        ///     * Recommended
        ///     * FreeText
        ///     * Prefilled
        /// If no value is given in the request, eBay sets the value to FreeText by default.
        /// </summary>
        public String SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; }
        }

        /// <summary>
        /// Setting ParentNames or ParentValues does not touch the display lists. Those change only
        /// when a string is passed to the matching Extract method.
        /// </summary>
        private String parentNames;
        /// <summary>
        /// Vendors need to create a save string by concatenating all their parent ItemSpecifics values, for example: "(Toys & Hobbies Levell|Horizon Hobby|RC Cars)"
        /// Each additional string (value) of the salved string value is seperated by the tocken ";|;"(provided as constant within Common).
        /// </summary>
        public String ParentNames
        {
            get { return parentNames; }
            set { this.parentNames = value; }
        }

        private String parentValues;
        /// <summary>
        /// Vendors need to create a save string by concatenating all their parent ItemSpecifics values, for example: "(Toys & Hobbies Levell|Horizon Hobby|RC Cars)"
        /// Each additional string (value) of the salved string value is seperated by the tocken ";|;"(provided as constant within Common).
        /// </summary>
        public String ParentValues
        {
            get { return parentValues; }
            set { this.parentValues = value; }
        }

        /// <summary>
        /// Nullable, so "not set" (null) stays distinct from an explicit false.
        /// </summary>
        private Nullable<Boolean> isUserCreated;
        /// <summary>
        /// Multi-value, comma-separated NameValueList field to specify the attributes of the returned ItemSpecifics data set. 
        /// The following values are supported:
        ///     * IsUserCreated
        /// </summary>
        public Nullable<Boolean> IsUserCreated
        {
            get { return isUserCreated; }
            set { isUserCreated = value; }
        }

        private MyObservableCollection<String> listOfParentNames;
        /// <summary>
        /// List of parent names (helperfunction to display)
        /// </summary>
        public MyObservableCollection<String> ListOfParentNames
        {
            get { return listOfParentNames; }
            set { listOfParentNames = value; }
        }

        private MyObservableCollection<String> listOfParentValues;
        /// <summary>
        /// List of parent values (helperfunction to display)
        /// </summary>
        public MyObservableCollection<String> ListOfParentValues
        {
            get { return listOfParentValues; }
            set { listOfParentValues = value; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ItemSpecificsValueDOType()
        {
            // Every constructor creates both lists, so the Extract methods never hit a null list
            // unless a caller later assigns null through the setters.
            ListOfParentNames = new MyObservableCollection<String>();
            ListOfParentValues = new MyObservableCollection<String>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="siteID">carries the eBay Site ID</param>
        /// <param name="categoryID">is held to carry the eBay Category ID</param>
        /// <param name="name">is used to store the name of the ItemSpecifics</param>
        public ItemSpecificsValueDOType(SiteCodeType siteID, String categoryID, String name)
        {
            // This constructor leaves Value, SelectionMode, ParentNames, ParentValues and
            // IsUserCreated at their defaults (null), and itemSpecificsDO stays null.
            SiteID = siteID;
            CategoryID = categoryID;
            Name = name;
            ListOfParentNames = new MyObservableCollection<String>();
            ListOfParentValues = new MyObservableCollection<String>();
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ItemSpecificsValueDOType(ItemSpecificsDOType itemSpecificsDO)
        {
            // The source is kept by reference, not copied. A null argument throws
            // NullReferenceException when SiteID is read, before either list is created.
            this.itemSpecificsDO = itemSpecificsDO;
            SiteID = itemSpecificsDO.SiteID;
            CategoryID = itemSpecificsDO.CategoryID;
            Name = itemSpecificsDO.Name;
            ListOfParentNames = new MyObservableCollection<String>();
            ListOfParentValues = new MyObservableCollection<String>();
        }

        /// <summary>
        /// Extracts the Value List
        /// </summary>
        internal void ExtractSetOfParentValues(String parentValues)
        {
            // Clearing first makes each call replace the list rather than append to it. A null,
            // empty or whitespace-only argument leaves the list empty.
            ListOfParentValues.Clear();
            if (!String.IsNullOrWhiteSpace(parentValues))
            {
                // The token ";|;" is matched as a whole string, so a single "|" inside a value
                // stays part of that value. RemoveEmptyEntries drops the gaps left by leading,
                // trailing or doubled tokens. For example, ";|;Toys;|;;|;RC Cars;|;" gives exactly
                // two entries: "Toys" and "RC Cars".
                String[] result = parentValues.Split(new string[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String entry in result)
                {
                    ListOfParentValues.Add(entry);
                }
            }
        }

        /// <summary>
        /// Extracts the List of parent names
        /// </summary>
        internal void ExtractSetOfParentNames(String parentNames)
        {
            // Same rules as ExtractSetOfParentValues: the list is cleared, then refilled from the
            // argument split on ";|;", with empty pieces dropped.
            ListOfParentNames.Clear();
            if (!String.IsNullOrWhiteSpace(parentNames))
            {
                String[] result = parentNames.Split(new string[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String entry in result)
                {
                    ListOfParentNames.Add(entry);
                }
            }
        }
    }
}
