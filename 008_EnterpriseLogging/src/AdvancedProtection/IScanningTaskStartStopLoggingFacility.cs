/*
 * Contract for logging an on-demand scan task's start, with its reason, and its stop.
 */
using Enterprise.Common.Scheduling;

namespace Enterprise.Logging.AdvancedProtection
{
    public interface IScanningTaskStartStopLoggingFacility
    {
        void LogTaskStarted(TaskStartReason reason);
        void LogTaskStopped();
    }
}
