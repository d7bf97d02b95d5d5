using System;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Handles the failures of background jobs, which no caller waits for: the failure is logged, and the executer
    /// goes on with its other jobs.
    /// </summary>
    public sealed class BackgroundTaskJobExceptionHandlingStrategy
    {
        public void HandleException(Exception exception, IComponentLogger logger)
        {
            logger.WriteException(exception);
        }
    }
}
