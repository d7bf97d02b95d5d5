using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A semaphore whose resources are taken several at a time and given back by disposing what
    /// <see cref="Acquire"/> returns, and that can be shut down once all of them are back.
    /// </summary>
    public interface IAdvancedSemaphore
    {
        /// <summary>
        /// Waits until <paramref name="count"/> resources are free and takes them; <see cref="TimeSpan.MaxValue"/>
        /// waits without a limit. Throws <see cref="TimeoutException"/> when the time runs out and
        /// <see cref="ShutdownStateException"/> once the semaphore is being shut down.
        /// </summary>
        IDisposable Acquire(int count, TimeSpan timeout);

        /// <summary>
        /// Refuses further acquisitions, then waits until every resource taken has come back.
        /// </summary>
        void WaitForAllResourcesToComeBackAndShutdown();
    }
}
