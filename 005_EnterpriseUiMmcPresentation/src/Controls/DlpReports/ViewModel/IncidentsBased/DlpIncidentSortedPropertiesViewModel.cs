/*
 * Drives a list in which the user picks which incident properties take part in sorting and puts
 * them in order. The constructor lists the already selected properties first, checked, and the
 * rest after them, unchecked. SortedProperties reads back the checked ones in list order. The up
 * and down commands move SelectedProperty one step, and their availability follows its index.
 * Checking or unchecking a row also makes that row the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    internal sealed class DlpIncidentSortedPropertiesViewModel : ViewModelBase
    {
        private enum Direction
        {
            Up,
            Down
        }

        private string _helpTopicId;
        private readonly ObservableCollection<DlpIncidentPropertyViewModel> _properties;
        private readonly CommandSkeleton _moveSelectedPropertyUpCommand;
        private readonly CommandSkeleton _moveSelectedPropertyDownCommand;
        private DlpIncidentPropertyViewModel _selectedProperty;

        public DlpIncidentSortedPropertiesViewModel(
            IEnumerable<ISortedProperty> allSortedProperties,
            IEnumerable<ISortedProperty> selectedSortedProperties,
            string helpTopicId)
        {
            HelpTopicId = helpTopicId;

            // The ObservableCollection enumerates the lazy sequence once here, so each row view
            // model and its event subscription is created exactly once.
            _properties =
                new ObservableCollection<DlpIncidentPropertyViewModel>(
                    CreateDlpIncidentPropertyViewModels(allSortedProperties, selectedSortedProperties));

            // Starts with the first row selected. At least one property must be supplied, because
            // First throws on an empty sequence.
            _selectedProperty = Properties.First();

            _moveSelectedPropertyUpCommand = new CommandSkeleton(
                executeAction: () => MoveSelectedProperty(Direction.Up),
                canExecuteAction: AnyExceptFirstPropertyIsSelected);

            _moveSelectedPropertyDownCommand = new CommandSkeleton(
                executeAction: () => MoveSelectedProperty(Direction.Down),
                canExecuteAction: AnyExceptLastPropertyIsSelected);

            // Any property change on this object, including each SelectedProperty assignment,
            // re-queries both commands so the move buttons follow the selection's position.
            PropertyChanged += (_, __) =>
                {
                    MoveSelectedPropertyUpCommand.RaiseCanExecuteChanged();
                    MoveSelectedPropertyDownCommand.RaiseCanExecuteChanged();
                };
        }

        public string HelpTopicId
        {
            get
            {
                return _helpTopicId;
            }

            private set
            {
                _helpTopicId = value;
            }
        }

        public ObservableCollection<DlpIncidentPropertyViewModel> Properties
        {
            get
            {
                return _properties;
            }
        }

        /// <summary>
        /// Returns a snapshot array of the checked properties in their current list order, so moves
        /// made by the commands change the order returned.
        /// </summary>
        public IEnumerable<ISortedProperty> SortedProperties
        {
            get
            {
                return Properties
                    .Where(property => property.IsUsedWhenSortingIncidents)
                    .Select(property => property.Property)
                    .ToArray();
            }
        }

        public CommandSkeleton MoveSelectedPropertyUpCommand
        {
            get
            {
                return _moveSelectedPropertyUpCommand;
            }
        }

        public CommandSkeleton MoveSelectedPropertyDownCommand
        {
            get
            {
                return _moveSelectedPropertyDownCommand;
            }
        }

        public DlpIncidentPropertyViewModel SelectedProperty
        {
            [NullIsOk]
            get
            {
                return _selectedProperty;
            }

            set
            {
                _selectedProperty = value;

                InvokePropertyChanged(() => SelectedProperty);
            }
        }

        private IEnumerable<DlpIncidentPropertyViewModel>
            CreateDlpIncidentPropertyViewModels(
            IEnumerable<ISortedProperty> allSortedProperties,
            IEnumerable<ISortedProperty> selectedSortedProperties)
        {
            // Except compares with SortedPropertyEqualityComparer rather than by reference, yields
            // distinct items and keeps the allSortedProperties order.
            var unselectedSortedProperties =
                allSortedProperties.Except(selectedSortedProperties,
                    new SortedPropertyEqualityComparer());

            // Example: all = A, B, C, D and selected = C, A give rows C and A checked, followed by
            // B and D unchecked.
            return
                selectedSortedProperties.Select(property =>
                    ConvertSortedPropertyToViewModel(property, true)).Concat(
                        unselectedSortedProperties.Select(property =>
                            ConvertSortedPropertyToViewModel(property, false)));
        }

        private DlpIncidentPropertyViewModel ConvertSortedPropertyToViewModel(
            ISortedProperty sortedProperty,
            bool isUsedWhenSortingIncidents)
        {
            var result =
                new DlpIncidentPropertyViewModel(sortedProperty,
                    isUsedWhenSortingIncidents);

            // Toggling a row's checkbox selects that row, so the move commands then apply to it.
            result.IsUsedWhenSortingChanged +=
                () =>
                    {
                        SelectedProperty = result;
                    };

            return result;
        }

        private bool AnyExceptFirstPropertyIsSelected()
        {
            // Returns false at row 0, so the first row cannot move further up.
            return SelectedProperty != null && Properties.IndexOf(SelectedProperty) > 0;
        }

        private bool AnyExceptLastPropertyIsSelected()
        {
            // Returns false at the last index, Count - 1, so the last row cannot move further
            // down.
            return SelectedProperty != null && Properties.IndexOf(SelectedProperty) < Properties.Count - 1;
        }

        private void MoveSelectedProperty(Direction direction)
        {
            var selectedProperty = SelectedProperty;

            // Example with A, B, C and B selected: oldIndex is 1 and removal leaves A, C. Up then
            // inserts at 0, giving B, A, C, while Down inserts at 2, giving A, C, B.
            var oldIndex = Properties.IndexOf(selectedProperty);

            Properties.RemoveAt(oldIndex);
            Properties.Insert(oldIndex + (direction == Direction.Up ? -1 : +1), selectedProperty);

            // Reassigning puts the selection back on the moved row and raises PropertyChanged,
            // which refreshes both commands for its new index.
            SelectedProperty = selectedProperty;
        }
    }
}
