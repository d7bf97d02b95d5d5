using System;

namespace Enterprise.Common.Aspects.Attributes
{
    /// <summary>
    /// Marks a class that is built once per container: a second construction is a wiring error. Nothing weaves
    /// the check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConstructorCalledOnlyOnceAspectAttribute : Attribute
    {
    }
}
