using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind
{
    /// <summary>
    /// Категории имеют заголовки вида: "Кредитные карты , 234 734 87891" или "Кредитные карты: [Кредитные карты №2], [Кредитные карты №3]".
    /// Данный интерфейс описывает фабрику для заголовков категорий.
    /// </summary>
    public interface ICategoryCaptionProvider
    {
        /// <summary>
        /// Получает строковое представление категории для отображения в tree view.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <returns>Строковое представление категории для отображения в tree view.</returns>
        string GetCategoryCaption(IDlpCategory category);
    }
}
