using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	public sealed class IncidentsRestorer<TIncident> : IIncidentsRestorer where TIncident : DlpIncidentBase
	{
		public IncidentsRestorer(IArchiveStorage<TIncident> archiveStorage, IIncidentRestorerService<TIncident> incidentRestorerService, IComponentLogger logger)
		{
			_archiveStorage = archiveStorage;
			_incidentRestorerService = incidentRestorerService;
			_logger = logger;
		}

		public void Restore(DlpIncidentsRestoreContext context)
		{
			var statistics = new IncidentsRestoringStatistics(_logger);

			ExceptionHandling.CriticalExceptionSafeHandle(
				() =>
				{
					using (var fileStream = new FileStream(context.BackupFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						var archiveReader = _archiveStorage.CreateReader(fileStream);
						fileStream.SetStreamToProcessingSuitableState();
						// The range is read twice, once to count for the total and once to
						// restore, so the reader must support restarting ReadAll from the start.
						statistics.SetTotalIncidentsCount((uint) ReadAllRelevantIncidents(archiveReader, context).Count());

						foreach (var incident in ReadAllRelevantIncidents(archiveReader, context))
						{
							RestoreIncident(incident, statistics);

							// Cancellation is checked only after an incident finishes, so the
							// current one is always completed and reported.
							if (context.CancelOperationRequested) return;
						}
					}
				},
				statistics.LogException,
				() => { OperationCompleted.Invoke(statistics); }
			);
		}

		public event Action<IncidentsRestoringStatistics> Progress = Actions.DoNothing;

		public event Action<IncidentsRestoringStatistics> OperationCompleted = Actions.DoNothing;

		private void RestoreIncident(IncidentRecord<TIncident> incident, IncidentsRestoringStatistics statistics)
		{
			// A failure on one incident is counted and the loop goes on; Progress fires even after
			// a failure.
			ExceptionHandling.CriticalExceptionSafeHandle(
				() =>
				{
					var result = _incidentRestorerService.RestoreIfNotExists(incident);
					// A failed result means the incident already exists and is counted as skipped.
					if (result.IsSucceeded) statistics.CountProcessedIncident();
					else statistics.CountPreviouslyRestoredIncident();
				},
				statistics.CountIncidentProcessingException,
				() => { Progress.Invoke(statistics); }
			);
		}

		private static IEnumerable<IncidentRecord<TIncident>> ReadAllRelevantIncidents(IArchiveReader<TIncident> reader, DlpIncidentsRestoreContext context)
		{
			var from = context.RestoreEverything ? DateTime.MinValue : context.From;
			// A chosen end date is inclusive, so the upper bound moves to the start of the
			// following day.
			var to = context.RestoreEverything ? DateTime.MaxValue : context.To.AddDays(1);

			// Bounds are converted to UTC before comparison; MinValue and MaxValue convert without
			// overflow.
			return reader.ReadAll(from.ToUniversalTime(), to.ToUniversalTime());
		}

		private readonly IArchiveStorage<TIncident> _archiveStorage;
		private readonly IIncidentRestorerService<TIncident> _incidentRestorerService;
		private readonly IComponentLogger _logger;
	}
}
