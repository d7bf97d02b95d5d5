/*
 * Carries out SDF category changes against the category manager. Creating always imports the CSV.
 * Updating imports the CSV only when a path is set, and otherwise sends just the settings.
 * Removing also deletes the category's dependencies. An import registers an operation ID and
 * starts a periodic job. That job copies progress into the tracker, or cancels the operation when
 * the tracker asks to stop. The import then validates and imports the CSV, and the periodic job is
 * cancelled in a finally block.
 */
using System;
using System.IO;
using Enterprise.Common;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Dlp;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	public sealed class SdfCategoryManagerClient : ISdfCategoryManagerClient
	{
		private readonly ISdfCategoryManager _sdfCategoryManager;

		private readonly IDlpCategoryDependenciesDeleter _dlpCategoryDependenciesDeleter;

		private readonly IDelayedJobExecuter _delayedJobExecuter;

		public SdfCategoryManagerClient(ISdfCategoryManager sdfCategoryManager, IDlpCategoryDependenciesDeleter dlpCategoryDependenciesDeleter, IDelayedJobExecuter delayedJobExecuter)
		{
			_sdfCategoryManager = sdfCategoryManager;
			_dlpCategoryDependenciesDeleter = dlpCategoryDependenciesDeleter;

			_delayedJobExecuter = delayedJobExecuter;
		}

		public void CreateCategory(DlpSdfCategoryImportSettings settings, IOperationTracker tracker)
		{
			TryPerformSdfCategoryOperation(settings, tracker);
		}

		public void UpdateCategory(DlpSdfCategoryImportSettings settings, IOperationTracker tracker)
		{
			// With no path, no file is opened and only name, thresholds and comment are sent.
			if (String.IsNullOrEmpty(settings.CsvFilePath))
			{
				_sdfCategoryManager.UpdateCategorySettings(CreateCategorySettings(settings));
			}
			else
			{
				TryPerformSdfCategoryOperation(settings, tracker);
			}
		}

		public void RemoveCategory(Guid categoryId)
		{
			// The category is removed before its dependencies are deleted.
			_sdfCategoryManager.RemoveCategory(categoryId);
			_dlpCategoryDependenciesDeleter.DeleteDependencies(categoryId);
		}


		private void TryPerformSdfCategoryOperation(DlpSdfCategoryImportSettings settings, IOperationTracker tracker)
		{
			// Registered before polling starts, so the status job and the import arguments share
			// one ID.
			Guid operationId = _sdfCategoryManager.RegisterOperation();

			// Polls every 3000 ms on the delayed job executer while the import blocks this thread.
			ICancelableDelayedJob periodicJob = _delayedJobExecuter.StartPeriodicJob(TimeSpan.FromMilliseconds(3000), () => GetSdfOperationStatus(tracker, operationId));
			try
			{
				// Disposing the arguments at the end of the block releases the CSV stream they
				// own.
				using (SdfCategoryOperationArguments importCategoryArguments = CreateImportCategoryArguments(settings, operationId))
				{
					_sdfCategoryManager.ValidateCsvFile(importCategoryArguments);
					// Validation and import use the same source content, so the stream is reset
					// between the two calls.
					importCategoryArguments.OwnedSourceContent.SetStreamToProcessingSuitableState();

					_sdfCategoryManager.CreateOrReImportCategory(importCategoryArguments);
				}
			}
			finally
			{
				// Runs on success or exception, so no status poll survives this method.
				periodicJob.BlockingCancel();
			}
		}

		private void GetSdfOperationStatus(IOperationTracker tracker, Guid operationId)
		{
			// Only requests cancellation and skips the progress update; polling continues until
			// the finally block cancels it.
			if (tracker.ShouldStop)
			{
				_sdfCategoryManager.CancelOperation(operationId);
				return;
			}

			LongOperationState operationState = _sdfCategoryManager.GetOperationState(operationId);

			tracker.CurrentStageCaption = operationState.CurrentStageCaption;
			tracker.TotalWork = operationState.TotalWork;
			tracker.WorkProcessed = operationState.WorkProcessed;
		}

		private static SdfCategoryOperationArguments CreateImportCategoryArguments(DlpSdfCategoryImportSettings settings, Guid operationId)
		{
			// The full path opens the file; only the file name part is passed along with the
			// delimiter and operation ID.
			return new SdfCategoryOperationArguments(CreateCategorySettings(settings), FileHelper.OpenFileForSharedRead(settings.CsvFilePath), Path.GetFileName(settings.CsvFilePath), settings.ColumnsDelimiter, operationId);
		}

		private static SdfCategorySettings CreateCategorySettings(DlpSdfCategoryImportSettings settings)
		{
			return new SdfCategorySettings(settings.CategoryId, settings.Name, settings.ColumnsDetectThreshold, settings.RowsDetectThreshold, settings.Comment);
		}
	}
}
