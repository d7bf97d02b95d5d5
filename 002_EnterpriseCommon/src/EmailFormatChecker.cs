using System;
using System.Net.Mail;

namespace Enterprise.Common
{
    /// <summary>
    /// Tells an e-mail address from other text: the value must be an address alone, with no display name.
    /// </summary>
    public sealed class EmailFormatChecker
    {
        public bool IsCorrectEmailFormat(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            try
            {
                return new MailAddress(value).Address == value;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
