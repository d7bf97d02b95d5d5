using System.Windows;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Laos;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Диалоговое окно редактирования данных с подтверждением отмены.
    /// </summary>
    public sealed class EditingDialogWithConfirmation : EditingDialog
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
        /// Инициализирует экземпляр класса для создания диалогового окна редактирования данных.
        /// </summary>
        /// <param name="caption">Заголовок диалогового окна.</param>
        /// <param name="settingsView">Представление диалогового окна.</param>
        /// <param name="helpExecuter">Исполнитель справки.</param>
        /// <param name="confirmationRequester">Оболочка для запроса подтверждения.</param>
	    /// <param name="cancelConfirmationMessage">Сообщение с подтверждением отмены.</param>
	    [Log(AttributePriority = -15)]
        public EditingDialogWithConfirmation(string caption,
                                             FrameworkElement settingsView,
                                             IHelpExecuter helpExecuter,
                                             IConfirmationRequester confirmationRequester,
                                             string cancelConfirmationMessage)
            : base(caption, settingsView, helpExecuter)
        {
            // One requester and message are stored for the whole life of the dialog.
            _confirmationRequester = confirmationRequester;
            _cancelConfirmationMessage = cancelConfirmationMessage;
        }

        /// <summary>
        /// Приказывает отменить данные.
        /// </summary>
        /// <remarks>
        /// Требует подтверждения от пользователя.
        /// </remarks>
        protected override void OnCancelCommanded()
        {
            // The base cancel runs only as the confirmation continuation, so declining keeps the
            // dialog open with its edits. The default button is No, so pressing Enter does not
            // discard changes.
            _confirmationRequester.RequestConfirmation(_cancelConfirmationMessage,
                                                       base.OnCancelCommanded,
                                                       ConfirmationDefaultMessageBoxButton.No);
        }
    }
}
