/*
 * Presents every DlpIncidentStatus value as a checkable child under one root node labelled with a
 * localized all-statuses string. Children start checked for the statuses in the given collection.
 * Each child's text is the status's localized name, and SelectedDlpIncidentStatuses turns the
 * checked texts back into enum values through the same localizer. A validation rule requires the
 * selection to be non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    internal class DlpIncidentStatusViewModel : ViewModelBase
    {
        private readonly IEnumerable<DependentCheckTreeNodeViewModel> _dlpIncidentStatuses;
        private readonly IResourceProvider _resourceProvider;

        public DlpIncidentStatusViewModel(ICollection<DlpIncidentStatus> selectedIncidentStatuses, IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
            // Only the root node is exposed. SelectedDlpIncidentStatuses reads it with Single, so
            // this sequence must hold exactly one node.
            _dlpIncidentStatuses = new DependentCheckTreeNodeViewModel(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_AllDlpIncidentStatuses(resourceProvider),
                GetAllDlpIncidentStatuses()
                    .Select(status =>
                        new DependentCheckTreeNodeViewModel(GetDlpIncidentStatusLocalizedValue(status))
                        {
                            IsChecked = selectedIncidentStatuses.Contains(status)
                        }))
                .Yield();

            // With every child unchecked the array is empty, so the check fails and the localized
            // empty-selection message is reported for SelectedDlpIncidentStatuses.
            AddValidatedProperty(
                () => SelectedDlpIncidentStatuses,
                () => SelectedDlpIncidentStatuses.Length > 0,
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_EmptySelectionErrorMessage(_resourceProvider));
        }

        public IEnumerable<DependentCheckTreeNodeViewModel> DlpIncidentStatuses
        {
            get
            {
                return _dlpIncidentStatuses;
            }
        }

        public DlpIncidentStatus[] SelectedDlpIncidentStatuses
        {
            get
            {
                // The round trip through display text requires each status to have a distinct
                // localized name. A null IsChecked counts as unchecked.
                return
                    DlpIncidentStatuses
                    .Single()
                    .Nodes
                    .Where(status => status.IsChecked.GetValueOrDefault())
                    .Select(status => GetDlpIncidentStatusFromLocalizedString(status.Text))
                    .ToArray();
            }
        }

        private string GetDlpIncidentStatusLocalizedValue(DlpIncidentStatus status)
        {
            return AttributeBasedEnumValueLocalizer<DlpIncidentStatus>.GetLocalizedValue(status, _resourceProvider);
        }

        private DlpIncidentStatus GetDlpIncidentStatusFromLocalizedString(string localizedStatus)
        {
            return AttributeBasedEnumValueLocalizer<DlpIncidentStatus>.GetValueFromLocalizedString(localizedStatus, _resourceProvider);
        }

        /// <summary>
        /// The enum values come in ascending numeric order, which sets the child order, and ToArray
        /// takes a fixed copy.
        /// </summary>
        private static IEnumerable<DlpIncidentStatus> GetAllDlpIncidentStatuses()
        {
            return
                typeof(DlpIncidentStatus)
                    .GetEnumValues()
                    .Cast<DlpIncidentStatus>()
                    .ToArray();
        }
    }
}
