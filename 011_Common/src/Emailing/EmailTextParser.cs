/*
 * Turns email body text into plain text according to its format. Plain text passes through, HTML
 * is converted with NUglify, and RTF is read through a Windows Forms RichTextBox.
 */
using System;
using System.Windows.Forms;
using Enterprise.Common;
using NUglify;

namespace Common.Emailing
{
	public sealed class EmailTextParser : IEmailTextParser
	{
		public string Parse(string emailText, EmailTextFormat emailTextFormat)
		{
			switch (emailTextFormat)
			{
				case EmailTextFormat.PlainText:
					return emailText;
				case EmailTextFormat.Html:
					return Uglify.HtmlToText(PreprocessHtml(emailText)).Code;
				case EmailTextFormat.RichText:
					return Extract(emailText);
				default:
					throw new InvalidEnumValueException(emailTextFormat);
			}
		}

		private static string PreprocessHtml(string emailText)
		{
			// Text without a "<body>" tag, matched case-insensitively, is wrapped in one; a
			// fragment "<p>Hi</p>" becomes "<body><p>Hi</p></body>".
			if (!emailText.Contains("<body>", StringComparison.OrdinalIgnoreCase))
			{
				return $"<body>{emailText}</body>";
			}

			return emailText;
		}

		private static string Extract(string richText)
		{
			// The control exists only to read its Text and is disposed right away; setting Rtf to
			// text that is not valid RTF throws.
			using (var richTextBox = new RichTextBox())
			{
				richTextBox.Rtf = richText;
				return richTextBox.Text;
			}
		}
	}
}
