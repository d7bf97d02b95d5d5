using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Marks a parameter, field, property or return value that may be null. Nothing checks it at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue | AttributeTargets.Method)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
