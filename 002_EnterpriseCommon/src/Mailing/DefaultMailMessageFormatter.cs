/*
 * Builds a mailto: URI from an email message. The joined To addresses become the address part,
 * followed by subject, then cc only when there are CC recipients, then body. Every part goes
 * through EscapeOnlySpecialSymbols. It keeps letters, digits and space separators as they are and
 * percent-encodes everything else as UTF-8 bytes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Enterprise.Common.Mailing
{     
    public sealed class DefaultMailMessageFormatter : IMailMessageFormatter
    {
        public string Format(IEmailMessage message)
        {
            var to = EmailAddressesStringExtensions.JoinEmails(message.ToRecipients);           
            // With no CC recipients the cc parameter is left out entirely rather than sent empty.
            return $@"mailto:{EscapeOnlySpecialSymbols(to)}?subject={EscapeOnlySpecialSymbols(message.Subject)}{(message.CcRecipients.Any() ? $"&cc=" + EscapeOnlySpecialSymbols(EmailAddressesStringExtensions.JoinEmails(message.CcRecipients)) : string.Empty)}&body={EscapeOnlySpecialSymbols(message.Body)}";
        }

        /// <summary>
        /// Any Unicode letter is kept literal, including "é". Space separators also stay raw rather
        /// than becoming %20, so "Hi there" stays "Hi there".
        /// </summary>
        private static string EscapeOnlySpecialSymbols(string text)
        {
            var escaped = new StringBuilder(1024);
            char? pendingHighSurrogate = null;
            foreach (var symbol in text)
            {
                if (char.IsLetterOrDigit(symbol) || char.GetUnicodeCategory(symbol) == UnicodeCategory.SpaceSeparator)
                {
                    escaped.Append(symbol);
                }
                else if (char.IsHighSurrogate(symbol))
                {
                    // A high surrogate is held until the next character. If that character is a
                    // low surrogate, both are encoded together: U+1F600 becomes %F0%9F%98%80.
                    pendingHighSurrogate = symbol;
                }
                else
                {
                    // Every other character becomes "%" plus each of its UTF-8 bytes in hex;
                    // "@" gives "%40", and a character above 0x7F gives several escaped bytes.
                    var chars = pendingHighSurrogate.HasValue && char.IsLowSurrogate(symbol) ? new[] { pendingHighSurrogate.Value, symbol } : new[] { symbol };
                    pendingHighSurrogate = null;
                    foreach (var utf8Byte in Encoding.UTF8.GetBytes(chars))
                    {
                        // X2 gives two uppercase hex digits per byte, so 0x0A becomes "%0A".
                        escaped.AppendFormat(@"%{0}", utf8Byte.ToString("X2"));
                    }
                }
            }

            return escaped.ToString();
        }
    }
}
