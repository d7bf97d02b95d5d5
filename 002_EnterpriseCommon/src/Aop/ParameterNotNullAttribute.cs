using System;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Marks a parameter that must not be null. Nothing weaves a check for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ParameterNotNullAttribute : Attribute
    {
    }
}
