using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Предоставляет методы проверки настроек постоянных колонок.
    /// </summary>
    public interface IDlpIncidentsPermanentColumnSettingsValidator
    {
        /// <summary>
        /// Выбрасывает исключения в случае неправильных значений настроек.
        /// </summary>
        /// <param name="permanentColumnSettings">Сранивамые настройки.</param>
        void Validate(ICollection<PermanentColumnSettings> permanentColumnSettings);
    }
}
