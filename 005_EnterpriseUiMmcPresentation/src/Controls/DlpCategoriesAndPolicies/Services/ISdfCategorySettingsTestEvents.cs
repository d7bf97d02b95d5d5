using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// События моделей управления сообщениями типовых объектов данных, необходимые для выполнения тестов.
    /// </summary>
    public interface ISdfCategorySettingsTestEvents
    {
        /// <summary>
        /// Очередь редактирований настроек категорий.
        /// </summary>
        IBlockingQueue<DlpSdfCategorySettingsViewModel> SdfCategorySettingsEdits { get; }
    }
}
