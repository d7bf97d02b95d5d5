/*
 * Adds to a tree node the category it stands for, edit and remove actions, and a flag telling
 * whether removal is allowed.
 */
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public interface IDlpCategoriesAndPoliciesTreeItemViewModel : ITreeNode
    {
        IDlpCategory Category { get; }

        bool CanBeRemoved { get; }

        void Edit();

        void Remove();
    }
}
