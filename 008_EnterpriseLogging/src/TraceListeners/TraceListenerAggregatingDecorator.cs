/*
 * Filters log messages by severity and event id and passes the allowed ones to an entries grouper.
 * The grouper sends whatever it releases on to the wrapped listener through ProcessLogTask.
 */
namespace Enterprise.Logging.TraceListeners
{
    using Enterprise.Common;
    using Enterprise.Common.Threading;
    using Enterprise.Logging.Aggregation;
    using Enterprise.Logging.ComponentLogging;

    public class TraceListenerAggregatingDecorator
        : ITraceListener
    {
        public TraceListenerAggregatingDecorator(
            [NotNull] ITraceListener decoratedListener,
            [NotNull] IEntriesGrouperFactory<LogMessage> entriesGrouperFactory,
            [NotNull] ITraceListenerFilter filter)
        {
            _decoratedListener = decoratedListener;
            _filter = filter;
            // Guard.GetNotNull throws ContractViolationException if the factory returns null, so a
            // grouper is always present after construction.
            _entriesGrouper = Guard.GetNotNull(entriesGrouperFactory.CreateEntriesGrouper(ProcessLogTask), () => new ContractViolationException("entriesGrouperFactory.CreateEntriesGrouper() returned null"));
        }

        public void Write([NotNull] LogMessage message)
        {
            if (!_filter.Allow(message.Severity, message.EventId))
            {
                return;
            }

            _entriesGrouper.Add(message);
        }

        public void Dispose()
        {
            // The grouper is disposed first, so the summaries it still holds reach the wrapped
            // listener before that listener is disposed.
            _entriesGrouper.Dispose();
            _decoratedListener.Dispose();
        }

        /// <summary>
        /// The callback handed to the grouper; it checks the message for null before forwarding it
        /// to the wrapped listener.
        /// </summary>
        private void ProcessLogTask([NotNull] LogMessage message)
        {
            AdvancedGuard.CheckValuesNotNull(new { message });
            _decoratedListener.Write(message);
        }

        private readonly IEntriesGrouper<LogMessage> _entriesGrouper;
        private readonly ITraceListener _decoratedListener;
        private readonly ITraceListenerFilter _filter;
    }
}
