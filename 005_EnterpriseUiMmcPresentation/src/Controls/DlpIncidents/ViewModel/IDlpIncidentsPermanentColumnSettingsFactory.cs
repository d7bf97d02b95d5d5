using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Предоставляет методы создания постоянных настроек колонок истории инцидентов.
    /// </summary>
    public interface IDlpIncidentsPermanentColumnSettingsFactory
    {
        /// <summary>
        /// Создает постоят=янные настройки колонок истории инцидентов.
        /// </summary>
        /// <param name="resourceProvider">Предоставляет ресурсы.</param>
        /// <returns>Постоянные настройки колонок истории инцидентов.</returns>
        IEnumerable<PermanentColumnSettings> Create(IResourceProvider resourceProvider);
    }
}
