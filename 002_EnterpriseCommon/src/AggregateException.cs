using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Several exceptions that were caught one after another and are thrown together.
    /// </summary>
    [Serializable]
    public sealed class AggregateException : Exception
    {
        public AggregateException(string message, Exception[] innerExceptions)
            : base(message, innerExceptions.Length > 0 ? innerExceptions[0] : null)
        {
            InnerExceptions = innerExceptions;
        }

        public Exception[] InnerExceptions { get; }
    }
}
