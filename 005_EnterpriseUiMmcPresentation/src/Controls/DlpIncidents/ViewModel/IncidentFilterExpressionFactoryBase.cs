/*
 * Registers the DLP incident columns that users can filter on, all using the localized display
 * names from resourceProvider. Each registration pairs a display name, a selector that reads one
 * property of the incident, and a factory lambda that creates a new filter editor view model each
 * time it is called. The status column is registered first. Its descriptor is built separately and
 * kept in DefaultFilterDescriptor. The other columns go through the Add overload that takes the
 * name and selector directly.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    using Enterprise.Common;
    using Enterprise.Common.Dlp;
    using Enterprise.Common.Localizing;
    using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;

    /// <summary>
    /// The IncidentFilterExpressionFactoryBase class.
    /// </summary>
    /// <typeparam name="TDlpIncident">Dlp-incident type.</typeparam>
    public class IncidentFilterExpressionFactoryBase<TDlpIncident> : FilterExpressionFactoryBase<TDlpIncident>
        where TDlpIncident : DlpIncidentBase
    {
        /// <summary>
        /// Initializes a new instance of the IncidentFilterExpressionFactoryBase class.
        /// </summary>
        /// <param name="resourceProvider">Resource provider.</param>
        /// <param name="currentTimeProvider">Current time provider.</param>
        protected IncidentFilterExpressionFactoryBase(IResourceProvider resourceProvider, ICurrentTimeProvider currentTimeProvider)
        {
            var statusDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_Status(resourceProvider);
            // The status descriptor is created and stored before Add so that the same descriptor
            // object is both the default filter and the registered status entry.
            DefaultFilterDescriptor = CreateFilterDescriptor(statusDisplayName, (TDlpIncident incident) => incident.Status);
            this.Add(DefaultFilterDescriptor, () => new IncidentStatusFilterExpressionViewModel());

            var incidentNumberDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_IncidentId(resourceProvider);
            // The number filter receives a localized message about an incorrect incident number.
            // The selector reads IncidentDisplayId, the displayed id.
            this.Add(incidentNumberDisplayName, (TDlpIncident incident) => incident.IncidentDisplayId, () => new NumberFilterExpressionViewModel(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentFilter_IncidentNumberIsIncorrect(resourceProvider)));

            var detectionTimeDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_DetectionTime(resourceProvider);
            // Every date filter created here shares the constructor's currentTimeProvider, so any
            // time-relative evaluation follows that provider.
            this.Add(detectionTimeDisplayName, (TDlpIncident incident) => incident.DetectionTimeUtc, () => new DateTimeFilterExpressionViewModel(currentTimeProvider));

            var policyNameDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_PolicyName(resourceProvider);
            // Policy, category and manager names all use text filters built with the same
            // arguments, so the three columns behave alike.
            this.Add(policyNameDisplayName, (TDlpIncident incident) => incident.PolicyName, () => new TextFilterExpressionViewModel(resourceProvider, false));

            var categoriesNameDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_CategoryName(resourceProvider);
            this.Add(categoriesNameDisplayName, (TDlpIncident incident) => incident.CategoryName, () => new TextFilterExpressionViewModel(resourceProvider, false));

            var severityDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_Severity(resourceProvider);
            // Each enumeration filter receives the enum type that matches its selected property:
            // DlpIncidentSeverity here and DlpIncidentAction below.
            this.Add(severityDisplayName, (TDlpIncident incident) => incident.Severity, () => new EnumerationFilterExpressionViewModel(typeof(DlpIncidentSeverity), false));

            var actionDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_Action(resourceProvider);
            this.Add(actionDisplayName, (TDlpIncident incident) => incident.Action, () => new EnumerationFilterExpressionViewModel(typeof(DlpIncidentAction), false));

            var incidentManagerDisplayName = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentDetailedReport_IncidentManager(resourceProvider);
            this.Add(incidentManagerDisplayName, (TDlpIncident incident) => incident.ManagerName, () => new TextFilterExpressionViewModel(resourceProvider, false));
        }
    }
}
