/*
 * Backs a dialog that creates or edits a fingerprint-based DLP category from a list of files. Name
 * and Comment are written straight into the DlpFingerprintCategoryImportSettings. File changes are
 * recorded as pending FilesToAdd and FilesToRemove entries and mirrored in the Files collection
 * that the view shows. OK is enabled only while validation passes, and every property change both
 * re-evaluates OK and marks the dialog as modified, so Cancel then asks for confirmation. The view
 * reports its selection through ChangeSelectedItemsCommand, which decides whether Remove is
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public abstract class DlpFingerprintCategorySettingsViewModel : DlpCategorySettingsViewModelBase, ICancelableViewModel
    {
        private readonly ObservableCollection<DlpFingerprintInputFileViewModel> files;
        private readonly DlpFingerprintCategoryImportSettings categoryImportSettings;
        private readonly IDialogCloser _dialogCloser;

        /// <summary>
        /// Performs the real cancel; this class's CancelCommand only decides whether to ask for
        /// confirmation first.
        /// </summary>
        private readonly ICancelableViewModel _cancelableViewModel;
        private readonly IMultiFilePathRequester _multiFilePathRequester;
        private IHelpExecuter helpExecuter;
        private string okCommandTitle;
        private string dlpCategoryDescription;
        private string dlpCategoryHelpTitle;
        private string helpTopicId;
        private ICommand showFingerprintHelpCommand;
        private readonly CommandSkeleton okCommand;
        private readonly ICommand cancelCommand;
        private IRaisableCommand addFilesCommand;
        private readonly IRaisableCommand removeFilesCommand;
        private IRaisableCommand changeSelectedItemsCommand;
        private IEnumerable<DlpFingerprintInputFileViewModel> _selectedItems;
        /// <summary>
        /// Set by any PropertyChanged event and never cleared in this class.
        /// </summary>
        private bool _propertyChanged;

        protected DlpFingerprintCategorySettingsViewModel(DlpFingerprintCategoryImportSettings categoryImportSettings,
            DlpFingerprintCategorySettingsViewModelArguments arguments)
            : base(
                categoryImportSettings.Name,
                categoryImportSettings.CategoryId,
                arguments.ResourceProvider,
                arguments.DlpSettingsContainer)
        {
            _dialogCloser = arguments.DialogCloser;
            _cancelableViewModel = arguments.CancelableViewModel;
            _multiFilePathRequester = arguments.MultiFilePathRequester;
            // Starts empty so RemoveFilesCommand cannot execute until the view reports a
            // selection.
            _selectedItems = Enumerable.Empty<DlpFingerprintInputFileViewModel>();

            this.categoryImportSettings = categoryImportSettings;
            HelpExecuter = arguments.HelpExecuter;
            DlpCategoryDescription = arguments.DlpCategoryDescription;
            DlpCategoryHelpTitle = arguments.DlpCategoryHelpTitle;
            HelpTopicId = arguments.HelpTopicId;
            ShowFingerprintHelpCommand =
                new CommandSkeleton(() => arguments.HelpPresenter.ShowHelpTopic(arguments.ExtendedHelpTopicId));
            // The can-execute delegate reads IsValidationSucceeded, and the PropertyChanged
            // handler below re-queries it through RaiseCanExecuteChanged.
            okCommand = new CommandSkeleton(() => _dialogCloser.CloseWithResult(System.Windows.Forms.DialogResult.OK),
                () => IsValidationSucceeded);
            // The button reads Ok when creating a category and Save when editing one.
            OkCommandTitle = CategoryImportSettings.IsCreatingNewCategory
                ? EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_Ok(arguments.ResourceProvider)
                : EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_Save(arguments.ResourceProvider);
            cancelCommand = new CommandSkeleton(() => OnCancel(arguments));
            AddFilesCommand = new CommandSkeleton(() => AddFiles(arguments));
            // Remove is enabled only while the current selection has at least one item.
            removeFilesCommand = new CommandSkeleton(RemoveFiles, () => SelectedItems.Any());
            // The parameter is cast to IList. Cast is lazy, so an item of another type throws only
            // when the selection is enumerated, for example by Remove's Any check.
            ChangeSelectedItemsCommand = new CommandSkeleton(parameters => SelectedItems = ((System.Collections.IList)parameters).Cast<DlpFingerprintInputFileViewModel>());
            // Files already in the category show their stored hash counts, and pending FilesToAdd
            // entries are listed as stored, with a count of 0.
            files = new ObservableCollection<DlpFingerprintInputFileViewModel>(
                CategoryImportSettings.Files.Select(@file => new DlpFingerprintInputFileViewModel(arguments.ResourceProvider, @file.FileName, @file.HashesCount))
                .Concat(
                    CategoryImportSettings.FilesToAdd.Select(@file => new DlpFingerprintInputFileViewModel(arguments.ResourceProvider, @file, 0))));
            this.AddValidatedProperty(() => Comment, () => CommentValidator.Validate(Comment, arguments.ResourceProvider));
            // An empty file list produces an error that keeps OK disabled; otherwise the empty
            // string is returned.
            this.AddValidatedProperty(() => Files, () => Files.Count == 0 ? EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_FingerprintingFileListIsEmptyError(arguments.ResourceProvider) : string.Empty);
            // IsModified also checks the pending file lists, because adding or removing files
            // changes the Files collection rather than raising this event.
            PropertyChanged += (sender, args) =>
            {
                OkCommand.RaiseCanExecuteChanged();
                _propertyChanged = true;
            };
        }

        public ObservableCollection<DlpFingerprintInputFileViewModel> Files
        {
            get { return files; }
        }

        public DlpFingerprintCategoryImportSettings CategoryImportSettings
        {
            get { return categoryImportSettings; }
        }

        public IHelpExecuter HelpExecuter
        {
            get { return helpExecuter; }
            private set { helpExecuter = value; }
        }

        public string OkCommandTitle
        {
            get { return okCommandTitle; }
            private set { okCommandTitle = value; }
        }

        public string DlpCategoryDescription
        {
            get { return dlpCategoryDescription; }
            private set { dlpCategoryDescription = value; }
        }

        public string DlpCategoryHelpTitle
        {
            get { return dlpCategoryHelpTitle; }
            private set { dlpCategoryHelpTitle = value; }
        }

        public string HelpTopicId
        {
            get { return helpTopicId; }
            private set { helpTopicId = value; }
        }

        public ICommand ShowFingerprintHelpCommand
        {
            get { return showFingerprintHelpCommand; }
            private set { showFingerprintHelpCommand = value; }
        }

        public CommandSkeleton OkCommand
        {
            get { return okCommand; }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
        }

        /// <summary>
        /// Writes into the shared import settings object at once; nothing here restores the old
        /// value on cancel.
        /// </summary>
        [NullIsOk]
        public override string Name
        {
            get { return categoryImportSettings.Name; }
            set
            {
                categoryImportSettings.Name = value;
                InvokePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Like Name, writes through to the import settings and is validated by CommentValidator.
        /// </summary>
        [NullIsOk]
        public string Comment
        {
            get { return categoryImportSettings.Comment; }
            set
            {
                categoryImportSettings.Comment = value;
                InvokePropertyChanged(() => Comment);
            }
        }

        public IRaisableCommand AddFilesCommand
        {
            get { return addFilesCommand; }
            private set { addFilesCommand = value; }
        }

        public IRaisableCommand RemoveFilesCommand
        {
            get { return removeFilesCommand; }
        }

        public IRaisableCommand ChangeSelectedItemsCommand
        {
            get { return changeSelectedItemsCommand; }
            private set { changeSelectedItemsCommand = value; }
        }

        /// <summary>
        /// Written only through ChangeSelectedItemsCommand; each assignment makes Remove re-check
        /// whether it can run.
        /// </summary>
        private IEnumerable<DlpFingerprintInputFileViewModel> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value;
                RemoveFilesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Adding a file and then removing it again empties FilesToAdd, so the dialog counts as
        /// unmodified unless a property changed as well.
        /// </summary>
        private bool IsModified
        {
            get { return _propertyChanged || CategoryImportSettings.FilesToRemove.Any() || CategoryImportSettings.FilesToAdd.Any(); }
        }

        private void OnCancel(DlpFingerprintCategorySettingsViewModelArguments arguments)
        {            
            // With nothing modified, the dialog cancels without a prompt.
            if (!IsModified)
            {
                _cancelableViewModel.CancelCommand.Execute();
                return;
            }
            
            // Cancels only if the user confirms; No is the default button.
            arguments.ConfirmationRequester.RequestConfirmation(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_FingerprintingModificationCancel(arguments.ResourceProvider), () => _cancelableViewModel.CancelCommand.Execute(), ConfirmationDefaultMessageBoxButton.No);
        }

        private void AddFiles(DlpFingerprintCategorySettingsViewModelArguments arguments)
        {
            // The callback receives the chosen paths. A path whose file name, ignoring directory
            // and case, matches a listed file is collected as a duplicate instead of added.
            // Example: picking C:\a\Report.docx while report.docx is listed reports it. A second
            // copy of the same name in one batch also matches the first, which was just added.
            _multiFilePathRequester.RequestPathsToMultipleFiles(newFilePaths =>
                {
                    var duplicateFilesPaths = new List<string>();
                    foreach (var newFilePath in newFilePaths)
                    {
                        var newFilePathFileName = Path.GetFileName(newFilePath);
                        if (Files.Any(presentFile => presentFile.FileName.EqualsIgnoreCase(newFilePathFileName)))
                        {
                            duplicateFilesPaths.Add(newFilePathFileName);
                        }
                        else
                        {
                            // FilesToAdd keeps the full path, while the row shows only the file
                            // name.
                            this.CategoryImportSettings.FilesToAdd.Add(newFilePath);
                            this.Files.Add(new DlpFingerprintInputFileViewModel(this.ResourceProvider, newFilePathFileName, 0)); 
                        }
                    }

                    if (duplicateFilesPaths.Any())
                    {
                        // A single notification names all skipped files, one per line.
                        arguments.Notifier.Inform(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_FingerprintingDuplicateFiles(arguments.ResourceProvider, duplicateFilesPaths.JoinToString(Environment.NewLine)));
                    }
                }
                );
        }

        private void RemoveFiles()
        {
            // Intersect skips selected items no longer in Files, and ToArray takes a snapshot so
            // that removing from Files inside the loop does not disturb the enumeration.
            var selectedAndShownItems = SelectedItems.Intersect(Files).ToArray();
            foreach (var fileToRemove in selectedAndShownItems)
            {
                Files.Remove(fileToRemove);
                // A file that was still pending is just dropped from FilesToAdd. Otherwise it
                // already belongs to the category and its name is queued in FilesToRemove.
                // Example: removing a just-added file leaves both pending lists empty.
                var fileToAdd = CategoryImportSettings.FilesToAdd.FirstOrDefault(presentFile => Path.GetFileName(presentFile).EqualsIgnoreCase(fileToRemove.FileName));
                if (fileToAdd != null)
                {
                    CategoryImportSettings.FilesToAdd.Remove(fileToAdd);
                }
                else
                {
                    CategoryImportSettings.FilesToRemove.Add(fileToRemove.FileName);
                }
            }
        }
    }
}
