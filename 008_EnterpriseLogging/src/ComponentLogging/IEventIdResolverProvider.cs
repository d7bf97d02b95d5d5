/*
 * For a component, supplies functions that map a struct value to an event ID and to an event
 * severity.
 */
using System;
using Enterprise.Common.Logging;

namespace Enterprise.Logging.ComponentLogging
{
    public interface IEventIdResolverProvider
    {
        Func<T, int> GetEventIdResolver<T>(string componentId) where T : struct;
        Func<T, EventSeverity> GetEventSeverityResolver<T>(string componentId) where T : struct;
    }
}
