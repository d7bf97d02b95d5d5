using System.Windows.Forms;
using System.Windows.Input;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using PostSharp.Laos;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Модель представления для редактирования данных с запросом подтверждения при
    /// выполнении команды отмены действия.
    /// </summary>
    public class UserConfirmationRequiringForCancelViewModel : ICancelableViewModel
    {
        /// <summary>
        /// Команда отмены изменения данных.
        /// </summary>
        private readonly ICommand _cancelCommand;

        /// <summary>
        /// Закрыватель диалога.
        /// </summary>
        private readonly IDialogCloser _closer;

        /// <summary>
        /// Инициализирует экземпляр класса для редактирования данных.
        /// </summary>
        /// <param name="closer">Закрыватель диалога.</param>
        [Log(AttributePriority = -15)]
        public UserConfirmationRequiringForCancelViewModel(IDialogCloser closer)
        {
            _closer = closer;
            // Cancel only closes the dialog with a Cancel result; no confirmation is requested
            // here.
            _cancelCommand = new CommandSkeleton(() => _closer.CloseWithResult(DialogResult.Cancel));
        }

        /// <summary>
        /// Возвращает команду отмены данных.
        /// </summary>
        /// <value>Команда отмены данных.</value>
        [Log(AttributePriority = -14)]
        public ICommand CancelCommand
        {
            // The same command instance is always returned, so bindings keep a stable reference.
            get { return _cancelCommand; }
        }
    }
}
