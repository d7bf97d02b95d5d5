/*
 * Collects items into a concurrent aggregate and passes the whole collection to one action. The
 * action runs either when the delayed job fires after the time period or when the aggregator is
 * disposed. Both paths go through the same OnceDoer gate.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common;
using Enterprise.Common.Threading;

namespace Enterprise.Logging.Aggregation
{
    public class TimePeriodAggregator<T> : IAggregator<T>
    {
        private readonly ICancelableDelayedJob _delayedJob;
        private readonly Action<IEnumerable<T>> _aggregatedAction;
        private readonly ConcurrentAggregate<T> _aggregatedEntries = new ConcurrentAggregate<T>();
        private bool _disposed;
        private readonly OnceDoer _onceDoer = new OnceDoer();

        public TimePeriodAggregator(IDelayedJobExecuter delayedJobExecuter, Action<IEnumerable<T>> aggregatedAction, TimeSpan timePeriod)
        {
            _aggregatedAction = aggregatedAction;
            _delayedJob = delayedJobExecuter.AddDelayedJob(timePeriod, PostponedWorker);
        }

        public void TryAdd(T item, Action<T> addAttemptFailedAction)
        {
            Guard.CheckDisposed(_disposed, this);
            _aggregatedEntries.TryAdd(item, addAttemptFailedAction);
        }

        public void Dispose()
        {
            // Cancels the timer first, then flushes what was collected, then marks the aggregator
            // disposed. Any later TryAdd reaches Guard.CheckDisposed with _disposed set to true.
            _delayedJob.Cancel();
            PostponedWorker();
            _disposed = true;
        }

        private void PostponedWorker()
        {
            _onceDoer.DoOnce(() => _aggregatedAction(_aggregatedEntries.GetCollectedItems()));
        }
    }
}
