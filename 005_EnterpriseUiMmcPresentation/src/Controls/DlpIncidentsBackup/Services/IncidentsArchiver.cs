using System;
using System.IO;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Logging;
using Enterprise.Common.Utilities;
using Enterprise.Common.XmlSerialization;
using Enterprise.Scanning.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	/// <summary>
	/// Provides methods to archive filtered incidents.
	/// </summary>
	public sealed class IncidentsArchiver<TIncident> : IIncidentsArchiver where TIncident : DlpIncidentBase
	{
		private readonly string _actingUserDisplayName;
		private readonly IArchiveStorage<TIncident> _archiveStorage;
		private readonly IDlpIncidentDeleter _dlpIncidentDeleter;
		private readonly IDlpIncidentFileContentProvider _fileContentProvider;
		private readonly DlpIncidentHistoryRecordFactory _historyRecordFactory;
		private readonly IMetadataProvider _metadataProvider;
		private readonly IXmlSerializerProvider _xmlSerializerProvider;
		private readonly IComponentLogger _logger;
		private readonly IDlpIncidentArchivingEventLogger _archivingEventLogger;
		
		/// <summary>
		/// Initializes an instance of the <see cref="IncidentsArchiver{TIncident}"/> class.
		/// </summary>
		/// <param name="metadataProvider">Metadata provider that provides incidents metadata.</param>
		/// <param name="fileContentProvider">File content provider that provides incident files content.</param>
		/// <param name="xmlSerializerProvider">XML serializer provider that provides XML serializer for the concrete incident type.</param>
		/// <param name="archiveStorage">Archive storage that provides archive file format.</param>
		/// <param name="dlpIncidentDeleter">Incident deleter that provides incident removing method.</param>
		/// <param name="actingUserDisplayName">Display name of the user who is performing archivation.</param>
		/// <param name="historyRecordFactory">History records creator that allows to create the 'archived' history record.</param>
		public IncidentsArchiver(IMetadataProvider metadataProvider, IDlpIncidentFileContentProvider fileContentProvider,
			IXmlSerializerProvider xmlSerializerProvider, IArchiveStorage<TIncident> archiveStorage,
			IDlpIncidentDeleter dlpIncidentDeleter, string actingUserDisplayName,
			DlpIncidentHistoryRecordFactory historyRecordFactory, IComponentLogger logger,
			IDlpIncidentArchivingEventLogger archivingEventLogger)
		{
			_metadataProvider = metadataProvider;
			_fileContentProvider = fileContentProvider;
			_xmlSerializerProvider = xmlSerializerProvider;
			_archiveStorage = archiveStorage;
			_dlpIncidentDeleter = dlpIncidentDeleter;
			_actingUserDisplayName = actingUserDisplayName;
			_historyRecordFactory = historyRecordFactory;
			_logger = logger;
			_archivingEventLogger = archivingEventLogger;
		}

		/// <summary>
		/// Event will be raised each time when incident is processed.
		/// </summary>
		public event Action<IncidentsBackupStatistics> Progress = Actions.DoNothing;

		/// <summary>
		/// Event will be raised when archivation process is finished.
		/// </summary>
		public event Action<IncidentsBackupStatistics> OperationCompleted = Actions.DoNothing;

		/// <summary>
		/// Archives all incidents that fit filtering expression specified.
		/// </summary>
		/// <param name="context">Archivation context that contains backup file path and cancellation flag.</param>
		/// <param name="filteringExpression">Filtering expression that specifies wich incidents should be archived.</param>
		public void Archive(DlpIncidentsBackupContext context, MetadataFilteringExpression filteringExpression)
		{
			// Counts and the detection range are computed from the unsieved expression before
			// anything is written, so the requested-archiving log entry reflects the store as it
			// was when the run began.
			var statistics =
				IncidentsBackupStatistics.OnMetadataBy(_metadataProvider, _logger).BuildStatisticsForExpression(filteringExpression);

			var detectionTimeRange = IncidentsBackup.OnMetadataBy(_metadataProvider).GetIncidentDetectionTimeRange(filteringExpression);

			_archivingEventLogger.LogArchivingWasRequested(
				_actingUserDisplayName, statistics.TotalIncidentsToArchiveCount, detectionTimeRange.Min, detectionTimeRange.Max);

			// The outer handler owns the file stream; any exception escaping the loop goes to
			// statistics.LogException, and OperationCompleted is raised whether the run finishes,
			// is cancelled or fails.
			ExceptionHandling.CriticalExceptionSafeHandle(() =>
				{
					// FileMode.Create truncates an existing file at this path, so a previous
					// archive with the same name is overwritten.
					using (var archiveStream = new FileStream(context.BackupFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
					{
						var writer = _archiveStorage.CreateWriter(archiveStream);

						// Enumeration uses the sieved expression while the statistics used the raw
						// one, so the skipped counts describe incidents this loop is expected not
						// to visit.
						MetadataFilteringExpression correctedFilteringExpression =
							filteringExpression.SieveForIncidentsBackup();

						foreach (var metadata in _metadataProvider.EnumerateMetadata(correctedFilteringExpression))
						{
							// Each incident has its own handler: a failure is counted and the loop
							// goes on, and Progress is raised after every incident, whether it
							// succeeded or failed.
							ExceptionHandling.CriticalExceptionSafeHandle(() =>
								{
									ArchiveIncident(metadata, writer, archiveStream, context.BackupFilePath,
										_actingUserDisplayName);
									statistics.CountProcessedIncident();
								},
								statistics.CountIncidentProcessingException, () => Progress(statistics));

							// Cancellation is checked only between incidents, so the current
							// incident is always fully written and deleted before the method
							// returns.
							if (context.CancelOperationRequested)
							{
								return;
							}
						}
					}
				},
				statistics.LogException, () => OperationCompleted(statistics));
		}

		private void ArchiveIncident(Metadata metadata, IArchiveWriter<TIncident> writer, Stream archiveStream,
			string archiveFilePath, string initiatorName)
		{
			// Order matters: the incident is written and the stream flushed before deletion, so a
			// failure while writing leaves the incident in the live store.
			WriteIncidentToArchive(metadata, writer, archiveFilePath, initiatorName);
			archiveStream.Flush();

			_dlpIncidentDeleter.Delete(metadata.MetadataId);
		}

		private void WriteIncidentToArchive(Metadata metadata, IArchiveWriter<TIncident> writer, string archiveFilePath, string initiatorName)
		{
			// The archived copy is deserialized from stored XML and changed in memory only; the
			// live record is removed rather than updated.
			var incident = _xmlSerializerProvider.Deserialize<TIncident>(metadata.Xml);

			UpdateIncidentProperties(incident, archiveFilePath, initiatorName);

			using (var incidentStream = GetIncidentStream(incident, metadata.MetadataId))
			using (var tempFileHolder = new TempFileHolder())
			using (var tempFileStream = tempFileHolder.OpenStream())
			{
				// The content is copied into a temp file so the writer gets a separate stream from
				// the provider's.
				incidentStream.CarryAll(tempFileStream);
				writer.Write(incident, tempFileStream);
			}
		}

		private Stream GetIncidentStream(TIncident incident, int metadataId)
		{
			// Incidents without an attached object are archived with an empty content stream, so
			// the writer always receives a stream.
			if (!incident.IsObjectAttached)
			{
				return new MemoryStream();
			}

			return _fileContentProvider.GetFileContent(metadataId);
		}

		private void UpdateIncidentProperties(TIncident incident, string archiveFilePath, string initiatorName)
		{
			incident.IsArchived = true;
			incident.UpdateHistoryList(_historyRecordFactory.CreateIncidentArchivedHistoryRecord(initiatorName, archiveFilePath));
		}
	}
}
