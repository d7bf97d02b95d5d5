/*
 * Checks the logging wrappers against a logger that records only message texts, so an assertion
 * shows which writes got through and in what order. A single Context object acts as both getter
 * and setter of the execution context. That lets a test see what the operator and the event raiser
 * read and write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Logging;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Logging.Reactive;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The common logging pieces: severity filters and the execution context that log records carry.
    /// </summary>
    public sealed class LoggingTests
    {
        [Fact]
        public void SeverityFiltersPassOnlyMessagesAtOrAboveTheThresholdErrorByDefault()
        {
            var byDefault = new RecordingLogger();
            var fromWarning = new RecordingLogger();

            // Every severity goes through both filters; a new wrapper is built for each write.
            foreach (EventSeverity severity in Enum.GetValues(typeof(EventSeverity)))
            {
                new ComponentLoggerWithSeverityFilterWrapper(byDefault).Write(severity, severity.ToString());
                new ComponentLoggerWithSeverityFilterWrapper(fromWarning, EventSeverity.Warning).Write(severity, severity.ToString());
            }

            // The default threshold is Error. The expected order follows the order of
            // Enum.GetValues.
            Assert.Equal(new[] { "Error", "Critical" }, byDefault.Messages);
            Assert.Equal(new[] { "Warning", "Error", "Critical" }, fromWarning.Messages);
        }

        [Fact]
        public void UntypedSeverityFilterDropsTypedEventsAndFiltersTheOthers()
        {
            var written = new RecordingLogger();
            // Threshold Information.
            var filter = new ComponentLoggerUntypedWithSeverityFilterWrapper<DayOfWeek>(written, EventSeverity.Information);

            // The typed event is dropped whatever its value, and Verbose falls below the
            // threshold.
            filter.Write("typed", DayOfWeek.Monday);
            filter.Write(EventSeverity.Verbose, "verbose");
            filter.Write(EventSeverity.Information, "information");

            Assert.Equal(new[] { "information" }, written.Messages);
        }

        [Fact]
        public void OperatorRunsInTheNamedContextAndRestoresTheOuterOneEvenWhenTheActionThrows()
        {
            var context = new Context { Current = "outer" };
            // Passing the same object as getter and setter lets the operator restore the value it
            // read.
            var contextOperator = new InExecutionContextOperator(context, context);
            string seen = null;

            contextOperator.Execute("job", () => seen = context.Current);
            // The action's exception reaches the caller, and the outer context is still put back.
            Assert.Throws<InvalidOperationException>(() => contextOperator.Execute("failing", () => throw new InvalidOperationException()));

            Assert.Equal("job", seen);
            Assert.Equal("outer", context.Current);
        }

        [Fact]
        public void EventsGetTheCurrentContextAsAnAttributeOnlyWhenOneIsDefined()
        {
            var raised = new List<ReactiveTestsEvent>();
            var context = new Context();
            var riser = new ExecutionContextAwareEventRiser(new Riser(raised), context);

            riser.RiseEvent(new ReactiveTestsEvent());
            context.Current = "scan";
            riser.RiseEvent(new ReactiveTestsEvent());

            // With Current null the context is not defined, so no attribute is added.
            Assert.Empty(raised[0].EventDescriptor.Attributes);
            // Once a context is set, exactly one attribute is added, and its value is the context
            // name.
            var attribute = raised[1].EventDescriptor.Attributes.Single();
            Assert.Equal("ECXT", attribute.Name);
            Assert.Equal("scan", attribute.Value);
        }

        private sealed class RecordingLogger : IComponentLogger
        {
            public List<string> Messages { get; } = new List<string>();

            public void Write(EventSeverity severity, string eventMessage) => Messages.Add(eventMessage);
        }

        private sealed class Context : IExecutionContextGetter, IExecutionContextSetter
        {
            public string Current { get; set; }

            public string GetCurrentExecutionContext() => Current;

            /// <summary>
            /// Defined means any non-null name.
            /// </summary>
            public bool IsCurrentExecutionContextDefined => Current != null;

            public void SetExecutionContext(string executionContextName) => Current = executionContextName;
        }

        private sealed class Riser : IEventRiser
        {
            private readonly List<ReactiveTestsEvent> _raised;

            public Riser(List<ReactiveTestsEvent> raised)
            {
                _raised = raised;
            }

            public void RiseEvent(ReactiveTestsEvent eventToRise) => _raised.Add(eventToRise);
        }
    }
}
