/*
 * Drives a pane that lists DLP incidents page by page and lets the user filter, inspect, update,
 * archive, restore and delete them. The constructor wires every command and subscribes, through
 * Weak.Action wrappers, to item-count changes, incident-count changes, applied filters and
 * filter-item edits, then applies the starting filter. Selection arrives through
 * ChangeSelectedItemsCommand, and the SelectedItems setter re-evaluates command availability and
 * the selection flags the view binds to. Every action that changes data passes RefreshIncidents as
 * its callback, so the current page reloads afterwards. The latest counts supply a maximum
 * incident id that bounds the "update all" operation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.FileStorage;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls;
using Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Enterprise.Ui.Mmc.Presentation.FileStorage;
using Enterprise.Ui.Mmc.Presentation.ViewModel;


namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// TViewModel wraps one TDlpIncident and its storage model; the pane itself only works with
    /// those wrappers.
    /// </summary>
    public sealed class DlpIncidentsPaneViewModel<TViewModel, TDlpIncident>
        : ViewModelBase, IDlpIncidentsPaneViewModel
        where TViewModel : DlpIncidentViewModelBase<TDlpIncident>
        where TDlpIncident : DlpIncidentBase
    {
        private readonly IDlpIncidentsPageableViewModel<TViewModel> _pageableViewModel;
        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
        private readonly IConfirmationRequester _confirmationRequester;
        /// <summary>
        /// Both opens the details view and builds details view models on demand, which the
        /// clipboard copy relies on.
        /// </summary>
        private readonly IDlpIncidentDetailsPresenter<TViewModel, TDlpIncident, DlpIncidentDetailsViewModelBase<TDlpIncident, TViewModel>> _dlpIncidentDetailsPresenter;
        /// <summary>
        /// The backup and restore fields share one presenter type; which wizard each shows depends
        /// on the instance passed in, and Archive and RestoreArchive use them respectively.
        /// </summary>
        private readonly Controls.DlpIncidentsBackup.DlpIncidentsBackupAndRestoreWizardPresenter _dlpIncidentsBackupWizardPresenter;
        private readonly Controls.DlpIncidentsBackup.DlpIncidentsBackupAndRestoreWizardPresenter _dlpIncidentsRestoreWizardPresenter;
        private readonly DlpIncidentsStatusUpdateRequester _dlpIncidentsStatusUpdateRequester;
        private readonly IDlpIncidentDeleter _incidentDeleter;
        private readonly IStorageFileSaver _incidentsFileSaver;
        private readonly IDlpIncidentsFilterApplier _incidentsFilterApplier;
        private readonly IResourceProvider _resourceProvider;

        private readonly IRaisableCommand _showIncidentDetailsCommand;
        private readonly IRaisableCommand _changeSelectedItemsCommand;
        private readonly IRaisableCommand _updateSelectedIncidentsStatusesCommand;
        private readonly IRaisableCommand _refreshCommand;
        private readonly IRaisableCommand _updateAllIncidentsStatusesCommand;
        private readonly IRaisableCommand _archiveCommand;
        private readonly IRaisableCommand _restoreArchiveCommand;
        private readonly IRaisableCommand _deleteArchivedIncidentsCommand;

        /// <summary>
        /// Both fields refer to the same object: the typed one supplies per-incident context menu
        /// commands, the interface one exposes filters and their events.
        /// </summary>
        private readonly DlpIncidentsFiltersViewModel<TDlpIncident> _dlpFiltersViewModel;
        private readonly IFiltersViewModel _filtersViewModel;

        private IEnumerable<ColumnDefinition> _columnDefinitions;

        /// <summary>
        /// Order matters here: fields and commands must exist before SelectedItems is set, because
        /// its setter raises CanExecuteChanged on the commands.
        /// </summary>
        public DlpIncidentsPaneViewModel(IDlpIncidentsFilterApplier incidentsFilterApplier, IDlpIncidentsPageableViewModel<TViewModel> pageableViewModel, IEnumerable<ColumnDefinition> columnDefinitions, IStorageFileSaver incidentsFileSaver, IDlpIncidentDetailsPresenter<TViewModel, TDlpIncident, DlpIncidentDetailsViewModelBase<TDlpIncident, TViewModel>> dlpIncidentDetailsPresenter, DlpIncidentsStatusUpdateRequester dlpIncidentsStatusUpdateRequester, IResourceProvider resourceProvider, IDlpIncidentDeleter incidentDeleter, ITrackableAsyncOperationPerformer asyncOperationPerformer, IConfirmationRequester confirmationRequester, Controls.DlpIncidentsBackup.DlpIncidentsBackupAndRestoreWizardPresenter dlpIncidentsBackupWizardPresenter, Controls.DlpIncidentsBackup.DlpIncidentsBackupAndRestoreWizardPresenter dlpIncidentsRestoreWizardPresenter, DlpIncidentsFiltersViewModel<TDlpIncident> filtersViewModel)
        {
            _incidentsFileSaver = incidentsFileSaver;
            _incidentsFilterApplier = incidentsFilterApplier;
            _dlpIncidentDetailsPresenter = dlpIncidentDetailsPresenter;
            _dlpIncidentsStatusUpdateRequester = dlpIncidentsStatusUpdateRequester;
            _resourceProvider = resourceProvider;
            _asyncOperationPerformer = asyncOperationPerformer;
            _confirmationRequester = confirmationRequester;
            _incidentDeleter = incidentDeleter;
            _dlpIncidentsBackupWizardPresenter = dlpIncidentsBackupWizardPresenter;
            _dlpIncidentsRestoreWizardPresenter = dlpIncidentsRestoreWizardPresenter;
            _dlpFiltersViewModel = filtersViewModel;
            _filtersViewModel = _dlpFiltersViewModel;

            _pageableViewModel = pageableViewModel;
            ColumnDefinitions = columnDefinitions;

            // Details can be shown only for exactly one selected incident; the predicate is
            // re-queried whenever the SelectedItems setter raises CanExecuteChanged.
            _showIncidentDetailsCommand =
                new CommandSkeleton(ShowSelectedIncidentDetails,
                    () => IsSingleIncidentSelected);
            // The parameter must be a non-generic IList of TViewModel items. Cast is deferred, so
            // SelectedItems keeps a lazy view over that list, and every Count or Any re-enumerates
            // it.
            _changeSelectedItemsCommand =
                new CommandSkeleton(parameters => SelectedItems = ((System.Collections.IList) parameters).Cast<TViewModel>());
            _refreshCommand = new CommandSkeleton(RefreshIncidents);
            _archiveCommand = new CommandSkeleton(Archive);
            _restoreArchiveCommand = new CommandSkeleton(RestoreArchive);
            _deleteArchivedIncidentsCommand = new CommandSkeleton(DeleteArchivedIncidents);
            // Enabled only while no selected incident is archived; an empty selection satisfies
            // All, so this predicate alone does not require a selection.
            _updateSelectedIncidentsStatusesCommand =
                new CommandSkeleton(UpdateSelectedIncidentsStatuses,
                    IsIncidentStatusUpdateAllowed);
            _updateAllIncidentsStatusesCommand =
                new CommandSkeleton(UpdateAllIncidentsStatuses);

            // Set before the event subscriptions so that no selection property reads a null
            // sequence.
            SelectedItems = Enumerable.Empty<TViewModel>();

            // A changed item count only affects IncidentsExist, so only that notification is
            // raised.
            PageableViewModel.PageNavigator.ItemsCountChanged += Weak.Action(
                () =>
                {
                    this.InvokePropertyChanged(() => IncidentsExist);
                });

            PageableViewModel.IncidentCountsChanged += Weak.Action<DlpIncidentCounts>(FillIncidentsStatistics);
            FiltersViewModel.FiltersApplied += Weak.Action<MetadataFilteringExpression>(ApplyFilter);
            FiltersViewModel.FilterItems.CollectionChanged += new NotifyCollectionChangedEventHandler(
                Weak.Action<object, NotifyCollectionChangedEventArgs>(OnFilterItemsChanged));
            // The first load uses whatever expression the filters view model currently describes,
            // so the list and the displayed filters start out in agreement.
            _incidentsFilterApplier.Filter(FiltersViewModel.CreateFilteringExpression());
        }

        public IDlpIncidentsPageableViewModel<TViewModel> PageableViewModel => _pageableViewModel;

        public IEnumerable<TViewModel> SelectedItems
        {
            get { return _selectedItems; }
            // Assigning a new selection notifies every command and property that depends on it,
            // including the context menu, which is rebuilt from the single selected incident.
            set
            {
                _selectedItems = value;
                UpdateAllIncidentsStatusesCommand.RaiseCanExecuteChanged();
                UpdateSelectedIncidentsStatusesCommand.RaiseCanExecuteChanged();
                ShowIncidentDetailsCommand.RaiseCanExecuteChanged();
                InvokePropertyChanged(() => IsSingleIncidentSelected);
                InvokePropertyChanged(() => AreMultipleIncidentsSelected);
                InvokePropertyChanged(() => SelectedIncidentsExist);
                InvokePropertyChanged(() => SingleIncidentContextMenuItems);
            }
        }

        /// <summary>
        /// Only items whose IsObjectAttached is true are handed to the saver, so the saved set can
        /// be smaller than the selection.
        /// </summary>
        public void SaveSelectedItems(string folderPath)
        {
            _incidentsFileSaver.ProcessSaveCommand(GetSaveableSelectedItemsModels(), folderPath);
        }

        public IPageableViewModel Pages => PageableViewModel;

        /// <summary>
        /// A fresh empty array is returned unless exactly one incident is selected, so the menu is
        /// empty for zero or several selections.
        /// </summary>
        public MenuItemViewModel[] SingleIncidentContextMenuItems =>
            IsSingleIncidentSelected
                ? _dlpFiltersViewModel.GetContextMenuCommands(SelectedItems.Single().DlpIncident)
                : new MenuItemViewModel[0];

        public bool IncidentsExist => PageableViewModel.PageNavigator.ItemCount != 0;

        public bool SelectedIncidentsExist => SelectedItems.Any();

        /// <summary>
        /// Count enumerates the whole selection on each call; with two items
        /// IsSingleIncidentSelected is false and AreMultipleIncidentsSelected is true.
        /// </summary>
        public bool IsSingleIncidentSelected => SelectedItems.Count() == 1;

        public bool AreMultipleIncidentsSelected => SelectedItems.Count() > 1;

        public IEnumerable<ColumnDefinition> ColumnDefinitions
        {
            get { return _columnDefinitions; }
            private set
            {
                _columnDefinitions = value;
                InvokePropertyChanged(() => ColumnDefinitions);
            }
        }

        public IRaisableCommand ShowIncidentDetailsCommand => _showIncidentDetailsCommand;

        public IRaisableCommand ChangeSelectedItemsCommand => _changeSelectedItemsCommand;
        public IRaisableCommand RefreshCommand => _refreshCommand;
        public IRaisableCommand UpdateSelectedIncidentsStatusesCommand => _updateSelectedIncidentsStatusesCommand;
        public IRaisableCommand UpdateAllIncidentsStatusesCommand => _updateAllIncidentsStatusesCommand;
        public IRaisableCommand ArchiveCommand => _archiveCommand;
        public IRaisableCommand RestoreArchiveCommand => _restoreArchiveCommand;
        public IRaisableCommand DeleteArchivedIncidentsCommand => _deleteArchivedIncidentsCommand;

        public string IncidentsStatistics
        {
            get { return _incidentsStatistics; }
            private set
            {
                _incidentsStatistics = value;
                InvokePropertyChanged(() => IncidentsStatistics);
            }
        }

        public void CopySelectedItemToClipboard()
        {
            GetSelectedIncidentDetailsViewModel().CopyToClipboardCommand.Execute();
        }

        /// <summary>
        /// Single throws unless exactly one item is selected, so callers must ensure a single
        /// selection first.
        /// </summary>
        public DlpIncidentDetailsViewModelBase<TDlpIncident, TViewModel> GetSelectedIncidentDetailsViewModel()
        {
            return _dlpIncidentDetailsPresenter.GetIncidentDetailsViewModel(SelectedItems.Single());
        }

        public IFiltersViewModel FiltersViewModel => _filtersViewModel;

        internal void ShowSelectedIncidentDetails()
        {
            _dlpIncidentDetailsPresenter.ShowDlpIncidentDetails(SelectedItems.Single());
        }
        /// <summary>
        /// The counts are formatted with the invariant culture before they go into the localized
        /// summary. The maximum id is narrowed to int and kept for GetAllCurrentIncidentsFilter.
        /// </summary>
        private void FillIncidentsStatistics(DlpIncidentCounts incidentCounts)
        {
            IncidentsStatistics = _resourceProvider.GetString_DlpIncidents_BriefStatistics(
                    incidentCounts.FilteredIncidents.ToString(CultureInfo.InvariantCulture),
                    incidentCounts.OpenedIncidents.ToString(CultureInfo.InvariantCulture),
                    incidentCounts.TotalIncidents.ToString(CultureInfo.InvariantCulture));
            _maxIncidentId = (int) incidentCounts.MaxIncidentId;
        }

        /// <summary>
        /// Any add, remove or reset of filter items re-raises the pane's property notifications
        /// through the base class.
        /// </summary>
        private void OnFilterItemsChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            OnPropertiesChanged();
        }

        /// <summary>
        /// After the filter changes, the navigator jumps back to page 1, so the view starts at the
        /// beginning of the filtered result rather than keeping the old page number.
        /// </summary>
        private void ApplyFilter(MetadataFilteringExpression filteringExpression)
        {
            _incidentsFilterApplier.Filter(filteringExpression);
            _pageableViewModel.PageNavigator.CurrentPage = 1;
        }

        /// <summary>
        /// Items that are not attached are skipped before their models are collected.
        /// </summary>
        private IStorageItemModel[] GetSaveableSelectedItemsModels()
        {
            return
                SelectedItems.Where(item => item.IsObjectAttached)
                    .Select(item => item.Model)
                    .ToArray();
        }

        /// <summary>
        /// One selected incident goes through the single-id request together with its current
        /// status. Any other count goes through the batch request with parallel arrays of ids and
        /// statuses, taken from SelectedItems in the same order.
        /// </summary>
        private void UpdateSelectedIncidentsStatuses()
        {
            if (IsSingleIncidentSelected)
            {
                _dlpIncidentsStatusUpdateRequester.RequestIncidentStatusUpdate(
                    GetSelectedIncidentIds().Single(),
                    SelectedItems.Single().DlpIncident.Status,
                    RefreshIncidents);
            }
            else
            {
                _dlpIncidentsStatusUpdateRequester.RequestIncidentsStatusesUpdate(
                    GetSelectedIncidentIds(),
                    SelectedItems.Select(item => item.DlpIncident.Status).ToArray(),
                    RefreshIncidents);
            }
        }

        private bool IsIncidentStatusUpdateAllowed()
        {
            return SelectedItems.All(incidentViewModel => !incidentViewModel.DlpIncident.IsArchived);
        }

        /// <summary>
        /// The scope is the current filter plus the id bound, not the selection, so unselected and
        /// off-page incidents are included.
        /// </summary>
        private void UpdateAllIncidentsStatuses()
        {
            _dlpIncidentsStatusUpdateRequester.RequestAllIncidentsStatusesUpdate(
                GetAllCurrentIncidentsFilter(), RefreshIncidents);
        }

        /// <summary>
        /// With a stored maximum id of 120, the request covers incidents that match the current
        /// filter AND have MetadataId &lt;= 120. An incident that arrived later as id 121 is
        /// excluded until the counts are refreshed.
        /// </summary>
        private AndAggregatedExpression GetAllCurrentIncidentsFilter()
        {
            BinaryPredicate maxIncidentIdPredicate = new BinaryPredicate("MetadataId",
                BinaryPredicateTypes.LessOrEquals, _maxIncidentId);
            return new AndAggregatedExpression(new MetadataFilteringExpression[]
            {
                _incidentsFilterApplier.CurrentFilter,
                maxIncidentIdPredicate
            });
        }

        /// <summary>
        /// The ids come from each item's storage model, in the same order as SelectedItems.
        /// </summary>
        private int[] GetSelectedIncidentIds()
        {
            return SelectedItems.Select(item => item.Model.MetadataId).ToArray();
        }

        /// <summary>
        /// The wizard receives RefreshIncidents so that the list reloads when the wizard reports
        /// completion.
        /// </summary>
        private void Archive()
        {
            _dlpIncidentsBackupWizardPresenter.Present(RefreshIncidents);
        }

        private void RestoreArchive()
        {
            _dlpIncidentsRestoreWizardPresenter.Present(RefreshIncidents);
        }

        /// <summary>
        /// The confirmation dialog defaults to No. Only after the user confirms does the tracked
        /// asynchronous operation delete all archived incidents. It then hands RefreshIncidents
        /// back as the operation's result, which the performer receives in place of calling a
        /// reload directly.
        /// </summary>
        private void DeleteArchivedIncidents()
        {
            _confirmationRequester.RequestConfirmation(
                _resourceProvider.GetString_DlpIncidents_DeleteArchivedConfirmation(), 
                () =>
                    _asyncOperationPerformer.Execute(new AsyncOperation(_resourceProvider.GetString_DlpIncidents_DeletingArchived(), 
                            _ =>
                            {
                                _incidentDeleter.DeleteAllArchivedIncidents();
                                return RefreshIncidents;
                            })),
                ConfirmationDefaultMessageBoxButton.No);
        }

        /// <summary>
        /// Every data-changing action funnels through this method, which reloads only the current
        /// page and leaves the page number and filter as they are.
        /// </summary>
        private void RefreshIncidents()
        {
            PageableViewModel.ReloadPage();
        }

        private string _incidentsStatistics;
        private IEnumerable<TViewModel> _selectedItems;
        /// <summary>
        /// Stays 0 until the first IncidentCountsChanged arrives, so an "update all" request before
        /// then matches only ids of 0 or less.
        /// </summary>
        private int _maxIncidentId;
    }
}
