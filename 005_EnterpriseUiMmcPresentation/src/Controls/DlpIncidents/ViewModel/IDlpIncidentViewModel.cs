namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Возможности ViewModel для Dlp.Incident.
    /// </summary>
    public interface IDlpIncidentViewModel
    {
        /// <summary>
        /// Показывает закрыт ли инцидент.
        /// </summary>
        bool IsClosed { get; }
    }
}
