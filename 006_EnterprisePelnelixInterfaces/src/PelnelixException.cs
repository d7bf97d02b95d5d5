/*
 * Defines an exception that carries a numeric error code. The public constructors append the code
 * to the message as eight hex digits and store it in PelnelixErrorCode. The serialization
 * constructor and GetObjectData read and write the code under the same key, so it survives
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Enterprise.Pelnelix.Interfaces
{
    [Serializable]
    public class PelnelixException
        : Exception
    {
        /// <summary>
        /// Chains to the three-argument constructor with no inner exception.
        /// </summary>
        public PelnelixException(string message, uint pelnelixErrorCode)
            : this(message, pelnelixErrorCode, null) {}

        /// <summary>
        /// The base class receives the already formatted text, so Message itself ends with the hex
        /// code suffix.
        /// </summary>
        public PelnelixException(string message, uint pelnelixErrorCode, Exception innerException)
            : base(FormatMessage(message, pelnelixErrorCode), innerException)
        {
            PelnelixErrorCode = pelnelixErrorCode;
        }

        /// <summary>
        /// Wraps another PelnelixException, reusing its message and code and making it the inner
        /// exception.
        /// </summary>
        protected PelnelixException(PelnelixException exception)
            : this(exception.Message, exception.PelnelixErrorCode, exception) {}

        protected PelnelixException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This key must match the name written in GetObjectData, or deserialization throws.
            PelnelixErrorCode = info.GetUInt32("PelnelixErrorCode");
        }

        public uint PelnelixErrorCode { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("PelnelixErrorCode", PelnelixErrorCode);
        }

        private static string FormatMessage(string message, uint pelnelixErrorCode)
        {
            // Example: "Load failed" with code 31 becomes "Load failed;
            // pelnelixErrorCode=0000001F".
            return string.Format("{0}; pelnelixErrorCode={1:X8}", message, pelnelixErrorCode);
        }
    }
}
