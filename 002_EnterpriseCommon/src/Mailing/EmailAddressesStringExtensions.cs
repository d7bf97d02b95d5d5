using System.Collections.Generic;
using Enterprise.Common.Collections;

namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// Lists of e-mail addresses as one string.
    /// </summary>
    public static class EmailAddressesStringExtensions
    {
        /// <summary>
        /// Joins the addresses with <see cref="EmailConstants.EmailSeparatorString"/>: "a@x;b@x".
        /// </summary>
        public static string JoinEmails(IEnumerable<string> emails)
        {
            return emails.JoinToString(EmailConstants.EmailSeparatorString);
        }
    }
}
