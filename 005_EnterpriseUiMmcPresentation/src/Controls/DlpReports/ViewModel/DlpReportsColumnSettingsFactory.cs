/*
 * Builds the column definitions for two DLP report lists: ready reports and report generation
 * tasks. Each column gets its binding path as a property name pulled from a lambda, so renaming
 * the view model property updates the path too. Its header is a localized string from the given
 * resource provider, and it names a cell template. Every column is user-sortable and has isDefault
 * false. Where the shown value is formatted text, sortMemberPath points at a separate property, so
 * sorting uses that property rather than the displayed string.
 */
using System.Linq.Expressions;
using Enterprise.Common.Helpers;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
    /// <summary>
    /// Factory for <see cref="PermanentColumnSettings"/> objects which represent columns used in 'DlpReports' lists.
    /// </summary>
    public static class DlpReportsColumnSettingsFactory
    {
        /// <summary>
        /// Creates settings for permanent columns for ready reports list.
        /// </summary>
        public static PermanentColumnSettings[] CreateDlpReadyReportsPermanentColumnSettings(IResourceProvider resourceProvider)
        {
            // Ready-report columns. The first three names come from IReadyReportItemViewModel and
            // the fourth from DlpReadyReportViewModel. Only name strings are extracted, so each
            // name has to exist on whatever row object the list binds to. For example, the
            // creation date column shows FormattedCreationDate but sorts by CreationDate, and the
            // period column shows FormattedReportPeriod but sorts by ReportPeriod. Report name and
            // report type give no separate sort path.
            var container = new[]
                {
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<IReadyReportItemViewModel>.GetName(model => model.ReportName),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_ReportName(resourceProvider), isDefault: false,
                        canUserSort: true, cellTemplateName: "ReportNameCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<IReadyReportItemViewModel>.GetName(model => model.FormattedCreationDate),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_CreationDate(resourceProvider), isDefault: false,
                        canUserSort: true,
                        sortMemberPath:PropertyInfoExtractor<IReadyReportItemViewModel>.GetName(model => model.CreationDate), 
                        cellTemplateName: "CreationDateCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<IReadyReportItemViewModel>.GetName(model => model.FormattedReportPeriod),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_ReportPeriod(resourceProvider), isDefault: false,
                        canUserSort: true,
                        sortMemberPath:PropertyInfoExtractor<IReadyReportItemViewModel>.GetName(model => model.ReportPeriod), 
                        cellTemplateName: "ReportPeriodCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<DlpReadyReportViewModel>.GetName(model => model.ReportType),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_ReportTypeColumn(resourceProvider), isDefault: false,
                        canUserSort: true, cellTemplateName: "ReportTypeCellTemplate")
                };
            // A new array and new column objects are built on each call, so changes one caller
            // makes to its settings do not reach another caller.
            return container;
        }

        /// <summary>
        /// Creates settings for permanent columns for reports generation tasks list.
        /// </summary>
        public static PermanentColumnSettings[] CreateDlpReportGenerationTasksPermanentColumnSettings(IResourceProvider resourceProvider)
        {
            // Task-list columns, all named from DlpReportGenerationTaskViewModel. Three columns
            // split display from sorting: FormattedScheduleType sorts by ScheduleType,
            // NextStartTimeModel sorts by NextStartTimeForSorting, and FormattedIsEnabled sorts by
            // IsEnabled. Name and ReportType give no separate sort path. The report-type header
            // here uses a different resource string from the ready-reports list, even though both
            // lists use the same ReportTypeCellTemplate name.
            var container = new[]
                {
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.Name),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_TaskName(resourceProvider), isDefault: false, 
                        canUserSort: true, cellTemplateName: "NameCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.ReportType),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_TasksReportTypeColumn(resourceProvider), isDefault: false, canUserSort: true,
                         cellTemplateName: "ReportTypeCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.FormattedScheduleType),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_ScheduleType(resourceProvider), isDefault: false, canUserSort: true,
                        sortMemberPath:PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.ScheduleType), 
                        cellTemplateName: "FormattedScheduleTypeCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.NextStartTimeModel),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_NextStartTime(resourceProvider), isDefault: false, canUserSort: true,
                        sortMemberPath:PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.NextStartTimeForSorting),
                         cellTemplateName: "NextStartTimeCellTemplate"),
                    new PermanentColumnSettings(
                        PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(model => model.FormattedIsEnabled),
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_IsEnabled(resourceProvider), isDefault: false, canUserSort: true,
                        sortMemberPath:PropertyInfoExtractor<DlpReportGenerationTaskViewModel>.GetName(viewModel => viewModel.IsEnabled), 
                        cellTemplateName: "FormattedIsEnabledCellTemplate")
                };
            // Returns the five task columns in the order they are declared above.
            return container;
        }
    }
}
