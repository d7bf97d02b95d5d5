namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   The text under which the audit reports an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class EnumUserFriendlyValueAttribute : Attribute
    {
        public EnumUserFriendlyValueAttribute(string userFriendlyValue)
        {
            UserFriendlyValue = userFriendlyValue;
        }

        public string UserFriendlyValue { get; }
    }
}
