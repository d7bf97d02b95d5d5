using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Marks a subset, property, parameter or return value whose content is sensitive, such as a
    /// password: it is kept out of logs, reports and collected information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class SensitiveInformationAttribute : Attribute
    {
    }
}
