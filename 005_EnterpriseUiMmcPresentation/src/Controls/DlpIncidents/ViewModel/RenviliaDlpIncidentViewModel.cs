using Renvilia.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// A mail DLP incident of the product as the incidents list shows it: the common columns, and the message's
    /// sender, recipients and subject.
    /// </summary>
    public sealed class RenviliaDlpIncidentViewModel : DlpIncidentViewModelBase<DlpIncident>
    {
        public RenviliaDlpIncidentViewModel(DlpIncident dlpIncident, DlpIncidentViewModelArguments arguments)
            : base(dlpIncident, arguments)
        {
        }

        public string SenderName
        {
            get { return DlpIncident.SenderName; }
        }

        public string ToAddresses
        {
            get { return DlpIncident.ToAddresses; }
        }

        public string Subject
        {
            get { return DlpIncident.Subject; }
        }
    }
}
