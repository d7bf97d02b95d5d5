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
            // The cc part is added only when there are cc recipients.
            var formattedMessage = $@"mailto:{EscapeOnlySpecialSymbols(to)}?subject={EscapeOnlySpecialSymbols(message.Subject)}{(message.CcRecipients.Any() ? $"&cc=" + EscapeOnlySpecialSymbols(EmailAddressesStringExtensions.JoinEmails(message.CcRecipients)) : string.Empty)}&body={EscapeOnlySpecialSymbols(message.Body)}";

            return formattedMessage;
        }

        private static string EscapeOnlySpecialSymbols(string text)
        {
            var escaped = new StringBuilder(1024);
            foreach (var symbol in text)
            {
                // Letters, digits and spaces pass through unchanged; a space stays a literal
                // space.
                if (char.IsLetterOrDigit(symbol) || char.GetUnicodeCategory(symbol) == UnicodeCategory.SpaceSeparator)
                {
                    escaped.Append(symbol);
                }
                else
                {
                    // Every other character becomes "%" plus its UTF-16 code in hex, not UTF-8
                    // bytes; "@" gives "%40", and a character above 0xFF gives four hex digits.
                    escaped.AppendFormat(@"%{0}", Convert.ToUInt16(symbol).ToString("X2"));
                }
            }

            return escaped.ToString();
        }
    }
}
