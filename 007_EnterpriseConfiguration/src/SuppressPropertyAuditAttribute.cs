namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   Leaves a subset property out of the audit: its changes are not reported.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class SuppressPropertyAuditAttribute : Attribute
    {
    }
}
