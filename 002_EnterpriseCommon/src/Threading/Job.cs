using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A piece of work given to an <see cref="IJobExecuter"/>.
    /// </summary>
    public sealed class Job
    {
        public Job(Action action)
        {
            Action = action;
        }

        public Action Action { get; private set; }
    }
}
