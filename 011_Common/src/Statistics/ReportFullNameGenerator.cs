using Enterprise.Common;
using Enterprise.Common.Localizing;
using global::Configuration.SecurityForExchange.Statistics;
using System;

namespace Common.Statistics
{
    /// <summary>
    /// Service, that helps to generate localized full name for report.
    /// </summary>
    public sealed class ReportFullNameGenerator : IReportFullNameGenerator
    {
        /// <summary>
        /// Initializes a new instance of the ReportFullNameGenerator class.
        /// </summary>
        /// <param name="resourceProvider">Resource provider to use.</param>
        public ReportFullNameGenerator(IResourceProvider resourceProvider)
        {
            // Null is rejected here. Both the string lookup and the enum localizer depend on this
            // provider.
            Guard.CheckNotNull("resourceProvider", resourceProvider);
            _resourceProvider = resourceProvider;
            // The localizer is built once from the same provider and reused for every call.
            _reportTypeLocalizer = new EnumValueAttributeBasedValueLocalizer<ReportType>(resourceProvider);
        }

        /// <summary>
        /// Resource provider to use.
        /// </summary>
        readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// Enum localizer for ReportType enum.
        /// </summary>
        readonly IEnumValueLocalizer<ReportType> _reportTypeLocalizer;

        /// <summary>
        /// Returns full name for report to display in UI.
        /// </summary>
        /// <param name="reportType">Report type.</param>
        /// <returns>Full name for report.</returns>
        public string GenerateReportFullName(ReportType reportType)
        {
            // The report type is first turned into its localized display text. That text is then
            // put into the localized quick report name template, so both parts follow the
            // provider's language.
            string reportFullName = _resourceProvider.GetString_Report_QuickReportName(_reportTypeLocalizer.GetLocalizedString(reportType));
            return reportFullName;
        }
    }
}
