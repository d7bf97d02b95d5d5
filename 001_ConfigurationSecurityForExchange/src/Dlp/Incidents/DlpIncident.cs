using Enterprise.Common.Dlp;

namespace Renvilia.Dlp.Incidents
{
	/// <summary>
	/// A DLP incident of a mail message.
	/// </summary>
	public class DlpIncident : DlpIncidentBase
	{
		public string SenderName { get; set; }

		public string ToAddresses { get; set; }

		public string Subject { get; set; }
	}
}
