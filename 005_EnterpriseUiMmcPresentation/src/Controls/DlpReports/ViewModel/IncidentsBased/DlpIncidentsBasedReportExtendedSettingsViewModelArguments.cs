/*
 * Bundles what the extended incidents-based report settings view model needs beyond the base
 * arguments: the editable list of selected AD objects, a resource provider, two settings dialog
 * presenters, the full set of sortable properties, an object creator, a flag for including users
 * absent from AD, and the title and help topic for the sorted-properties window. The constructor
 * passes the report settings, period, categories filter and notification view model creator to the
 * base class. It stores everything else in properties that are set once and then only read.
 */
using System;
using System.Linq.Expressions;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
	public class DlpIncidentsBasedReportExtendedSettingsViewModelArguments :
		DlpIncidentsBasedReportSettingsViewModelArguments
	{
		/// <summary>
		/// No argument is checked for null here; each value is stored as given, so a null only
		/// surfaces when a consumer reads that property.
		/// </summary>
		public DlpIncidentsBasedReportExtendedSettingsViewModelArguments(
			IDlpIncidentsBasedReportSettings reportSettings, DlpReportPeriodViewModel dlpReportPeriodViewModel,
			DlpCategoriesFilterViewModel categoriesFilterViewModel,
			Func<IDlpIncidentsBasedReportSettings, DlpReportsNotificationSettingsViewModel>
				dlpReportsNotificationSettingsViewModelCreator, DlpReportAdObjectsEditableListViewModel selectedAdObjects,
			IResourceProvider resourceProvider, ISettingsDialogPresenter incidentStatusesFilterSettingPresenter,
			ISettingsDialogPresenter incidentSortedPropertiesSettingPresenter,
			ISortedProperty[] allSortedProperties, IObjectCreator objectCreator,
			bool isIncludingUsersAbsentInAdEnabled, string sortedPropertiesWindowTitle,
			string sortedPropertiesHelpTopicId) :
			base(
			reportSettings, dlpReportPeriodViewModel, categoriesFilterViewModel,
			dlpReportsNotificationSettingsViewModelCreator)
		{
			SortedPropertiesHelpTopicId = sortedPropertiesHelpTopicId;
			SelectedAdObjects = selectedAdObjects;
			ResourceProvider = resourceProvider;
			IncidentStatusesFilterSettingPresenter = incidentStatusesFilterSettingPresenter;
			IncidentSortedPropertiesSettingPresenter = incidentSortedPropertiesSettingPresenter;
			AllSortedProperties = allSortedProperties;
			ObjectCreator = objectCreator;
			IsIncludingUsersAbsentInAdEnabled = isIncludingUsersAbsentInAdEnabled;
			SortedPropertiesWindowTitle = sortedPropertiesWindowTitle;
		}

		public DlpReportAdObjectsEditableListViewModel SelectedAdObjects { get; private set; }

		public IResourceProvider ResourceProvider { get; private set; }

		public ISettingsDialogPresenter IncidentStatusesFilterSettingPresenter { get; private set; }

		public ISettingsDialogPresenter IncidentSortedPropertiesSettingPresenter { get; private set; }

		public ISortedProperty[] AllSortedProperties { get; private set; }

		public IObjectCreator ObjectCreator { get; private set; }

		/// <summary>
		/// Carried through unchanged; DlpReportAdUserFilterViewModel takes a flag of the same name
		/// in its constructor.
		/// </summary>
		public bool IsIncludingUsersAbsentInAdEnabled { get; private set; }

		public string SortedPropertiesWindowTitle { get; private set; }

		public string SortedPropertiesHelpTopicId { get; private set; }
	}
}
