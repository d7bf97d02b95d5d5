using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Enterprise.Common.Collections
{
    /// <summary>
    /// Handlers of an observable collection's changes.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Calls <paramref name="added"/> for each item that comes in, <paramref name="removed"/> for each that goes,
        /// and then <paramref name="action"/> once for every change, a reset included.
        /// </summary>
        public static void SubscribeToCollectionChanged<T>(this ObservableCollection<T> collection, Action<T> added, Action<T> removed, Action action)
        {
            collection.CollectionChanged += (sender, arguments) =>
            {
                (arguments.OldItems ?? new T[0]).Cast<T>().ForEach(removed);
                (arguments.NewItems ?? new T[0]).Cast<T>().ForEach(added);
                action();
            };
        }
    }
}
