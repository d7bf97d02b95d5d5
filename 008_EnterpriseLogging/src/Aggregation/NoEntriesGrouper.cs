/*
 * Passes every item straight to the processor without grouping; Dispose has nothing to release.
 */
using System;

namespace Enterprise.Logging.Aggregation
{
    public class NoEntriesGrouper<T> : IEntriesGrouper<T>
    {
        public NoEntriesGrouper(Action<T> itemProcessor)
        {
            _itemProcessor = itemProcessor;
        }

        public void Add(T item)
        {
            _itemProcessor(item);
        }

        public void Dispose()
        {
        }

        private readonly Action<T> _itemProcessor;
    }
}
