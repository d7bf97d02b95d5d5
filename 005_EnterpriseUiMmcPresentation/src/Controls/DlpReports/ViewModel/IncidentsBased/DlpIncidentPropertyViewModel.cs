/*
 * Holds one ISortedProperty together with a flag saying whether it takes part in incident sorting.
 * The flag can change at any time, but the property can only be replaced inside this class.
 */
using System;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    internal class DlpIncidentPropertyViewModel : ViewModelBase
    {
        private bool _isUsedWhenSortingIncidents;

        public DlpIncidentPropertyViewModel(ISortedProperty property, bool isUsedWhenSortingIncidents)
        {
            Property = property;
            IsUsedWhenSortingIncidents = isUsedWhenSortingIncidents;
        }

        public bool IsUsedWhenSortingIncidents
        {
            get
            {
                return _isUsedWhenSortingIncidents;
            }

            set
            {
                _isUsedWhenSortingIncidents = value;

                // Both notifications fire on every assignment, even when the value is unchanged.
                // The constructor's assignment reaches only the default no-op handler, since
                // nothing can subscribe before construction ends.
                InvokePropertyChanged(() => IsUsedWhenSortingIncidents);
                IsUsedWhenSortingChanged();
            }
        }

        public ISortedProperty Property
        {
            get;
            private set;
        }

        public event Action IsUsedWhenSortingChanged = Actions.DoNothing;
    }
}
