/*
 * Bundles the arguments shared by every category row with the two SDF-only services. The SDF row
 * view model uses the import performer when editing and the manager client when removing.
 */
using JetBrains.Annotations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Defines arguments for the <see cref="DlpSdfCategoryItemViewModel"/> view model.
    /// </summary>
    public sealed class DlpSdfCategoryItemViewModelArguments
    {
        /// <summary>
        /// Stores the three references as given; the properties can be set only here.
        /// </summary>
        public DlpSdfCategoryItemViewModelArguments([NotNull] DlpCategoryItemViewModelArguments baseArguments,
                                                    [NotNull] ISdfCategoryManagerClient categoryManagerClient,
                                                    [NotNull] IUiSdfCategoryImportPerformer uiCategoryImportPerformer)
        {
            BaseArguments = baseArguments;
            CategoryManagerClient = categoryManagerClient;
            UiCategoryImportPerformer = uiCategoryImportPerformer;
        }

        [NotNull]
        public IUiSdfCategoryImportPerformer UiCategoryImportPerformer { get; private set; }

        [NotNull]
        public DlpCategoryItemViewModelArguments BaseArguments { get; private set; }

        [NotNull]
        public ISdfCategoryManagerClient CategoryManagerClient { get; private set; }
    }
}
