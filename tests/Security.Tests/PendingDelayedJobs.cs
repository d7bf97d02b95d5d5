using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Threading;

namespace Security.Tests
{
    /// <summary>
    /// A delayed job executer that keeps its jobs until a test runs the pending ones, as if their delay had passed.
    /// </summary>
    internal static class PendingDelayedJobs
    {
        internal sealed class Executer : IDelayedJobExecuter
        {
            public readonly List<DelayedJob> Pending = new List<DelayedJob>();

            public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
            {
                var delayedJob = new DelayedJob(this, delay, job);
                Pending.Add(delayedJob);
                return delayedJob;
            }

            /// <summary>Runs the jobs due now, as if their delay had passed.</summary>
            public void RunPending()
            {
                var due = Pending.ToList();
                Pending.Clear();
                due.ForEach(job => job.Job());
            }
        }

        internal sealed class DelayedJob : ICancelableDelayedJob
        {
            private readonly Executer _executer;

            public DelayedJob(Executer executer, TimeSpan delay, Action job)
            {
                _executer = executer;
                Delay = delay;
                Job = job;
            }

            public TimeSpan Delay { get; }

            public Action Job { get; }

            public void Cancel() => _executer.Pending.Remove(this);
        }
    }
}
