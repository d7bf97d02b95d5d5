/*
 * Lets updater view models expose a connection timeout through a single RangedValueViewModel
 * property.
 */
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Updater.ViewModel
{
  /// <summary>
  /// Тайм-аут соединения.
  /// </summary>
  public interface IWithConnectionTimeout
  {
    RangedValueViewModel ConnectionTimeout { get; }
  }
}
