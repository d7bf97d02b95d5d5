using System;
using System.Collections.Generic;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Runs its jobs one at a time, in the order they were added, on a pool thread.
    /// </summary>
    [Concurrent]
    public sealed class JobExecuteQueue : IJobExecuter
    {
        private readonly object _lock = new object();
        private readonly Queue<Job> _jobs = new Queue<Job>();
        private readonly JobExecuterCleanupBehaviour _cleanupBehaviour;
        private bool _isRunning;
        private bool _isDisposed;

        public JobExecuteQueue(JobExecuterCleanupBehaviour cleanupBehaviour)
        {
            _cleanupBehaviour = cleanupBehaviour;
        }

        public void Add(Job job)
        {
            lock (_lock)
            {
                if (_isDisposed)
                    throw new ObjectDisposedException(GetType().Name);

                _jobs.Enqueue(job);
                if (_isRunning)
                    return;

                _isRunning = true;
            }

            ThreadPool.QueueUserWorkItem(state => RunJobs());
        }

        /// <summary>
        /// Takes no more jobs. With <see cref="JobExecuterCleanupBehaviour.BreakAll"/> the jobs that have not
        /// started are dropped; the running one ends on its own. Does not wait.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                _isDisposed = true;

                switch (_cleanupBehaviour)
                {
                    case JobExecuterCleanupBehaviour.DoNotBreakAnything:
                        break;
                    case JobExecuterCleanupBehaviour.BreakAll:
                        _jobs.Clear();
                        break;
                    default:
                        throw new InvalidEnumValueException(_cleanupBehaviour);
                }
            }
        }

        private void RunJobs()
        {
            while (true)
            {
                Job job;
                lock (_lock)
                {
                    if (_jobs.Count == 0)
                    {
                        _isRunning = false;
                        return;
                    }

                    job = _jobs.Dequeue();
                }

                job.Action();
            }
        }
    }
}
