using System;
using System.Runtime.Serialization;

namespace Enterprise.Common
{
    /// <summary>
    /// A failure whose message is written for the user; services send it as the detail of their faults.
    /// </summary>
    [Serializable]
    public sealed class HumanReadableException : Exception
    {
        public HumanReadableException(string message)
            : base(message)
        {
        }

        private HumanReadableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
