/*
 * View model for the dialog that creates or edits an SDF category from a CSV file. Its properties
 * read and write the passed import settings object directly, so the caller sees the edits without
 * a copy step. Every PropertyChanged event re-queries the OK command. OK requires a file that
 * exists on disk when creating a category, and succeeded validation in all cases. Executing OK
 * only closes the dialog with an OK result; the caller acts on the settings afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	public sealed class DlpSdfCategorySettingsViewModel : DlpCategorySettingsViewModelBase, ICancelableViewModel
	{
		/// <summary>
		/// The same settings instance the constructor received; all bound properties delegate to
		/// it.
		/// </summary>
		private readonly DlpSdfCategoryImportSettings ownedCategoryImportSettings;

		private readonly IDialogCloser dialogCloser;
		private readonly IFilePathRequester filePathRequester;

		private readonly ICancelableViewModel cancelableViewModel;
		private readonly CommandSkeleton okCommand;

		private const string SdfHelpTopicId = "DlpCategory_SdfCategory";

		/// <summary>
		/// Edits the given import settings in place. OK stays disabled until the settings can be committed and pass
		/// validation; it closes the dialog with OK.
		/// </summary>
		public DlpSdfCategorySettingsViewModel(DlpSdfCategoryImportSettings categoryImportSettings,
			IResourceProvider resourceProvider,
			IFilePathRequester filePathRequester,
			IHelpPresenter helpPresenter,
			IHelpExecuter helpExecuter,
			IDialogCloser dialogCloser,
			IDlpSettingsContainer dlpSettingsContainer,
			ICancelableViewModel cancelableViewModel)
			: base(categoryImportSettings.Name, categoryImportSettings.CategoryId, resourceProvider, dlpSettingsContainer)
		{
			ownedCategoryImportSettings = categoryImportSettings;
			this.filePathRequester = filePathRequester;
			this.dialogCloser = dialogCloser;
			this.cancelableViewModel = cancelableViewModel;
			HelpExecuter = helpExecuter;
			// New categories get an "Ok" caption, existing ones a "Save" caption.
			OkCommandTitle = categoryImportSettings.IsCreatingNewCategory
				? EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_Ok(resourceProvider)
				: EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_Save(resourceProvider);
			GetCsvFileCommand = new CommandSkeleton(GetCsvFile);
			ShowSdfHelpCommand = new CommandSkeleton(() => helpPresenter.ShowHelpTopic(SdfHelpTopicId));
			// CanExecute combines the file rule with the base class validation result; CommitData
			// runs only when both hold.
			okCommand = new CommandSkeleton(CommitData, () => CanCommitData() && ValidateOkCommand());
			// Any raised property, including IsFileSelected, makes bound buttons re-evaluate OK.
			PropertyChanged += UpdateOkCommandState;
		}

		public IHelpExecuter HelpExecuter { get; private set; }

		public string OkCommandTitle { get; private set; }
		
		public ICommand GetCsvFileCommand { get; private set; }

		public ICommand ShowSdfHelpCommand { get; private set; }

		public CommandSkeleton OkCommand
		{
			get { return okCommand; }
		}

		public ICommand CancelCommand
		{
			get { return cancelableViewModel.CancelCommand; }
		}

		public DlpSdfCategoryImportSettings CategoryImportSettings
		{
			get { return ownedCategoryImportSettings; }
		}


		[NullIsOk]
		public override string Name
		{
			get { return CategoryImportSettings.Name; }
			set
			{
				CategoryImportSettings.Name = value;
				InvokePropertyChanged(() => Name);
			}
		}

		public string Comment
		{
			get { return CategoryImportSettings.Comment; }
			// Raises no PropertyChanged, so editing the comment does not re-query OK.
			set { CategoryImportSettings.Comment = value; }
		}

		[NullIsOk]
		public string CsvFilePath
		{
			get { return CategoryImportSettings.CsvFilePath; }
			set
			{
				CategoryImportSettings.CsvFilePath = value;

				InvokePropertyChanged(() => CsvFilePath);
				// IsFileSelected derives from the path, so it is raised too for bindings and the
				// OK check.
				InvokePropertyChanged(() => IsFileSelected);
			}
		}

		public bool IsFileSelected
		{
			// Queries the file system on every read. A path to a deleted file counts as not
			// selected.
			get { return !String.IsNullOrEmpty(CsvFilePath) && File.Exists(CsvFilePath); }
		}

		public Dictionary<string, char> ColumnsDelimiterVocabulary
		{
			get
			{
				// Built anew on each read. Keys are the display texts and values the delimiter
				// characters; "TAB" maps to '\t'.
				return new Dictionary<string, char>
					{
						{ ",", ',' },
						{ ";", ';' },
						{ "TAB", '\t' }
					};
			}
		}


		private void GetCsvFile()
		{
			// The localized description joined with "|*.csv" forms one filter pair for the file
			// dialog. The callback assigns CsvFilePath, which raises the notifications above.
			filePathRequester.RequestFilePath(String.Empty, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_SdfCategoryFileDialog(ResourceProvider) + "|*.csv",
			                                  fileName => CsvFilePath = fileName);
		}


		private bool CanCommitData()
		{
			// A new category without a usable file gives false. An existing category with an empty
			// path gives true, because editing can keep the current data.
			return IsFileSelected || !CategoryImportSettings.IsCreatingNewCategory;
		}

		private void CommitData()
		{
			dialogCloser.CloseWithResult(System.Windows.Forms.DialogResult.OK);
		}

		private bool ValidateOkCommand()
		{
			// Reads the validation state kept by the base class.
			return IsValidationSucceeded;
		}

		private void UpdateOkCommandState(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			okCommand.RaiseCanExecuteChanged();
		}
	}
}
