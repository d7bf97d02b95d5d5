/*
 * Backs a details pane for one DLP incident taken from the visible page of a pageable incident
 * list. It exposes that incident's fields, a status editor, a history comment, file saving and
 * clipboard copying as bindable properties and commands. The constructor snapshots the current
 * page number and visible items, then selects the incident by metadata id. Next and previous
 * commands walk this snapshot, and at its edges they fetch the neighbouring page without
 * refreshing the list pane. Before each move, unsaved changes prompt a save through the incidents
 * updater, or a warning when the comment fails validation. Derived classes supply the creation
 * history text, the clipboard text and a hook that runs before saving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Scanning.Dlp.Incidents;
using Enterprise.Ui.Mmc.FileStorage;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.FileStorage;
using Enterprise.Ui.Mmc.Presentation.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Derived classes fix the concrete incident type and its row view model, and these must match
    /// the pageable list view model passed to the constructor.
    /// </summary>
    public abstract class DlpIncidentDetailsViewModelBase<TIncident, TIncidentViewModel> : ViewModelBase
        where TIncident : DlpIncidentBase
        where TIncidentViewModel : DlpIncidentViewModelBase<TIncident>
    {
        #region Fields

        /// <summary>
        /// Holds the validation state that ValidateUnsavedExit checks before it offers to save
        /// pending edits.
        /// </summary>
        private readonly ValidationViewModel _validation;
        /// <summary>
        /// Kept as IRaisableCommand rather than ICommand so MoveToNeighborIncident can make the
        /// view re-query CanExecute after the current incident changes.
        /// </summary>
        private readonly IRaisableCommand _nextIncidentCommand;
        private readonly IRaisableCommand _previousIncidentCommand;

        private ICommand _saveFileCommand;
        private ICommand _copyToClipboardCommand;
        private ICommand _changeIncidentStatusCommand;
        private IHelpExecuter _helpExecuter;
        private DlpIncidentStatusUpdateViewModel _statusUpdate;
        private string _historyComment;

        private readonly IConfirmationRequester _confirmationRequester;
        private readonly IDataEditDialogPresenter _dataEditDialogPresenter;
        private readonly IDlpDetectionContextPartsExtractor _dlpDetectionContextPartsExtractor;
        private readonly IStorageFileSaver _incidentsFileSaver;
        private readonly IDlpIncidentsUpdater _incidentsUpdater;
        private readonly DlpIncidentsAsyncPageableViewModel<TIncidentViewModel, TIncident> _pageableViewModel;
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// Page number of the snapshot held in _visibleIncidentsViewModels. It moves apart from the
        /// pager's own current page because neighbouring pages are fetched without a pane refresh.
        /// Pages count from 1, as IsFirstIncident shows.
        /// </summary>
        private int _currentPageNumber;
        /// <summary>
        /// Private list copy of the visible items, replaced whenever navigation crosses a page
        /// boundary.
        /// </summary>
        private List<TIncidentViewModel> _visibleIncidentsViewModels;

        #endregion

        #region Properties

        public abstract string IncidentCreationHistoryRecord { get; }

        /// <summary>
        /// Set only by the constructor and MoveToNeighborIncident, and read by nearly every public
        /// property.
        /// </summary>
        protected TIncidentViewModel CurrentDlpIncidentViewModel { get; private set; }

        protected ITrackableAsyncOperationPerformer AsyncOperationPerformer { get; }

        protected IUserNotifier UserNotifier { get; }

        /// <summary>
        /// Recomputed on every access by matching MetadataId within the snapshot. It is -1 when the
        /// current incident is not in the list.
        /// </summary>
        private int CurrentIncidentIndex => _visibleIncidentsViewModels.FindIndex(incident => incident.MetadataId == CurrentDlpIncidentViewModel.MetadataId);

        #endregion

        #region Constructors

        protected DlpIncidentDetailsViewModelBase(
            IDlpIncidentsUpdater incidentsUpdater,
            int incidentMetadataId,
            DlpIncidentsAsyncPageableViewModel<TIncidentViewModel, TIncident> pageableViewModel,
            IStorageFileSaver incidentsFileSaver,
            IResourceProvider resourceProvider,
            IHelpExecuter helpExecuter,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IDlpDetectionContextPartsExtractor dlpDetectionContextPartsExtractor,
            IConfirmationRequester confirmationRequester,
            IUserNotifier userNotifier,
            IDataEditDialogPresenter dataEditDialogPresenter)
        {
            HelpExecuter = helpExecuter;
            _incidentsUpdater = incidentsUpdater;
            _pageableViewModel = pageableViewModel;
            _incidentsFileSaver = incidentsFileSaver;
            _resourceProvider = resourceProvider;
            _dlpDetectionContextPartsExtractor = dlpDetectionContextPartsExtractor;
            _confirmationRequester = confirmationRequester;
            UserNotifier = userNotifier;
            _dataEditDialogPresenter = dataEditDialogPresenter;
            AsyncOperationPerformer = asyncOperationPerformer;

            // Both values are snapshotted once, so later paging in the list pane does not move
            // this pane's position.
            _currentPageNumber = _pageableViewModel.PageNavigator.CurrentPage;
            _visibleIncidentsViewModels = _pageableViewModel.VisibleItemsCollection.ToList();
            // Single throws if the id is absent from the visible page or appears on it more than
            // once.
            CurrentDlpIncidentViewModel = _visibleIncidentsViewModels.Single(incident => incident.MetadataId == incidentMetadataId);
            // The status editor starts from the incident's stored status, so IsIncidentChanged
            // reads false until the user edits something.
            StatusUpdate = new DlpIncidentStatusUpdateViewModel(CurrentDlpIncidentViewModel.DlpIncident.Status, _resourceProvider);

            _validation = new ValidationViewModel(true);
            
            // Initialised before validation is registered, so ValidateComment and
            // IsIncidentChanged never read Length or whitespace on a null comment.
            HistoryComment = string.Empty;

            AddValidatedProperty(() => HistoryComment, ValidateComment);

            // The can-execute delegates disable next at the last item of the last page and
            // previous at the first item of page 1.
            _nextIncidentCommand = new CommandSkeleton(() => MoveToNeighborIncident(true), () => !IsLastIncident());
            _previousIncidentCommand = new CommandSkeleton(() => MoveToNeighborIncident(false), () => !IsFirstIncident());
            ChangeIncidentStatusCommand = new CommandSkeleton(ChangeIncidentStatus);
            // Saving is enabled only while the current incident has an attached object.
            SaveFileCommand = new CommandSkeleton(SaveFile, () => CurrentDlpIncidentViewModel.IsObjectAttached);
            CopyToClipboardCommand = new CommandSkeleton(CopyToClipboard);
        }

        #endregion

        #region Methods

        protected abstract void OnFileSaving(TIncidentViewModel incident);

        /// <summary>
        /// Environment.NewLine is replaced first so a two-character line break becomes one space.
        /// With a CRLF newline, "a\r\nb\nc" becomes "a b c".
        /// </summary>
        private static string ConvetNewLinesToSpaces(string stringToReplace)
        {
            return stringToReplace.Replace(Environment.NewLine, " ").Replace("\n", " ");
        }

        protected abstract DlpIncidentText GetDlpIncidentTextPresentation();

        private void CopyToClipboard()
        {
            // Both plain text and RTF are put on the clipboard, so each paste target can take the
            // format it supports.
            var dataObject = new DataObject();
            var dlpIncidentText = GetDlpIncidentTextPresentation();
            dataObject.SetData(DataFormats.Text, dlpIncidentText.PlainText);
            dataObject.SetData(DataFormats.Rtf, dlpIncidentText.RtfText);
            Clipboard.SetDataObject(dataObject);
        }

        private void SaveFile()
        {
            // The derived hook runs before the model is handed to the saver, so it can prepare the
            // incident first.
            OnFileSaving(CurrentDlpIncidentViewModel);
            _incidentsFileSaver.ProcessSaveCommand(new IStorageItemModel[] { CurrentDlpIncidentViewModel.Model });
        }

        private void ChangeIncidentStatus()
        {
            // The dialog edits a fresh copy seeded with the current status. Only the callback
            // copies the chosen status and comment back into StatusUpdate, so the pane's editor
            // stays untouched unless the callback runs.
            _dataEditDialogPresenter.EditData(
                _resourceProvider.GetString_DlpIncidents_StatusUpdateDialogCaption(),
                new DlpIncidentStatusUpdateViewModel(StatusUpdate.Status, _resourceProvider),
                new DlpIncidentStatusUpdateView(),
                viewModel =>
                    {
                        StatusUpdate.IncidentStatus = viewModel.IncidentStatus;
                        StatusUpdate.NewComment = viewModel.NewComment;
                        // LastStatusChangeComment reads StatusUpdate.NewComment, so the view must
                        // re-read it after the copy.
                        InvokePropertyChanged(() => LastStatusChangeComment);
                    },
                new EmptyQueue<EditingViewModel<DlpIncidentStatusUpdateViewModel>>());
        }

        /// <summary>
        /// Joins the status comment and the history comment with a newline. For example, "Closed"
        /// and "checked" give "Closed\r\nchecked" when the newline is CRLF. A blank history comment
        /// returns the status comment unchanged, and a blank status comment returns just the
        /// history comment.
        /// </summary>
        private string ConcatStatusUpdateAndHistoryComments()
        {
            string result = StatusUpdate.NewComment;
            if (HistoryComment.IsNullOrWhiteSpace())
                return result;

            if (!result.IsNullOrWhiteSpace())
                result += Environment.NewLine;
            result += HistoryComment;
            return result;
        }

        /// <summary>
        /// Sends only the current incident's MetadataId with the pending status and the combined
        /// comment, then asks the list to reload its page.
        /// </summary>
        public void UpdateIncident()
        {
            AsyncOperationPerformer.Execute(_resourceProvider.GetString_DlpIncidents_UpdatingIncident(),
                () =>
                    _incidentsUpdater.UpdateIncidents(new[] { CurrentDlpIncidentViewModel.MetadataId }, StatusUpdate.Status, ConcatStatusUpdateAndHistoryComments())
            );
            _pageableViewModel.ReloadPage();
        }

        /// <summary>
        /// Returns without prompting when nothing changed. With an invalid comment it only warns,
        /// and because MoveToNeighborIncident then resets the editor, those edits are dropped.
        /// </summary>
        private void ValidateUnsavedExit()
        {
            if (!IsIncidentChanged)
                return;

            if (Validation.IsValidationSucceeded)
            {
                _confirmationRequester.RequestConfirmation(
                    _resourceProvider.GetString_Common_NavigateAwayFromUnsavedPaneText(),
                    () => UpdateIncident(),
                    ConfirmationDefaultMessageBoxButton.Yes
                );
            }
            else
                UserNotifier.Warn(_resourceProvider.GetString_Common_NavigateAwayFromUnsavedPaneWithInvalidDataText());
        }

        private void MoveToNeighborIncident(bool moveForward)
        {
            // Must run before the resets below, because it saves the very HistoryComment and
            // StatusUpdate that they replace.
            ValidateUnsavedExit();

            HistoryComment = string.Empty;
            // The history comment is cleared before this, and the status editor is rebuilt from
            // the newly selected incident's stored status.
            CurrentDlpIncidentViewModel = GetNextIncidentViewModel(moveForward);
            StatusUpdate = new DlpIncidentStatusUpdateViewModel(CurrentDlpIncidentViewModel.DlpIncident.Status, _resourceProvider);

            // Both commands are re-queried because their enabled state depends on the new index
            // and page number.
            _nextIncidentCommand.RaiseCanExecuteChanged();
            _previousIncidentCommand.RaiseCanExecuteChanged();
            // Tells the view that all properties changed, since nearly all of them read
            // CurrentDlpIncidentViewModel.
            OnPropertiesChanged();
        }

        /// <summary>
        /// With a page size of 10, moving forward from index 9 loads the next page and returns its
        /// first item. Moving forward from index 4 returns the item at index 5 of the current
        /// snapshot.
        /// </summary>
        private TIncidentViewModel GetNextIncidentViewModel(bool moveForward)
        {
            int direction = moveForward ? 1 : -1;
            var actualPageSize = _pageableViewModel.PageNavigator.ActualPageSize;
            if (NeedLoadNewPage(moveForward, actualPageSize))
            {
                // The page number is advanced before loading so the closure fetches the target
                // page.
                _currentPageNumber += direction;
                var previousIncidentsViewModels = _visibleIncidentsViewModels;
                // The fetched page replaces the snapshot directly, and the previous list is kept
                // so it can be restored.
                AsyncOperationPerformer.Execute(_resourceProvider.GetString_Common_LoadingData(),
                    () => _visibleIncidentsViewModels =
                        _pageableViewModel.GetPageContentWithoutPaneRefresh(_currentPageNumber));
                // An empty page leaves the current incident selected and restores the previous
                // page number and incident list.
                if (!_visibleIncidentsViewModels.Any())
                {
                    _currentPageNumber -= direction;
                    _visibleIncidentsViewModels = previousIncidentsViewModels;
                    return CurrentDlpIncidentViewModel;
                }

                // Moving forward lands on the new page's first item, and moving back lands on its
                // last item.
                return moveForward ? _visibleIncidentsViewModels.First() : _visibleIncidentsViewModels.Last();
            }
            return _visibleIncidentsViewModels.ElementAt(CurrentIncidentIndex + direction);
        }

        /// <summary>
        /// Compares the index against the pager's page size, not the snapshot count. With size 10,
        /// index 9 forward or index 0 backward needs a new page.
        /// </summary>
        private bool NeedLoadNewPage(bool moveForward, int actualPageSize)
        {
            return CurrentIncidentIndex == actualPageSize - 1 && moveForward ||
                CurrentIncidentIndex == 0 && !moveForward;
        }

        /// <summary>
        /// Previous is unavailable only on the first item of page 1.
        /// </summary>
        private bool IsFirstIncident()
        {
            return CurrentIncidentIndex == 0 && _currentPageNumber == 1;
        }

        /// <summary>
        /// Next is unavailable only on the last item of the last page, measured by the snapshot's
        /// own count.
        /// </summary>
        private bool IsLastIncident()
        {
            return (_currentPageNumber == _pageableViewModel.PageNavigator.TotalPages) &&
                (CurrentIncidentIndex == _visibleIncidentsViewModels.Count - 1);
        }

        /// <summary>
        /// Comments of up to 2000 characters pass. At 2001 it returns the too-long message with the
        /// limit formatted invariantly as "2000".
        /// </summary>
        private string ValidateComment()
        {
            if (HistoryComment.Length > 2000)
            {
                return _resourceProvider.GetString_DlpIncidents_CommentTextIsTooLong(2000.ToString(CultureInfo.InvariantCulture));
            }

            return ValidationSucceeded;
        }

        #endregion

        #region Public properties

        public ValidationViewModel Validation
        {
            get { return _validation; }
        }

        public IRaisableCommand NextIncidentCommand
        {
            get { return _nextIncidentCommand; }
        }

        public IRaisableCommand PreviousIncidentCommand
        {
            get { return _previousIncidentCommand; }
        }

        /// <summary>
        /// "Сохранение в файл".
        /// </summary>
        public ICommand SaveFileCommand
        {
            get { return _saveFileCommand; }
            private set { _saveFileCommand = value; }
        }

        /// <summary>
        /// "Копировать в буфер обмена".
        /// </summary>
        public ICommand CopyToClipboardCommand
        {
            get { return _copyToClipboardCommand; }
            private set { _copyToClipboardCommand = value; }
        }

        public ICommand ChangeIncidentStatusCommand
        {
            get { return _changeIncidentStatusCommand; }
            private set { _changeIncidentStatusCommand = value; }
        }

        /// <summary>
        /// Порядковый номер инцидента (см. спецификацию <see cref="DlpIncidentViewModelBase{T}.IncidentDisplayId"/>).
        /// </summary>
        public int IncidentDisplayId
        {
            get { return CurrentDlpIncidentViewModel.IncidentDisplayId; }
        }

        /// <summary>
        /// Перечень нарушенных политик.
        /// </summary>
        public string ViolatedPolicies
        {
            get { return CurrentDlpIncidentViewModel.PolicyDescription; }
        }

        /// <summary>
        /// Перечень блокировавших политик (в случае если <see cref="IncidentAction"/> равно "<see cref="DlpPolicyActionPresentation.ActionStateBlocked"/>").
        /// </summary>
        public string BlockingPolicies
        {
            get { return CurrentDlpIncidentViewModel.BlockingPoliciesNames; }
        }

        public string NonblockingPolicies
        {
            get { return CurrentDlpIncidentViewModel.NonblockingPoliciesNames; }
        }
        /// <summary>
        /// Перечень обнаруженных запрещённых данных.
        /// </summary>
        public string DetectedProhibitedDataTypes
        {
            get { return CurrentDlpIncidentViewModel.CategoryName; }
        }

        /// <summary>
        /// "Высокий"/"Низкий".
        /// </summary>
        public string IncidentSeverity
        {
            get { return CurrentDlpIncidentViewModel.Severity; }
        }

        /// <summary>
        /// "Рекомендованное действие"/"Заблокировано".
        /// </summary>
        public string IncidentAction
        {
            get { return CurrentDlpIncidentViewModel.Action; }
        }

        /// <summary>
        /// Время выявления.
        /// </summary>
        public string DetectionDate
        {
            get { return CurrentDlpIncidentViewModel.FormattedDetectionTime; }
        }

        /// <summary>
        /// <c>"и еще N элементов"</c>.
        /// </summary>
        public string DetectedViolationsCount
        {
            get { return CurrentDlpIncidentViewModel.DetectedViolationsCount; }
        }

        public IHelpExecuter HelpExecuter
        {
            get { return _helpExecuter; }
            private set { _helpExecuter = value; }
        }

        public DlpIncidentStatusUpdateViewModel StatusUpdate
        {
            get { return _statusUpdate; }
            private set { _statusUpdate = value; }
        }

        public bool IsStatusUpdateAllowed
        {
            // Archived incidents cannot have their status changed.
            get { return !CurrentDlpIncidentViewModel.DlpIncident.IsArchived; }
        }

        public IEnumerable<DlpIncidentHistoryRecordViewModel> History
        {
            get { return CurrentDlpIncidentViewModel.History; }
        }

        public string LastStatusChangeComment
        {
            get
            {
                // A pending status comment wins. Otherwise it uses the first history record with a
                // non-empty comment, or an empty string when there is none, compared exactly
                // against string.Empty.
                var comment = StatusUpdate.NewComment == string.Empty
                                 ? CurrentDlpIncidentViewModel.History.SelectDefaultableFirstElement(
                                     item => !string.IsNullOrEmpty(item.Comment), item => item.Comment, () => string.Empty)
                                 : StatusUpdate.NewComment;

                // Newlines are flattened so the comment fits on one line of the pane.
                return ConvetNewLinesToSpaces(comment);
            }
        }

        public DlpDetectionContextsCollectionViewModel DetectionContexts
        {
            get
            {
                // A new collection is built on every read from the current incident's detection
                // contexts.
                return DlpDetectionContextsFactory.CreateDetectionContexts(CurrentDlpIncidentViewModel.DetectionContexts, _dlpDetectionContextPartsExtractor);
            }
        }

        public bool IsArchived
        {
            get { return CurrentDlpIncidentViewModel.DlpIncident.IsArchived; }
        }

        public string HistoryComment
        {
            get { return _historyComment; }
            // The setter raises no change notification, so the view learns of resets only through
            // OnPropertiesChanged.
            set { _historyComment = value; }
        }

        public bool IsIncidentChanged
        {
            get
            {
                // True after a status transition or when either comment has non-whitespace text.
                // This is what ValidateUnsavedExit checks before prompting.
                return StatusUpdate.StateTransitionWasMade || !StatusUpdate.NewComment.IsNullOrWhiteSpace() ||
                       !HistoryComment.IsNullOrWhiteSpace();
            }
        }

        #endregion
    }
}
