using System;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Marks a parameter that must be neither null nor empty. Nothing weaves a check for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class NotEmptyAttribute : Attribute
    {
    }
}
