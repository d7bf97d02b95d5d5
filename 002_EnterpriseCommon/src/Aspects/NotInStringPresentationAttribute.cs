using System;

namespace Enterprise.Common.Aspects
{
    /// <summary>
    /// Leaves a property out of the text that <see cref="AutoToStringAttribute"/> makes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotInStringPresentationAttribute : Attribute
    {
    }
}
