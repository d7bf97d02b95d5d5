/*
 * Backs the additional settings tab of an incidents-based report. It shows the chosen incident
 * statuses and sort fields as text separated by semicolons, and it offers two commands that open
 * editing dialogs for them. Each command seeds a dialog view model from the current report
 * settings and hands it to its injected presenter. In the callback given to the presenter, it
 * refills the settings collection with ReplaceContentWithRange instead of reassigning it. It then
 * raises PropertyChanged for the matching display string.
 */
using System.Linq;
using System.Windows.Input;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    public class DlpReportsAdditionalSettingsViewModel : ViewModelBase
    {
        private ICommand _selectIncidentStatusesCommand;
        private ICommand _selectSortedPropertiesCommand;

        private readonly IDlpIncidentsBasedReportSettings _reportSettings;
        private readonly IResourceProvider _resourceProvider;

        private readonly ISortedProperty[] _allSortedProperties;
        private readonly ISettingsDialogPresenter _incidentSortedPropertiesSettingPresenter;
        private readonly ISettingsDialogPresenter _incidentStatusesFilterSettingPresenter;
        
        private readonly string _sortedPropertiesWindowTitle;
        private readonly string _sortedPropertiesHelpTopicId;

        public DlpReportsAdditionalSettingsViewModel(IDlpIncidentsBasedReportSettings reportSettings,
            IResourceProvider resourceProvider,
            ISettingsDialogPresenter incidentSortedPropertiesSettingPresenter,
            ISettingsDialogPresenter incidentStatusesFilterSettingPresenter,
            ISortedProperty[] allSortedProperties,
            string sortedPropertiesWindowTitle,
            string sortedPropertiesHelpTopicId)
        {
            _reportSettings = reportSettings;
            _resourceProvider = resourceProvider;

            _incidentSortedPropertiesSettingPresenter = incidentSortedPropertiesSettingPresenter;
            _incidentStatusesFilterSettingPresenter = incidentStatusesFilterSettingPresenter;

            _allSortedProperties = allSortedProperties;

            _sortedPropertiesWindowTitle = sortedPropertiesWindowTitle;
            _sortedPropertiesHelpTopicId = sortedPropertiesHelpTopicId;

            // CommandSkeleton wraps the private handlers. Both commands are created once here and
            // exposed read-only to the view.
            this.SelectIncidentStatusesCommand = new CommandSkeleton(this.SelectIncidentStatuses);
            this.SelectSortedPropertiesCommand = new CommandSkeleton(this.SelectSortedProperties);
        }

        public ICommand SelectIncidentStatusesCommand
        {
            get { return _selectIncidentStatusesCommand; }
            private set { _selectIncidentStatusesCommand = value; }
        }

        public ICommand SelectSortedPropertiesCommand
        {
            get { return _selectSortedPropertiesCommand; }
            private set { _selectSortedPropertiesCommand = value; }
        }

        /// <summary>
        /// Recomputed on every read, with nothing cached. For example, two selected statuses become
        /// their localized names joined as "A; B". Because the statuses collection is not observed
        /// here, the change is announced manually after the dialog edits it.
        /// </summary>
        public string SelectedIncidentStatuses
        {
            get
            {
                return _reportSettings.SelectedStatuses.Select(GetDlpIncidentStatusLocalizedValue).JoinToString("; ");
            }
        }

        /// <summary>
        /// Each sort field supplies its own LocalizedName, whereas statuses are localized through
        /// the enum localizer.
        /// </summary>
        public string SelectedSortByFields
        {
            get
            {
                return _reportSettings.SortedProperties.Select(item => item.LocalizedName).JoinToString("; ");
            }
        }

        private void SelectIncidentStatuses()
        {
            // The dialog view model starts from the current statuses. The settings change only
            // inside the callback below, so if the presenter never invokes it, they stay as they
            // were.
            var viewModel = new DlpIncidentStatusViewModel(_reportSettings.SelectedStatuses, _resourceProvider);
			var settingsDialogCaption = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_ChooseStatusesDialogCaption(_resourceProvider);
            _incidentStatusesFilterSettingPresenter.EditData(settingsDialogCaption, viewModel, editedViewModel =>
            {
                // Copies the edited selection back, then notifies so bindings re-read the joined
                // status text. Without the notification, the tab would keep showing the old text.
                _reportSettings.SelectedStatuses.ReplaceContentWithRange(editedViewModel.SelectedDlpIncidentStatuses);
                this.InvokePropertyChanged(() => this.SelectedIncidentStatuses);
            });
        }

        private void SelectSortedProperties()
        {
        	// The dialog receives the full list of properties to choose from, the current sort
        	// order and its own help topic.
        	var viewModel = new DlpIncidentSortedPropertiesViewModel(_allSortedProperties, _reportSettings.SortedProperties,
        	                                                         _sortedPropertiesHelpTopicId);
            _incidentSortedPropertiesSettingPresenter.EditData(_sortedPropertiesWindowTitle, viewModel, editedViewModel =>
            {
                // Refills the sort collection from the dialog, then refreshes SelectedSortByFields
                // for the same reason the statuses text is refreshed.
                _reportSettings.SortedProperties.ReplaceContentWithRange(editedViewModel.SortedProperties);
                this.InvokePropertyChanged(() => this.SelectedSortByFields);
            });
        }

        /// <summary>
        /// Used as a method group by SelectedIncidentStatuses. It localizes each status through the
        /// attribute-based enum localizer with the shared resource provider.
        /// </summary>
        private string GetDlpIncidentStatusLocalizedValue(DlpIncidentStatus status)
        {
            return AttributeBasedEnumValueLocalizer<DlpIncidentStatus>.GetLocalizedValue(status, _resourceProvider);
        }
    }
}
