using System;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Makes executers that start each job on a pool thread at once, so jobs run side by side, in no set order.
    /// </summary>
    public sealed class UnorderedJobExecuterFactory : JobExecuterFactory
    {
        protected override IJobExecuter CreateCoreJobExecuter()
        {
            return new ThreadPoolJobExecuter();
        }

        /// <summary>
        /// Once disposed it takes no more jobs; the started ones end on their own.
        /// </summary>
        private sealed class ThreadPoolJobExecuter : IJobExecuter
        {
            private volatile bool _isDisposed;

            public void Add(Job job)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                ThreadPool.QueueUserWorkItem(state => job.Action());
            }

            public void Dispose()
            {
                _isDisposed = true;
            }
        }
    }
}
