using System;

namespace Enterprise.Common.Aspects.Attributes
{
    /// <summary>
    /// Marks a class whose constructor arguments are checked against their attributes (such as
    /// <see cref="NotNullAttribute"/>). Nothing weaves the check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConstructorArgumentsValidationAspectAttribute : Attribute
    {
    }
}
