using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Объект, способный фильтровать DLP-инциденты.
  /// </summary>
  public interface IDlpIncidentsFilterApplier
  {
    /// <summary>
    /// Применить фильтр к твоим коллекциям.
    /// </summary>
    /// <param name="expression">Фильтр.</param>
    void Filter(MetadataFilteringExpression expression);

    /// <summary>
    /// Текущий применённый фильтр.
    /// </summary>
    MetadataFilteringExpression CurrentFilter { get; }
  }
}
