/*
 * A disposable collector; TryAdd receives an action for a failed add attempt.
 */
using System;

namespace Enterprise.Logging.Aggregation
{
    public interface IAggregator<T> : IDisposable
    {
        void TryAdd(T item, Action<T> addAttemptFailedAction);
    }
}
