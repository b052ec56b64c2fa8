/*
 * Describes one item specific for a site and category: its name, help text, value limits and
 * format, the values on offer in a DataTable, the values currently chosen, and the names of its
 * parents and children. Parent and child names arrive as one string joined by ";|;" and
 * ExtractSetOfParents and ExtractSetOfChildren split them into sets. Static CreateFrom and
 * AreEqual overloads copy and compare single items or whole collections. The collection overloads
 * call the single-item ones element by element, so a copy and its source can be compared field by
 * field.
 */
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace Main.DataObject
{
    public class ItemSpecificsDOType
    {
        #region Constructors
        /// <summary>
        /// Leaves SiteID at its enum default and CategoryID null, but still creates empty
        /// chosen-value, child and parent collections so callers can add to them at once.
        /// </summary>
        public ItemSpecificsDOType()
        {
            // ValuesAvailable starts null, not as an empty table, until a caller assigns one.
            this.ValuesAvailable = null;
            this.CurrentValues = new MyObservableCollection<String>();
            this.Children = new HashSet<String>();
            this.Parents = new HashSet<String>();
        }

        /// <summary>
        /// Same empty collections as the parameterless constructor, with the site and category set
        /// up front.
        /// </summary>
        public ItemSpecificsDOType(SiteCodeType siteID, String categoryID)
        {
            this.SiteID = siteID;
            this.CategoryID = categoryID;
            this.ValuesAvailable = null;
            this.CurrentValues = new MyObservableCollection<String>();
            this.Children = new HashSet<String>();
            this.Parents = new HashSet<String>();
        }
        #endregion Constructors

        #region Singletons

        #endregion Singletons

        #region Global Variables
        #endregion Global Variables

        #region Properties

        public SiteCodeType SiteID { get; set; }
        public String CategoryID { get; set; }

        public String Name { get; set; }

        public String HelpText { get; set; }
        public String HelpURL { get; set; }

        public Nullable<Int32> MinValues { get; set; }
        public Nullable<Int32> MaxValues { get; set; }

        public String SelectionMode { get; set; }
        public String ValueType { get; set; }

        public String ValueFormat { get; set; }
        public String VariationPicture { get; set; }
        public String VariationSpecifics { get; set; }

        public String ParentNames { get; set; }
        public Nullable<DateTime> LastUpdatedTime { get; set; }
        public Boolean IsUserCreated { get; set; }

        /// <summary>
        /// CSV separated Children
        /// Expecting ";|;" as separator
        /// </summary>
        public String ChildrenNames { get; set; }
            
        //Custom
        public DataTable ValuesAvailable { get; set; }
        private MyObservableCollection<String> _currentValues;
        public MyObservableCollection<String> CurrentValues
        {
            // Lazily creates an empty collection, so reading CurrentValues never yields null even
            // after null was assigned through the setter.
            get
            {
                if (this._currentValues == null)
                {
                    this._currentValues = new MyObservableCollection<string>();
                }
                return _currentValues;
            }
            set
            {
                this._currentValues = value;
            }
        }

        /// <summary>
        /// Only code inside this class can replace these sets; CreateFrom uses that to give the
        /// copy its own sets, while outside callers fill them through the Extract methods.
        /// </summary>
        public HashSet<String> Children { get; private set; }
        public HashSet<String> Parents { get; private set; }

        public Nullable<Boolean> IsInUseByVariations { get; set; }
        #endregion Properties

        #region Events

        #endregion Events

        #region Constructors
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Children are separated by ";|;"
        /// </summary>
        /// <param name="childrenNamesAsCSV"></param>
        public void ExtractSetOfChildren(String childrenNamesAsCSV)
        {
            //clear before - if no new values supplied
            this.Children.Clear();

            // Null, empty or whitespace-only input leaves Children empty, because the set was
            // already cleared above.
            if (String.IsNullOrWhiteSpace(childrenNamesAsCSV) == false)
            {
                // Example: "a;|;b;|;;|;a" splits to "a", "b", "", "a"; RemoveEmptyEntries drops
                // the empty piece and the HashSet keeps "a" once, leaving {a, b}. Pieces are not
                // trimmed, so " a" and "a" stay distinct.
                var splitValues = childrenNamesAsCSV.Split(new String[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var value in splitValues)
                {
                    this.Children.Add(value);
                }
            }
        }

        /// <summary>
        /// Parents are separated by ";|;"
        /// </summary>
        /// <param name="parentNamesAsCSV"></param>
        public void ExtractSetOfParents(String parentNamesAsCSV)
        {
            //clear before - if no new values supplied
            this.Parents.Clear();

            // As with children, blank input leaves Parents empty after the clear above.
            if (String.IsNullOrWhiteSpace(parentNamesAsCSV) == false)
            {
                // Same splitting rule as for children: empty pieces are dropped, duplicates
                // collapse in the set and surrounding spaces are kept.
                var splitValues = parentNamesAsCSV.Split(new String[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var value in splitValues)
                {
                    this.Parents.Add(value);
                }
            }
        }
        #endregion Methods

        #region Services

        #endregion Services

        #region Process Control

        #endregion Process Control

        #region IO

        #endregion IO

        /// <summary>
        /// Copies every property of source into a new item; strings and nullable values are
        /// assigned directly, while the table, the chosen values and both sets go through UtilsType
        /// duplicate helpers instead of taking the source's own instances. A null source throws
        /// when its first property is read.
        /// </summary>
        public static ItemSpecificsDOType CreateFrom(ItemSpecificsDOType source)
        {
            // Starts from the parameterless constructor, whose empty collections are then replaced
            // by the initializer's duplicates.
            ItemSpecificsDOType item = new ItemSpecificsDOType()
            {
                SiteID = source.SiteID,
                CategoryID = source.CategoryID,
                Name = source.Name,
                HelpText = source.HelpText,
                HelpURL = source.HelpURL,
                MinValues = source.MinValues,
                MaxValues = source.MaxValues,
                SelectionMode = source.SelectionMode,
                ValueType = source.ValueType,
                ValueFormat = source.ValueFormat,
                VariationPicture = source.VariationPicture,
                VariationSpecifics = source.VariationSpecifics,
                ParentNames = source.ParentNames,
                LastUpdatedTime = source.LastUpdatedTime,
                IsUserCreated = source.IsUserCreated,
                ChildrenNames = source.ChildrenNames,
                ValuesAvailable = UtilsType.CreateDuplicateDataTable(source.ValuesAvailable),
                CurrentValues = UtilsType.CreateDuplicateMyObservableCollection(source.CurrentValues),
                Children = UtilsType.CreateDuplicate(source.Children),
                Parents = UtilsType.CreateDuplicate(source.Parents),
                IsInUseByVariations = source.IsInUseByVariations
            };

            return item;
        }

        /// <summary>
        /// Compares the same properties that CreateFrom copies, in the same order, and returns
        /// false at the first difference. For each nullable property two checks run: both set but
        /// unequal, then exactly one set; because &amp;&amp; binds tighter than ||, the second
        /// reads as (set, null) or (null, set). Two nulls pass on to the next property. Strings use
        /// String.Equals, which is case-sensitive, so "Color" and "color" differ. The collections
        /// and IsInUseByVariations are judged by UtilsType.AreEqual.
        /// </summary>
        public static Boolean AreEqual(ItemSpecificsDOType obj1, ItemSpecificsDOType obj2)
        {
            // Two null items count as equal; exactly one null counts as unequal. Only after this
            // are both known to be non-null, so the property reads below cannot dereference null.
            if ((obj1 == null) && (obj2 == null))
                return true;
            else if ((obj1 == null) && (obj2 != null))
                return false;
            else if ((obj1 != null) && (obj2 == null))
                return false;
            else if (obj1.SiteID.Equals(obj2.SiteID) == false)
                return false;
            else if ((obj1.CategoryID != null) && (obj2.CategoryID != null) && (obj1.CategoryID.Equals(obj2.CategoryID) == false))
                return false;
            else if ((obj1.CategoryID != null) && (obj2.CategoryID == null) || (obj1.CategoryID == null) && (obj2.CategoryID != null))//run-else
                return false;
            else if ((obj1.Name != null) && (obj2.Name != null) && (obj1.Name.Equals(obj2.Name) == false))
                return false;
            else if ((obj1.Name != null) && (obj2.Name == null) || (obj1.Name == null) && (obj2.Name != null))//run-else
                return false;
            else if ((obj1.HelpText != null) && (obj2.HelpText != null) && (obj1.HelpText.Equals(obj2.HelpText) == false))
                return false;
            else if ((obj1.HelpText != null) && (obj2.HelpText == null) || (obj1.HelpText == null) && (obj2.HelpText != null))//run-else
                return false;
            else if ((obj1.HelpURL != null) && (obj2.HelpURL != null) && (obj1.HelpURL.Equals(obj2.HelpURL) == false))
                return false;
            else if ((obj1.HelpURL != null) && (obj2.HelpURL == null) || (obj1.HelpURL == null) && (obj2.HelpURL != null))//run-else
                return false;
            else if ((obj1.MinValues != null) && (obj2.MinValues != null) && (obj1.MinValues.Equals(obj2.MinValues) == false))
                return false;
            else if ((obj1.MinValues != null) && (obj2.MinValues == null) || (obj1.MinValues == null) && (obj2.MinValues != null))//run-else
                return false;
            else if ((obj1.MaxValues != null) && (obj2.MaxValues != null) && (obj1.MaxValues.Equals(obj2.MaxValues) == false))
                return false;
            else if ((obj1.MaxValues != null) && (obj2.MaxValues == null) || (obj1.MaxValues == null) && (obj2.MaxValues != null))//run-else
                return false;
            else if ((obj1.SelectionMode != null) && (obj2.SelectionMode != null) && (obj1.SelectionMode.Equals(obj2.SelectionMode) == false))
                return false;
            else if ((obj1.SelectionMode != null) && (obj2.SelectionMode == null) || (obj1.SelectionMode == null) && (obj2.SelectionMode != null))//run-else
                return false;
            else if ((obj1.ValueType != null) && (obj2.ValueType != null) && (obj1.ValueType.Equals(obj2.ValueType) == false))
                return false;
            else if ((obj1.ValueType != null) && (obj2.ValueType == null) || (obj1.ValueType == null) && (obj2.ValueType != null))//run-else
                return false;
            else if ((obj1.ValueFormat != null) && (obj2.ValueFormat != null) && (obj1.ValueFormat.Equals(obj2.ValueFormat) == false))
                return false;
            else if ((obj1.ValueFormat != null) && (obj2.ValueFormat == null) || (obj1.ValueFormat == null) && (obj2.ValueFormat != null))//run-else
                return false;
            else if ((obj1.VariationPicture != null) && (obj2.VariationPicture != null) && (obj1.VariationPicture.Equals(obj2.VariationPicture) == false))
                return false;
            else if ((obj1.VariationPicture != null) && (obj2.VariationPicture == null) || (obj1.VariationPicture == null) && (obj2.VariationPicture != null))//run-else
                return false;
            else if ((obj1.VariationSpecifics != null) && (obj2.VariationSpecifics != null) && (obj1.VariationSpecifics.Equals(obj2.VariationSpecifics) == false))
                return false;
            else if ((obj1.VariationSpecifics != null) && (obj2.VariationSpecifics == null) || (obj1.VariationSpecifics == null) && (obj2.VariationSpecifics != null))//run-else
                return false;
            else if ((obj1.ParentNames != null) && (obj2.ParentNames != null) && (obj1.ParentNames.Equals(obj2.ParentNames) == false))
                return false;
            else if ((obj1.ParentNames != null) && (obj2.ParentNames == null) || (obj1.ParentNames == null) && (obj2.ParentNames != null))//run-else
                return false;
            else if ((obj1.LastUpdatedTime != null) && (obj2.LastUpdatedTime != null) && (obj1.LastUpdatedTime.Equals(obj2.LastUpdatedTime) == false))
                return false;
            else if ((obj1.LastUpdatedTime != null) && (obj2.LastUpdatedTime == null) || (obj1.LastUpdatedTime == null) && (obj2.LastUpdatedTime != null))//run-else
                return false;
            else if (obj1.IsUserCreated.Equals(obj2.IsUserCreated) == false)
                return false;
            else if ((obj1.ChildrenNames != null) && (obj2.ChildrenNames != null) && (obj1.ChildrenNames.Equals(obj2.ChildrenNames) == false))
                return false;
            else if ((obj1.ChildrenNames != null) && (obj2.ChildrenNames == null) || (obj1.ChildrenNames == null) && (obj2.ChildrenNames != null))//run-else
                return false;
            else if (UtilsType.AreEqual(obj1.ValuesAvailable, obj2.ValuesAvailable) == false)
                return false;
            else if (UtilsType.AreEqual(obj1.CurrentValues, obj2.CurrentValues) == false)
                return false;
            else if (UtilsType.AreEqual(obj1.Children, obj2.Children) == false)
                return false;
            else if (UtilsType.AreEqual(obj1.Parents, obj2.Parents) == false)
                return false;
            else if (UtilsType.AreEqual(obj1.IsInUseByVariations, obj2.IsInUseByVariations) == false)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Builds a new collection holding a CreateFrom copy of each element, in source order. The
        /// result is always a MyObservableCollection, even when the input is a plain
        /// ObservableCollection.
        /// </summary>
        public static MyObservableCollection<ItemSpecificsDOType> CreateFrom(ObservableCollection<ItemSpecificsDOType> sourceCollection)
        {
            // A null source gives null, not an empty collection, so callers must check the result.
            if (sourceCollection == null)
                return null;

            MyObservableCollection<ItemSpecificsDOType> target = new MyObservableCollection<ItemSpecificsDOType>();

            // A null element in the source throws inside the single-item CreateFrom.
            foreach (var source in sourceCollection)
            {
                target.Add(ItemSpecificsDOType.CreateFrom(source));
            }

            return target;
        }

        /// <summary>
        /// Order matters: elements are paired by index, so the same items in a different order
        /// compare unequal. The first argument accepts any ObservableCollection, while the second
        /// must be a MyObservableCollection.
        /// </summary>
        public static Boolean AreEqual(ObservableCollection<ItemSpecificsDOType> collection1, 
            MyObservableCollection<ItemSpecificsDOType> collection2)
        {
            // Null and count checks run first, so the loop below only ever sees two non-null
            // collections of equal length.
            if ((collection1 == null) && (collection2 == null))
                return true;
            else if ((collection1 == null) && (collection2 != null))
                return false;
            else if ((collection1 != null) && (collection2 == null))
                return false;
            else if (collection1.Count != collection2.Count)
                return false;

            // Starts true so that two empty collections, where the loop never runs, compare equal.
            Boolean result = true;

            for (Int32 childIndex = 0; childIndex < collection1.Count; childIndex++)
            {
                var child1 = collection1[childIndex];
                var child2 = collection2[childIndex];

                // Uses the single-item AreEqual, so two null elements at the same index match. The
                // break stops at the first unequal pair, leaving result false.
                result = AreEqual(child1, child2);

                if (result == false)
                    break;
            }

            return result;
        }
    }
}
