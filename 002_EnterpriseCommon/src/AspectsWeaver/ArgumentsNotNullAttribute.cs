using System;

namespace Enterprise.Common.AspectsWeaver
{
    /// <summary>
    /// Marks a method whose arguments must not be null. Nothing weaves a check for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ArgumentsNotNullAttribute : Attribute
    {
    }
}
