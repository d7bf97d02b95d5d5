using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A logger that holds resources until it is disposed.
    /// </summary>
    public interface IDisposableLogger : ILogger, IDisposable
    {
    }
}
