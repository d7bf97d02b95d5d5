using System;

namespace Enterprise.Common
{
    /// <summary>
    /// An exception whose message is written for the user and is shown to them as it is.
    /// </summary>
    [Serializable]
    public sealed class HumanReadableException : Exception
    {
        public HumanReadableException(string message)
            : base(message)
        {
        }
    }
}
