/*
 * A disposable sink that receives LogMessage instances one at a time.
 */
using System;

namespace Enterprise.Logging.TraceListeners
{
    public interface ITraceListener : IDisposable
    {
        void Write(LogMessage message);
    }
}
