namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   The text under which the audit reports one value of a subset property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class PropertyUserFriendlyValueAttribute : Attribute
    {
        public PropertyUserFriendlyValueAttribute(object value, string userFriendlyValue)
        {
            Value = value;
            UserFriendlyValue = userFriendlyValue;
        }

        public object Value { get; }

        public string UserFriendlyValue { get; }

        /// <summary>
        ///   Gives the friendly text when <paramref name="value" /> equals the value this attribute describes.
        /// </summary>
        public bool TryGetUserFriendlyValue(object value, out string userFriendlyValue)
        {
            userFriendlyValue = Equals(Value, value) ? UserFriendlyValue : null;
            return userFriendlyValue != null;
        }
    }
}
