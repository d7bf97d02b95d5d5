using Enterprise.Common.Logging;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Gives its jobs to another executer, each guarded so that an exception that is not critical goes to the
    /// exception handling strategy instead of ending the thread.
    /// </summary>
    public sealed class ExceptionHandlingJobExecuter : IJobExecuter
    {
        private readonly IJobExecuter _jobExecuter;
        private readonly BackgroundTaskJobExceptionHandlingStrategy _exceptionHandlingStrategy;
        private readonly IComponentLogger _logger;

        public ExceptionHandlingJobExecuter(IJobExecuter jobExecuter, BackgroundTaskJobExceptionHandlingStrategy exceptionHandlingStrategy, IComponentLogger logger)
        {
            _jobExecuter = jobExecuter;
            _exceptionHandlingStrategy = exceptionHandlingStrategy;
            _logger = logger;
        }

        public void Add(Job job)
        {
            _jobExecuter.Add(() => job.Action.CriticalExceptionSafeHandle(exception => _exceptionHandlingStrategy.HandleException(exception, _logger)));
        }

        public void Dispose()
        {
            _jobExecuter.Dispose();
        }
    }
}
