using System;
using System.Drawing;
using Enterprise.Ui.Mmc.Presentation.Helpers;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The text that the console builds of an incident at once as RTF, plain text and HTML: a property as its bold
    /// header, a space and its value on a line of its own, and colored and bold runs in each form.
    /// </summary>
    public sealed class FormattedTextBuilderTests
    {
        [Fact]
        public void APropertyIsItsBoldHeaderASpaceAndItsValueOnALineOfItsOwn()
        {
            using (var builder = new FormattedTextBuilder())
            {
                builder.WriteProperty("Severity:", "High");
                builder.WriteProperty("Policy:", "Card numbers");
                builder.WriteText("end");

                Assert.Equal("Severity: High" + Environment.NewLine + "Policy: Card numbers" + Environment.NewLine + "end",
                    builder.BuildPlainText());
                // The writer indents the block tags with tabs, which HTML does not show.
                Assert.Equal("<html><body><span style=\"font-weight:bold\">Severity:</span>&nbsp;<span>High</span><br />"
                    + "<span style=\"font-weight:bold\">Policy:</span>&nbsp;<span>Card numbers</span><br /><span>end</span></body></html>",
                    builder.BuildHtml().Replace("\t", ""));
            }
        }

        [Fact]
        public void BoldAndColoredRunsKeepTheirLookInRtfAndHtml()
        {
            using (var builder = new FormattedTextBuilder())
            {
                builder.WriteBoldText("Blocked").WriteText(" by ");
                builder.WriteColorText("policy", Color.FromArgb(255, 128, 0));

                // Mono's RichTextBox ends the runs a few characters late, so only their starts are checked.
                string rtf = builder.BuildRtf();
                Assert.Contains(@"\b Blocked", rtf);
                Assert.Contains(@"\red255\green128\blue0", rtf);
                Assert.Equal("Blocked by policy", builder.BuildPlainText());
                Assert.Contains("<span style=\"color:#FF8000\">policy</span>", builder.BuildHtml());
            }
        }
    }
}
