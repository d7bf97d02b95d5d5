/*
 * Creates a grouper that hands the entries it produces to the given processor.
 */
using System;
using Enterprise.Logging.TraceListeners;

namespace Enterprise.Logging.Aggregation
{
    public interface IEntriesGrouperFactory<TEntry>
    {
        IEntriesGrouper<TEntry> CreateEntriesGrouper(Action<TEntry> entryProcessor);
    }
}
