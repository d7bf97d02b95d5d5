using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Thrown to a caller that waits on an object that has been shut down.
    /// </summary>
    public sealed class ShutdownStateException : InvalidOperationException
    {
        public ShutdownStateException(string message)
            : base(message)
        {
        }
    }
}
