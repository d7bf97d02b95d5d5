using System;

namespace Common.Attributes
{
    /// <summary>
    /// Marks a constructor or method whose calls are logged. Nothing weaves the logging.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class LoggerAttribute : Attribute
    {
    }
}
