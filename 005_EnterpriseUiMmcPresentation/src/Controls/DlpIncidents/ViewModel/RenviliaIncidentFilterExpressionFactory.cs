/*
 * Registers three text criteria on top of the ones the base factory defines. Each criterion has a
 * label, a selector for the incident field, and a factory that builds its editor.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    using Enterprise.Common;
    using Enterprise.Common.Localizing;
    using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
    using Renvilia.Dlp.Incidents;

    /// <summary>
    /// The criteria of the product's incidents list: the common ones, and the message's sender, recipients and subject.
    /// </summary>
    public sealed class RenviliaIncidentFilterExpressionFactory : IncidentFilterExpressionFactoryBase<DlpIncident>
    {
        public RenviliaIncidentFilterExpressionFactory(IResourceProvider resourceProvider, ICurrentTimeProvider currentTimeProvider)
            : base(resourceProvider, currentTimeProvider)
        {
            // The factory builds a new TextFilterExpressionViewModel each time it is called, so
            // criteria never share editor state.
            this.Add(resourceProvider.GetString_DlpIncidentDetailedReport_IncidentSender(), (DlpIncident incident) => incident.SenderName, () => new TextFilterExpressionViewModel(resourceProvider, false));
            this.Add(resourceProvider.GetString_DlpIncidentDetailedReport_IncidentToAddresses(), (DlpIncident incident) => incident.ToAddresses, () => new TextFilterExpressionViewModel(resourceProvider, false));
            this.Add(resourceProvider.GetString_DlpIncidentDetailedReport_IncidentSubject(), (DlpIncident incident) => incident.Subject, () => new TextFilterExpressionViewModel(resourceProvider, false));
        }
    }
}
