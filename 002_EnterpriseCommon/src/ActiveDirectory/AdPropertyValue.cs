using System;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// One value of an Active Directory attribute, read as the type of the attribute's syntax.
    /// </summary>
    public sealed class AdPropertyValue
    {
        private readonly object _value;

        /// <summary>
        /// Reads the value's bytes from the directory again, or null when the value is all there is.
        /// </summary>
        private readonly Func<byte[]> _readBytes;

        public AdPropertyValue(object value)
            : this(value, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdPropertyValue"/> class with a value that
        /// may have come as text, as Mono's System.DirectoryServices gives every value.
        /// </summary>
        /// <param name="value">The value as System.DirectoryServices gives it.</param>
        /// <param name="readBytes">Reads the value's bytes from the directory.</param>
        internal AdPropertyValue(object value, Func<byte[]> readBytes)
        {
            _value = value;
            _readBytes = readBytes;
        }

        /// <summary>
        /// Gets the value as System.DirectoryServices gives and takes it.
        /// </summary>
        internal object Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets the value of an octet-string attribute such as msDS-ByteArray. A value that came
        /// as text is read again as bytes, since text decoded from bytes may not give them back.
        /// </summary>
        public byte[] GetBytes()
        {
            return _value is string && _readBytes != null ? _readBytes() : (byte[])_value;
        }

        /// <summary>
        /// Gets the value of a string or distinguished-name attribute.
        /// </summary>
        public string GetString()
        {
            return (string)_value;
        }

        /// <summary>
        /// Gets the value of an integer attribute such as uSNChanged, which may come as text.
        /// </summary>
        public long GetLong()
        {
            return Convert.ToInt64(_value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
