/*
 * Tests the aggregating trace listener decorator against a listener that records message texts and
 * a delayed-job executer that runs jobs only when asked. Entries pass a filter with an Information
 * threshold and then a grouper on a thirty-minute period read from a fixed clock. The grouper
 * schedules its flush on _delayedJobs, so grouped entries reach _wrapped only on RunAll or
 * Dispose. Each test chooses whether the first entry of a group is written at once or counted with
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Logging.Aggregation;
using Enterprise.Logging.ComponentLogging;
using Enterprise.Logging.ComponentLogging.Fakes;
using Enterprise.Logging.TraceListeners;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The aggregating decorator of a trace listener: entries with the same event id and text within a grouping
    /// period reach the wrapped listener as one summary entry, "N events occurred between t1 and t2".
    /// </summary>
    public sealed class TraceListenerAggregationTests
    {
        /// <summary>
        /// Jobs run only when a test calls RunAll, so a grouping period never ends by itself.
        /// </summary>
        private readonly ManualDelayedJobExecuter _delayedJobs = new ManualDelayedJobExecuter();
        private readonly RecordingListener _wrapped = new RecordingListener();

        [Fact]
        public void SameTextEntriesBecomeOneSummaryWhenThePeriodEndsAndADifferentTextStaysAsItIs()
        {
            TraceListenerAggregatingDecorator decorator = CreateDecorator(FirstElementAggregationHandling.TreatAsOthers);

            decorator.Write(Message("disk full", 5));
            decorator.Write(Message("disk full", 5));
            decorator.Write(Message("scan finished", 5));
            decorator.Write(Message("disk full", 5));
            // Verbose is below the Information threshold, so the filter drops this entry and it is
            // neither counted nor written.
            decorator.Write(Message("ignored verbose line", 5, EventSeverity.Verbose));
            Assert.Empty(_wrapped.Records);

            // The flush turns the three "disk full" entries into one summary and writes the single
            // "scan finished" entry as it is.
            _delayedJobs.RunAll();

            Assert.Equal(2, _wrapped.Records.Count);
            string summary = _wrapped.Records.Single(record => record.Contains("disk full"));
            Assert.StartsWith("3 events occurred between ", summary);
            // The summary puts a line break before the original text.
            Assert.EndsWith(Environment.NewLine + "disk full", summary);
            Assert.Contains("scan finished", _wrapped.Records);
        }

        [Fact]
        public void WhenTheFirstEntryIsHandledSeparatelyItGoesOutAtOnceAndTheRepeatsAreSummed()
        {
            TraceListenerAggregatingDecorator decorator = CreateDecorator(FirstElementAggregationHandling.HandleSeparetely);

            decorator.Write(Message("disk full", 5));
            decorator.Write(Message("disk full", 5));
            decorator.Write(Message("disk full", 5));
            // The first entry is written at once and unchanged, while the two repeats are held.
            Assert.Equal(new[] { "disk full" }, _wrapped.Records);

            _delayedJobs.RunAll();

            Assert.Equal(2, _wrapped.Records.Count);
            // The count is 2 because the first entry, already written, is left out of the summary.
            Assert.StartsWith("2 events occurred between ", _wrapped.Records[1]);
        }

        [Fact]
        public void DisposingFlushesTheSummariesIntoTheWrappedListenerBeforeDisposingIt()
        {
            TraceListenerAggregatingDecorator decorator = CreateDecorator(FirstElementAggregationHandling.TreatAsOthers);
            decorator.Write(Message("disk full", 5));
            decorator.Write(Message("disk full", 5));

            // The order of Records shows that Dispose writes the pending summary before disposing
            // the wrapped listener.
            decorator.Dispose();

            Assert.Equal(2, _wrapped.Records.Count);
            Assert.StartsWith("2 events occurred between ", _wrapped.Records[0]);
            Assert.Equal(RecordingListener.DisposedRecord, _wrapped.Records[1]);
        }

        private TraceListenerAggregatingDecorator CreateDecorator(FirstElementAggregationHandling firstElementHandling)
        {
            // A fixed clock makes the summary's time range independent of the real time.
            var now = new FixedClock(new DateTime(2021, 3, 5, 10, 0, 0, DateTimeKind.Utc));
            return new TraceListenerAggregatingDecorator(
                _wrapped,
                new AggregatingSameTextEntriesGrouperFactory(_delayedJobs, new FakeEventRegistry(), now, TimeSpan.FromMinutes(30), firstElementHandling, ResourceProvider.Default, CultureInfo.InvariantCulture),
                new TraceListenerFilter(new AllowAllFilter(), EventSeverity.Information));
        }

        private static LogMessage Message(string text, int eventId, EventSeverity severity = EventSeverity.Warning)
        {
            return new LogMessage { Message = text, EventId = eventId, Category = "Kernel", Severity = severity };
        }

        private sealed class RecordingListener : ITraceListener
        {
            public const string DisposedRecord = "<disposed>";

            public List<string> Records { get; } = new List<string>();

            public void Write(LogMessage message) => Records.Add(message.Message);

            public void Dispose() => Records.Add(DisposedRecord);
        }

        private sealed class ManualDelayedJobExecuter : IDelayedJobExecuter
        {
            private readonly List<Job> _jobs = new List<Job>();

            public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
            {
                var delayedJob = new Job(job);
                _jobs.Add(delayedJob);
                return delayedJob;
            }

            public void RunAll()
            {
                // ToArray takes a snapshot, so jobs added while these run wait for the next
                // RunAll; canceled jobs are skipped.
                foreach (Job job in _jobs.ToArray().Where(job => !job.IsCanceled))
                {
                    job.Run();
                }
            }

            private sealed class Job : ICancelableDelayedJob
            {
                private readonly Action _action;

                public Job(Action action)
                {
                    _action = action;
                }

                public bool IsCanceled { get; private set; }

                /// <summary>
                /// Cancel only sets the flag, which RunAll checks.
                /// </summary>
                public void Cancel() => IsCanceled = true;

                public void Run() => _action();
            }
        }

        private sealed class AllowAllFilter : IEventByIdFilter
        {
            /// <summary>
            /// Lets every event id through, so only severity filters in these tests.
            /// </summary>
            public bool Allow(int eventId) => true;
        }
    }
}
