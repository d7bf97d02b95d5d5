using Enterprise.Common.Logging;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Base of the factories of the product's job executers: a derived factory makes the executer that runs the jobs.
    /// </summary>
    public abstract class JobExecuterFactory
    {
        /// <summary>
        /// Makes an executer whose failed jobs go to <paramref name="exceptionHandlingStrategy"/> with
        /// <paramref name="logger"/>.
        /// </summary>
        public IJobExecuter CreateJobExecuter(BackgroundTaskJobExceptionHandlingStrategy exceptionHandlingStrategy, IComponentLogger logger)
        {
            return new ExceptionHandlingJobExecuter(CreateCoreJobExecuter(), exceptionHandlingStrategy, logger);
        }

        /// <summary>
        /// Makes the executer that runs the jobs.
        /// </summary>
        protected abstract IJobExecuter CreateCoreJobExecuter();
    }
}
