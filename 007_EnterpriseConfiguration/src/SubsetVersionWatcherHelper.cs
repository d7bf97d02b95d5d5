namespace Enterprise.Configuration
{
    using Enterprise.Common.Logging;
    using Enterprise.Common.Threading;

    /// <summary>
    ///   Provides helper methods for <see cref="SubsetVersionWatcher" />.
    /// </summary>
    public static class SubsetVersionWatcherHelper
    {
        /// <summary>
        ///   Creates <see cref="IJobExecuter" /> that handles and logs exceptions.
        /// </summary>
        /// <param name="configurationComponentLogger">The logger that will be used to log failures. See XML config ComponentLoggerName in the appropriate subset.</param>
        /// <returns>Exception handling and logging JobExecuter.</returns>
        public static IJobExecuter CreateExceptionHandlingWithLoggingJobExecuter(IComponentLogger configurationComponentLogger)
        {
            // Failures are logged by the inner executer, then handled by the outer strategy, so a
            // failing job is logged before its exception is dealt with. The queue holds at most
            // one item.
            return new ExceptionHandlingJobExecuter(
                new ErrorLoggingJobExecuter(
                    JobExecuteQueue.CreateOneItemLimitQueue(),
                    configurationComponentLogger                    
                ),
                new BackgroundTaskJobExceptionHandlingStrategy()
            );
        }
    }
}
