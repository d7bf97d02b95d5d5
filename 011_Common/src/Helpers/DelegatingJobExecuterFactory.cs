using System;
using Enterprise.Common.Threading;

namespace Common.Helpers
{
    /// <summary>
    /// Adapts a delegate to the JobExecuterFactory base, so callers choose how the core executer is
    /// built.
    /// </summary>
    public sealed class DelegatingJobExecuterFactory : JobExecuterFactory
    {
        private readonly Func<IJobExecuter> _createCoreJobExecuter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegatingJobExecuterFactory"/> class.
        /// </summary>
        /// <param name="createCoreJobExecuter">The create core job executer.</param>
        public DelegatingJobExecuterFactory(Func<IJobExecuter> createCoreJobExecuter)
        {
            _createCoreJobExecuter = createCoreJobExecuter;
        }

        /// <summary>
        /// Creates the core job executer.
        /// </summary>
        protected override IJobExecuter CreateCoreJobExecuter()
        {
            // The delegate runs on every call; whether it returns a new or shared executer is up
            // to the caller.
            return _createCoreJobExecuter();
        }
    }
}
