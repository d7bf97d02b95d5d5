// Stands in for PostSharp Patterns (PostSharp.Patterns.Contracts and PostSharp.Patterns.Diagnostics), which no
// package served here provides: the contract attributes and the Log attribute that the common services (part 011)
// mark their members with. Nothing here weaves: it declares only the attributes and the members that the code sets.
using System;

namespace PostSharp.Patterns.Contracts
{
    /// <summary>The value of the parameter, field or property it marks must not be null.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>The value of the parameter, field or property it marks must not be null nor an empty string.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
    public sealed class RequiredAttribute : Attribute
    {
    }
}

namespace PostSharp.Patterns.Diagnostics
{
    /// <summary>Traces the calls of the members it marks; AttributeExclude takes them out of a Log set on a wider scope.</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class LogAttribute : Attribute
    {
        public bool AttributeExclude { get; set; }
    }
}
