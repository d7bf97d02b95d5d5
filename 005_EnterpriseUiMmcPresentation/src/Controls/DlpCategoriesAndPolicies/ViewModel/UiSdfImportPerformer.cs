/*
 * Drives creating or updating an SDF DLP category through a loop of user edits and imports. Both
 * public entry points hand their settings to RequestUserInput, whose requester callback runs
 * ImportCategory as a cancelable tracked async operation calling the supplied import delegate. On
 * success the operation yields the Action from onImportSucceeded. On a recognised SDF import fault
 * it instead yields an Action that reports the error and reopens the requester with the same
 * settings, so the user can correct them and retry.
 */
using System;
using System.ServiceModel;
using Enterprise.Common.Localizing;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using PostSharp.Patterns.Contracts;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	public sealed class UiSdfImportPerformer : IUiSdfCategoryImportPerformer
	{
		#region private

		[NotNull] private readonly IResourceProvider _resourceProvider;
		[NotNull] private readonly IErrorViewModelPresenter _errorViewModelPresenter;
		[NotNull] private readonly ITrackableAsyncOperationPerformer _operationPerformer;
		[NotNull] private readonly ISdfCategoryManagerClient _categoryManagerClient;
		[NotNull] private readonly IEntityRequester<DlpSdfCategoryImportSettings> _categorySettingsRequester;

		#endregion

		#region Constructors

		public UiSdfImportPerformer
		(
			[NotNull] ITrackableAsyncOperationPerformer operationPerformer,
			[NotNull] ISdfCategoryManagerClient sdfCategoryManagerClient,
			[NotNull] IResourceProvider resourceProvider,
			[NotNull] IEntityRequester<DlpSdfCategoryImportSettings> categorySettingsRequester,
			[NotNull] IErrorViewModelPresenter errorViewModelPresenter
		)
		{
			_resourceProvider = resourceProvider;
			_errorViewModelPresenter = errorViewModelPresenter;
			_operationPerformer = operationPerformer;

			_categoryManagerClient = sdfCategoryManagerClient;
			_categorySettingsRequester = categorySettingsRequester;
		}

		#endregion

		#region IUiSdfCategoryImportPerformer Members

		public void CreateCategory(Guid newCategoryId, Func<Action> onImportSucceeded)
		{
			// A new category starts with the caller-chosen id and the localized default name,
			// which the user may edit in the requester.
			var settingsToEdit = new DlpSdfCategoryImportSettings(newCategoryId)
			{
				Name = _resourceProvider.GetString_DlpCategory_DefaultName()
			};
			RequestUserInput(settingsToEdit, onImportSucceeded
				, (settings, tracker) => _categoryManagerClient.CreateCategory(settings, tracker));
		}

		public void UpdateCategory(DlpSdfCategoryImportSettings settingsToEdit, Func<Action> onUpdateSucceeded)
		{
			RequestUserInput(settingsToEdit, onUpdateSucceeded
				, (settings, tracker) => _categoryManagerClient.UpdateCategory(settings, tracker));
		}

		#endregion

		#region Support routines

		private void RequestUserInput
			(
			DlpSdfCategoryImportSettings settingsToEdit,
			Func<Action> onImportSucceeded,
			Action<DlpSdfCategoryImportSettings, IOperationTracker> import
			)
		{
			// ImportCategory is reached only through the requester's callback, which receives the
			// settings the user provided.
			_categorySettingsRequester.Request(userProvidedSettings => ImportCategory(userProvidedSettings, onImportSucceeded, import), settingsToEdit);
		}

		private void ImportCategory
			(
			DlpSdfCategoryImportSettings settingsToEdit,
			Func<Action> onImportSucceeded,
			Action<DlpSdfCategoryImportSettings, IOperationTracker> import
			)
		{
			var importCategory = new AsyncOperation(_resourceProvider.GetString_DlpCategory_CategoryImportDialogCaption(),
				tracker =>
				{
					try
					{
						import(settingsToEdit, tracker);
						// onImportSucceeded is called inside the operation body, only after import
						// returns without throwing. Its returned Action becomes the operation's
						// result.
						return onImportSucceeded();
					}
					catch (Exception exception) when (CanHandleException(exception))
					{
						// Only the two SDF fault types are handled here; any other exception
						// leaves the body. The retry passes settingsToEdit, which holds the
						// user-provided settings, so the requester reopens with the previous
						// entries.
						return () =>
						{
							_errorViewModelPresenter.ReportError(_resourceProvider.GetString_DlpCategory_SdfCategoryImportErrorHeader(),
								_resourceProvider.GetString_DlpCategory_SdfCategoryImportErrorMessage());
							RequestUserInput(settingsToEdit, onImportSucceeded, import);
						};
					}
				})
			{
				// Marks the import operation as one the user can cancel while it runs.
				CancellationMode = OperationCancellationMode.Cancelable,
			};
			_operationPerformer.Execute(importCategory);
		}

		private static bool CanHandleException(Exception exception)
		{
			// Matches only these two typed fault contracts, so a plain FaultException or any other
			// failure returns false.
			return exception is FaultException<SdfCategoryImportError>
				|| exception is FaultException<SdfCategoryImportFormatError>;
		}

		#endregion
	}
}
