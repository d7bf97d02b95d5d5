/*
 * Fills in the product-specific part of a generic incident text builder. The base class drives the
 * report and calls the override with the incident's details. The override writes labelled
 * properties through FormattedTextBuilder, taking every label from the resource provider. The
 * order of the calls is the order in which the properties appear in the text.
 */
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Helpers;
using Renvilia.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.Services
{
    /// <summary>
    /// Writes a mail DLP incident of the product: its number, status, message, policies, category, violations,
    /// severity, action and detection time, before the common detection contexts and history.
    /// </summary>
    public sealed class RenviliaDlpIncidentTextBuilder : DlpIncidentTextBuilder<RenviliaDlpIncidentDetailsViewModel, DlpIncident, RenviliaDlpIncidentViewModel>
    {
        public RenviliaDlpIncidentTextBuilder(IResourceProvider resourceProvider)
            : base(resourceProvider)
        {
        }

        protected override void WriteIncidentPropertiesToTextBuilder(FormattedTextBuilder textBuilder, RenviliaDlpIncidentDetailsViewModel incident)
        {
            // The display number is formatted with the invariant culture, so the text does not
            // depend on the user's culture.
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_IncidentId(), incident.IncidentDisplayId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_Status(), incident.StatusUpdate.IncidentStatus);
            // Null sender, recipients, subject, policy and category values are replaced with empty
            // strings before they reach WriteProperty.
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncidentDetailedReport_IncidentSender(), incident.Sender ?? string.Empty);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncidentDetailedReport_IncidentToAddresses(), incident.Recipients ?? string.Empty);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncidentDetailedReport_IncidentSubject(), incident.Subject ?? string.Empty);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_PolicyName(), incident.ViolatedPolicies ?? string.Empty);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_CategoryName(), incident.DetectedProhibitedDataTypes ?? string.Empty);
            // Count, severity, action and detection time are passed as they are, so their
            // formatting is left to WriteProperty.
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_DetectedRowsCount(), incident.DetectedViolationsCount);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_Severity(), incident.IncidentSeverity);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_Action(), incident.IncidentAction);
            textBuilder.WriteProperty(ResourceProvider.GetString_DlpIncident_DetectionTime(), incident.DetectionDate);
        }
    }
}
