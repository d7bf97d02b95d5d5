namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Элемент, возможно, используемый для добавления.
  /// </summary>
  /// <typeparam name="T">Тип элемента.</typeparam>
  public interface IAddableItem<T>
  {
    /// <summary>
    /// Элемент.
    /// </summary>
    T Item { get; set; }
  }
}
