namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// One value of an Active Directory attribute, read as the type of the attribute's syntax.
    /// </summary>
    public sealed class AdPropertyValue
    {
        private readonly object _value;

        public AdPropertyValue(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value of an octet-string attribute such as msDS-ByteArray.
        /// </summary>
        public byte[] GetBytes()
        {
            return (byte[])_value;
        }

        /// <summary>
        /// Gets the value of a string or distinguished-name attribute.
        /// </summary>
        public string GetString()
        {
            return (string)_value;
        }
    }
}
