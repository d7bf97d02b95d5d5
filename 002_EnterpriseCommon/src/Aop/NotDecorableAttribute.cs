using System;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Keeps the member from being wrapped by the decorating aspects. Nothing weaves them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class NotDecorableAttribute : Attribute
    {
    }
}
