/*
 * Opens the status-update edit dialog for one incident, for a selection of incidents, or for all
 * incidents that match a filter. On accept, it passes the chosen status and comment to the
 * incidents updater inside a tracked async operation. The selection and all-incidents paths first
 * ask for confirmation, with No as the default button, and run the update only through the
 * confirmation's action. Each request creates a new view model and view, while the caption, the
 * queue of shown-dialog events and the collaborators are shared across all three paths.
 */
using System;
using System.Linq;
using Enterprise.Common.Threading;
using Enterprise.Scanning.Dlp.Incidents;
using System.Globalization;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Common.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel {
  public sealed class DlpIncidentsStatusUpdateRequester {
    private readonly IResourceProvider _resourceProvider;
    private readonly IDataEditDialogPresenter _dataEditDialogPresenter;
    /// <summary>
    /// Passed unchanged to every EditData call, whichever of the three request methods opens the
    /// dialog.
    /// </summary>
    private readonly IBlockingQueue<EditingViewModel<DlpIncidentStatusUpdateViewModel>> _statusUpdateDialogShownEvents;
    private readonly IConfirmationRequester _confirmationRequester;
    private readonly IDlpIncidentsUpdater _dlpIncidentsUpdater;
    private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;

    public DlpIncidentsStatusUpdateRequester(ITrackableAsyncOperationPerformer asyncOperationPerformer,
                                             IDlpIncidentsUpdater dlpIncidentsUpdater,
                                             IResourceProvider resourceProvider,
                                             IDataEditDialogPresenter dataEditDialogPresenter,
                                             IBlockingQueue<EditingViewModel<DlpIncidentStatusUpdateViewModel>> statusUpdateDialogShownEvents,
                                             IConfirmationRequester confirmationRequester) {
      _asyncOperationPerformer = asyncOperationPerformer;
      _dlpIncidentsUpdater = dlpIncidentsUpdater;
      _resourceProvider = resourceProvider;
      _dataEditDialogPresenter = dataEditDialogPresenter;
      _statusUpdateDialogShownEvents = statusUpdateDialogShownEvents;
      _confirmationRequester = confirmationRequester;
    }

    /// <summary>
    /// Needs no confirmation. The dialog starts at the incident's current status, and the id is
    /// wrapped in a one-element array so it uses the same update path as a selection.
    /// </summary>
    public void RequestIncidentStatusUpdate(int incidentId, DlpIncidentStatus currentStatus, Action onSuccess) {
      _dataEditDialogPresenter.EditData(
        _resourceProvider.GetString_DlpIncidents_StatusUpdateDialogCaption(),
        new DlpIncidentStatusUpdateViewModel(currentStatus, _resourceProvider),
        new DlpIncidentStatusUpdateView(),
        viewModel => UpdateIncidentsStatus(new[] { incidentId }, onSuccess, viewModel),
        _statusUpdateDialogShownEvents);
    }

    /// <summary>
    /// The confirmation question shows incidentIds.Length formatted with the invariant culture. The
    /// dialog's starting status comes from the statuses of the selected incidents, not from the
    /// ids.
    /// </summary>
    public void RequestIncidentsStatusesUpdate(int[] incidentIds, DlpIncidentStatus[] selectedIncidentsStatuses, Action onSuccess) {
      _dataEditDialogPresenter.EditData(
        _resourceProvider.GetString_DlpIncidents_StatusUpdateDialogCaption(),
        new DlpIncidentStatusUpdateViewModel(
          GetDefaultIncidentStatusForSeveralIncidents(selectedIncidentsStatuses), _resourceProvider),
        new DlpIncidentStatusUpdateView(),
        viewModel =>
        _confirmationRequester.RequestConfirmation(
          _resourceProvider.GetString_DlpIncidents_ChangeStatusForSelectedIncidentsConfirmationQuestion(
            incidentIds.Length.ToString(CultureInfo.InvariantCulture)),
          () => UpdateIncidentsStatus(incidentIds, onSuccess, viewModel), ConfirmationDefaultMessageBoxButton.No),
        _statusUpdateDialogShownEvents);
    }

    /// <summary>
    /// With no per-incident statuses to draw on, the dialog starts at Resolved. The filter is
    /// passed unchanged to UpdateAllIncidents, and the confirmation question includes no count.
    /// </summary>
    public void RequestAllIncidentsStatusesUpdate(MetadataFilteringExpression filteringExpression, Action onSuccess) {
      _dataEditDialogPresenter.EditData(
        _resourceProvider.GetString_DlpIncidents_StatusUpdateDialogCaption(),
        new DlpIncidentStatusUpdateViewModel(DlpIncidentStatus.Resolved, _resourceProvider),
        new DlpIncidentStatusUpdateView(),
        viewModel => _confirmationRequester.RequestConfirmation(
          _resourceProvider.GetString_DlpIncidents_ChangeStatusForAllIncidentsConfirmationQuestion(),
          () =>
          {
            _asyncOperationPerformer.Execute(_resourceProvider.GetString_DlpIncidents_UpdatingIncident(),
              () => {
                _dlpIncidentsUpdater.UpdateAllIncidents(filteringExpression, viewModel.Status, viewModel.NewComment);
                // Runs on the user interface's thread once the update has succeeded, as in UpdateIncidentsStatus.
                return onSuccess;
              });
          }, ConfirmationDefaultMessageBoxButton.No),
        _statusUpdateDialogShownEvents);
    }

    /// <summary>
    /// If every status is the same, that status is the default; otherwise it is Resolved. For
    /// example, two incidents with the same status give that status. An empty array has a distinct
    /// count of 0, so it returns Resolved and First is never reached, which means it never throws.
    /// </summary>
    private static DlpIncidentStatus GetDefaultIncidentStatusForSeveralIncidents(DlpIncidentStatus[] incidentsStatuses) {
      if (incidentsStatuses.Distinct().Count() != 1) {
        return DlpIncidentStatus.Resolved;
      }
      return incidentsStatuses.First();
    }

    /// <summary>
    /// Status and NewComment are read inside the delegate, when the operation runs, from the view
    /// model the dialog edited.
    /// </summary>
    private void UpdateIncidentsStatus(int[] incidentIds, Action onSuccess, DlpIncidentStatusUpdateViewModel updateRequestViewModel) {
      _asyncOperationPerformer.Execute(_resourceProvider.GetString_DlpIncidents_UpdatingIncident(),
        () => {
          // If UpdateIncidents throws, the return is never reached, so the caller gets no
          // onSuccess callback.
          _dlpIncidentsUpdater.UpdateIncidents(incidentIds, updateRequestViewModel.Status, updateRequestViewModel.NewComment);
          return onSuccess;
        });
    }
  }
}
