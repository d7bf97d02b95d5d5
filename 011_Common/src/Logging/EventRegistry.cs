/*
 * Keeps logging event settings grouped by component id and answers three kinds of lookup over
 * them. It gives per-component resolvers that turn an event value into its numeric id or severity,
 * per-listener filters that decide whether an event id is enabled, and grouping info for each
 * event id. Component lookups check that the id is registered and then pass the work to the
 * matching SubsystemEventRegistry. Filters keep a reference back to this registry and ask it about
 * each event. The enabled-id set for a listener and the grouping info for an event id are each
 * worked out once, then served from concurrent memoizers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;
using Enterprise.Logging.ComponentLogging;
using PostSharp.Aspects;

namespace Common.Logging
{
    public sealed class EventRegistry: IEventIdResolverProvider, IEventFilterSource, IGroupingInfoProvider
    {
        #region methods of IEventIdResolverProvider

        public string[] GetComponentIds()
        {
            return SubsystemRegistry.Keys.ToArray();
        }

        public Func<T, int> GetEventIdResolver<T>(string componentId) 
            where T : struct 
        {
            Guard.CheckNotNull((object)componentId, "componentId");
            
            // If the id is not in the registry, CheckRegistryHasComponent throws
            // InvalidOperationException naming the component.
            CheckRegistryHasComponent(componentId);
            return SubsystemRegistry[componentId].GetEventIdResolver<T>();
        }

        public Func<T, EventSeverity> GetEventSeverityResolver<T>(string componentId) 
            where T : struct
        {
            Guard.CheckNotNull((object)componentId, "componentId");
            
            CheckRegistryHasComponent(componentId);
            return SubsystemRegistry[componentId].GetEventSeverityResolver<T>();
        }
        #endregion

        #region Member variables
        /// <summary>
        /// Keyed by listener id; holds the set of event ids enabled for that listener, which
        /// GetEnabledEventIds builds on the first request.
        /// </summary>
        readonly ConcurrentMemoizer<string, HashSet<int>> _getEnabledEventIdsMemorizer = new ConcurrentMemoizer<string, HashSet<int>>();
        /// <summary>
        /// Keyed by event id; caches the checked GroupingInfo, so the scan over all subsystems runs
        /// only once for each id.
        /// </summary>
        readonly ConcurrentMemoizer<int, GroupingInfo> _getGroupingInfoMemoizer = new ConcurrentMemoizer<int, GroupingInfo>();
        #endregion

        #region Constructors
        public EventRegistry(IDictionary<string, SubsystemEventRegistry> subsystemRegistry)
            : this()
        {
            // The incoming dictionary is copied, so adding or removing components in the caller's
            // dictionary afterwards does not change this registry.
            SubsystemRegistry = new Dictionary<string, SubsystemEventRegistry>(Guard.GetNotNull(subsystemRegistry, "subsystemRegistry"));
        }

        private EventRegistry()
        {
            SubsystemRegistry = new Dictionary<string, SubsystemEventRegistry>();
        }
        #endregion

        #region private properties
        private IDictionary<string, SubsystemEventRegistry> SubsystemRegistry { get; set; }

        #endregion

        #region methods of IEventFilterSource
        public IEventByIdFilter GetEventFilter(string listenerId)
        {
            return new EventByIdFilter(Guard.GetNotNull(listenerId, "listenerId"), this);
        }
        #endregion

        #region methods of IGroupingInfoProvider
        public GroupingInfo GetGroupingInfoForEventId(int eventId)
        {
            return _getGroupingInfoMemoizer.GetValue(eventId, GetGroupingInfoForEventIdWorker);
        }

        private GroupingInfo GetGroupingInfoForEventIdWorker(int eventId)
        {
            // Scans each subsystem's events in order and takes the first entry with this id. If no
            // entry matches, First throws InvalidOperationException; if several entries share the
            // id, the earliest one wins.
            GroupingInfo info = SubsystemRegistry.Values
                .SelectMany(subsystemRegistry => subsystemRegistry.Events)
                .First(entry => entry.EventId == eventId)
                .GroupingInfo;
            info.CheckForCorrectness();
            return info;
        }

        #endregion

        #region private methods
        private void CheckRegistryHasComponent(string componentId)
        {
            if (!SubsystemRegistry.ContainsKey(componentId))
                throw new InvalidOperationException(
                    string.Format("event registry doesn't contain entry for {0} component",
                                  componentId)
                );

        }
        #endregion

        #region Nested types
        /// <summary>
        /// Per-listener filter that stores no event data of its own; every answer comes from the
        /// parent registry's cached sets.
        /// </summary>
        private sealed class EventByIdFilter : IEventByIdFilter
        {
            #region Constructor

            public EventByIdFilter(string listenerId, EventRegistry parent)
            {
                _parent = parent;
                _listenerId = listenerId;
            }
            #endregion

            #region IEventFilter implementation
            public bool Allow(int eventId)
            {
                return _parent.AllowEvent(_listenerId, eventId);
            }
            #endregion

            #region private variables
            private readonly string _listenerId;
            private readonly EventRegistry _parent;
            #endregion
        }
        #endregion

        #region privatemethods
        private bool AllowEvent(string listenerId, int eventId)
        {
            // A listener that no event names gets an empty set, so every event id is refused for
            // it.
            return _getEnabledEventIdsMemorizer.GetValue(listenerId, GetEnabledEventIds).Contains(eventId);
        }

        /// <summary>
        /// Example: events 10 (listeners A and B) and 11 (listener B) give {10} for A and {10, 11}
        /// for B.
        /// </summary>
        private HashSet<int> GetEnabledEventIds(string listenerId)
        {
            return new HashSet<int>(
                (from subsystem in SubsystemRegistry
                from eventEntry in subsystem.Value.Events
                where eventEntry.EnabledEventListeners.Contains(listenerId)
                select eventEntry.EventId)
            .ToList());
        }
        #endregion
    }
}
