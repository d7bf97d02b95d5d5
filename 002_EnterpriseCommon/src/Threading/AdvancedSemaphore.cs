/*
 * A counting semaphore whose acquirers take any number of resources at once and get back a
 * disposable that returns them. All state is guarded by one monitor lock. Acquire waits on that
 * lock until enough resources are free, the timeout runs out or shutdown begins, and every release
 * or shutdown wakes all waiters to check again. Shutdown refuses any further acquisitions, then
 * blocks until every resource has come back.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A fixed number of resources shared by the threads that acquire them.
    /// </summary>
    [Concurrent]
    public sealed class AdvancedSemaphore : IAdvancedSemaphore
    {
        private readonly object _lock = new object();
        private readonly int _resourceCount;
        private int _freeResourceCount;
        /// <summary>
        /// Once set, this stays true. Every later or waiting Acquire then throws instead of taking
        /// resources.
        /// </summary>
        private bool _isShutdown;

        public AdvancedSemaphore(int resourceCount)
        {
            _resourceCount = resourceCount;
            _freeResourceCount = resourceCount;
        }

        public IDisposable Acquire(int count, TimeSpan timeout)
        {
            var stopwatch = Stopwatch.StartNew();
            lock (_lock)
            {
                while (!_isShutdown && _freeResourceCount < count)
                {
                    // TimeSpan.MaxValue means wait without a time limit.
                    if (timeout == TimeSpan.MaxValue)
                    {
                        Monitor.Wait(_lock);
                    }
                    else
                    {
                        // The remaining time is measured from the start of Acquire, so repeated
                        // wake-ups never stretch the total wait. For example, with a 5-second
                        // timeout and a wake-up at 2 seconds that still finds too few resources,
                        // the next wait lasts at most 3 seconds.
                        var timeLeft = timeout - stopwatch.Elapsed;
                        if (timeLeft <= TimeSpan.Zero || !Monitor.Wait(_lock, timeLeft))
                            throw new TimeoutException(string.Format("{0} resources were not freed in {1}.", count, timeout));
                    }
                }

                // Shutdown wins over free resources: a waiter woken by shutdown throws even if
                // enough resources happen to be free.
                if (_isShutdown)
                    throw new ShutdownStateException("The semaphore is shut down.");

                _freeResourceCount -= count;
            }

            // The flag is captured per acquisition. Interlocked.Exchange lets only the first
            // Dispose of the returned object give the resources back, so disposing it twice never
            // frees them twice.
            var isReleased = 0;
            return new ActionOnDisposeCaller(() =>
            {
                if (Interlocked.Exchange(ref isReleased, 1) == 0)
                    Release(count);
            });
        }

        public void WaitForAllResourcesToComeBackAndShutdown()
        {
            lock (_lock)
            {
                _isShutdown = true;
                // Waking all waiters lets them see the shutdown flag and throw, instead of
                // sleeping on.
                Monitor.PulseAll(_lock);

                // Each Release pulses the lock, which wakes this loop to recount until every
                // resource is back.
                while (_freeResourceCount < _resourceCount)
                    Monitor.Wait(_lock);
            }
        }

        private void Release(int count)
        {
            lock (_lock)
            {
                _freeResourceCount += count;
                // PulseAll rather than Pulse, because waiters need different counts and the one
                // woken by Pulse might still lack enough.
                Monitor.PulseAll(_lock);
            }
        }
    }
}
