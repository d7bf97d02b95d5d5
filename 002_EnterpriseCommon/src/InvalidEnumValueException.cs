using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Thrown when code meets a value of an enumeration that it does not handle.
    /// </summary>
    public sealed class InvalidEnumValueException : ArgumentException
    {
        public InvalidEnumValueException(Enum value)
            : base(string.Format("The value {0} of {1} is not handled.", value, value.GetType().FullName))
        {
        }
    }
}
