/*
 * Answers event-registry questions with fixed values: every event resolves to id 1 with
 * Information severity, grouping is always enabled with a 5-minute period, and a listener's events
 * pass only if its id is listed in AllowedTraceListeners.
 */
namespace Enterprise.Logging.ComponentLogging.Fakes
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Enterprise.Common.Logging;

    public sealed class FakeEventRegistry : IEventIdResolverProvider, IEventFilterSource, IGroupingInfoProvider
    {
        private const int EventCodeSpecifiedEventId = 1;

        public FakeEventRegistry()
        {
            this.AllowedTraceListeners = new Collection<string>();
        }

        public ICollection<string> AllowedTraceListeners { get; private set; }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// IEventIdResolverProvider reference.
        /// </summary>
        Func<T, int> IEventIdResolverProvider.GetEventIdResolver<T>(string componentId) => _ => EventCodeSpecifiedEventId;

        public Func<T, EventSeverity> GetEventSeverityResolver<T>(string componentId) where T : struct
            => _ => EventSeverity.Information;

        /// <summary>
        /// Membership is checked once when the filter is created, so listener ids added later do
        /// not affect filters already handed out.
        /// </summary>
        public IEventByIdFilter GetEventFilter(string listenerId)
            => new FakeEventByIdFilter { AllowEvents = this.AllowedTraceListeners.Contains(listenerId) };

        public GroupingInfo GetGroupingInfoForEventId(int eventId)
            => new GroupingInfo { GroupPeriodInMinutes = 5, IsGroupingEnabled = true };

        private sealed class FakeEventByIdFilter : IEventByIdFilter
        {
            public bool Allow(int eventId) => this.AllowEvents;

            public bool AllowEvents { private get; set; }
        }
    }
}
