namespace Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel
{
  /// <summary>
  /// Страница, для которой можно отменить текущую операцию.
  /// </summary>
  public interface ICancelableOperationPage
  {
    /// <summary>
    /// Признак, можно ли отменить текущую операцию.
    /// </summary>
    bool CanCancel { get; }

    /// <summary>
    /// Отменяет текущую операцию.
    /// </summary>
    void RequestCancelOperation();
  }
}
