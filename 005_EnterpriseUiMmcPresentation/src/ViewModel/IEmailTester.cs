using System;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Интерфейс сервиса, позволяющего выполнить проверку валидности адреса электронной почты.
  /// </summary>
  public interface IEmailTester
  {
    /// <summary>
    /// Выполнить проверку адреса электронной почты.
    /// </summary>
    /// <param name="emailAddresses"><see cref="String"/>, содержащий адреса для тестирования.</param>
    void TrySendTestEmail(string emailAddresses);
  }
}
