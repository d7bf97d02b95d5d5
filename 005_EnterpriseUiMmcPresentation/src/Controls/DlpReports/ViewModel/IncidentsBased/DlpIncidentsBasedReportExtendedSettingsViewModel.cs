/*
 * Extends the incidents-based report settings view model with two child view models that edit its
 * report settings: one for the Active Directory user filter and one for additional settings such
 * as incident statuses and sort fields. The constructor forwards the arguments bundle to the base
 * first, so the inherited ReportSettings can be read when the children are built. Both children
 * take their other inputs from the same bundle. The two help topic IDs for the common and
 * additional tabs are stored unchanged for the view.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    public sealed class DlpIncidentsBasedReportExtendedSettingsViewModel : 
        DlpIncidentsBasedReportSettingsViewModel
    {
        private DlpReportAdUserFilterViewModel _dlpAdUserFilterViewModel;
        private DlpReportsAdditionalSettingsViewModel _additionalReportSettingsViewModel;

        private string _commonTabHelpTopicId;
        private string _additionalTabHelpTopicId;

        public DlpIncidentsBasedReportExtendedSettingsViewModel(DlpIncidentsBasedReportExtendedSettingsViewModelArguments arguments
			, string commonTabHelpTopicId
			, string additionalTabHelpTopicId
			) : base(arguments)
        {
			AdditionalTabHelpTopicId = additionalTabHelpTopicId;
			CommonTabHelpTopicId = commonTabHelpTopicId;
        	
			// The filter gets the report settings, the object creator, the preselected AD objects
			// and the flag that allows users absent from AD.
			this.AdUserFilter = new DlpReportAdUserFilterViewModel(this.ReportSettings
                , arguments.ObjectCreator
                , arguments.SelectedAdObjects
                , arguments.IsIncludingUsersAbsentInAdEnabled);

            // This child gets the resource provider used to localize statuses, the two dialog
            // presenters its commands open, the full list of sortable properties, and the sort
            // dialog's title and help topic.
            this.AdditionalReportSettings = new DlpReportsAdditionalSettingsViewModel(this.ReportSettings
                , arguments.ResourceProvider
                , arguments.IncidentSortedPropertiesSettingPresenter
                , arguments.IncidentStatusesFilterSettingPresenter
                , arguments.AllSortedProperties
                , arguments.SortedPropertiesWindowTitle
                , arguments.SortedPropertiesHelpTopicId);
        }

        /// <summary>
        /// Assigned once in the constructor; the private setter keeps bindings and callers from
        /// replacing it.
        /// </summary>
        public DlpReportAdUserFilterViewModel AdUserFilter
        {
            get { return _dlpAdUserFilterViewModel; }
            private set { _dlpAdUserFilterViewModel = value; }
        }

        public DlpReportsAdditionalSettingsViewModel AdditionalReportSettings
        {
            get { return _additionalReportSettingsViewModel; }
            private set { _additionalReportSettingsViewModel = value; }
        }

        public string CommonTabHelpTopicId
        {
            get { return _commonTabHelpTopicId; }
            private set { _commonTabHelpTopicId = value; }
        }

        public string AdditionalTabHelpTopicId
        {
            get { return _additionalTabHelpTopicId; }
            private set { _additionalTabHelpTopicId = value; }
        }
    }
}
