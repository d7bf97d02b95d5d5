/*
 * Exposes factory delegates rather than instances for the logger event registry and the category
 * code lookuper; callers get each object by invoking its delegate.
 */
using System;

using Common.Logging;

using Enterprise.Logging.ComponentLogging;

namespace Common.Containers
{
    public interface ILoggerEventsContainer
    {
        Func<EventRegistry> LoggerEventRegistry { get; }

        Func<CategoryCodeLookuper> LoggerCategoryCodesLookuper { get; }
    }
}
