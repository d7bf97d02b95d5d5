/*
 * Builds the list of ready DLP reports and the commands that start four kinds of new DLP report.
 * The list, sorting, deletion, file saving and refresh queue are handed to the generic base view
 * model. Each command asks its factory for a new settings dialog presenter and passes ShowReport a
 * callback. That callback gets the dialog's view model and calls the matching report creator. It
 * passes the localized report name, the settings wrapped for serialization, the chosen period and
 * the local time zone.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Enterprise.Statistics.Reports;
using Enterprise.Statistics.Reports.Dlp.DetailedIncidents;
using Enterprise.Statistics.Reports.Dlp.DlpKpiReport;
using Enterprise.Statistics.Reports.Dlp.PoliciesStatistics;
using Enterprise.Statistics.Reports.Dlp.UsersStatistics;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.Presenters;

using Enterprise.Common.Threading;
using static Enterprise.Ui.Mmc.Presentation.Validation.ReportPeriodValidator;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
	public sealed class DlpReportsListViewModel : ReadyReportsViewModel<DlpReadyReportViewModel, IDlpReadyReport>
	{
		/// <summary>
		/// Each presenter factory is called once per command run, so every run opens a new dialog.
		/// The settings view models are never kept between runs.
		/// </summary>
		public DlpReportsListViewModel(ColumnDefinition[] columnDefinitions, SortDescription sortDescription, 
			IReportPresenter reportPresenter, IReportDataProvider reportDataProvider, ReportsDeleter reportsDeleter,
			ReportFileSaver reportFileSaver, Func<IDlpReadyReport, DlpReadyReportViewModel> createReportViewModel,
			IBlockingQueue<DlpReadyReportViewModel[]> reportsRefreshedEventsQueue, 
			Func<IReadyReportSettingsDialogPresenter<DlpIncidentsBasedReportExtendedSettingsViewModel>> createDetailedReportSettingsPresenter,
			Func<IReadyReportSettingsDialogPresenter<DlpIncidentsBasedReportExtendedSettingsViewModel>> createReportByUsersSettingsPresenter,
			Func<IReadyReportSettingsDialogPresenter<DlpKpiReportSettingsViewModel>> createDlpKpiReportSettingsPresenter,
			Func<IReadyReportSettingsDialogPresenter<DlpIncidentsBasedReportSettingsViewModel>> createPoliciesStatisticsReportSettingsPresenter,
			IDlpIncidentsDetailedReportCreator detailedIncidentsReportCreator,
			IDlpUsersStatisticsReportCreator usersStatisticsReportCreator,
			IDlpKpiReportCreator kpiReportCreator,
			IDlpPoliciesStatisticsReportCreator policiesStatisticsReportCreator,
			ICurrentTimeProvider currentTimeProvider,
			IXmlSubsetSerializerProvider subsetSerializerProvider,
			IResourceProvider resourceProvider)
			: base(columnDefinitions, sortDescription, reportPresenter, reportDataProvider, reportsDeleter, reportFileSaver,
			createReportViewModel, reportsRefreshedEventsQueue)
		{

			// Detailed incidents report. The settings are stored as
			// IDlpIncidentsBasedReportSettings from the dialog's ReportSettings and serialized
			// through subsetSerializerProvider.
			CreateIncidentsDetailedReportCommand = new CommandSkeleton(() => createDetailedReportSettingsPresenter()
				.ShowReport(viewModel =>
				detailedIncidentsReportCreator.CreateReport(resourceProvider.GetString_DlpReport_FastReportName(),
				new SerializableSubsetStorage<IDlpIncidentsBasedReportSettings>(viewModel.ReportSettings, subsetSerializerProvider),
				ConvertToReportPeriod(viewModel.ReportPeriod), GetCurrentSerializableTimeZone(currentTimeProvider))));

			// Users statistics report. It uses the same settings type and argument order as the
			// detailed report and differs only in dialog factory and creator.
			CreateReportByUsersCommand = new CommandSkeleton(() => createReportByUsersSettingsPresenter()
				.ShowReport(viewModel =>
				usersStatisticsReportCreator.CreateReport(resourceProvider.GetString_DlpReport_FastReportName(), 
				new SerializableSubsetStorage<IDlpIncidentsBasedReportSettings>(viewModel.ReportSettings, subsetSerializerProvider), 
				ConvertToReportPeriod(viewModel.ReportPeriod), GetCurrentSerializableTimeZone(currentTimeProvider))));

			// The KPI dialog exposes its settings as Model rather than ReportSettings, so they are
			// stored as ICommonDlpReportSettings.
			CreateDlpKpiReportCommand = new CommandSkeleton(() => createDlpKpiReportSettingsPresenter()
			.ShowReport(viewModel => kpiReportCreator.CreateReport(resourceProvider.GetString_DlpReport_FastReportName(), 
			new SerializableSubsetStorage<ICommonDlpReportSettings>(viewModel.Model, subsetSerializerProvider), 
			ConvertToReportPeriod(viewModel.ReportPeriod), GetCurrentSerializableTimeZone(currentTimeProvider))));

			// Policies statistics report. It uses the plain incidents-based settings dialog rather
			// than the extended one.
			CreatePoliciesStatisticsReportCommand = new CommandSkeleton(() => createPoliciesStatisticsReportSettingsPresenter()
				.ShowReport(viewModel => policiesStatisticsReportCreator.CreateReport(resourceProvider.GetString_DlpReport_FastReportName(), 
				new SerializableSubsetStorage<IDlpIncidentsBasedReportSettings>(viewModel.ReportSettings, subsetSerializerProvider), 
				ConvertToReportPeriod(viewModel.ReportPeriod), GetCurrentSerializableTimeZone(currentTimeProvider))));
		}

		/// <summary>
		/// The time zone is read inside each report callback, so a report gets the local zone in
		/// effect when it is created, not when this view model was built.
		/// </summary>
		private static SerializableTimeZoneInfo GetCurrentSerializableTimeZone(ICurrentTimeProvider currentTimeProvider)
		{
			// This wraps the provider's local TimeZoneInfo in a SerializableTimeZoneInfo.
			return new SerializableTimeZoneInfo(currentTimeProvider.LocalTimeZoneInfo);
		}

		public ICommand CreateIncidentsDetailedReportCommand { get; private set; }

		public ICommand CreateReportByUsersCommand { get; private set; }

		public ICommand CreateDlpKpiReportCommand { get; private set; }

		public ICommand CreatePoliciesStatisticsReportCommand { get; private set; }

		/// <summary>
		/// The dates are copied as they stand, with no check that FromDate comes before ToDate. The
		/// period view model runs its validator on both properties, and both start at DateTime.Now.
		/// </summary>
		private static ReportPeriod ConvertToReportPeriod(DlpReportPeriodViewModel reportPeriodViewModel)
		{
			return new ReportPeriod(reportPeriodViewModel.FromDate, reportPeriodViewModel.ToDate);
		}
	}
}
