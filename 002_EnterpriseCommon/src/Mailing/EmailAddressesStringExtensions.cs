using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// The addresses of a list joined with <see cref="EmailConstants.EmailSeparatorString"/>, trimmed, without
        /// empty entries: " a@x; ;b@x" gives "a@x" and "b@x".
        /// </summary>
        public static IEnumerable<string> GetEmails(this string emails)
        {
            return (emails ?? string.Empty)
                .Split(new[] { EmailConstants.EmailSeparatorString }, StringSplitOptions.RemoveEmptyEntries)
                .Select(email => email.Trim())
                .Where(email => email.Length != 0);
        }
    }
}
