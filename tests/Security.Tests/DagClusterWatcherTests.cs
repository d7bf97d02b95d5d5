/*
 * Sets up a DAG cluster watcher over a watcher whose membership the test sets, a job executer that
 * only records jobs and runs them on request, and a logger that keeps each message. The periodic
 * refresh is then stepped by hand, so each check sees the value read through, what was rescheduled
 * and what was logged.
 */
using System;
using System.Collections.Generic;
using ClusterAwareness.Interfaces;
using Common.Dag;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The DAG membership that the server's environment reads: looked up at once, then refreshed each period,
    /// with a change written to the log once.
    /// </summary>
    public sealed class DagClusterWatcherTests
    {
        [Fact]
        public void MembershipIsReadAtOnceAndRefreshedEachPeriod()
        {
            var dag = new DagClusterInformation(DagClusterType.DagCluster, "DAG1");
            var inner = new SettableWatcher { ClusterInformation = dag };
            var jobs = new ManualDelayedJobExecuter();
            var logger = new RecordingLogger();

            // Constructing the watcher reads the inner membership at once and schedules one job
            // with the five minute period, as the next two checks show.
            var watcher = new DagClusterWatcher(logger, inner, jobs, TimeSpan.FromMinutes(5));

            Assert.Same(dag, watcher.ClusterInformation);
            Assert.Equal(new[] { TimeSpan.FromMinutes(5) }, jobs.Delays.ToArray());

            // One refresh with unchanged membership leaves exactly one message in the log.
            jobs.RunLast();
            Assert.Same(dag, watcher.ClusterInformation);
            Assert.Single(logger.Messages);

            // The membership changes to NoDag, so the next refresh picks it up and logs a second
            // message.
            inner.ClusterInformation = DagClusterInformation.NoDag;
            jobs.RunLast();
            Assert.Same(DagClusterInformation.NoDag, watcher.ClusterInformation);
            Assert.Equal(2, logger.Messages.Count);
            // Three delays are recorded: the first by the constructor and one more by each of the
            // two runs, so every run schedules the next one.
            Assert.Equal(3, jobs.Delays.Count);
        }

        private sealed class SettableWatcher : IDagClusterWatcher
        {
            public DagClusterInformation ClusterInformation { get; set; }
        }

        private sealed class RecordingLogger : IComponentLogger
        {
            public List<string> Messages { get; } = new List<string>();

            public void Write(EventSeverity severity, string eventMessage) => Messages.Add(eventMessage);
        }

        private sealed class ManualDelayedJobExecuter : IDelayedJobExecuter
        {
            /// <summary>
            /// Jobs are kept in the order they were added, so RunLast always runs the one scheduled
            /// most recently.
            /// </summary>
            private readonly List<Action> _jobs = new List<Action>();

            public List<TimeSpan> Delays { get; } = new List<TimeSpan>();

            public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
            {
                Delays.Add(delay);
                _jobs.Add(job);
                // No cancelable handle is returned, and nothing in this test cancels a job.
                return null;
            }

            /// <summary>
            /// With no job scheduled, the index is -1 and the List indexer throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public void RunLast() => _jobs[_jobs.Count - 1]();
        }
    }
}
