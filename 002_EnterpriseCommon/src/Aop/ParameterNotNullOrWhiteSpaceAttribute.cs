using System;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Marks a parameter that must be neither null, empty nor white space. Nothing weaves a check for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ParameterNotNullOrWhiteSpaceAttribute : Attribute
    {
    }
}
