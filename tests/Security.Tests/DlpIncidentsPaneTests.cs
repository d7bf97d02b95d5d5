/*
 * Checks what the incidents pane and its details view do with the incidents shown, against an
 * in-memory server and console host. The server holds five incidents, with metadata ids 1 to 5 and
 * display ids 101 to 105. Incidents 1 and 3 carry attached objects that share the name card.txt,
 * and incident 4 is archived. Every test shares one list with a page size of 2. The details view,
 * the pane and the file saver all act on that list, and the constructor loads its first page
 * before each test. The server and host record updates, deletions, page reads, written files and
 * errors, and the tests assert on those records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Ui;
using Enterprise.Scanning.Dlp.Incidents;
using Enterprise.Ui.Mmc.FileStorage;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.FileStorage;
using Enterprise.Ui.Mmc.Presentation.InputServices;
using Enterprise.Ui.Mmc.Presentation.Logging;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Xunit;
using static Security.Tests.DlpIncidentsFakes;

namespace Security.Tests
{
    /// <summary>
    /// The incidents pane's jobs on the incidents shown: the details of one, moved through (across pages, up to the
    /// ends, asking to save a changed incident left) and saved with a new status; the attached objects saved to a file
    /// or into a folder, until a file cannot be created; the archived incidents deleted once confirmed. The status
    /// dialog of the selection is a WPF view: that job is checked only up to whether the selection may change.
    /// </summary>
    public sealed class DlpIncidentsPaneTests
    {
        /// <summary>
        /// The server is the metadata provider, updater, deleter and content provider all at once.
        /// </summary>
        private readonly Server _server = new Server();
        private readonly Host _host = new Host();
        private readonly PageNavigatorViewModel _navigator = new PageNavigatorViewModel { ActualPageSize = 2 };
        private readonly StorageFileSaver _saver;
        private readonly DlpIncidentsItemsSource<IncidentViewModel, Incident> _source;
        private readonly DlpIncidentsAsyncPageableViewModel<IncidentViewModel, Incident> _list;

        public DlpIncidentsPaneTests()
        {
            // Metadata ids map to the server's existing view models by index, so metadata id 1 is
            // Incidents[0]. Every read returns the same instances.
            _source = new DlpIncidentsItemsSource<IncidentViewModel, Incident>(_server, metadata => _server.Incidents[metadata.MetadataId - 1]);
            var jobs = new Executer();
            _list = new DlpIncidentsAsyncPageableViewModel<IncidentViewModel, Incident>(_navigator, _source, _source, _source,
                jobs, jobs, jobs, new EmptyReactiveEventPublisher<AsyncPageableViewModelEvents>());
            // The host fills every console role the saver needs.
            _saver = new StorageFileSaver(_server, _host, _host, _host, _host, ResourceProvider.Default, _host, "Not found");
            // The page is loaded here so that the details and pane in every test start from page 1
            // (incidents 1 and 2).
            _list.ReloadPage();
        }

        [Fact]
        public void TheDetailsShowTheIncidentMoveToTheNextAndOkSavesItsNewStatusWithBothComments()
        {
            var details = ShownDetails(1, new AlwaysOkConfirmationRequester());

            Assert.Equal(101, details.IncidentDisplayId);
            Execute(details.NextIncidentCommand, null);
            // The new status, the new comment and the history comment are all set before saving.
            details.StatusUpdate.Status = DlpIncidentStatus.Resolved;
            details.StatusUpdate.NewComment = "Checked";
            details.HistoryComment = "Told the manager";
            Assert.True(details.IsIncidentChanged);
            var reloads = _server.PagesRead;
            // The update goes to metadata id 2, since the details moved to 102 before it.
            details.UpdateIncident();

            Assert.Equal(102, details.IncidentDisplayId);
            // The update has the form "ids status comment", and the history comment follows the
            // new comment on its own line.
            Assert.Equal("2 Resolved Checked" + Environment.NewLine + "Told the manager", Assert.Single(_server.Updates));
            // Saving reloads the page exactly once.
            Assert.Equal(reloads + 1, _server.PagesRead);
        }

        [Fact]
        public void SavingTheSelectionWritesTheAttachedObjectsIntoTheFolderUnderUniqueNames()
        {
            var pane = Pane(new AlwaysOkConfirmationRequester());
            SelectTheFirstThree(pane);

            // The first three incidents are 1, 2 and 3. Incident 2 has no attached object, so only
            // 1 and 3 are written. The second file called card.txt is saved as card(1).txt.
            pane.SaveSelectedItems("out");

            Assert.Equal(new[] { Path.Combine("out", "card.txt"), Path.Combine("out", "card(1).txt") }, _host.Files.Keys);
            Assert.Equal(new[] { "content 1", "content 3" }, _host.Files.Values.Select(file => file.ToString()));
        }

        [Fact]
        public void DeletingTheArchivedIncidentsDeletesThemAllOnceConfirmedAndReloadsThePage()
        {
            var pane = Pane(new AlwaysOkConfirmationRequester());
            var reloads = _server.PagesRead;

            Execute(pane.DeleteArchivedIncidentsCommand, null);

            // A single call deletes every archived incident.
            Assert.Equal(1, _server.ArchivedDeletions);
            Assert.Equal(reloads + 1, _server.PagesRead);
        }

        [Fact]
        public void TheDetailsMoveAcrossPagesAndStopAtTheFirstAndLastIncidents()
        {
            var details = ShownDetails(1, new AlwaysOkConfirmationRequester());
            var shown = new List<int> { details.IncidentDisplayId };

            // Previous is disabled on the first incident.
            Assert.False(((ICommand)details.PreviousIncidentCommand).CanExecute(null));
            // With pages of two, moving on from 102 and from 104 has to load the next page. The
            // loop stops when Next is disabled at 105.
            while (((ICommand)details.NextIncidentCommand).CanExecute(null))
            {
                Execute(details.NextIncidentCommand, null);
                shown.Add(details.IncidentDisplayId);
            }
            Execute(details.PreviousIncidentCommand, null);

            Assert.Equal(new[] { 101, 102, 103, 104, 105 }, shown);
            // One Previous from 105 lands on 104.
            Assert.Equal(104, details.IncidentDisplayId);
        }

        [Fact]
        public void AnAdjacentPageEmptiedByRemovedIncidentsKeepsTheDetailsOnTheIncidentShown()
        {
            var details = ShownDetails(2, new AlwaysOkConfirmationRequester());
            // From now on, page reads return only incidents 1 and 2, while GetMetadataCount still
            // reports 5, so Next stays enabled.
            _server.Kept = 2;

            // Page 2 now comes back empty. Ending on 101 after a single Previous shows that
            // neither Next moved away from 102.
            Execute(details.NextIncidentCommand, null);
            Execute(details.NextIncidentCommand, null);
            Execute(details.PreviousIncidentCommand, null);

            Assert.Equal(101, details.IncidentDisplayId);
        }

        [Theory]
        [InlineData(true, new[] { "1 InProgress " })]
        [InlineData(false, new string[0])]
        public void LeavingAChangedIncidentAsksAndSavesItOnlyOnYes(bool confirms, string[] updates)
        {
            var user = new User { Confirms = confirms };
            var details = ShownDetails(1, user);
            details.StatusUpdate.Status = DlpIncidentStatus.InProgress;

            // Moving on from a changed incident asks once, whatever the answer.
            Execute(details.NextIncidentCommand, null);

            Assert.Equal(1, user.Questions);
            Assert.Equal(updates, _server.Updates);
            // In both cases the details move to 102 and are no longer marked as changed.
            Assert.Equal((102, false), (details.IncidentDisplayId, details.IsIncidentChanged));
        }

        [Fact]
        public void TheDetailsSaveTheAttachedObjectToTheFileAskedForUnderItsName()
        {
            var details = ShownDetails(1, new AlwaysOkConfirmationRequester());

            details.SaveFileCommand.Execute(null);

            // The attached object's file name is offered as the suggested name. The host always
            // answers with out/saved.txt.
            Assert.Equal("card.txt", _host.SuggestedName);
            Assert.Equal((Path.Combine("out", "saved.txt"), "content 1"), Assert.Single(_host.Files.Select(file => (file.Key, file.Value.ToString()))));
            // Metadata id 2 has no attached object, so its save command is disabled.
            Assert.False(ShownDetails(2, new AlwaysOkConfirmationRequester()).SaveFileCommand.CanExecute(null));
        }

        [Fact]
        public void AFileThatCannotBeCreatedStopsTheSavingAndTellsTheUser()
        {
            var pane = Pane(new AlwaysOkConfirmationRequester());
            SelectTheFirstThree(pane);
            // The first file the selection would create, out/card.txt, is denied.
            _host.Denied = Path.Combine("out", "card.txt");

            pane.SaveSelectedItems("out");

            // No file was created, so incident 3 was never saved: the saving stopped at the first
            // failure.
            Assert.Empty(_host.Files);
            // Exactly one error is shown, and it names the denied path.
            Assert.Contains(_host.Denied, Assert.Single(_host.Errors));
        }

        [Fact]
        public void DeclinedDeletionDeletesNothing()
        {
            var user = new User { Confirms = false };
            var pane = Pane(user);
            var reloads = _server.PagesRead;

            Execute(pane.DeleteArchivedIncidentsCommand, null);

            // The user is asked once, nothing is deleted, and the page is not reloaded.
            Assert.Equal((1, 0, reloads), (user.Questions, _server.ArchivedDeletions, _server.PagesRead));
        }

        [Fact]
        public void StatusesCanBeChangedOnlyWhileNoArchivedIncidentIsSelected()
        {
            var pane = Pane(new AlwaysOkConfirmationRequester());
            // Page 2 holds metadata ids 3 and 4, and 4 is the archived incident.
            _list.PageNavigator.CurrentPage = 2;
            var command = (ICommand)pane.UpdateSelectedIncidentsStatusesCommand;

            // Selecting only incident 3 leaves no archived incident in the selection.
            Execute(pane.ChangeSelectedItemsCommand, _list.VisibleItemsCollection.Take(1).ToList());
            Assert.True(command.CanExecute(null));
            // Adding incident 4 makes the selection include an archived incident.
            Execute(pane.ChangeSelectedItemsCommand, _list.VisibleItemsCollection.ToList());
            Assert.False(command.CanExecute(null));
        }

        /// <summary>
        /// What the host's details presenter builds for an incident shown; its dialog is a WPF window.
        /// </summary>
        private Details ShownDetails(int metadataId, IConfirmationRequester confirmationRequester) =>
            new Details(metadataId, _list, _saver, _server, _host, confirmationRequester);

        private void SelectTheFirstThree(DlpIncidentsPaneViewModel<IncidentViewModel, Incident> pane)
        {
            // The page size is raised to 3 and the page reloaded, so the visible items are
            // incidents 1 to 3.
            _navigator.ActualPageSize = 3;
            _list.ReloadPage();
            Execute(pane.ChangeSelectedItemsCommand, _list.VisibleItemsCollection.ToList());
        }

        /// <summary>
        /// The commands are run through ICommand, as a bound view would run them.
        /// </summary>
        private static void Execute(IRaisableCommand command, object parameter) => ((ICommand)command).Execute(parameter);

        private DlpIncidentsPaneViewModel<IncidentViewModel, Incident> Pane(IConfirmationRequester confirmationRequester)
        {
            // The pane shares the fixture's source, list and saver, so any paging or selection
            // done through _list is what the pane sees.
            return new DlpIncidentsPaneViewModel<IncidentViewModel, Incident>(_source, _list, null, _saver, null, null,
                ResourceProvider.Default, _server, _host, confirmationRequester, null, null, new Filters());
        }

        internal sealed class IncidentViewModel : DlpIncidentViewModelBase<Incident>
        {
            /// <summary>
            /// The display id is 100 + metadata id, IsObjectAttached is true only when an object is
            /// given, and only metadata id 4 is archived.
            /// </summary>
            public IncidentViewModel(int metadataId, IStorageItemModel attachedObject)
                : base(new Incident { IncidentDisplayId = 100 + metadataId, IsObjectAttached = attachedObject != null, IsArchived = metadataId == 4 },
                    new DlpIncidentViewModelArguments(metadataId, attachedObject, null, null, null, null, null, null))
            {
            }
        }

        /// <summary>
        /// The product's details are for its own incidents; these have no text of their own.
        /// </summary>
        private sealed class Details : DlpIncidentDetailsViewModelBase<Incident, IncidentViewModel>
        {
            public Details(int metadataId, DlpIncidentsAsyncPageableViewModel<IncidentViewModel, Incident> list, IStorageFileSaver saver,
                Server server, Host host, IConfirmationRequester confirmationRequester)
                : base(server, metadataId, list, saver, ResourceProvider.Default, host, host, null, confirmationRequester, host, null)
            {
            }

            /// <summary>
            /// An empty creation record keeps the base's history text free of any incident-specific
            /// text.
            /// </summary>
            public override string IncidentCreationHistoryRecord => string.Empty;

            protected override void OnFileSaving(IncidentViewModel incident)
            {
            }

            /// <summary>
            /// Throws if the base ever asks for the text presentation.
            /// </summary>
            protected override DlpIncidentText GetDlpIncidentTextPresentation() => throw new NotSupportedException();
        }

        private sealed class Filters : DlpIncidentsFiltersViewModel<Incident>
        {
            public Filters()
                : base(new RenviliaIncidentFilterExpressionFactory(Enterprise.Common.Localizing.ResourceProvider.Default, null), new NoSavedFilters(), Enterprise.Common.Localizing.ResourceProvider.Default)
            {
            }

            /// <summary>
            /// No context menu entries are offered.
            /// </summary>
            public override MenuItemViewModel[] GetContextMenuCommands(Incident selectedIncident) => new MenuItemViewModel[0];
        }

        private sealed class AttachedObject : IStorageItemModel
        {
            public string FileName { get; set; }

            /// <summary>
            /// The size is fixed and has no bearing on the content, which the server builds from
            /// the metadata id.
            /// </summary>
            public long FileSize => 9;

            /// <summary>
            /// The saver passes this id to GetFileContent, so incident 3's file holds "content 3".
            /// </summary>
            public int MetadataId { get; set; }
        }

        /// <summary>
        /// Five incidents, the first and third with an attached object of the same name, of which the pages read keep
        /// the first Kept (the others removed); the updates, deletions and page reads asked of it.
        /// </summary>
        private sealed class Server : IMetadataProvider, IDlpIncidentsUpdater, IDlpIncidentDeleter, IFileContentProvider
        {
            public Server()
            {
                Incidents = Enumerable.Range(1, 5).Select(id => new IncidentViewModel(id,
                    id % 2 == 1 && id < 5 ? new AttachedObject { FileName = "card.txt", MetadataId = id } : null)).ToArray();
            }

            public IncidentViewModel[] Incidents { get; }

            public List<string> Updates { get; } = new List<string>();

            public int ArchivedDeletions { get; private set; }

            public int PagesRead { get; private set; }

            /// <summary>
            /// At the default of 5, every incident is kept.
            /// </summary>
            public int Kept { get; set; } = 5;

            /// <summary>
            /// The count ignores Kept, so navigation still expects five incidents after Kept is
            /// lowered.
            /// </summary>
            public uint GetMetadataCount(MetadataFilteringExpression filteringExpression) => (uint)Incidents.Length;

            public uint GetMetadataStatistics(StatisticsCalculationField calculationField, MetadataFilteringExpression filteringExpression) => (uint)Incidents.Length;

            public MetadataProvidingResult GetMetadata(MetadataProvidingCriteria criteria)
            {
                PagesRead++;
                // Kept is applied before paging. With Kept at 2, zero-based page 1 of size 2 skips
                // both remaining incidents and comes back empty.
                return new MetadataProvidingResult(Incidents.Take(Kept).Skip(criteria.ZeroBasedPageNumber * criteria.PageSize).Take(criteria.PageSize)
                    .Select(incident => new Metadata { MetadataId = incident.MetadataId }));
            }

            public IEnumerable<Metadata> EnumerateMetadata(MetadataFilteringExpression filteringExpression) => throw new NotSupportedException();

            public IEnumerable<StatisticsCalculationResult> CalculateStatistics(StatisticsCalculationParameters parameters) => throw new NotSupportedException();

            public void UpdateIncidents(int[] metadataIds, DlpIncidentStatus status, string comment) =>
                Updates.Add(string.Join(",", metadataIds) + " " + status + " " + comment);

            public void UpdateAllIncidents(MetadataFilteringExpression filteringExpression, DlpIncidentStatus status, string comment) =>
                throw new NotSupportedException();

            /// <summary>
            /// Throws, so any deletion of a single incident fails the test.
            /// </summary>
            public void Delete(long incidentMetadataId) => throw new NotSupportedException();

            public void DeleteAllArchivedIncidents() => ArchivedDeletions++;

            public Stream GetFileContent(int metadataId) => new MemoryStream(System.Text.Encoding.UTF8.GetBytes("content " + metadataId));
        }

        /// <summary>
        /// The console's side: operations run at once, the files written kept in memory, the errors shown.
        /// </summary>
        private sealed class Host : ITrackableAsyncOperationPerformer, IUserFolderRequester, IFilePathRequester, IUserNotifier,
            IFileOperations, IHelpExecuter
        {
            public Dictionary<string, WrittenFile> Files { get; } = new Dictionary<string, WrittenFile>();

            public List<string> Errors { get; } = new List<string>();

            public string SuggestedName { get; private set; }

            public string Denied { get; set; }

            /// <summary>
            /// The operation runs at once on the calling thread, so its effects are visible as soon
            /// as the command returns.
            /// </summary>
            public void Execute(AsyncOperation operation) => operation.Operation(new OperationTrackerStub())();

            public void RequestFolder(Action<string> folderProvidedContinuation, bool showNewFolderButton) => throw new NotSupportedException();

            public void RequestFilePath(string pathSuggestion, string filter, Action<string> filePathProvidedContinuation)
            {
                SuggestedName = pathSuggestion;
                // Every file path request is answered with out/saved.txt.
                filePathProvidedContinuation(Path.Combine("out", "saved.txt"));
            }

            public void ShowError(string message) => Errors.Add(message);

            public void Warn(string message) => Errors.Add(message);

            public void Inform(string message)
            {
            }

            public Stream CreateFile(string filePath) =>
                filePath == Denied ? throw new UnauthorizedAccessException() : Files[filePath] = new WrittenFile();

            public void DeleteFile(string filePath) => Files.Remove(filePath);

            public void ExecuteHelp()
            {
            }
        }

        /// <summary>
        /// The user's answer to the console's questions.
        /// </summary>
        private sealed class User : IConfirmationRequester
        {
            public bool Confirms { get; set; }

            /// <summary>
            /// Counts every question asked, whether or not the user confirms.
            /// </summary>
            public int Questions { get; private set; }

            public void RequestConfirmation(string question, Action confirmationGrantedContinuation, ConfirmationDefaultMessageBoxButton defaultButton)
            {
                Questions++;
                // The continuation runs only on yes, so a no leaves the operation undone.
                if (Confirms)
                {
                    confirmationGrantedContinuation();
                }
            }
        }

        private sealed class WrittenFile : MemoryStream
        {
            /// <summary>
            /// MemoryStream.ToArray still works after the stream is closed, so a saved file's text
            /// can be read after the saver has disposed it.
            /// </summary>
            public override string ToString() => System.Text.Encoding.UTF8.GetString(ToArray());
        }
    }
}
