/*
 * Saves storage items to local files. A single item goes to a path the user picks. Several items
 * go into a folder, either requested from the user or given by the caller, under names made unique
 * within the batch. The path or folder arrives through a callback, and only then is a stoppable,
 * tracked async operation started. That operation copies each item's content stream into a new
 * file and reports progress in kilobyte units. The first failure or stop ends the batch and yields
 * an action that shows an error to the user.
 */
using Enterprise.Common;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.FileStorage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Enterprise.Common.Aop;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.FileStorage
{
  [Concurrent]
  public sealed class StorageFileSaver : IStorageFileSaver
  {
    private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
    private readonly string _fileDialogFilter;
    private readonly IFileOperations _fileOperations;
    private readonly string _metadataNotFoundMessage;
    private readonly IResourceProvider _resourceProvider;
    private readonly IFilePathRequester _saveFilePathRequester;
    private readonly IFileContentProvider _storageFileContentProvider;
    private readonly IUserFolderRequester _userFolderRequester;
    private readonly IUserNotifier _userNotifier;

    public StorageFileSaver(IFileContentProvider storageFileContentProvider, IUserFolderRequester userFolderRequester,
      IFilePathRequester saveFilePathRequester, IUserNotifier userNotifier,
      ITrackableAsyncOperationPerformer asyncOperationPerformer, IResourceProvider resourceProvider,
      IFileOperations fileOperations, string metadataNotFoundMessage, [NullIsOk] string fileDialogFilter = null)
    {
      _storageFileContentProvider = storageFileContentProvider;
      _userFolderRequester = userFolderRequester;
      _saveFilePathRequester = saveFilePathRequester;
      _userNotifier = userNotifier;
      _asyncOperationPerformer = asyncOperationPerformer;
      _resourceProvider = resourceProvider;
      _fileOperations = fileOperations;
      _metadataNotFoundMessage = metadataNotFoundMessage;
      // Without a filter, the dialog gets a single all-files entry in the description|pattern form
      // that file dialogs use.
      _fileDialogFilter = fileDialogFilter ??
         _resourceProvider.GetString_Common_FileDialogAllFilesFilter() + "|*.*";
    }

    #region IStorageFileSaver Members

    public void ProcessSaveCommand([NotEmpty] IStorageItemModel[] itemsForSaving)
    {
      // Empty input does nothing; one item is saved to a chosen file path, and more than one into
      // a chosen folder.
      if (!itemsForSaving.Any())
      {
        return;
      }

      if (itemsForSaving.Length == 1)
      {
        SaveOneFile(itemsForSaving);
      }
      else
      {
        SaveFileCollection(itemsForSaving);
      }
    }

    public void ProcessSaveCommand([NotEmpty] IStorageItemModel[] itemsForSaving, [NotNull] string folderPath)
    {
      // The folder is already known, so the request step invokes the continuation at once without
      // asking the user.
      SaveStorageFiles(_resourceProvider.GetString_Storage_SavingFileCollection(),
        folderProvidedContinuation =>
        {
          folderProvidedContinuation(folderPath);
        }, itemsForSaving,
        Path.Combine);
    }

    private void SaveOneFile(IEnumerable<IStorageItemModel> itemsForSaving)
    {
      // The unique name generated for the item is discarded here: the user-chosen path is used as
      // is.
      SaveStorageFiles(_resourceProvider.GetString_Storage_SavingFile(),
        filePathProvidedContinuation => { RequestFilePath(itemsForSaving, filePathProvidedContinuation); }, itemsForSaving,
        (filePath, _) => filePath);
    }

    private void RequestFilePath(IEnumerable<IStorageItemModel> itemsForSaving, Action<string> filePathProvidedContinuation)
    {
      // The first item's name is offered as the default name in the save dialog.
      _saveFilePathRequester.RequestFilePath(itemsForSaving.First().FileName, _fileDialogFilter, filePathProvidedContinuation);
    }

    private void SaveFileCollection(IEnumerable<IStorageItemModel> itemsForSaving)
    {
      // Each file is written to the chosen folder joined with its batch-unique name, e.g. two
      // items named a.txt become a.txt and a(1).txt.
      SaveStorageFiles(_resourceProvider.GetString_Storage_SavingFileCollection(),
        action => { _userFolderRequester.RequestFolder(action, true); }, itemsForSaving, Path.Combine);
    }

    private void SaveStorageFiles(string operationCaption, Action<Action<string>> requestFilePath,
      IEnumerable<IStorageItemModel> itemsForSaving,
      Func<string, string, string> convertToFilePath)
    {
      // Nothing starts until the requester invokes this continuation; if it never does, no
      // operation runs.
      requestFilePath(requestedFilePath =>
      {
        _asyncOperationPerformer.Execute(
          new AsyncOperation(operationCaption, operationTracker =>
          {
            // A fresh name creator per operation, so suffixes only account for names produced in
            // this batch.
            var uniqueFileNameCreator = new StorageUniqueFileNameCreator();

            foreach (IStorageItemModel itemForSaving in itemsForSaving)
            {
              AsyncSaveFileResult asyncSaveFileResult = StoppableSaveFile(itemForSaving,
                operationTracker,
                convertToFilePath(requestedFilePath,
                  uniqueFileNameCreator.CreateFileName(itemForSaving.FileName)));

              // The first result that asks to stop skips the remaining items and returns an action
              // that shows its error message.
              if (asyncSaveFileResult.ShouldStop)
              {
                return asyncSaveFileResult.IsError
                  ? CreateShowErrorAction(asyncSaveFileResult.ErrorMessage)
                  : Actions.DoNothing;
              }
            }

            return Actions.DoNothing;
          })
          {
            // Total work is the sum of each file's kilobyte count plus one unit per file, matching
            // what StoppableSaveFile reports when each file completes.
            CancellationMode = OperationCancellationMode.Stoppable,
            TotalWork =
              TransferringFileOperationProgressUtils.GetFilesTransferTotalWork(itemsForSaving),
          });
      });
    }

    private AsyncSaveFileResult StoppableSaveFile(IStorageItemModel item,
      IOperationTracker operationTracker, string filePath)
    {
      // Progress is set absolutely as this file's starting count plus the work done for it, so
      // repeated callback updates don't accumulate.
      int beforeCopyingWorkCompleted = operationTracker.WorkProcessed;
      operationTracker.CurrentStageCaption =
        _resourceProvider.GetString_Storage_SavingFileProgress(Path.GetFileName(filePath));

      try
      {
        using (Stream storageStream = _storageFileContentProvider.GetFileContent(item.MetadataId))
        {
          using (Stream fileStream = _fileOperations.CreateFile(filePath))
          {
            // The callback reports progress after each chunk and hands the tracker's stop flag
            // back to the copy routine.
            storageStream.StoppableCarryAll(fileStream, bytesCopiedForFile =>
            {
              operationTracker.WorkProcessed = beforeCopyingWorkCompleted +
                TransferringFileOperationProgressUtils.GetFileTransferAmountOfWork(bytesCopiedForFile);
              return operationTracker.ShouldStop;
            });

            // A stopped copy leaves a partial file, which is deleted via IgnoreFileBlockedError
            // before an error result is returned.
            if (operationTracker.ShouldStop)
            {
              ExceptionHandling.IgnoreFileBlockedError(() => { _fileOperations.DeleteFile(filePath); });
              return AsyncSaveFileResult.CreateErrorResult(
                _resourceProvider.GetString_Storage_FilesNotSavedErrorMessage());
            }

            // The final value adds the per-file unit, e.g. a 3000-byte file ends at start + 1 + 2
            // = start + 3.
            operationTracker.WorkProcessed = beforeCopyingWorkCompleted +
              TransferringFileOperationProgressUtils.GetFileTransferAmountOfWork(item);
            return AsyncSaveFileResult.Success;
          }
        }
      }
      catch (Exception exception)
      {
        // Known failures become error results shown to the user; any other exception propagates
        // out of the operation.
        if (exception.IsFileAccessException())
        {
          return AsyncSaveFileResult.CreateErrorResult(
            _resourceProvider.GetString_Storage_FileNotCreatedErrorMessage(filePath));
        }

        if (exception.IsNotEnoughDiskSpaceException())
        {
          return AsyncSaveFileResult.CreateErrorResult(_resourceProvider.GetString_Storage_NotEnoughDiskSpaceErrorMessage());
        }

        if (exception is FaultException<MetadataNotFoundException>)
        {
          return AsyncSaveFileResult.CreateErrorResult(_metadataNotFoundMessage);
        }

        throw;
      }
    }

    private Action CreateShowErrorAction(string errorMessage)
    {
      return () => _userNotifier.ShowError(errorMessage);
    }

    #endregion

    /// <summary>
    /// Result of saving one item: Success lets the batch continue, while an error result always
    /// stops it and carries a non-empty message.
    /// </summary>
    private sealed class AsyncSaveFileResult
    {
      private readonly bool _shouldStop;
      private readonly string _errorMessage;
      public static readonly AsyncSaveFileResult Success = new AsyncSaveFileResult(false);

      private AsyncSaveFileResult(string errorMessage)
      {
        Guard.CheckNotEmpty(errorMessage, "errorMessage");
        _errorMessage = errorMessage;
        _shouldStop = true;
      }

      private AsyncSaveFileResult(bool shouldStop)
      {
        _shouldStop = shouldStop;
        _errorMessage = string.Empty;
        _shouldStop = shouldStop;
      }

      public bool ShouldStop
      {
        get { return _shouldStop; }
      }

      public string ErrorMessage
      {
        get { return _errorMessage; }
      }

      public bool IsError
      {
        get { return !string.IsNullOrEmpty(ErrorMessage); }
      }

      public static AsyncSaveFileResult CreateErrorResult(string errorMessage)
      {
        return new AsyncSaveFileResult(errorMessage);
      }
    }
  }
}
