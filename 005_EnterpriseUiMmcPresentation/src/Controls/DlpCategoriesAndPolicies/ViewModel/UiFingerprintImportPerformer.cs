/*
 * Drives the create and update dialogs for fingerprint categories and runs the chosen import as a
 * cancelable tracked operation. CreateCategory and UpdateCategory both go through
 * RequestUserInput, which hands the settings to the entity requester for the user to edit. When
 * the requester calls back with the user's settings, ImportCategory runs the import delegate
 * inside an AsyncOperation. On success, the results go to the caller's callback, and the Action it
 * returns is what the operation yields. On a file import or category update failure, the operation
 * instead yields an Action that shows an error and reopens the same dialog, so the
 * edit-then-import cycle repeats after each handled failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public abstract class UiFingerprintImportPerformer<TFingerprintCategoryImportSettings> : IUiFingerprintImportPerformer<TFingerprintCategoryImportSettings> where TFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly IErrorViewModelPresenter _errorViewModelPresenter;
        private readonly IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> _categoryManagerClient;
        private readonly ITrackableAsyncOperationPerformer _operationPerformer;
        private readonly IEntityRequester<TFingerprintCategoryImportSettings> _categorySettingsRequester;

        /// <summary>
        /// Subclasses supply settings for the given id that carry no user data yet; CreateCategory
        /// then fills in only the name.
        /// </summary>
        protected abstract TFingerprintCategoryImportSettings CreateBlankCategorySettings(Guid categoryId);

        protected UiFingerprintImportPerformer(ITrackableAsyncOperationPerformer operationPerformer,
            IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> fingerprintCategoryManagerClient,
            IResourceProvider resourceProvider,
            IEntityRequester<TFingerprintCategoryImportSettings> categorySettingsRequester,
            IErrorViewModelPresenter errorViewModelPresenter)
        {
            _categoryManagerClient = fingerprintCategoryManagerClient;
            _resourceProvider = resourceProvider;
            _errorViewModelPresenter = errorViewModelPresenter;
            _categorySettingsRequester = categorySettingsRequester;
            _operationPerformer = operationPerformer;
        }

        public void CreateCategory(Guid newCategoryId, Func<IEnumerable<DlpFingerprintCategoryFileOperationResult>, Action> onImportSucceeded)
        {
            // A new category starts from blank settings with just the localized default name
            // filled in, before the user sees the dialog.
            TFingerprintCategoryImportSettings categorySettingsToEdit = CreateBlankCategorySettings(newCategoryId);
            categorySettingsToEdit.Name = _resourceProvider.GetString_DlpCategory_DefaultName();
            // The import delegate is the only thing that differs between create and update; the
            // dialog, the retry loop and the error reporting are shared.
            RequestUserInput(_resourceProvider.GetString_DlpCategory_CategoryImportDialogCaption(), categorySettingsToEdit, onImportSucceeded,
                (settings, tracker) => _categoryManagerClient.CreateCategory(settings, tracker));

        }

        public void UpdateCategory(TFingerprintCategoryImportSettings settingsToEdit, Func<IEnumerable<DlpFingerprintCategoryFileOperationResult>, Action> onUpdateSucceeded)
        {
            // Existing settings are required here, whereas CreateCategory builds its own.
            Guard.CheckNotNull(settingsToEdit, "settingsToEdit");
            RequestUserInput(_resourceProvider.GetString_DlpCategory_CategoryUpdateDialogCaption(), settingsToEdit, onUpdateSucceeded,
                (settings, tracker) => _categoryManagerClient.UpdateCategory(settings, tracker));
        }

        private void RequestUserInput(string operationTitle, TFingerprintCategoryImportSettings settingsToEdit, Func<IEnumerable<DlpFingerprintCategoryFileOperationResult>, Action> onImportSucceeded,
            Func<TFingerprintCategoryImportSettings, IOperationTracker, IEnumerable<DlpFingerprintCategoryFileOperationResult>> import)
        {
            // The import starts only when the requester invokes this callback. The callback
            // captures the title, the success handler and the import delegate, so a retry can
            // rebuild exactly the same request.
            _categorySettingsRequester.Request((userProvidedSettings => ImportCategory(operationTitle, userProvidedSettings, onImportSucceeded, import)), settingsToEdit);
        }

        private void ImportCategory(string operationTitle, TFingerprintCategoryImportSettings importSettings, Func<IEnumerable<DlpFingerprintCategoryFileOperationResult>, Action> onImportSucceeded,
            Func<TFingerprintCategoryImportSettings, IOperationTracker, IEnumerable<DlpFingerprintCategoryFileOperationResult>> import)
        {
            // The lambda returns an Action instead of acting directly. Both the success path and
            // the error path therefore produce their follow-up work as a value handed back through
            // the operation.
            _operationPerformer.Execute(new AsyncOperation(operationTitle, tracker => {
                    try
                    {
                        // This call sits inside the try, so one of the two handled exception types
                        // thrown by onImportSucceeded is caught and handled the same way as an
                        // import failure.
                        var results = import(importSettings, tracker);
                        return onImportSucceeded(results);
                    }
                    catch (Exception exception)
                    {
                        // Any other exception is rethrown with its original stack trace and leaves
                        // the operation unhandled here.
                        if (!CanHandleException(exception)) throw;
                        // The retry passes importSettings, which are the settings just tried, so
                        // the reopened dialog starts from what the user entered last rather than
                        // from the original settings.
                        return () =>
                        {
                            // The error is shown before the dialog is reopened.
                            ReportError(exception);
                            RequestUserInput(operationTitle, importSettings, onImportSucceeded, import);
                        };
                    }
                })
                {
                    // Marks the operation as one the user can cancel.
                    CancellationMode = OperationCancellationMode.Cancelable
                });
        }

        /// <summary>
        /// Must stay in step with ReportError. A type accepted here but missing a branch there
        /// would make the error Action throw NotSupportedException.
        /// </summary>
        private static bool CanHandleException(Exception exception)
        {
            return exception is FingerprintFileImportException || exception is FingerprintCategoryUpdateException;
        }

        private void ReportError(Exception exception)
        {
            // The types are checked in order; the first match reports the error and stops.
            if (TryReportExceptionOfType<FingerprintFileImportException>(exception, CreateImportError))
            {
                return;
            }
            if (TryReportExceptionOfType<FingerprintCategoryUpdateException>(exception, CreateCategoryUpdateError))
            {
                return;
            }
            // Reached only if CanHandleException admits an exception type that has no branch
            // above.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns false without side effects when the exception is not a TException. Otherwise it
        /// builds the error view model, passes it to the presenter and returns true.
        /// </summary>
        private bool TryReportExceptionOfType<TException>(Exception exception, Func<TException, ErrorViewModel> createErrorReport) where TException : Exception
        {
            var typedException = exception as TException;
            if (typedException == null) return false;
            _errorViewModelPresenter.ReportError(createErrorReport(typedException));
            return true;
        }

        private ErrorViewModel CreateImportError(FingerprintFileImportException importError)
        {
            // Only the file name is shown, not the full path; for example, a FilePath of
            // C:\docs\a.docx appears as a.docx.
            return new ErrorViewModel
            {
                Message =
                    _resourceProvider.GetString_DlpCategory_FingerprintingImportErrorHeader() + Environment.NewLine +
                    _resourceProvider.GetString_DlpCategory_FingerprintingFileImportError(Path.GetFileName(importError.FilePath)),
                SuggestedUserActions = _resourceProvider.GetString_DlpCategory_FatalImportingErrorSuggestion()
            };
        }

        private ErrorViewModel CreateCategoryUpdateError(FingerprintCategoryUpdateException categoryUpdateError)
        {
            var operationStatus = categoryUpdateError.OperationStatus;
            // Database errors get their own message and suggestion.
            if(operationStatus == FingerprintCategoryOperationStatus.DatabaseError)
            {
                return new ErrorViewModel
                {
                    Message = _resourceProvider.GetString_DlpCategory_FingerprintingDatabaseError(),
                    SuggestedUserActions = _resourceProvider.GetString_DlpCategory_FingerprintingDatabaseErrorSuggestion()
                };                
            }

            // Every status other than DatabaseError, including unexpected ones, falls through to
            // this generic update message.
            return new ErrorViewModel
            {
                Message = _resourceProvider.GetString_DlpCategory_QuoteFingerprintingUpdateErrorHeader(),
                SuggestedUserActions = _resourceProvider.GetString_DlpCategory_QuoteFingerprintingUpdateErrorSuggestion()
            };            
        }
    }
}
