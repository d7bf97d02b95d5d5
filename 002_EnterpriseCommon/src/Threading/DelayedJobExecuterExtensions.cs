using System;
using System.Threading;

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
        /// Cancels the job and, for a periodic job, returns only once a run that has started has ended.
        /// </summary>
        public static void BlockingCancel(this ICancelableDelayedJob job)
        {
            var periodicJob = job as PeriodicJob;
            if (periodicJob != null)
            {
                periodicJob.CancelAndWaitForRun();
            }
            else
            {
                job.Cancel();
            }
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
            private bool _running;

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

            public void CancelAndWaitForRun()
            {
                lock (_sync)
                {
                    Cancel();
                    while (_running)
                    {
                        Monitor.Wait(_sync);
                    }
                }
            }

            private void Run()
            {
                lock (_sync)
                {
                    _running = true;
                }
                try
                {
                    _job();
                }
                finally
                {
                    lock (_sync)
                    {
                        _running = false;
                        Monitor.PulseAll(_sync);
                    }
                    Schedule(_period);
                }
            }
        }
    }
}
