/*
 * Runs the DLP incidents archive through its main operations against temporary files and in-memory
 * streams. The archive storage writes and reads incidents with their content, and the restorer,
 * the archiver and the restore wizard all read from or write to the same storage and the same
 * temporary file. xUnit builds a new instance of the class for every test, so each test gets its
 * own empty temporary file, and Dispose deletes it afterwards. The nested fakes act as the
 * incident store, the restorer's service, the wizard's host and the XML serializer, and they
 * record what was asked of them so the tests can assert on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Ui;
using Enterprise.Common.XmlSerialization;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The DLP incidents archive: incidents written with their attached content and read back, picked by their
    /// detection time; the backup of the store's incidents into it; the restore of an archive's incidents over a
    /// chosen period, and its wizard; the seeking in one of the archive's streams.
    /// </summary>
    public sealed class DlpIncidentsArchiveTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file, so every test starts with a file that
        /// exists. Helpers that write open it with FileMode.Create, which truncates it before
        /// writing.
        /// </summary>
        private readonly string _archivePath = Path.GetTempFileName();
        /// <summary>
        /// The one storage is shared by the direct reads and writes, the restorers and the archiver
        /// in a test, so anything written through one of them can be read through the others.
        /// </summary>
        private readonly ArchiveStorage<ArchivedIncident> _storage =
            new ArchiveStorage<ArchivedIncident>(new StreamStorage(), new XmlSerializerProvider(), ResourceProvider.Default, new Version(9, 7, 0, 100));

        public void Dispose()
        {
            // xUnit calls Dispose after each test, which removes that test's temporary archive.
            File.Delete(_archivePath);
        }

        /// <summary>
        /// Two records go into the same stream and are read back from it. Content "first" is 5
        /// UTF-8 bytes and the empty content is 0, which shows that an incident with empty content
        /// is still stored, with a length of zero.
        /// </summary>
        [Fact]
        public void WrittenIncidentsAreReadBackInOrderWithTheirContent()
        {
            using (var archive = new MemoryStream())
            {
                var writer = _storage.CreateWriter(archive);
                writer.Write(Incident(1, new DateTime(2013, 1, 5, 10, 0, 0, DateTimeKind.Utc)), Content("first"));
                writer.Write(Incident(2, new DateTime(2013, 3, 20, 8, 30, 0, DateTimeKind.Utc)), Content(""));

                // MinValue to MaxValue covers every possible detection time, so the period itself
                // filters nothing here.
                var records = _storage.CreateReader(archive).ReadAll(DateTime.MinValue, DateTime.MaxValue).ToArray();

                Assert.Equal(new[] { 1, 2 }, records.Select(record => record.Incident.IncidentDisplayId));
                Assert.Equal("first", ReadText(records[0].Data));
                Assert.Equal(new long[] { 5, 0 }, records.Select(record => record.DataLength));
            }
        }

        /// <summary>
        /// The four incidents sit one tick before From, exactly at From, exactly at To and one tick
        /// after To. Only 2 and 3 come back, which shows that both bounds are inclusive.
        /// </summary>
        [Fact]
        public void ReadingForAPeriodKeepsTheIncidentsDetectedWithinBothBounds()
        {
            using (var archive = new MemoryStream())
            {
                var writer = _storage.CreateWriter(archive);
                var from = new DateTime(2013, 2, 1, 0, 0, 0, DateTimeKind.Utc);
                var to = new DateTime(2013, 2, 28, 0, 0, 0, DateTimeKind.Utc);
                writer.Write(Incident(1, from.AddTicks(-1)), Content("a"));
                writer.Write(Incident(2, from), Content("b"));
                writer.Write(Incident(3, to), Content("c"));
                writer.Write(Incident(4, to.AddTicks(1)), Content("d"));

                var records = _storage.CreateReader(archive).ReadAll(from, to).ToArray();

                Assert.Equal(new[] { 2, 3 }, records.Select(record => record.Incident.IncidentDisplayId));
                Assert.Equal(new[] { "b", "c" }, records.Select(record => ReadText(record.Data)));
            }
        }

        [Fact]
        public void AnArchiveWithNothingInItIsRefusedAsCorrupted()
        {
            // A stream of zero bytes has no header or records at all.
            var reader = _storage.CreateReader(new MemoryStream());

            // ToArray forces the whole read inside the lambda, so the exception is caught by
            // Assert.Throws whether ReadAll throws at once or only while it is being enumerated.
            var exception = Assert.Throws<InvalidOperationException>(() => reader.ReadAll(DateTime.MinValue, DateTime.MaxValue).ToArray());
            Assert.Contains(ResourceProvider.Default.GetString_DlpIncidentRestore_BackupFileIsCorruptedErrorMessage(), exception.Message);
        }

        [Fact]
        public void RestoringAPeriodTakesTheWholeOfItsLastDayAndRestoringEverythingIgnoresIt()
        {
            // to has kind Unspecified and is midnight at the start of local 28 February. The
            // detection times are these local times turned into UTC, so the local calendar day
            // decides which incidents fall in the period.
            var to = new DateTime(2013, 2, 28);
            // The three incidents are detected at local midnight on 27 February, at 23:00 on 28
            // February, and at 00:01 on 1 March.
            WriteArchive(Incident(1, to.AddDays(-1).ToUniversalTime()), Incident(2, to.AddHours(23).ToUniversalTime()), Incident(3, to.AddDays(1).AddMinutes(1).ToUniversalTime()));

            // From and To are both the same midnight. Only incident 2, at 23:00, is restored, so
            // To must have been stretched to cover the whole of that day, while 27 February stays
            // before From and 1 March stays after it.
            var period = Restore(new DlpIncidentsRestoreContext { BackupFilePath = _archivePath, RestoreEverything = false, From = to, To = to });
            // RestoreEverything is left unset here, and all three incidents are restored despite
            // the same From and To. So with the default value the period is ignored.
            var everything = Restore(new DlpIncidentsRestoreContext { BackupFilePath = _archivePath, From = to, To = to });

            Assert.Equal(new[] { 2 }, period.Restored);
            // TotalIncidentsCount counts only the incidents inside the period, which gives 1 here
            // and 3 for the full restore.
            Assert.Equal(1u, period.Statistics.TotalIncidentsCount);
            Assert.Equal(new[] { 1, 2, 3 }, everything.Restored);
            Assert.Equal(3u, everything.Statistics.TotalIncidentsCount);
        }

        [Fact]
        public void IncidentsInTheStoreAreSkippedAndAFailureLeavesTheOthersRestored()
        {
            WriteArchive(Incident(1, DateTime.UtcNow), Incident(2, DateTime.UtcNow), Incident(3, DateTime.UtcNow), Incident(4, DateTime.UtcNow));
            // Incident 2 is reported as already in the store and incident 3 throws, so each
            // outcome is checked once within the same run.
            var service = new RecordingRestorerService { ExistingIds = { 2 }, FailingIds = { 3 } };
            var progressCount = 0;
            var restorer = new IncidentsRestorer<ArchivedIncident>(_storage, service, new NullLogger());
            // Progress fires once for every incident read, whatever the outcome: 4 times for 1
            // restored, 1 skipped, 1 failed and 1 restored.
            restorer.Progress += statistics => progressCount++;
            IncidentsRestoringStatistics completed = null;
            restorer.OperationCompleted += statistics => completed = statistics;

            restorer.Restore(new DlpIncidentsRestoreContext { BackupFilePath = _archivePath });

            // Incident 4 is restored after incident 3 failed, which shows that the failure was
            // counted and the run went on rather than stopping.
            Assert.Equal(new[] { 1, 4 }, service.Restored);
            Assert.Equal(4, progressCount);
            Assert.Equal(4u, completed.TotalIncidentsCount);
            // The completed statistics split the 4 incidents into 2 processed, 1 skipped as
            // previously restored and 1 failed.
            Assert.Equal(2u, completed.ProcessedIncidentsCount);
            Assert.Equal(1u, completed.SkippedPreviouslyRestoredCount);
            Assert.Equal(1u, completed.FailedToProcessIncidentsCount);
        }

        [Fact]
        public void ACancelledRestoreStopsAfterTheIncidentInHandAndStillCompletes()
        {
            WriteArchive(Incident(1, DateTime.UtcNow), Incident(2, DateTime.UtcNow), Incident(3, DateTime.UtcNow));
            var context = new DlpIncidentsRestoreContext { BackupFilePath = _archivePath };
            // The cancel flag is set while incident 1 is being restored. OnRestore runs before the
            // id is recorded, so incident 1 still finishes restoring.
            var service = new RecordingRestorerService { OnRestore = () => context.CancelOperationRequested = true };
            var restorer = new IncidentsRestorer<ArchivedIncident>(_storage, service, new NullLogger());
            var completedCount = 0;
            restorer.OperationCompleted += statistics => completedCount++;

            restorer.Restore(context);

            // Only incident 1 is restored, so the restorer checks the cancel flag between
            // incidents, not in the middle of one.
            Assert.Equal(new[] { 1 }, service.Restored);
            // OperationCompleted still fires exactly once after a cancellation.
            Assert.Equal(1, completedCount);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(3)]
        public void BackedUpIncidentsLeaveTheStoreAndReadBackArchivedWithTheirContent(int count)
        {
            // Incident N is detected on N January 2013, and the store gives it metadata id 100 + N
            // and the content "content N".
            var store = new IncidentStore(Enumerable.Range(1, count).Select(id => Incident(id, new DateTime(2013, 1, id, 0, 0, 0, DateTimeKind.Utc))));
            IncidentsBackupStatistics completed = null;
            var archiver = Archiver(store);
            archiver.OperationCompleted += statistics => completed = statistics;

            // EverythingMatchExpression is the caller's filter. The archiver adds its own
            // conditions around it, as the next test shows.
            archiver.Archive(new DlpIncidentsBackupContext { BackupFilePath = _archivePath }, new EverythingMatchExpression());

            var all = ReadArchive(DateTime.MinValue, DateTime.MaxValue);
            Assert.Equal(Enumerable.Range(1, count), all.Select(record => record.Id));
            Assert.Equal(all.Select(record => "content " + record.Id), all.Select(record => record.Content));
            // Every incident read back is marked as archived, and its last history record names
            // this archive file.
            Assert.All(all, record => Assert.True(record.IsArchived));
            Assert.All(all, record => Assert.Equal(_archivePath, record.ArchivedTo));
            // Reading from 2 January drops incident 1. When count is 1, Range(2, 0) is empty, so
            // nothing is expected.
            Assert.Equal(Enumerable.Range(2, count - 1), ReadArchive(new DateTime(2013, 1, 2, 0, 0, 0, DateTimeKind.Utc), DateTime.MaxValue).Select(record => record.Id));
            // Each archived incident is deleted from the store by its metadata id, for example
            // 101, 102 and 103 when count is 3.
            Assert.Equal(store.Ids, store.Deleted);
            Assert.Equal((uint)count, completed.ProcessedIncidentsCount);
            // The attached content does not appear verbatim when the archive file is read as text.
            Assert.DoesNotContain("content 1", File.ReadAllText(_archivePath));
        }

        [Fact]
        public void OnlyClosedIncidentsNotBackedUpYetAreBackedUpAndOneThatFailsStaysInTheStore()
        {
            // FailingId 2 makes GetFileContent throw for metadata id 102.
            var store = new IncidentStore(new[] { Incident(1, DateTime.UtcNow), Incident(2, DateTime.UtcNow), Incident(3, DateTime.UtcNow) }) { FailingId = 2 };
            IncidentsBackupStatistics completed = null;
            var archiver = Archiver(store);
            archiver.OperationCompleted += statistics => completed = statistics;

            archiver.Archive(new DlpIncidentsBackupContext { BackupFilePath = _archivePath }, new EverythingMatchExpression());

            Assert.Equal(new[] { 1, 3 }, ReadArchive(DateTime.MinValue, DateTime.MaxValue).Select(record => record.Id));
            // Only the incidents that were actually written are deleted (101 and 103), and
            // incident 2 stays in the store.
            Assert.Equal(new long[] { 101, 103 }, store.Deleted);
            Assert.Equal(2u, completed.ProcessedIncidentsCount);
            Assert.Equal(1u, completed.FailedToProcessIncidentsCount);
            // The store returns every incident whatever filter it is given, so this assertion
            // checks the filter that was built, not the filtering itself. The filter is an AND of
            // the status sieve, the not-archived predicate and the caller's expression, in that
            // order.
            var sieve = Assert.IsType<AndAggregatedExpression>(store.EnumeratedWith);
            // The predicates' values are cast back to statuses and compared in order:
            // FalsePositive, InvalidIncident, Resolved, Closed.
            Assert.Equal(new[] { DlpIncidentStatus.FalsePositive, DlpIncidentStatus.InvalidIncident, DlpIncidentStatus.Resolved, DlpIncidentStatus.Closed }, Assert.IsType<OrAggregatedExpression>(sieve.Expressions[0]).Expressions.Cast<BinaryPredicate>().Select(status => (DlpIncidentStatus)status.Value).ToArray());
            var notArchived = Assert.IsType<BinaryPredicate>(sieve.Expressions[1]);
            Assert.Equal(("IsArchived", (object)false), (notArchived.FieldName, notArchived.Value));
            Assert.IsType<EverythingMatchExpression>(sieve.Expressions[2]);
        }

        [Fact]
        public void TheRestoreWizardOpensTheChosenBackupRestoresItAndClosesWithItsSummary()
        {
            WriteArchive(Incident(1, DateTime.UtcNow), Incident(2, DateTime.UtcNow));
            var service = new RecordingRestorerService();
            // The host plays several roles: it supplies the file that was chosen, records the
            // filter it was asked with, and stores the dialog result.
            var host = new WizardHost { ChosenFile = _archivePath };
            var jobs = new DlpIncidentsFakes.Executer();
            var factory = new DlpIncidentsRestoreWizardFactory<ShapeShifter>(host, host, new IncidentsRestorer<ArchivedIncident>(_storage, service, new NullLogger()),
                ResourceProvider.Default, host, host, CultureInfo.InvariantCulture, jobs, new AsyncCommandExecuterFactory(jobs, jobs));
            var wizard = factory.CreateWizard(host);

            ((DlpIncidentsRestoreParametersViewModel)wizard.CurrentPage).AskArchiveFilePathCommand.Execute(null);
            // The first Next leaves the parameters page for the summary page. The assertions below
            // show that the restore has already run by then.
            wizard.NextCommand.Execute(null);
            var summary = Assert.IsType<DlpIncidentsRestoreSummaryViewModel>(wizard.CurrentPage);
            // The second Next, from the summary page, closes the wizard. The OK result asserted
            // below is what the host received.
            wizard.NextCommand.Execute(null);

            Assert.Equal(ResourceProvider.Default.GetString_DlpIncidentsBackup_ArchiveFileFilter(), host.AskedFilter);
            Assert.Equal(new[] { 1, 2 }, service.Restored);
            // The summary's text is built from the strings "2" and "2", the counts from this
            // restore of two incidents.
            Assert.Equal(ResourceProvider.Default.GetString_DlpIncidentRestore_OveralSuccessfullyRestored("2", "2"), summary.OveralSuccessFormatted);
            Assert.Equal(System.Windows.Forms.DialogResult.OK, host.Result);
        }

        [Theory]
        [InlineData(SeekOrigin.Begin, 2, 2)]
        [InlineData(SeekOrigin.Current, 4, 4)]
        [InlineData(SeekOrigin.End, -3, 7)]
        public void AStreamOfTheArchiveSeeksWithinItsOwnBounds(SeekOrigin origin, long offset, long expectedPosition)
        {
            // Each byte of the backing stream equals its index (0 to 29), so ReadByte reveals
            // which underlying position was read.
            var storage = new MemoryStream(Enumerable.Range(0, 30).Select(value => (byte)value).ToArray());
            // Both arguments are 10, and the cases below behave as a window of length 10 starting
            // at underlying position 10.
            var stream = new SubStream(10, 10, storage);

            // Begin + 2 gives 2. Current + 4 from a fresh stream gives 4, since it starts at
            // position 0. End − 3 gives 10 − 3 = 7.
            Assert.Equal(expectedPosition, stream.Seek(offset, origin));
            // The byte read at window position p is the underlying byte 10 + p, for example 17 for
            // position 7.
            Assert.Equal(10 + expectedPosition, stream.ReadByte());
        }

        private (List<int> Restored, IncidentsRestoringStatistics Statistics) Restore(DlpIncidentsRestoreContext context)
        {
            // A fresh service for every call keeps the restored ids of separate restores from
            // mixing.
            var service = new RecordingRestorerService();
            var restorer = new IncidentsRestorer<ArchivedIncident>(_storage, service, new NullLogger());
            IncidentsRestoringStatistics completed = null;
            restorer.OperationCompleted += statistics => completed = statistics;
            restorer.Restore(context);
            // Statistics is null if OperationCompleted was never raised.
            return (service.Restored, completed);
        }

        private void WriteArchive(params ArchivedIncident[] incidents)
        {
            // FileMode.Create truncates the temporary file, and disposing the stream at the end of
            // the using block leaves the archive complete on disk before any read.
            using (var archive = new FileStream(_archivePath, FileMode.Create, FileAccess.ReadWrite))
            {
                var writer = _storage.CreateWriter(archive);
                foreach (var incident in incidents)
                {
                    // Every incident gets the content "content N", which ReadArchive and the
                    // backup test compare against.
                    writer.Write(incident, Content("content " + incident.IncidentDisplayId));
                }
            }
        }

        private IncidentsArchiver<ArchivedIncident> Archiver(IncidentStore store)
        {
            // The store is passed for every store-facing role: it gives metadata and content,
            // deletes incidents and takes the log entry. History records are made through
            // FixedClock with 1 April 2013.
            return new IncidentsArchiver<ArchivedIncident>(store, store, new XmlSerializerProvider(), _storage, store, "admin",
                new DlpIncidentHistoryRecordFactory(new FixedClock(new DateTime(2013, 4, 1, 0, 0, 0, DateTimeKind.Utc))), new NullLogger(), store);
        }

        private List<(int Id, string Content, bool IsArchived, string ArchivedTo)> ReadArchive(DateTime from, DateTime to)
        {
            using (var archive = File.OpenRead(_archivePath))
            {
                // The records are turned into tuples and collected with ToList while the file is
                // still open, because each record's Data stream is read here and the records may
                // be produced lazily.
                return _storage.CreateReader(archive).ReadAll(from, to)
                    .Select(record => (record.Incident.IncidentDisplayId, ReadText(record.Data), record.Incident.IsArchived,
                        ((DlpIncidentArchivedHistoryRecord)record.Incident.History.Last()).ArchiveFilePath))
                    .ToList();
            }
        }

        private static ArchivedIncident Incident(int id, DateTime detectionTimeUtc)
        {
            // Every test incident is Closed and has an attached object.
            return new ArchivedIncident { IncidentDisplayId = id, DetectionTimeUtc = detectionTimeUtc, Status = DlpIncidentStatus.Closed, IsObjectAttached = true };
        }

        private static Stream Content(string text)
        {
            // An empty text gives a stream of length zero.
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        private static string ReadText(Stream stream)
        {
            // Disposing the reader also closes the stream it reads, so a record's Data can be read
            // only once.
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// XmlSerializer handles only public types, which is why this incident type is public even
        /// though it adds nothing to DlpIncidentBase.
        /// </summary>
        public sealed class ArchivedIncident : DlpIncidentBase
        {
        }

        /// <summary>
        /// The incidents store: each incident under the metadata id 100 + its number, its content "content N".
        /// </summary>
        private sealed class IncidentStore : IMetadataProvider, IDlpIncidentFileContentProvider, IDlpIncidentDeleter, IDlpIncidentArchivingEventLogger
        {
            private readonly List<ArchivedIncident> _incidents;

            public IncidentStore(IEnumerable<ArchivedIncident> incidents) => _incidents = incidents.ToList();

            /// <summary>
            /// At its default of 0 it matches metadata id 100, which no incident has, so no content
            /// fails to load.
            /// </summary>
            public int FailingId { get; set; }

            /// <summary>
            /// Ids are computed afresh on each read, so they reflect _incidents as it is now.
            /// </summary>
            public List<long> Ids => _incidents.Select(incident => 100L + incident.IncidentDisplayId).ToList();

            public List<long> Deleted { get; } = new List<long>();

            public MetadataFilteringExpression EnumeratedWith { get; private set; }

            /// <summary>
            /// The assignment inside the condition records the filter on every call. A null filter
            /// yields null, and any other filter yields every incident, serialized with the same
            /// attribute overrides the storage uses.
            /// </summary>
            public IEnumerable<Metadata> EnumerateMetadata(MetadataFilteringExpression filteringExpression) =>
                (EnumeratedWith = filteringExpression) == null ? null : _incidents.Select(incident => new Metadata { MetadataId = 100 + incident.IncidentDisplayId, Xml = new XmlSerializerProvider().Serialize(incident) }).ToList();

            /// <summary>
            /// The count ignores the filter.
            /// </summary>
            public uint GetMetadataCount(MetadataFilteringExpression filteringExpression) => (uint)_incidents.Count;

            /// <summary>
            /// Each requested field gets the earliest detection time if its function is Min, and
            /// the latest otherwise. Min and Max throw InvalidOperationException if the store is
            /// empty.
            /// </summary>
            public IEnumerable<StatisticsCalculationResult> CalculateStatistics(StatisticsCalculationParameters parameters) =>
                new[] { new StatisticsCalculationResult(parameters.CalculationFields.Select(field => new StatisticsCalculationResultField(field,
                    field.StatisticsFunction == StatisticsFunctions.Min ? _incidents.Min(incident => incident.DetectionTimeUtc) : _incidents.Max(incident => incident.DetectionTimeUtc)))) };

            public uint GetMetadataStatistics(StatisticsCalculationField calculationField, MetadataFilteringExpression filteringExpression) => throw new NotSupportedException();

            public MetadataProvidingResult GetMetadata(MetadataProvidingCriteria criteria) => throw new NotSupportedException();

            public Stream GetFileContent(int metadataId)
            {
                // Throwing before any content stream exists lets the archiver see a failure for
                // this single incident.
                if (metadataId == 100 + FailingId)
                {
                    throw new IOException("content " + metadataId);
                }
                // metadataId − 100 turns the metadata id back into the incident number, for
                // example 103 gives "content 3".
                return Content("content " + (metadataId - 100));
            }

            public void Delete(long incidentMetadataId) => Deleted.Add(incidentMetadataId);

            /// <summary>
            /// Clearing the list changes what Ids and EnumerateMetadata return afterwards.
            /// </summary>
            public void DeleteAllArchivedIncidents() => _incidents.Clear();

            public void LogArchivingWasRequested(string actingUserDisplayName, uint incidentsCount, DateTime minDetectionTimeUtc, DateTime maxDetectionTimeUtc)
            {
            }
        }

        public sealed class ShapeShifter : IShapeShifter<ShapeShifter>
        {
            /// <summary>
            /// Does nothing. This type exists only to fill the wizard factory's type parameter.
            /// </summary>
            public void TakeShape(ShapeShifter source)
            {
            }
        }

        /// <summary>
        /// The console around a wizard: the chosen file and the window.
        /// </summary>
        private sealed class WizardHost : IConfirmationRequester, IHelpExecuter, IFilePathRequester, IUserNotifier, IDialogCloser
        {
            public string ChosenFile { get; set; }

            public string AskedFilter { get; private set; }

            public System.Windows.Forms.DialogResult Result { get; private set; }

            /// <summary>
            /// The continuation runs before this method returns, so the chosen path is applied
            /// synchronously.
            /// </summary>
            public void RequestFilePath(string pathSuggestion, string filter, Action<string> filePathProvidedContinuation)
            {
                AskedFilter = filter;
                filePathProvidedContinuation(ChosenFile);
            }

            public void CloseWithResult(System.Windows.Forms.DialogResult dialogResult) => Result = dialogResult;

            /// <summary>
            /// Throwing turns any error the wizard shows into a test failure.
            /// </summary>
            public void ShowError(string message) => throw new InvalidOperationException(message);

            /// <summary>
            /// Warnings throw as well, for the same reason.
            /// </summary>
            public void Warn(string message) => throw new InvalidOperationException(message);

            /// <summary>
            /// Every confirmation is granted at once.
            /// </summary>
            public void RequestConfirmation(string question, Action confirmationGrantedContinuation, ConfirmationDefaultMessageBoxButton defaultButton) => confirmationGrantedContinuation();

            public void Inform(string message)
            {
            }

            public void ExecuteHelp()
            {
            }
        }

        private sealed class RecordingRestorerService : IIncidentRestorerService<ArchivedIncident>
        {
            public List<int> Restored { get; } = new List<int>();

            /// <summary>
            /// Ids in this set give a result of false, which the restorer counts as skipped because
            /// the incident was already restored.
            /// </summary>
            public HashSet<int> ExistingIds { get; } = new HashSet<int>();

            /// <summary>
            /// Ids in this set throw IOException, which the restorer counts as failed.
            /// </summary>
            public HashSet<int> FailingIds { get; } = new HashSet<int>();

            public Action OnRestore { get; set; } = () => { };

            public IncidentRestoringResult RestoreIfNotExists(IncidentRecord<ArchivedIncident> incident)
            {
                var id = incident.Incident.IncidentDisplayId;
                // OnRestore runs first, so a hook that requests cancellation still lets the
                // current incident finish.
                OnRestore();
                // The failure check comes before the existence check, so an id in both sets fails
                // rather than being skipped.
                if (FailingIds.Contains(id))
                {
                    throw new IOException("incident " + id);
                }
                if (ExistingIds.Contains(id))
                {
                    return new IncidentRestoringResult(false);
                }
                Restored.Add(id);
                return new IncidentRestoringResult(true);
            }
        }

        /// <summary>
        /// XML serialization of the incidents but for their action and severity, enums of which the copy names no member.
        /// </summary>
        private sealed class XmlSerializerProvider : IXmlSerializerProvider
        {
            /// <summary>
            /// A new serializer is built on every call, with the same overrides for serializing and
            /// deserializing.
            /// </summary>
            private static XmlSerializer Serializer(Type type)
            {
                var overrides = new XmlAttributeOverrides();
                // The overrides are keyed on DlpIncidentBase, which declares the properties, so
                // they also apply to the derived ArchivedIncident.
                overrides.Add(typeof(DlpIncidentBase), nameof(DlpIncidentBase.Action), new XmlAttributes { XmlIgnore = true });
                overrides.Add(typeof(DlpIncidentBase), nameof(DlpIncidentBase.Severity), new XmlAttributes { XmlIgnore = true });
                return new XmlSerializer(type, overrides);
            }

            public string Serialize(object value)
            {
                using (var writer = new StringWriter())
                {
                    Serializer(value.GetType()).Serialize(writer, value);
                    return writer.ToString();
                }
            }

            public T Deserialize<T>(string serializedValue)
            {
                using (var reader = new StringReader(serializedValue))
                {
                    // A mismatch between T and the XML's root element makes XmlSerializer throw
                    // InvalidOperationException.
                    return (T)Serializer(typeof(T)).Deserialize(reader);
                }
            }

            public IXmlSerializer GetXmlSerializer(Type type) => throw new NotSupportedException();
        }

        private sealed class NullLogger : IComponentLogger
        {
            /// <summary>
            /// Discards every message.
            /// </summary>
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
