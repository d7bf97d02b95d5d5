/*
 * Drives the incidents pane of the console snap-in end to end against a localhost connection. The
 * constructor swaps the snap-in's UI services for copies that route questions and messages to this
 * class, adds the connection, and takes the metadata store and the incidents pane from the
 * resulting scope nodes. Each test changes the pane through its filters, commands or wizards, then
 * waits with Load or Finish while the console's thread delivers the asynchronous result, and only
 * then asserts. Confirmations are always granted and errors or warnings throw, so a failing
 * operation fails the test instead of waiting on a dialog. Since xUnit builds a new instance per
 * test, every test gets its own console, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;
using Common;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Common.Services;
using Enterprise.Common.XmlSerialization;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Services;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;
using Action = System.Action;
using Renvilia.Dlp.Incidents;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The incidents screen that the snap-in composes for a server, on the server's stand-in: a page of the incidents
    /// that the user's filters pick; an incident's new status and comment from its details; its attached message saved;
    /// a backup of a period's incidents, which leave the store, restored into it; the restored incidents deleted. The
    /// user confirms every question. Each incident these tests put into the store is their own (a new identifier).
    /// </summary>
    public sealed class DlpIncidentsScreenTests : IDisposable, IConfirmationRequester, IUserNotifier, IDialogCloser
    {
        private readonly ConsoleSnapIn _console = new ConsoleSnapIn();
        private readonly RenviliaSnapIn _snapIn;
        private readonly string _userSettingsFolder;
        private readonly DlpIncidentsPaneViewModel<RenviliaDlpIncidentViewModel, DlpIncident> _pane;
        /// <summary>
        /// The connection's metadata store, queried directly so the tests can count incidents
        /// without going through the pane and its filters.
        /// </summary>
        private readonly IMetadataProvider _store;

        public DlpIncidentsScreenTests()
        {
            _snapIn = _console.SnapIn;
            _userSettingsFolder = _console.UserSettingsFolder;
            // The services field is private, so reflection reads it; the rebuilt services keep
            // every original service but put this instance in the two slots after the object
            // picker.
            var field = typeof(RenviliaSnapIn).GetField("_commonUiServices", BindingFlags.Instance | BindingFlags.NonPublic);
            var ui = (ICommonUiServices)field.GetValue(_snapIn);
            field.SetValue(_snapIn, new CommonUiServices(ui.CommonServices, ui.ObjectCreator, ui.TrackableAsyncOperationPerformer, ui.ReportPresenter,
                ui.AdObjectPicker, this, this, ui.SaveFilePathRequester, ui.UserFolderRequester, ui.HelpExecuter, ui.DialogPresenter));
            _snapIn.ServerConnectionManager.AddConnection("localhost");
            // Exactly one connection was added, so the root holds one server node; Single throws
            // if there are none or several.
            ScopeNode serverNode = _snapIn.RootNode.Children.Cast<ScopeNode>().Single();
            _store = ((ServerConnection)serverNode.Tag).Provider.GetService<IMetadataProvider>();
            // The pane is the Tag of the server's child node whose display name is "Incidents";
            // the cast fixes its incident view-model and model types.
            _pane = (DlpIncidentsPaneViewModel<RenviliaDlpIncidentViewModel, DlpIncident>)serverNode.Children.Cast<ScopeNode>().Single(node => node.DisplayName == "Incidents").Tag;
        }

        public void Dispose()
        {
            _console.Dispose();
        }

        [Fact]
        public void TheListShowsAPageOfTheIncidentsThatTheUsersFiltersPickAndKeepsTheFilters()
        {
            var filters = (FiltersViewModel)_pane.FiltersViewModel;
            // Two filters are added, but only the second is given a field and value; the first
            // stays as it was added.
            filters.AddFilterCommand.Execute(null);
            filters.AddFilterCommand.Execute(null);
            filters.FilterItems[1].SelectedFilter = filters.FilterItems[1].FilterNames.Single(descriptor => descriptor.FieldName == "PolicyName");
            ((TextFilterExpressionViewModel)filters.FilterItems[1].ExpressionViewModel).Value = "personal data in outgoing mail";
            // With two items per page, the three matching incidents span two pages: 1 and 3 on the
            // first, 4 on the second.
            _pane.PageableViewModel.PageNavigator.ActualPageSize = 2;

            // The counts come from the first load only; the page change below is loaded too, but
            // its counts are dropped.
            DlpIncidentCounts counts = Load(() => filters.ApplyFiltersCommand.Execute(null));
            string[] firstPage = Shown();
            Load(() => _pane.PageableViewModel.PageNavigator.CurrentPage = 2);

            Assert.Equal(new[] { "1", "3" }, firstPage);
            Assert.Equal(new[] { "4" }, Shown());
            Assert.Equal((3u, 2), (counts.FilteredIncidents, _pane.PageableViewModel.PageNavigator.TotalPages));
            // Applying the filters also writes them to a config file in the user settings folder,
            // so the typed value must appear there.
            Assert.Contains("personal data in outgoing mail", File.ReadAllText(Path.Combine(_userSettingsFolder, "Daldario Lab", "RENVILIA Console", "IDlpFiltersSubset.config")));
        }

        [Fact]
        public void TheDetailsGiveTheIncidentANewStatusWithTheCommentInItsHistory()
        {
            RenviliaDlpIncidentViewModel incident = ShownIncidents().Single(shown => shown.IncidentDisplayId == 3);
            // The new status is the opposite of the current one between New and InProgress, so the
            // update always changes something, whatever status earlier runs left.
            DlpIncidentStatus newStatus = incident.DlpIncident.Status == DlpIncidentStatus.New ? DlpIncidentStatus.InProgress : DlpIncidentStatus.New;
            Execute(_pane.ChangeSelectedItemsCommand, new List<RenviliaDlpIncidentViewModel> { incident });
            var details = _pane.GetSelectedIncidentDetailsViewModel();
            details.StatusUpdate.Status = newStatus;
            details.StatusUpdate.NewComment = "Asked the sender";

            // UpdateIncident is passed as the reload action, so Load waits for the counts that
            // arrive after the update.
            Load(details.UpdateIncident);

            incident = _pane.PageableViewModel.VisibleItemsCollection.Single(shown => shown.IncidentDisplayId == 3);
            var record = incident.History.Last();
            Assert.Equal(newStatus, incident.DlpIncident.Status);
            // The last history record must carry the localized status-changed text for the
            // incident's status and the comment typed in the details.
            Assert.Equal((ResourceProvider.Default.GetString_DlpIncidents_StatusChangedHistoryRecordBody(incident.Status), "Asked the sender"), (record.Body, record.Comment));
        }

        [Fact]
        public void SavingTheSelectionWritesTheAttachedMessagesIntoTheFolder()
        {
            var selection = ShownIncidents().Where(shown => shown.IncidentDisplayId <= 4).ToList();
            Execute(_pane.ChangeSelectedItemsCommand, selection);

            // Each selected incident's attached message is written as its display id plus ".eml";
            // incident 2 is in the selection, yet no file is expected for it.
            _pane.SaveSelectedItems(_userSettingsFolder);

            Assert.Contains("Subject: Staff list with passport numbers", File.ReadAllText(Path.Combine(_userSettingsFolder, "1.eml")));
            Assert.True(File.Exists(Path.Combine(_userSettingsFolder, "4.eml")));
            Assert.False(File.Exists(Path.Combine(_userSettingsFolder, "2.eml")));
        }

        [Fact]
        public void BackedUpIncidentsOfAPeriodLeaveTheStoreAndComeBackArchivedWhenRestored()
        {
            // A fresh unarchived incident enters the store by restoring a one-incident archive
            // made for it.
            DlpIncident incident = NewIncident(false);
            Restore(WriteArchive(incident));
            var filters = (FiltersViewModel)_pane.FiltersViewModel;
            filters.AddFilterCommand.Execute(null);
            filters.FilterItems[0].SelectedFilter = filters.FilterItems[0].FilterNames.Single(descriptor => descriptor.FieldName == "DetectionTimeUtc");
            var period = (DateTimeFilterExpressionViewModel)filters.FilterItems[0].ExpressionViewModel;
            period.Operations = Enterprise.Configuration.Subsets.Ui.Mmc.Filters.DateTimeFilterOperations.Range;
            // From and To are both the incident's detection time, so the range picks just that
            // instant; the filter works in local time, so the UTC value is converted.
            period.From = period.To = incident.DetectionTimeUtc.ToLocalTime();
            Load(() => filters.ApplyFiltersCommand.Execute(null));
            string backup = Path.Combine(_userSettingsFolder, "period.bak");

            NavigationWindowViewModel wizard = Wizard("_dlpIncidentsBackupWizardPresenter");
            ((DlpIncidentsBackupParametersViewModel)wizard.CurrentPage).FilePath = backup;
            Finish(wizard, page => page is DlpIncidentsBackupSummaryViewModel);
            // Counted straight from the store: a backup takes the period's incidents out of it, so
            // none may be left.
            uint leftInTheStore = _store.GetMetadataCount(ById(incident));
            Restore(backup);

            Assert.Equal(0u, leftInTheStore);
            // The period filter is still applied, so the single incident shown is the one just
            // restored, now marked archived.
            Assert.True(Assert.Single(ShownIncidents()).IsArchived);
        }

        [Fact]
        public void DeletingTheArchivedIncidentsRemovesThemFromTheStore()
        {
            DlpIncident incident = NewIncident(true);
            Restore(WriteArchive(incident));
            Assert.Equal(1u, _store.GetMetadataCount(ById(incident)));

            // The command asks first; RequestConfirmation grants at once, and Load waits for the
            // reload that follows the deletion.
            Load(() => Execute(_pane.DeleteArchivedIncidentsCommand, null));

            Assert.Equal(0u, _store.GetMetadataCount(ById(incident)));
        }

        public void RequestConfirmation(string question, Action confirmationGrantedContinuation, ConfirmationDefaultMessageBoxButton defaultButton)
        {
            // Runs the continuation at once, synchronously, so every question is answered yes.
            confirmationGrantedContinuation();
        }

        /// <summary>
        /// Throwing turns any error reported to the user into a test failure.
        /// </summary>
        public void ShowError(string message) => throw new InvalidOperationException(message);

        public void Warn(string message) => throw new InvalidOperationException(message);

        public void Inform(string message)
        {
        }

        /// <summary>
        /// Wizards are driven through their view models with no window, so there is nothing to
        /// close.
        /// </summary>
        public void CloseWithResult(DialogResult dialogResult)
        {
        }

        private static DlpIncident NewIncident(bool isArchived)
        {
            // A random day in the 3000 days from noon UTC on 1 January 2001, so that a period
            // filter on this time is unlikely to catch other incidents; a draw of 10 gives noon on
            // 11 January 2001.
            var detectionTimeUtc = new DateTime(2001, 1, 1, 12, 0, 0, DateTimeKind.Utc).AddDays(new Random().Next(3000));
            return new DlpIncident
            {
                IncidentGuid = Guid.NewGuid(), IncidentDisplayId = 900, Status = DlpIncidentStatus.Resolved, DetectionTimeUtc = detectionTimeUtc,
                IsArchived = isArchived, IsObjectAttached = true, PolicyName = "Test policy", DetectionContexts = new DlpDetectionContexts()
            };
        }

        /// <summary>
        /// Matches store records whose IncidentGuid equals the incident's Guid as a string.
        /// </summary>
        private static MetadataFilteringExpression ById(DlpIncident incident) => new BinaryPredicate("IncidentGuid", BinaryPredicateTypes.Equals, incident.IncidentGuid.ToString());

        private string WriteArchive(DlpIncident incident)
        {
            // Writes a one-incident archive named after the Guid, whose attached object is the
            // UTF-8 text "message".
            string path = Path.Combine(_userSettingsFolder, incident.IncidentGuid + ".bak");
            var storage = new ArchiveStorage<DlpIncident>(new StreamStorage(), new XmlSerializersCache(new StoredXmlSerializersProvider("StoredSerializers")),
                ResourceProvider.Default, Constants.CurrentProductVersion);
            using (var archive = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                // The stream is disposed before the path is returned, so the restore wizard reads
                // a complete file.
                storage.CreateWriter(archive).Write(incident, new MemoryStream(Encoding.UTF8.GetBytes("message")));
            }

            return path;
        }

        private void Restore(string backup)
        {
            // Runs the restore wizard on the given archive and waits for its summary page.
            NavigationWindowViewModel wizard = Wizard("_dlpIncidentsRestoreWizardPresenter");
            ((DlpIncidentsRestoreParametersViewModel)wizard.CurrentPage).FilePath = backup;
            Finish(wizard, page => page is DlpIncidentsRestoreSummaryViewModel);
        }

        /// <summary>
        /// The wizard that the pane's presenter shows in its WPF dialog.
        /// </summary>
        private NavigationWindowViewModel Wizard(string presenterField)
        {
            // Reads the pane's private presenter, then that presenter's private factory delegate,
            // and calls it with this instance as the dialog closer, so the wizard is built without
            // any window.
            object presenter = _pane.GetType().GetField(presenterField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_pane);
            var createWizard = (Func<IDialogCloser, NavigationWindowViewModel>)presenter.GetType()
                .GetField("_createWizardViewModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(presenter);
            return createWizard(this);
        }

        private static void Finish(NavigationWindowViewModel wizard, Func<PageViewModel, bool> isSummary)
        {
            // The first Next leaves the parameters page; RunUntil then works the console's thread
            // until the summary page shows, and the second Next steps past it.
            wizard.NextCommand.Execute(null);
            ConsoleSnapIn.RunUntil(() => isSummary(wizard.CurrentPage));
            wizard.NextCommand.Execute(null);
        }

        private RenviliaDlpIncidentViewModel[] ShownIncidents()
        {
            // A page of 50 is set before refreshing, so the tests' few incidents fit on one page.
            _pane.PageableViewModel.PageNavigator.ActualPageSize = 50;
            Load(() => Execute(_pane.RefreshCommand, null));
            return _pane.PageableViewModel.VisibleItemsCollection.ToArray();
        }

        /// <summary>
        /// Display ids as strings, in the order the current page shows them.
        /// </summary>
        private string[] Shown() => _pane.PageableViewModel.VisibleItemsCollection.Select(incident => incident.IncidentDisplayId.ToString()).ToArray();

        /// <summary>
        /// Does what reloads the page, and waits for the page on the console's thread.
        /// </summary>
        private DlpIncidentCounts Load(Action reload)
        {
            // Null until the pane raises its counts event; HasValue is the signal that the page
            // has arrived.
            DlpIncidentCounts? counts = null;
            Action<DlpIncidentCounts> loaded = arrived => counts = arrived;
            // Subscribed before the reload runs, so an event raised while it runs is not missed.
            _pane.PageableViewModel.IncidentCountsChanged += loaded;
            reload();
            ConsoleSnapIn.RunUntil(() => counts.HasValue);
            // Unsubscribed so that later loads do not write into this closure.
            _pane.PageableViewModel.IncidentCountsChanged -= loaded;
            return counts.Value;
        }

        /// <summary>
        /// The pane exposes its commands as object, so each is cast to ICommand; anything else
        /// throws InvalidCastException.
        /// </summary>
        private static void Execute(object command, object parameter) => ((ICommand)command).Execute(parameter);
    }
}
