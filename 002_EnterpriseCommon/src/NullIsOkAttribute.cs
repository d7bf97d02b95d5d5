using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Marks a parameter, field or return value for which null is a valid value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue | AttributeTargets.Method)]
    public sealed class NullIsOkAttribute : Attribute
    {
    }
}
