using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Marks a class whose members accept null for their parameters and results, as <see cref="NullIsOkAttribute"/>
    /// does for one of them. Nothing weaves a check for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class NullIsOkForMembersAttribute : Attribute
    {
    }
}
