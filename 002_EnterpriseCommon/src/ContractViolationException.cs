using System;
using System.Runtime.Serialization;

namespace Enterprise.Common
{
    /// <summary>
    /// Thrown when a caller or a collaborator breaks the contract of a component.
    /// </summary>
    [Serializable]
    public class ContractViolationException : Exception
    {
        public ContractViolationException(string message)
            : base(message)
        {
        }

        protected ContractViolationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
