using System;

namespace Enterprise.Common.Threading
{
    public static class JobExecuterExtensions
    {
        /// <summary>
        /// Gives the action to the executer as a job.
        /// </summary>
        public static void Add(this IJobExecuter jobExecuter, Action action)
        {
            jobExecuter.Add(new Job(action));
        }
    }
}
