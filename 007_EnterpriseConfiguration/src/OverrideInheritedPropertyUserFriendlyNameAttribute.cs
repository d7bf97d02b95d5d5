namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   Placed on a subset interface, gives an inherited property another name in the audit of that subset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = true, Inherited = false)]
    public sealed class OverrideInheritedPropertyUserFriendlyNameAttribute : Attribute
    {
        public OverrideInheritedPropertyUserFriendlyNameAttribute(string propertyName, string friendlyName)
        {
            PropertyName = propertyName;
            FriendlyName = friendlyName;
        }

        public string PropertyName { get; }

        public string FriendlyName { get; }
    }
}
