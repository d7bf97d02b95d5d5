namespace Enterprise.Logging.ComponentLogging
{
    using Enterprise.Common.Logging;

    /// <summary>
    /// An event passes only if both the severity threshold and the id filter allow it.
    /// </summary>
    public sealed class TraceListenerFilter : ITraceListenerFilter
    {
        private readonly IEventByIdFilter _byIdFilter;
        private readonly EventSeverity _severityThreshold;

        public TraceListenerFilter(IEventByIdFilter byIdFilter, EventSeverity severityThreshold)
        {
            this._byIdFilter = byIdFilter;
            this._severityThreshold = severityThreshold;
        }

        public bool Allow(EventSeverity eventSeverity, int eventId)
            => this.AllowedBySeverity(eventSeverity) && this._byIdFilter.Allow(eventId);

        /// <summary>
        /// An Error threshold keeps Error and Critical only; an Information threshold drops only
        /// Verbose; any other threshold, Verbose included, lets everything through.
        /// </summary>
        private bool AllowedBySeverity(EventSeverity eventSeverity)
        {
            switch (this._severityThreshold)
            {
                case EventSeverity.Error:
                    return eventSeverity == EventSeverity.Error || eventSeverity == EventSeverity.Critical;
                case EventSeverity.Information:
                    return eventSeverity != EventSeverity.Verbose;
                default:
                    return true;
            }
        }
    }
}
