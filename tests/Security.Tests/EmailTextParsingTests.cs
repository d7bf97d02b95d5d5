/*
 * Checks EmailTextParser, which takes the readable text from a message body given as plain text,
 * HTML or RTF. It also checks the ToNotificationText extension, which turns message headers into
 * "Name: value" lines.
 */
using Common.Emailing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The text that notifications take from a message's body in its three formats, and the header lines they quote.
    /// </summary>
    public sealed class EmailTextParsingTests
    {
        private readonly EmailTextParser _parser = new EmailTextParser();

        [Fact]
        public void PlainTextIsTakenAsItIs()
        {
            // Tags, leading spaces and the trailing line break all stay.
            Assert.Equal("  <b>kept</b>\r\n", _parser.Parse("  <b>kept</b>\r\n", EmailTextFormat.PlainText));
        }

        [Fact]
        public void HtmlGivesItsTextWithOrWithoutABodyElement()
        {
            // The tag names here are upper case, and the second body has no html or body element;
            // both give the same text, which is trimmed before comparing.
            Assert.Equal("Hello world", _parser.Parse("<html><BODY><p>Hello <b>world</b></p></BODY></html>", EmailTextFormat.Html).Trim());
            Assert.Equal("Hello world", _parser.Parse("<p>Hello <b>world</b></p>", EmailTextFormat.Html).Trim());
        }

        [Fact]
        public void RichTextGivesItsPlainText()
        {
            const string rtf = @"{\rtf1\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\pard Virus {\b found} in message.\par}";

            // The font table and control words are dropped, leaving only the text.
            Assert.Equal("Virus found in message.", _parser.Parse(rtf, EmailTextFormat.RichText).Trim());
        }

        [Fact]
        public void HeaderTextDropsEmptySenderAndRecipientLinesOnly()
        {
            // From with "" and to with null are dropped, while Subject with "" and the filled TO
            // are kept. This shows that header names are matched without regard to case and that
            // only empty From and To lines are removed.
            var headers = new[]
            {
                new MessageHeader("From", ""),
                new MessageHeader("to", null),
                new MessageHeader("Subject", ""),
                new MessageHeader("TO", "user@corp.example"),
                new MessageHeader("X-Mailer", "m")
            };

            // Lines keep their input order and are joined by Environment.NewLine, with none after
            // the last.
            Assert.Equal("Subject: \r\nTO: user@corp.example\r\nX-Mailer: m".Replace("\r\n", System.Environment.NewLine),
                         headers.ToNotificationText());
        }
    }
}
