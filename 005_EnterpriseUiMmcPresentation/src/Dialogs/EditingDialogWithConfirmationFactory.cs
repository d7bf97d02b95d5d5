using System.Windows;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Laos;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Завод диалоговых окон редактирования данных.
    /// </summary>
    /// <remarks>
    /// Создаёт объекты класса <see cref="EditingDialogWithConfirmation" />.
    /// </remarks>
    public sealed class EditingDialogWithConfirmationFactory : IEditingDialogFactory
    {
        /// <summary>
        /// Оболочка для запроса подтверждения.
        /// </summary>
        private readonly IConfirmationRequester _confirmationRequester;

        /// <summary>
        /// Сообщение с подтверждением отмены.
        /// </summary>
        private readonly string _cancelConfirmationMessage;

        /// <summary>
        /// Инициализирует экземпляр класса для создания завода диалоговых окон редактирования
        /// данных.
        /// </summary>
        /// <param name="confirmationRequester">Оболочка для запроса подтверждения.</param>
        /// <param name="cancelConfirmationMessage">Сообщение с подтверждением отмены.</param>
        [Log(AttributePriority = -15)]
        public EditingDialogWithConfirmationFactory(IConfirmationRequester confirmationRequester,
                                                    string cancelConfirmationMessage)
        {
            // These are shared by every dialog this factory creates, so all of its dialogs show
            // the same cancel confirmation message.
            _confirmationRequester = confirmationRequester;
            _cancelConfirmationMessage = cancelConfirmationMessage;
        }

        /// <summary>
        /// Создаёт диалоговое окно для редактирования данных.
        /// </summary>
        /// <param name="caption">Заголовок диалогового окна.</param>
        /// <param name="settingsView">Представление диалогового окна.</param>
        /// <param name="helpExecuter">Исполнитель справки.</param>
        /// <returns>
        /// Возвращает созданный объект диалогового окна для редактирования данных.
        /// </returns>
        [Log(AttributePriority = -14)]
        public EditingDialog CreateEditingDialog(string caption,
                                                 FrameworkElement settingsView,
                                                 IHelpExecuter helpExecuter)
        {
            // A new dialog is created on each call, and the return type is the base EditingDialog,
            // so callers using IEditingDialogFactory get cancel confirmation without knowing about
            // it.
            return new EditingDialogWithConfirmation(caption,
                                                     settingsView,
                                                     helpExecuter,
                                                     _confirmationRequester,
                                                     _cancelConfirmationMessage);
        }
    }
}
