using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Marks an exception that a method throws as part of its contract; call tracing writes it as an
    /// ordinary outcome rather than as a failure.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ExpectedExceptionAttribute : Attribute
    {
        public ExpectedExceptionAttribute(Type exceptionType)
        {
            ExceptionType = exceptionType;
        }

        public Type ExceptionType { get; private set; }
    }
}
