using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Предоставляет метод описания категорий из DLP политики.
    /// </summary>
    public interface IDlpCategoriesDescriber
    {
        /// <summary>
        /// Предоставляет информацию о категориях применяемых в DLP политики, сработавшей при создании инцидента.
        /// </summary>
        /// <returns>Описание категорий, срабатавших при создании инцидента.</returns>
        IEnumerable<DlpCategoryDescription> GetCategoryDescriptions();
    }
}
