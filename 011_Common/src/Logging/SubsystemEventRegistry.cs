/*
 * Holds one subsystem's validated event settings and hands out cached functions that map an event
 * value of type T to its id or severity. The constructor checks the settings before storing them.
 * Each resolver is built once per T, kept in a concurrent memoizer keyed by that type, and cast
 * back to its delegate type when it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;

namespace Common.Logging
{
    public sealed partial class SubsystemEventRegistry
    {
        /// <summary>
        /// Values are stored as object because a single cache holds delegates for many different T.
        /// </summary>
        private readonly ConcurrentMemoizer<Type, object> _eventSeverityResolverCache = new ConcurrentMemoizer<Type, object>();
        private readonly ConcurrentMemoizer<Type, object> _eventIdResolverCache = new ConcurrentMemoizer<Type, object>();

        public SubsystemEventRegistry(IEnumerable<LogEventSettings> eventSettings)
        {
            LogEventSettings[] settings = eventSettings.ToArray();
            // Validation runs on the materialized array, so the input sequence is enumerated only
            // once.
            Validate(settings);

            Events = new List<LogEventSettings>(settings);
        }

        public ICollection<LogEventSettings> Events { get; private set; }

        internal Func<T, int> GetEventIdResolver<T>() where T : struct
        {
            return (Func<T, int>)_eventIdResolverCache.GetValue(typeof(T), CreateEventIdResolver<T>);
        }

        internal Func<T, EventSeverity> GetEventSeverityResolver<T>()
        {
            return (Func<T, EventSeverity>)_eventSeverityResolverCache.GetValue(typeof(T), CreateEventSeverityResolver<T>);
        }

        private Func<T, int> CreateEventIdResolver<T>()
        {
            return CreateEventPropertyResolver<T, int>(eventSettings => eventSettings.EventId);
        }

        private Func<T, EventSeverity> CreateEventSeverityResolver<T>()
        {
            return CreateEventPropertyResolver<T, EventSeverity>(eventSettings => eventSettings.EventSeverity);
        }

        private void Validate(LogEventSettings[] eventSettings)
        {
            // Type.GetType with throwOnError set to true throws if a SourceEventCodeType name
            // cannot be resolved.
            var eventTypes = eventSettings
                .Select(item => item.SourceEventCodeType)
                .Distinct()
                .Select(eventType => Type.GetType(eventType, true))
                .ToArray();

            foreach (Type eventType in eventTypes)
            {
                // Every member name of each referenced enum must appear as the SourceEventCode of
                // some entry, whatever that entry's type. For an enum with members A, B and C
                // where only A and B have entries, the check fails on C.
                Guard.CheckTrue(
                    Enum.GetNames(eventType).All(eventName => eventSettings.Any(eventSetting => eventSetting.SourceEventCode.Equals(eventName))),
                    "Event type " + eventType + " is not completely registered in the logging evets registry");
            }
        }
    }
}
