using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Предоставляет методы работы с диалогом просмотра деталей инцидентов.
    /// </summary>
    /// <typeparam name="TViewModel">Тип view model инцидента.</typeparam>
    /// <typeparam name="TDlpIncident">Тип инцидента.</typeparam>
    public interface IDlpIncidentDetailsPresenter<in TViewModel, TDlpIncident, out TDetailsViewModel>
        where TViewModel : DlpIncidentViewModelBase<TDlpIncident>
        where TDlpIncident : DlpIncidentBase
        where TDetailsViewModel : DlpIncidentDetailsViewModelBase<TDlpIncident, TViewModel>
    {
        /// <summary>
        /// Открывает Details страничку для Dlp инцидента
        /// </summary>
        /// <param name="incidentViewModel">Инцидент, для которого нужно показать Details.</param>
        void ShowDlpIncidentDetails(TViewModel incidentViewModel);

        /// <summary>
        /// Предоставляет модель вида детального просмотра инцидента.
        /// </summary>
        /// <param name="incidentViewModel">Инцидент, для которого нужно создать представление.</param>
        /// <returns>ViewModel диалога с деталями инцидента.</returns>
        TDetailsViewModel GetIncidentDetailsViewModel(TViewModel incidentViewModel);
    }
}
