/*
 * Tests three things: the counter set's check that every value of a verdict enum has a descriptor,
 * a verdict repository built against a category that does not exist, and the naming of base
 * counters. The private three-value Verdict enum lets one test leave some verdicts out. CounterSet
 * fixes every descriptor except the verdict dictionary, so that dictionary is the only input that
 * varies.
 */
using System;
using System.Collections.Generic;
using Common.PerformanceCounters;
using Enterprise.Common.Logging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The counters of a scanning feature: a counter for every verdict, the base counter that an average-time
    /// counter is paired with, and counters that do nothing where the category is not installed.
    /// </summary>
    public sealed class PerformanceCountersTests
    {
        private enum Verdict
        {
            Clean,
            Infected,
            Corrupted
        }

        [Fact]
        public void ASetWithoutACounterForSomeVerdictIsRejectedNamingThem()
        {
            // Only Infected is given. The error names the other two, comma-joined in enum order,
            // and does not list Infected.
            var counters = new Dictionary<Verdict, PerformanceCounterDescriptor> { { Verdict.Infected, new PerformanceCounterDescriptor("Infected") } };

            var error = Assert.Throws<InvalidOperationException>(() => new CounterSet(counters));

            Assert.Contains("Clean,Corrupted", error.Message);
            Assert.DoesNotContain("Infected,", error.Message);
        }

        [Fact]
        public void EveryVerdictGetsACounterThatDoesNothingWhereTheCategoryIsNotInstalled()
        {
            var counters = new Dictionary<Verdict, PerformanceCounterDescriptor>();
            foreach (Verdict verdict in Enum.GetValues(typeof(Verdict)))
            {
                counters.Add(verdict, new PerformanceCounterDescriptor(verdict.ToString()));
            }

            // A fresh Guid makes the category name unique, so the category is never installed.
            // Every counter call below must then complete without throwing.
            var factory = new PerformanceCounterFactory("No such category " + Guid.NewGuid(), new PerformanceCounterCategoriesManager(new NullLogger()), new TicksCountProvider());
            var repository = new PerformanceCounterRepositoryWithVerdicts<Verdict>(new CounterSet(counters), factory);
            foreach (Verdict verdict in Enum.GetValues(typeof(Verdict)))
            {
                repository[verdict].Increment();
            }

            repository.TotalScanned.Increment();
            // Start returns a disposable, so the empty using blocks start and stop the timing and
            // thread counters.
            using (repository.AverageScanningTime.Start())
            using (repository.ActiveScanningThreads.Start())
            {
            }

            // Disposing must also succeed when the counters do nothing.
            repository.Dispose();
        }

        [Fact]
        public void TheBaseCounterIsNamedAfterItsAverageCounter()
        {
            // The base counter's name is the average counter's name followed by " Base".
            Assert.Equal("Scan Time Base", PerformanceCounterRegistrar.GetNameOfBaseCounter("Scan Time"));
        }

        private sealed class CounterSet : ProductFeaturePerformanceCounterSetWithVerdicts<Verdict>
        {
            public CounterSet(IDictionary<Verdict, PerformanceCounterDescriptor> verdictCounters)
                : base(new PerformanceCounterDescriptor("Total"), new PerformanceCounterDescriptor("Per second"), verdictCounters,
                       new PerformanceCounterDescriptor("Timed out"), new PerformanceCounterDescriptor("Time"), new PerformanceCounterDescriptor("Threads"))
            {
            }
        }

        private sealed class NullLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
