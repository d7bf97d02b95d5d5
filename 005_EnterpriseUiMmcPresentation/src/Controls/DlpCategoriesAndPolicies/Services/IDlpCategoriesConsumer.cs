/*
 * Declares one callback that hands a consumer a new array of category view models.
 */
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public interface IDlpCategoriesConsumer
    {
        void UpdateCategories(DlpCategoryItemViewModelBase[] sourceCategories);
    }
}
