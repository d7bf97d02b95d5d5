using System;

namespace Enterprise.Common.Aspects
{
    /// <summary>
    /// Marks a method or constructor whose arguments must not be null. Nothing weaves a check for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class NotNullArgumentsAttribute : Attribute
    {
    }
}
