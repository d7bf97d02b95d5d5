/*
 * Logger whose writes and disposal do nothing, so any message sent to it is discarded.
 */
using Enterprise.Common.Logging;

namespace Common.Logging
{
    public sealed class NullDisposableLogger : IDisposableLogger
    {
        #region IDisposableLogger member

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            // do nothing
        }

        public void Dispose()
        {
            // do nothing
        }

    #endregion

}
}
