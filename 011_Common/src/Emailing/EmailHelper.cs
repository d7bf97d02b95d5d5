/*
 * Helpers that split a recipient string into addresses, join address arrays back into one string,
 * and check whether a string is exactly one plain address.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Mailing;

namespace Common.Emailing
{
    public static class EmailHelper
    {
        public static string[] SplitRecipients(string recipients)
        {
            return SplitRecipients(recipients, new[] {';'});
        }

        public static string[] SplitRecipients(string recipients, char[] delimiters)
        {
            return recipients
                .Split(delimiters, StringSplitOptions.RemoveEmptyEntries)
                .Select(recipient => recipient.Trim())
                .ToArray();
        }

        public static string JoinRecipients(string[] recipients)
        {
            // Null, empty and whitespace-only entries are removed, and the rest are trimmed before
            // they are joined with the shared separator.
            return recipients
                .Select(rawRecipient => new
                {
                    rawRecipient,
                    recipient = (rawRecipient ?? string.Empty).Trim()})
                .Where(s => !string.IsNullOrEmpty(s.recipient))
                .Select(s => s.recipient)
                .JoinToString(EmailConstants.EmailSeparatorString);
        }

        public static bool IsValidEmailAddress(string recipient)
        {
            if (recipient.IsNullOrWhiteSpace())
            {
                return false;
            }

            bool result;

            try
            {
                var mailAddress = new System.Net.Mail.MailAddress(recipient);

                result = mailAddress.Address == recipient;
            }
            catch (FormatException)
            {
                result = false;
            }

            return result;
        }
    }
}
