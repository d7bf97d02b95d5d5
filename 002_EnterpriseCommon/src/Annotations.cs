using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Marks a parameter, field, property or return value that is never null. Nothing checks it at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue | AttributeTargets.Method)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a member that is used, though no code calls it by name (reflection, bindings, derived classes).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
