/*
 * Holds one incident text in HTML, RTF and plain forms. The constructor sets each form once.
 */
using System.Windows;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	public class DlpIncidentText
	{
		public DlpIncidentText(string htmlText, string rtfText, string plainText)
		{
			HtmlText = htmlText;
			RtfText = rtfText;
			PlainText = plainText;
		}

		public string HtmlText { get; private set; }
		public string PlainText { get; private set; }
		public string RtfText { get; private set; }
	}
}
