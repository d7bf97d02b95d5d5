using System;
using System.Collections.Generic;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Gives each job to a job executer once its delay has passed, on a timer of its own.
    /// </summary>
    public sealed class DelayedJobExecuter : IDelayedJobExecuter
    {
        private readonly IJobExecuter _jobExecuter;

        // The waiting jobs are kept here, so that their timers are not collected before they fire.
        private readonly HashSet<DelayedJob> _waitingJobs = new HashSet<DelayedJob>();

        public DelayedJobExecuter(IJobExecuter jobExecuter)
        {
            Guard.CheckNotNull("jobExecuter", jobExecuter);
            _jobExecuter = jobExecuter;
        }

        /// <summary>
        /// A negative delay counts as none.
        /// </summary>
        public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
        {
            var delayedJob = new DelayedJob(this, job);
            lock (_waitingJobs)
            {
                _waitingJobs.Add(delayedJob);
            }

            delayedJob.Start(delay < TimeSpan.Zero ? TimeSpan.Zero : delay);
            return delayedJob;
        }

        private void Remove(DelayedJob delayedJob)
        {
            lock (_waitingJobs)
            {
                _waitingJobs.Remove(delayedJob);
            }
        }

        private sealed class DelayedJob : ICancelableDelayedJob
        {
            private readonly object _sync = new object();
            private readonly DelayedJobExecuter _owner;
            private readonly Action _job;
            private Timer _timer;
            private bool _isDone;

            public DelayedJob(DelayedJobExecuter owner, Action job)
            {
                _owner = owner;
                _job = job;
            }

            public void Start(TimeSpan delay)
            {
                lock (_sync)
                {
                    _timer = new Timer(state => Fire(), null, delay, Timeout.InfiniteTimeSpan);
                }
            }

            /// <summary>
            /// A job already given to the job executer is not taken back.
            /// </summary>
            public void Cancel()
            {
                Finish();
            }

            private void Fire()
            {
                if (Finish())
                {
                    _owner._jobExecuter.Add(_job);
                }
            }

            /// <summary>
            /// True for the one call that ends the waiting.
            /// </summary>
            private bool Finish()
            {
                lock (_sync)
                {
                    if (_isDone)
                    {
                        return false;
                    }

                    _isDone = true;
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                }

                _owner.Remove(this);
                return true;
            }
        }
    }
}
