/*
 * Builds the dialog view model for one compliance category. It copies the category's name,
 * descriptions, help topic and help executer, and turns each subcategory into an item view model
 * that is enabled unless its id is in the disabled-subcategory list. The OK and Cancel commands
 * only close the dialog through the injected closer with the matching DialogResult. Nothing here
 * writes the enabled flags back to the settings.
 */
using System.Windows.Forms;
using System.Windows.Input;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using JetBrains.Annotations;
using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// View model for complience category object.
    /// </summary>
    public sealed class DlpComplianceCategoryViewModel : ViewModelBase, ICancelableViewModel
    {
        /// <summary>
        /// Shared by both commands; each one ends the dialog through this closer.
        /// </summary>
        [NotNull] readonly IDialogCloser _dialogCloser;

        [NotNull] private readonly DlpSubcategoryItemViewModel[] _subcategories;
        [NotNull] private readonly ICommand _cancelCommand;

        public DlpComplianceCategoryViewModel([NotNull] DlpSubcategorizedComplianceCategory complianceCategory,
                                              [NotNull] IDlpDisabledSubcategoryListSubset disabledSubcategories,
                                              [NotNull] string helpTopic, [NotNull] IDialogCloser dialogCloser,
                                              [NotNull] IHelpExecuter helpExecuter)
        {
            _dialogCloser = dialogCloser;
            CategoryName = complianceCategory.Name;
            CategoryDescription = complianceCategory.FullDescription;
            CategoryDescriptionHeader = complianceCategory.ShortDescription;
            HelpTopic = helpTopic;
            HelpExecuter = helpExecuter;
            // The enabled flag is the inverse of membership in the disabled list: with
            // subcategories a and b and disabled ids {b}, a starts enabled and b disabled. The
            // array is built once, so later changes to the disabled list do not reach these items.
            _subcategories = complianceCategory.Subcategories.Select(subcategory =>
                            new DlpSubcategoryItemViewModel(subcategory, !disabledSubcategories.Items.Contains(subcategory.Id)))
                            .ToArray(); 

            // Cancel captures the constructor parameter and OK reads the field, but both refer to
            // the same closer instance. The chosen DialogResult is the only outcome either command
            // produces.
            _cancelCommand = new CommandSkeleton(() => dialogCloser.CloseWithResult(DialogResult.Cancel));
            OkCommand = new CommandSkeleton(() => _dialogCloser.CloseWithResult(DialogResult.OK));
        }


        [NotNull]
        public string CategoryName { get; private set; }

        [NotNull]
        public string CategoryDescription { get; private set; }

        [NotNull]
        public string CategoryDescriptionHeader { get; private set; }

        [NotNull]
        public string HelpTopic { get; private set; }


        [NotNull]
        public IHelpExecuter HelpExecuter { get; private set; }


        /// <summary>
        /// Gets all subcategories which are presented inside the category.
        /// </summary>
        [NotNull]
        public DlpSubcategoryItemViewModel[] Subcategories
        {
            // Returns the same array on every call, so changes made to the items persist for as
            // long as this view model lives.
            get { return _subcategories; }
        }


        /// <summary>
        /// Gets the <see cref="ICommand"/> provoking "apply" operation.
        /// </summary>
        [NotNull]
        public ICommand OkCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the <see cref="ICommand"/> provoking "cancel" operation.
        /// </summary>
        [NotNull]
        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
        }
    }
}
