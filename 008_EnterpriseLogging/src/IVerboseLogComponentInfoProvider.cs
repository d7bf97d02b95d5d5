/*
 * Reports whether verbose logging is on for a component; the interface is marked Concurrent.
 */
using Enterprise.Common.Threading;

namespace Enterprise.Logging
{
    [Concurrent]
    public interface IVerboseLogComponentInfoProvider
    {
        bool IsVerboseLoggingTurnedOnForComponent(string component);
    }
}
