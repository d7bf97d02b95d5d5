/*
 * Extends a category tree item with its collection of policy view models, a caption, and a preview
 * description text.
 */
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public interface IDlpCategoryViewModel : IDlpCategoriesAndPoliciesTreeItemViewModel
    {
        ICollection<DlpPolicyItemViewModel> DlpPolicies { get; }
        string CategoryCaption { get; }

        string CategoryPreviewDescription { get; }
    }
}
