using System;

namespace Enterprise.Common.AspectsWeaver
{
    /// <summary>
    /// Marks a method or accessor whose calls are traced. Nothing weaves the tracing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor)]
    public sealed class TraceAspectAttribute : Attribute
    {
    }
}
