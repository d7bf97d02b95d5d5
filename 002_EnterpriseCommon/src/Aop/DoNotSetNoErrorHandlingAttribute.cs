using System;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Keeps the error handling aspect from being applied to the member. Nothing weaves the aspect.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DoNotSetNoErrorHandlingAttribute : Attribute
    {
    }
}
