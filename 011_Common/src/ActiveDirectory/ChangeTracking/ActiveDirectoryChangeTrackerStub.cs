namespace Common.ActiveDirectory.ChangeTracking
{
    using System;

    using Enterprise.Common;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Threading;

    /// <summary>
    /// Implementation of <see cref="IActiveDirectoryChangeTracker" /> without any functionality.
    /// </summary>
    public class ActiveDirectoryChangeTrackerStub : IActiveDirectoryChangeTracker
    {
        /// <summary>
        /// Current time provider.
        /// </summary>
        private readonly ICurrentTimeProvider _currentTimeProvider;

        /// <summary>
        /// The job.
        /// </summary>
        private readonly ICancelableDelayedJob _job;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryChangeTrackerStub" /> class.
        /// </summary>
        /// <param name="currentTimeProvider">
        /// Current time provider.
        /// </param>
        /// <param name="delayedJobExecuter">
        /// The delayed job executer.
        /// </param>
        /// <param name="activeDirectoryChangesTrackingInterval">
        /// The active Directory Changes Tracking Interval.
        /// </param>
        /// <param name="reactiveTestsLogger">
        /// The reactive tests logger.
        /// </param>
        public ActiveDirectoryChangeTrackerStub(ICurrentTimeProvider currentTimeProvider, IDelayedJobExecuter delayedJobExecuter, TimeSpan activeDirectoryChangesTrackingInterval, IComponentLogger<ActiveDirectoryChangeTrackerEvents> reactiveTestsLogger)
        {
            _currentTimeProvider = currentTimeProvider;
            // The test event is still raised each interval so observers see the same cadence as
            // the real tracker.
            _job = delayedJobExecuter.StartPeriodicJob(activeDirectoryChangesTrackingInterval, () => reactiveTestsLogger.Write(ActiveDirectoryChangeTrackerEvents.ActiveDirectoryModificationDateUpdated));
        }

        /// <summary>
        /// Gets date of last modification of data stored in active directory.
        /// </summary>
        /// <returns>
        /// Always returns <see cref="ICurrentTimeProvider.GetCurrentUtcTime" />.
        /// </returns>
        public DateTime GetActiveDirectoryModificationDate()
        {
            // Returns the current time on every call, so each caller sees the date advance and
            // treats the configuration as changed.
            return _currentTimeProvider.GetCurrentUtcTime();
        }

        /// <summary>
        /// Stops the periodic job.
        /// </summary>
        public void Dispose()
        {
            _job.Cancel();
        }
    }
}
