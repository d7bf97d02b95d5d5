/*
 * On construction, writes one Information entry through the given logger as a marker that shows
 * whether early startup logging reaches its file.
 */
using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Common.Logging
{
    public class PreFullblownLoggerActivationLogWriter
    {
        public PreFullblownLoggerActivationLogWriter(IComponentLogger logger)
        {
            AdvancedGuard.CheckValuesNotNull(logger);
            logger.Write(EventSeverity.Information, "You should see this entry in Watchdog Startup log file if startup logging works correctly.");
        }
    }
}
