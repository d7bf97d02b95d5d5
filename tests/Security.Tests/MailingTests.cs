/*
 * Formats a test message into a mailto link and compares the exact string, which shows which
 * characters the formatter percent-escapes and which it keeps.
 */
using Enterprise.Common.Mailing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The mailto: link that opens the default mail client with a message prefilled (DLP incident e-mails).
    /// </summary>
    public sealed class MailingTests
    {
        [Fact]
        public void LinkHasRecipientsSubjectAndBodyWithSymbolsEscapedAndSpacesKept()
        {
            var message = new Message("Policy broken", "See incident #12.", "user@corp.example", "boss@corp.example");

            string link = new DefaultMailMessageFormatter().Format(message);

            // Parts come in the order recipients, subject, cc, body. '@', '.' and '#' become %40,
            // %2E and %23, while spaces stay as they are.
            Assert.Equal(
                "mailto:user%40corp%2Eexample?subject=Policy broken&cc=boss%40corp%2Eexample&body=See incident %2312%2E",
                link);
        }

        [Fact]
        public void CcIsLeftOutWithoutCcRecipientsAndRecipientsAreJoinedWithAnEscapedSeparator()
        {
            var message = new Message("s", "b", "a@x", "b@y");
            // With no cc recipients the cc parameter is left out completely.
            message.CcRecipients.Clear();

            string link = new DefaultMailMessageFormatter().Format(message);

            Assert.Equal("mailto:a%40x?subject=s&body=b", link);

            message.ToRecipients.Add("c@z");
            // Two recipients are joined with ';', which is itself escaped as %3B.
            Assert.StartsWith("mailto:a%40x%3Bc%40z?", new DefaultMailMessageFormatter().Format(message));
        }

        [Fact]
        public void ASymbolBeyondAsciiIsEscapedAsItsUtf8Bytes()
        {
            var message = new Message("Cards – 5 €", "b", "a@x", "b@y");

            // Each non-ASCII character becomes the %XX escapes of its UTF-8 bytes, three here for
            // each symbol, while spaces and digits stay literal.
            Assert.Contains("?subject=Cards %E2%80%93 5 %E2%82%AC&", new DefaultMailMessageFormatter().Format(message));
        }

        /// <summary>
        /// Adds to ToRecipients and CcRecipients without assigning them, so it relies on
        /// EmailMessage creating both lists.
        /// </summary>
        private sealed class Message : EmailMessage
        {
            public Message(string subject, string body, string to, string cc)
            {
                Subject = subject;
                Body = body;
                ToRecipients.Add(to);
                CcRecipients.Add(cc);
            }
        }
    }
}
