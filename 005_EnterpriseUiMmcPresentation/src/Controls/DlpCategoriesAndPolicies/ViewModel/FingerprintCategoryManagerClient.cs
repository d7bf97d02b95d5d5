/*
 * Drives create, update and remove requests for a fingerprint category against a category manager
 * service, reporting progress to an operation tracker. Creating a category and changing its
 * documents follow one pattern. First an import operation is started to get its id, then files are
 * removed and/or fed one by one under that id. The import is committed if at least one file
 * succeeded, and cancelled otherwise or on any exception. File failures the service reports become
 * status entries in the returned results, while communication faults, unexpected errors and user
 * cancellation abort the whole operation. Subclasses supply only the mapping from import settings
 * to service category settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using Enterprise.Common;
using Enterprise.Scanning.Common;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public abstract class FingerprintCategoryManagerClient
        <TFingerprintCategoryImportSettings, TFingerprintCategorySettings>
        : IFingerprintCategoryManagerClient
              <TFingerprintCategoryImportSettings>
        where TFingerprintCategoryImportSettings
            : DlpFingerprintCategoryImportSettings
        where TFingerprintCategorySettings : FingerprintCategorySettings
    {
        private readonly
            IFingerprintCategoryManager<TFingerprintCategorySettings>
            _fingerprintCategoryManager;

        private readonly IDlpCategoryDependenciesDeleter _dlpCategoryDependenciesDeleter;
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Equals 1,073,741,824 (1024 cubed), which still fits in an int before being widened to
        /// long. Files whose SourceContentSize exceeds it are reported as FileIsTooBigError without
        /// being sent to the service, while a file of exactly that size is fed.
        /// </summary>
        private const long FingerprintDocumentMaxLength = 1024*1024*1024;

        protected FingerprintCategoryManagerClient(
            IFingerprintCategoryManager<TFingerprintCategorySettings> fingerprintCategoryManager,
            IDlpCategoryDependenciesDeleter dlpCategoryDependenciesDeleter,
            IResourceProvider resourceProvider)
        {
            _fingerprintCategoryManager = fingerprintCategoryManager;
            _dlpCategoryDependenciesDeleter = dlpCategoryDependenciesDeleter;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Starts a new-category import and feeds every file in FilesToAdd. The tracker caption is
        /// set before the import starts and again after all files are done, and
        /// PerformCategoryOperation decides whether to commit or cancel.
        /// </summary>
        public IEnumerable<DlpFingerprintCategoryFileOperationResult> CreateCategory(
            TFingerprintCategoryImportSettings settings,
            IOperationTracker tracker)
        {
            tracker.CurrentStageCaption = 
                _resourceProvider.GetString_DlpCategory_FingerprintingFileImportStart();
            return
                PerformCategoryOperation(
                () => _fingerprintCategoryManager.StartImportingNewCategory(
                        CreateCategorySettings(settings)), 
                        settings,
                                         (importSettings, operationId) =>
                                         {
                                             var resultList = FeedDocuments(
                                                 settings.FilesToAdd.ToArray(),
                                                 tracker,
                                                 operationId);
                                             tracker.CurrentStageCaption =
                                                 GetDlpCategoryFingerprintingFileImportFinishString();
                                             return resultList;
                                         });
        }

        /// <summary>
        /// Settings are written first and on their own, so a later failure or cancellation while
        /// adding or removing files does not undo the settings change.
        /// </summary>
        public IEnumerable<DlpFingerprintCategoryFileOperationResult> UpdateCategory(
            TFingerprintCategoryImportSettings settings,
            IOperationTracker tracker)
        {
            UpdateSettingsOnly(settings);
            return AddOrRemoveDocumentsIfRequired(settings, tracker);
        }

        /// <summary>
        /// The category is removed from the manager before its dependencies are deleted, so if the
        /// manager call throws, the dependencies are left untouched.
        /// </summary>
        public void RemoveCategory(Guid categoryId)
        {
            _fingerprintCategoryManager.RemoveCategory(categoryId);
            _dlpCategoryDependenciesDeleter.DeleteDependencies(categoryId);
        }

        /// <summary>
        /// An import is opened on the existing category only when there is something to add or
        /// remove; otherwise no operation starts and an empty result comes back. Removals run
        /// before additions, and each stage resets the tracker. With 2 files to remove and 3 to
        /// add, the tracker counts 0 to 2 of 2, then 0 to 3 of 3, and the result holds 5 entries.
        /// </summary>
        private IEnumerable<DlpFingerprintCategoryFileOperationResult> AddOrRemoveDocumentsIfRequired(
            TFingerprintCategoryImportSettings settings,
            IOperationTracker tracker)
        {
            var deleteRequired = settings.FilesToRemove.Any();
            var addRequired = settings.FilesToAdd.Any();

            if (deleteRequired || addRequired)
            {
                return PerformCategoryOperation(
                    () => _fingerprintCategoryManager.StartImportingExistingCategory(
                        CreateCategorySettings(settings)),
                        settings,
                    (importSettings, operationId) => {
                        var resultList = new List
                                            <DlpFingerprintCategoryFileOperationResult>();

                        if (deleteRequired)
                        {
                            resultList.AddRange(
                                RemoveDocuments(
                                    settings.FilesToRemove.ToArray(),
                                    tracker,
                                    operationId));
                        }

                        if (addRequired)
                        {
                            resultList.AddRange(
                                FeedDocuments(
                                    settings.FilesToAdd.ToArray(),
                                    tracker,
                                    operationId));
                        }

                        tracker.CurrentStageCaption =
                            GetDlpCategoryFingerprintingFileImportFinishString();
                        return resultList;
                    });
            }
            
            return Enumerable.Empty<DlpFingerprintCategoryFileOperationResult>();
        }

        protected abstract TFingerprintCategorySettings CreateCategorySettings(
            TFingerprintCategoryImportSettings settings);

        /// <summary>
        /// A service fault keeps the status from its detail. Any other error is wrapped with the
        /// exception's default ServerError status and the category name in the message.
        /// </summary>
        private void UpdateSettingsOnly(TFingerprintCategoryImportSettings settings)
        {
            try
            {
                _fingerprintCategoryManager.UpdateCategorySettings(
                    CreateCategorySettings(settings));
            }
            catch (FaultException
                      <FingerprintingCategoryOperationErrorDescription> ex)
            {
                throw new FingerprintCategoryUpdateException(
                    "Update exception occurred",
                    ex,
                    ex.Detail.OperationStatus);
            }
            catch (Exception ex)
            {
                throw new FingerprintCategoryUpdateException(
                    "An error occurred in attempt to update category " + settings.Name,
                    ex);
            }
        }

        private string GetDlpCategoryFingerprintingFileImportFinishString()
        {
            return _resourceProvider.GetString_DlpCategory_FingerprintingFileImportFinish();
        }

        /// <summary>
        /// The operation id is obtained outside the try block, so if starting the import throws,
        /// there is no id to cancel and the exception propagates unchanged.
        /// </summary>
        private IEnumerable
            <DlpFingerprintCategoryFileOperationResult>
            PerformCategoryOperation(
            Func<Guid> getImportOperationId,
            TFingerprintCategoryImportSettings settings,
            Func<TFingerprintCategoryImportSettings, 
                 Guid, 
                 List
                     <DlpFingerprintCategoryFileOperationResult>> operation)
        {
            var importOperationId = getImportOperationId();

            try
            {
                var resultList = operation(settings, importOperationId);
                // Commit needs at least one Success entry; an empty list, or one where every file
                // failed, cancels the import instead. For example, results of Success and
                // FileAccessError commit, while two FileAccessError results cancel.
                if (resultList.Any(result =>
                    result.OperationStatus
                    == FingerprintCategoryOperationStatus.Success))
                {
                    _fingerprintCategoryManager.CommitCategoryImport(importOperationId);
                }
                else
                {
                    _fingerprintCategoryManager.CancelCategoryImport(importOperationId);
                }
                return resultList;
            }
            catch (Exception ex)
            {
                // Every exception cancels the pending import first. A tracker stop request is then
                // turned into a localized HumanReadableException, and anything else is rethrown
                // with its original stack.
                _fingerprintCategoryManager.CancelCategoryImport(importOperationId);
                if (ex is ImportOperationCancelledException)
                {
                    throw new HumanReadableException(
                        _resourceProvider.GetString_DlpCategory_FingerprintingFileImportCacelled());
                }

                throw;
            }
        }

        /// <summary>
        /// The service is addressed by file name only, so C:\a\doc.txt and D:\b\doc.txt both remove
        /// the document named doc.txt.
        /// </summary>
        private List<DlpFingerprintCategoryFileOperationResult> RemoveDocuments(
            string[] filesToRemove,
            IOperationTracker tracker,
            Guid operationId)
        {
            var result = 
                new List<DlpFingerprintCategoryFileOperationResult>();
            tracker.TotalWork = filesToRemove.Length;
            tracker.WorkProcessed = 0;
            tracker.CurrentStageCaption =
                _resourceProvider.GetString_DlpCategory_Removing_SecondStepHeader();

            foreach (var filePath in filesToRemove)
            {
                // Checked before each file, so a stop request takes effect between files. The
                // exception is thrown outside the try, so it reaches PerformCategoryOperation
                // unwrapped, and that method cancels the import.
                if (tracker.ShouldStop)
                {
                    throw new ImportOperationCancelledException();
                }

                var status = 
                    FingerprintCategoryOperationStatus.Success;

                try
                {
                    _fingerprintCategoryManager.RemoveDocument(
                        operationId,
                        Path.GetFileName(filePath));
                }
                catch (FaultException
                          <FingerprintingCategoryOperationErrorDescription> ex)
                {
                    // Communication statuses abort the whole run. The exception thrown from this
                    // catch clause is not caught by the next catch of the same try, so it is not
                    // wrapped a second time.
                    ThrowExceptionIfCommunicationError(ex, filePath);
                    status = ex.Detail.OperationStatus;
                }
                catch (Exception ex)
                {
                    throw new FingerprintFileImportException(
                        "An error occurred during file removing",
                        filePath,
                        ex);
                }

                result.Add(new DlpFingerprintCategoryFileOperationResult(
                               Path.GetFileName(filePath),
                    status));
                ++tracker.WorkProcessed;
            }
            return result;
        }

        private List<DlpFingerprintCategoryFileOperationResult> FeedDocuments(
            string[] filesToAdd,
            IOperationTracker tracker,
            Guid operationId)
        {
            var result = 
                new List<DlpFingerprintCategoryFileOperationResult>();
            tracker.TotalWork = filesToAdd.Length;
            tracker.WorkProcessed = 0;
            tracker.CurrentStageCaption =
                _resourceProvider.GetString_DlpCategory_Import_SecondStepHeader();

            foreach (var filePath in filesToAdd)
            {
                if (tracker.ShouldStop)
                {
                    throw new ImportOperationCancelledException();
                }

                var status = 
                    FingerprintCategoryOperationStatus.Success;
                try
                {
                    // The stream opened here belongs to the parameters object and is released when
                    // that object is disposed, whether or not the document is fed.
                    using (var parameters =
                        new FeedDocumentOperationParameters(
                            FileHelper.OpenFileForSharedRead(filePath),
                            Path.GetFileName(filePath),
                            operationId))
                    {
                        if (parameters.SourceContentSize > FingerprintDocumentMaxLength)
                        {
                            status = FingerprintCategoryOperationStatus.FileIsTooBigError;
                        }
                        else
                        {
                            _fingerprintCategoryManager.FeedDocument(parameters);
                        }
                    }
                }
                catch (IOException)
                {
                    // An IOException from opening or reading the file becomes a FileAccessError
                    // for that file alone, so one unreadable file does not stop the remaining
                    // files.
                    status = FingerprintCategoryOperationStatus.FileAccessError;
                }
                catch (FaultException
                          <FingerprintingCategoryOperationErrorDescription> ex)
                {
                    ThrowExceptionIfCommunicationError(ex, filePath);
                    status = ex.Detail.OperationStatus;
                }
                catch (Exception ex)
                {
                    // Anything not handled above aborts the run, carrying the file path so the
                    // failing file can be reported.
                    throw new FingerprintFileImportException(
                        "An error occurred during file import",
                        filePath,
                        ex);
                }

                result.Add(new DlpFingerprintCategoryFileOperationResult(
                               Path.GetFileName(filePath),
                               status));
                ++tracker.WorkProcessed;
            }

            return result;
        }

        /// <summary>
        /// ClientError, TimeoutError and NetworkCommunicationError count as failures of the
        /// connection rather than of the file, so they are rethrown. Any other fault status is left
        /// for the caller to record against that file.
        /// </summary>
        private void ThrowExceptionIfCommunicationError(
            FaultException<FingerprintingCategoryOperationErrorDescription> importException,
            string filePath)
        {
            if (importException.Detail.OperationStatus
                == FingerprintCategoryOperationStatus.ClientError
                || importException.Detail.OperationStatus
                == FingerprintCategoryOperationStatus.TimeoutError
                || importException.Detail.OperationStatus
                == FingerprintCategoryOperationStatus.NetworkCommunicationError)
            {
                throw new FingerprintFileImportException(
                    "Server side error occurred during operation with file",
                    filePath,
                    importException);
            }
        }
    }
}
