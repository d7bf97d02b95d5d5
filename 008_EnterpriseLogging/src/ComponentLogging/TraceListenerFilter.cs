/*
 * Decides whether a trace listener accepts an event: the event must pass both the severity
 * threshold and the id-based filter.
 */
namespace Enterprise.Logging.ComponentLogging
{
    using Enterprise.Common.Logging;

    public sealed class TraceListenerFilter : ITraceListenerFilter
    {
        private readonly IEventByIdFilter _byIdFilter;
        private readonly EventSeverity _severityThreshold;

        public TraceListenerFilter(IEventByIdFilter byIdFilter, EventSeverity severityThreshold)
        {
            this._byIdFilter = byIdFilter;
            this._severityThreshold = severityThreshold;
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so the id filter is never consulted for events already
        /// rejected by severity.
        /// </summary>
        public bool Allow(EventSeverity eventSeverity, int eventId)
            => this.AllowedBySeverity(eventSeverity) && this._byIdFilter.Allow(eventId);

        /// <summary>
        /// A threshold keeps its own severity and the more severe ones: Critical keeps Critical only,
        /// Warning drops Verbose and Information; any other threshold, Verbose included, lets
        /// everything through.
        /// </summary>
        private bool AllowedBySeverity(EventSeverity eventSeverity)
        {
            switch (this._severityThreshold)
            {
                case EventSeverity.Critical:
                    return eventSeverity == EventSeverity.Critical;
                // Error keeps Error and Critical; for example, a Warning event under an Error
                // threshold returns false.
                case EventSeverity.Error:
                    return eventSeverity == EventSeverity.Error || eventSeverity == EventSeverity.Critical;
                case EventSeverity.Warning:
                    // Written as exclusions, so any value other than Verbose and Information
                    // passes; for example, an Error event under a Warning threshold returns true.
                    return eventSeverity != EventSeverity.Verbose && eventSeverity != EventSeverity.Information;
                case EventSeverity.Information:
                    // An Information threshold drops only Verbose.
                    return eventSeverity != EventSeverity.Verbose;
                default:
                    return true;
            }
        }
    }
}
