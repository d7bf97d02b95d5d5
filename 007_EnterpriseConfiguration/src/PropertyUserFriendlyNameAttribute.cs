namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   The name under which the audit reports a subset property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class PropertyUserFriendlyNameAttribute : Attribute
    {
        public PropertyUserFriendlyNameAttribute(string userFriendlyName)
        {
            UserFriendlyName = userFriendlyName;
        }

        public string UserFriendlyName { get; }
    }
}
