namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Base of the factories of the product's job executers: a derived factory makes the executer that runs the jobs.
    /// </summary>
    public abstract class JobExecuterFactory
    {
        /// <summary>
        /// Makes the executer that runs the jobs.
        /// </summary>
        protected abstract IJobExecuter CreateCoreJobExecuter();
    }
}
