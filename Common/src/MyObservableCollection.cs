/*
 * Extends ObservableCollection. AddRange adds items one at a time, so each raises its own Add
 * notification. ToArray and AsList return new copies of the item list. Sort reorders the inner
 * list directly and reports the change once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Common
{
    /// <summary>
    /// ObservableCollection with bulk add, copies and in-place sorting.
    /// </summary>
    public class MyObservableCollection<T> : ObservableCollection<T>
    {
        public MyObservableCollection()
        {
        }

        public MyObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void AddRange(IEnumerable<T> collection)
        {
            foreach (T item in collection)
            {
                Add(item);
            }
        }

        public T[] ToArray()
        {
            return new List<T>(Items).ToArray();
        }

        public List<T> AsList()
        {
            return new List<T>(Items);
        }

        /// <summary>
        /// Sorts in place and raises a single Reset notification.
        /// </summary>
        public void Sort(IComparer<T> comparer)
        {
            // Throws if the collection is changed while a CollectionChanged notification is still
            // being handled; the cast on the next line relies on Items being the List<T> that
            // ObservableCollection creates.
            CheckReentrancy();
            ((List<T>)Items).Sort(comparer);
            // Items moved without their own Move events, so Reset makes bound views reread the
            // whole list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
