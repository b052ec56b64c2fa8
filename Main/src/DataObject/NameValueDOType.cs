/*
 * Holds one name/value string pair and provides static helpers to copy and compare such pairs,
 * singly, in arrays and in observable collections. Every AreEqual overload for arrays or
 * collections reduces to the single-pair AreEqual, which treats two nulls as equal. The collection
 * CreateFrom overloads build a new MyObservableCollection by copying each element through the
 * single-pair CreateFrom. Compare lets an instance act as an IComparer that orders pairs by Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common;
using Common.DataObject;

using eBayAPIManager.ebaySvc;

using System.Collections.ObjectModel;

namespace Main.DataObject
{
    /// <summary>
    /// NameValue data object
    /// </summary>
    public class NameValueDOType : BaseDOType,IComparer<NameValueDOType>
    {
        
        // Name value of the name-valu
        private String name;
        /// <summary>
        /// Name value of the name-value pair. This is the label for a pair of boxes in which the
        /// user could type his own specifications. The Value portion of the name-value pair is
        /// the user's own value for this field.
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        // Value of the name-value pair
        private String value;
        /// <summary>
        /// Alternatively, Value of the name-value pair. Together, the two fields make up a
        /// pair of boxes in which the user could type his own specifications.
        /// </summary>
        public String Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public NameValueDOType()
        {
        }


        /// <summary>
        /// NameValue Comparer
        /// </summary>
        public int Compare(NameValueDOType x, NameValueDOType y)
        {
            // Ordering rests on Name alone, using String.CompareTo, which is culture-sensitive;
            // pairs with equal names but different values compare as 0.
            return x.Name.CompareTo(y.Name);
        }

        /// <summary>
        /// Produces a separate object with the same Name and Value strings, so changing the copy's
        /// properties leaves the source unchanged.
        /// </summary>
        public static NameValueDOType CreateFrom(NameValueDOType source)
        {
            NameValueDOType newObj = new NameValueDOType();
            newObj.Name = source.Name;
            newObj.Value = source.Value;
            return newObj;
        }
       
        /// <summary>
        /// compares two NameValueDOType objects
        /// </summary>
        public static Boolean AreEqual(NameValueDOType obj1, NameValueDOType obj2)
        {
            // The object casts keep these null checks as reference comparisons.
            if ((object)obj1 == null && (object)obj2 == null) return true;
            else if ((object)obj1 == null && (object)obj2 != null) return false;
            else if ((object)obj1 != null && (object)obj2 == null) return false;

            // Name is compared with ordinal String.Equals; two null names count as equal, one null
            // and one non-null do not. For example, Name "Color" against "color" returns false.
            if (obj1.Name != null && obj2.Name != null && !obj1.Name.Equals(obj2.Name))
                return false;
            else if( obj1.Name != null && obj2.Name == null ||
                     obj1.Name == null && obj2.Name != null)
                return false;

            // Value follows the same rule as Name, so two pairs with both fields null are equal.
            if (obj1.Value != null && obj2.Value != null && !obj1.Value.Equals(obj2.Value))
                return false;
            else if (obj1.Value != null && obj2.Value == null ||
                     obj1.Value == null && obj2.Value != null)
                return false;

            return true;
        }


        public static Boolean AreEqual(NameValueDOType[] objs1, NameValueDOType[] objs2)
        {
            if (objs1 == null && objs2 == null) return true;
            else if (objs1 == null && objs2 != null) return false;
            else if (objs1 != null && objs2 == null) return false;

            // A length mismatch returns false before any element is inspected; two empty arrays
            // are equal.
            if (objs1.Length != objs2.Length)
                return false;

            Boolean result = true;
            for (int i = 0; i < objs1.Length; i++)
            {
                // Elements are matched by index, so the same pairs in a different order are
                // unequal.
                if (!AreEqual(objs1[i], objs2[i]))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        

        public static Boolean AreEqual(ObservableCollection<NameValueDOType> collection1, MyObservableCollection<NameValueDOType> collection2)
        {
            if (collection1 == null && collection2 == null) return true;
            else if (collection1 == null && collection2 != null) return false;
            else if (collection1 != null && collection2 == null) return false;

            // Because the counts match, both enumerators run out together, and the loop compares
            // every position.
            if (collection1.Count != collection2.Count)
                return false;

            IEnumerator<NameValueDOType> iter1 = collection1.GetEnumerator();
            IEnumerator<NameValueDOType> iter2 = collection2.GetEnumerator();

            Boolean result = true;
            // With two empty collections the loop body never runs and the result stays true.
            while (iter1.MoveNext() && iter2.MoveNext())
            {
                // The first differing pair stops the loop with false.
                result = AreEqual(iter1.Current, iter2.Current);
                if (!result)
                    break;
            }

            return result;
        }


        public static MyObservableCollection<NameValueDOType> CreateFrom(ObservableCollection<NameValueDOType> sourceCollection)
        {
            // A null source yields null rather than an empty collection.
            if (sourceCollection == null)
                return null;

            MyObservableCollection<NameValueDOType> targetCollection = new MyObservableCollection<NameValueDOType>();
            foreach (NameValueDOType item in sourceCollection)
            {
                // Each element is copied, so the new collection does not share pair objects with
                // the source.
                targetCollection.Add(NameValueDOType.CreateFrom(item));
            }
            return targetCollection;
        }

        /// <summary>
        /// Same as the ObservableCollection overload, but for the project's own collection type.
        /// </summary>
        public static MyObservableCollection<NameValueDOType> CreateFrom(MyObservableCollection<NameValueDOType> sourceList)
        {
            if (sourceList == null)
                return null;
            MyObservableCollection<NameValueDOType> targetCollection = new MyObservableCollection<NameValueDOType>();

            foreach (NameValueDOType item in sourceList)
            {
                targetCollection.Add(NameValueDOType.CreateFrom(item));
            }
            return targetCollection;
        }
    }
}
