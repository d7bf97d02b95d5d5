/*
 * Caps how many jobs run at once on a wrapped IJobExecuter. Each added job first goes into an
 * internal JobExecuteQueue. When its queued step runs, it blocks until one semaphore slot is free.
 * It then hands the job to the wrapped executer with that slot attached, and the slot is released
 * when the job's action ends. Dispose disposes the queue and, under BreakAll, also waits for the
 * slots to come back and shuts the semaphore down.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Threading;

namespace Common.Threading
{
    /// <summary>
    /// Ограничивает количество одновременно выполняющихся работ в очереди.
    /// </summary>
    [Concurrent]
    public sealed class LimitedDegreeOfParallelismJobExecuterWrapper : IJobExecuter
    {
        private readonly IJobExecuter _wrappedJobExecuter;
        private readonly       IAdvancedSemaphore    _advancedSemaphore;
        private readonly       JobExecuteQueue       _jobExecutingInitiatorLimitingNumberOfSimultaneousJobs;
        private readonly       JobExecuterCleanupBehaviour _cleanupBehaviour;

        public LimitedDegreeOfParallelismJobExecuterWrapper(IJobExecuter wrappedJobExecuter, int maxNumberOfSimultaneousJobs, JobExecuterCleanupBehaviour cleanupBehaviour = JobExecuterCleanupBehaviour.DoNotBreakAnything)
        {
            _wrappedJobExecuter = wrappedJobExecuter;
             _advancedSemaphore = new AdvancedSemaphore(maxNumberOfSimultaneousJobs);
             _cleanupBehaviour = cleanupBehaviour;

            _jobExecutingInitiatorLimitingNumberOfSimultaneousJobs = new JobExecuteQueue(cleanupBehaviour);
        }

        public void Add(Job job)
        {
            _jobExecutingInitiatorLimitingNumberOfSimultaneousJobs.Add(() =>
            {
                IDisposable acquiredSemaphore;

                try
                {
                    // Waits for one slot with no timeout. If Acquire throws
                    // ShutdownStateException, the job is dropped without ever running.
                    acquiredSemaphore = _advancedSemaphore.Acquire(1, TimeSpan.MaxValue);
                }
                catch (ShutdownStateException)
                {
                    return;
                }

                 _wrappedJobExecuter.Add(() =>
                 {
                     // The slot is disposed once the action ends, even when it throws, so a
                     // failing job does not keep a slot. The limit therefore counts running jobs,
                     // not queued ones.
                     using(acquiredSemaphore)
                     {
                         job.Action();
                     }
                 });
            });
        }

        public void Dispose()
        {
            _jobExecutingInitiatorLimitingNumberOfSimultaneousJobs.Dispose();

            switch(_cleanupBehaviour)
            {
                case JobExecuterCleanupBehaviour.DoNotBreakAnything:
                    break;
                case JobExecuterCleanupBehaviour.BreakAll:
                    // Under BreakAll, this waits until the slots held by handed-off jobs are
                    // returned, then shuts the semaphore down.
                    _advancedSemaphore.WaitForAllResourcesToComeBackAndShutdown();
                    break;
                default:
                    // Any other enum value, such as an integer cast to the enum, throws here after
                    // the queue has already been disposed.
                    throw new InvalidEnumValueException(_cleanupBehaviour);
            }
        }
    }
}
