using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Threading.TimePollingExecutor
{
    /// <summary>
    /// Runs jobs once their delay has passed by the time of a current time provider, which need not follow the
    /// machine's clock: the waiting jobs are checked each polling period, and a job that is due is given to the
    /// underlying delayed job executer to run at once. A job thus runs up to one period late.
    /// </summary>
    public sealed class TimePollingDelayedJobExecuter : IDelayedJobExecuter
    {
        private readonly object _sync = new object();
        private readonly IDelayedJobExecuter _delayedJobExecuter;
        private readonly TimeSpan _pollingPeriod;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly List<PolledJob> _waitingJobs = new List<PolledJob>();
        private ICancelableDelayedJob _polling;

        public TimePollingDelayedJobExecuter(IDelayedJobExecuter delayedJobExecuter, TimeSpan pollingPeriod, ICurrentTimeProvider currentTimeProvider)
        {
            Guard.CheckNotNull("delayedJobExecuter", delayedJobExecuter);
            Guard.CheckNotNull("currentTimeProvider", currentTimeProvider);
            _delayedJobExecuter = delayedJobExecuter;
            _pollingPeriod = pollingPeriod;
            _currentTimeProvider = currentTimeProvider;
        }

        /// <summary>
        /// The polling starts with the first job.
        /// </summary>
        public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
        {
            var polledJob = new PolledJob(this, _currentTimeProvider.GetCurrentUtcTime() + delay, job);
            lock (_sync)
            {
                _waitingJobs.Add(polledJob);
                if (_polling == null)
                {
                    _polling = _delayedJobExecuter.StartPeriodicJob(_pollingPeriod, Poll);
                }
            }

            return polledJob;
        }

        private void Poll()
        {
            DateTime now = _currentTimeProvider.GetCurrentUtcTime();
            PolledJob[] dueJobs;
            lock (_sync)
            {
                dueJobs = _waitingJobs.Where(polledJob => polledJob.DueTime <= now).ToArray();
                _waitingJobs.RemoveAll(dueJobs.Contains);
            }

            foreach (PolledJob dueJob in dueJobs)
            {
                _delayedJobExecuter.AddDelayedJob(TimeSpan.Zero, dueJob.Job);
            }
        }

        private sealed class PolledJob : ICancelableDelayedJob
        {
            private readonly TimePollingDelayedJobExecuter _owner;

            public PolledJob(TimePollingDelayedJobExecuter owner, DateTime dueTime, Action job)
            {
                _owner = owner;
                DueTime = dueTime;
                Job = job;
            }

            public DateTime DueTime { get; private set; }

            public Action Job { get; private set; }

            public void Cancel()
            {
                lock (_owner._sync)
                {
                    _owner._waitingJobs.Remove(this);
                }
            }
        }
    }
}
