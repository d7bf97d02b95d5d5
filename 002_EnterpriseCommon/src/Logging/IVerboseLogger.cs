using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes verbose messages, built only when verbose logging is on.
    /// </summary>
    public interface IVerboseLogger
    {
        bool WouldWriteNow { get; }

        void Write(Func<string> messageCreator);
    }
}
