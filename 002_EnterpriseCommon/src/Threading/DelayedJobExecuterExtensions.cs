using System;

namespace Enterprise.Common.Threading
{
    public static class DelayedJobExecuterExtensions
    {
        /// <summary>
        /// Runs the job each period, the first time one period from now, until the returned job is canceled.
        /// </summary>
        public static ICancelableDelayedJob StartPeriodicJob(this IDelayedJobExecuter delayedJobExecuter, TimeSpan period, Action job)
        {
            var periodicJob = new PeriodicJob(delayedJobExecuter, period, job);
            periodicJob.Schedule(period);
            return periodicJob;
        }

        /// <summary>
        /// Runs the job now and then each period, until the returned job is canceled.
        /// </summary>
        public static ICancelableDelayedJob StartPeriodicJobNow(this IDelayedJobExecuter delayedJobExecuter, TimeSpan period, Action job)
        {
            var periodicJob = new PeriodicJob(delayedJobExecuter, period, job);
            periodicJob.Schedule(TimeSpan.Zero);
            return periodicJob;
        }

        /// <summary>
        /// A job that schedules its next run when a run ends, the run having failed or not.
        /// </summary>
        private sealed class PeriodicJob : ICancelableDelayedJob
        {
            private readonly object _sync = new object();
            private readonly IDelayedJobExecuter _delayedJobExecuter;
            private readonly TimeSpan _period;
            private readonly Action _job;
            private ICancelableDelayedJob _scheduledJob;
            private bool _canceled;

            public PeriodicJob(IDelayedJobExecuter delayedJobExecuter, TimeSpan period, Action job)
            {
                _delayedJobExecuter = delayedJobExecuter;
                _period = period;
                _job = job;
            }

            public void Schedule(TimeSpan delay)
            {
                lock (_sync)
                {
                    if (!_canceled)
                    {
                        _scheduledJob = _delayedJobExecuter.AddDelayedJob(delay, Run);
                    }
                }
            }

            public void Cancel()
            {
                lock (_sync)
                {
                    _canceled = true;
                    if (_scheduledJob != null)
                    {
                        _scheduledJob.Cancel();
                    }
                }
            }

            private void Run()
            {
                try
                {
                    _job();
                }
                finally
                {
                    Schedule(_period);
                }
            }
        }
    }
}
