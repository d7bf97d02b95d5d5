/*
 * Runs jobs through the parallelism-limiting wrapper over an executer that starts one background
 * thread per job, so any limit comes only from the wrapper. Jobs track the peak number running at
 * once with Interlocked counters. Every wait is bounded by Patience, so a hang makes the test fail
 * instead of blocking.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Common.Threading;
using Enterprise.Common.Threading;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The job executer wrapper that lets only so many jobs run at once: every job runs, never more than the limit
    /// together, and disposing with BreakAll waits for the running jobs and drops those not started.
    /// </summary>
    public sealed class LimitedParallelismJobExecuterTests
    {
        /// <summary>
        /// Upper bound for every wait; a test that passes returns long before it.
        /// </summary>
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(20);

        [Fact]
        public void AllJobsRunButNoMoreThanTheLimitAtOnce()
        {
            var executer = new ThreadPerJobExecuter();
            // Limit 2 with eight jobs of 50 ms each: if the wrapper works, the jobs run about two
            // at a time.
            var wrapper = new LimitedDegreeOfParallelismJobExecuterWrapper(executer, 2);
            int running = 0, mostRunning = 0, finished = 0;
            var allFinished = new ManualResetEventSlim();

            for (int i = 0; i < 8; i++)
            {
                wrapper.Add(() =>
                {
                    int now = Interlocked.Increment(ref running);
                    // Each job raises the peak to the running count it saw on entry.
                    InterlockedMax(ref mostRunning, now);
                    Thread.Sleep(50);
                    Interlocked.Decrement(ref running);
                    // Only the eighth job to finish sets the event, so the wait covers all jobs.
                    if (Interlocked.Increment(ref finished) == 8)
                        allFinished.Set();
                });
            }

            Assert.True(allFinished.Wait(Patience));
            // Exactly 2 proves both sides: serial running would give 1, and a missing limit would
            // give more.
            Assert.Equal(2, mostRunning);
        }

        [Fact]
        public void BreakAllWaitsForRunningJobsAndDropsTheQueuedOnes()
        {
            var executer = new ThreadPerJobExecuter();
            // Limit 1 with BreakAll: job 1 runs while jobs 2 to 4 wait in the queue.
            var wrapper = new LimitedDegreeOfParallelismJobExecuterWrapper(executer, 1, JobExecuterCleanupBehaviour.BreakAll);
            var firstStarted = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var ran = new List<int>();

            wrapper.Add(() =>
            {
                firstStarted.Set();
                release.Wait(Patience);
                lock (ran) ran.Add(1);
            });
            for (int i = 2; i <= 4; i++)
            {
                int number = i;
                wrapper.Add(() => { lock (ran) ran.Add(number); });
            }
            Assert.True(firstStarted.Wait(Patience));

            var disposing = new Thread(wrapper.Dispose);
            disposing.Start();
            // Dispose is still blocked 200 ms later, because job 1 is held on release.
            Assert.False(disposing.Join(200));
            release.Set();

            Assert.True(disposing.Join(Patience));
            // Gives any queued job that wrongly started time to record itself before the list is
            // checked.
            Thread.Sleep(200);
            lock (ran) Assert.Equal(new[] { 1 }, ran.ToArray());
        }

        private static void InterlockedMax(ref int target, int value)
        {
            int seen;
            // Compare-and-swap loop: it stops once target is at least value. Example: target 1,
            // value 2 reads 1 and swaps in 2; if another thread wrote 3 first, the next read sees
            // 3 and stops.
            while ((seen = Volatile.Read(ref target)) < value && Interlocked.CompareExchange(ref target, value, seen) != seen)
            {
            }
        }

        private sealed class ThreadPerJobExecuter : IJobExecuter
        {
            /// <summary>
            /// Background threads do not keep the test process alive if a job is left running.
            /// </summary>
            public void Add(Job job) => new Thread(() => job.Action()) { IsBackground = true }.Start();

            public void Dispose()
            {
            }
        }
    }
}
