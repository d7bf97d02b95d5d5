using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Common.Threading;
using PostSharp.Laos;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Представляет методы-расширения класса <see cref="ISettingsDialogPresenter" />.
    /// </summary>
    public static class SettingsDialogPresenterExtensions
    {
        /// <summary>
        /// Редактирует данные в неблокирующем диалоге установок.
        /// </summary>
        /// <typeparam name="TViewModel">Тип модели представления.</typeparam>
        /// <param name="dialogPresenter">Отображающий диалоги объект.</param>
        /// <param name="editDialogCaption">Заголовок диалога для редактирования.</param>
        /// <param name="viewModel">Отображающая модель.</param>
        /// <param name="processChanges">Процедура, выполняемая после редактирования.</param>
        [Log(AttributePriority = -15)]
        public static void EditData<TViewModel>(this ISettingsDialogPresenter dialogPresenter,
            string editDialogCaption,
            TViewModel viewModel,
            System.Action<TViewModel> processChanges)
            where TViewModel : IValidable
        {
            // An empty queue is passed as the last argument of the full overload, so the shortcut
            // supplies nothing further through that queue.
            dialogPresenter.EditData(editDialogCaption, viewModel, processChanges, new EmptyQueue<EditingViewModel<TViewModel>>());
        }

        /// <summary>
        /// Редактирует сохраняемые данные в неблокирующем диалоге установок.
        /// </summary>
        /// <typeparam name="TModel">Тип модели данных.</typeparam>
        /// <typeparam name="TViewModel">Тип модели представления.</typeparam>
        /// <param name="dialogPresenter">Отображающий диалоги объект.</param>
        /// <param name="editDialogCaption">Заголовок диалога для редактирования.</param>
        /// <param name="loadData">Метод выгрузки данных.</param>
        /// <param name="saveData">Метод загрузки данных.</param>
        /// <param name="createViewModel">Метод создания модели представления.</param>
        /// <param name="validate">Метод проверки корректности данных.</param>
        /// <param name="processChanges">Метод обработки изменённых данных.</param>
        [Log(AttributePriority = -14)]
        public static void EditPersistedData<TModel, TViewModel>(
            this ISettingsDialogPresenter dialogPresenter,
            string editDialogCaption,
            System.Func<TModel> loadData,
            System.Action<TModel> saveData,
            System.Func<TModel, TViewModel> createViewModel,
            System.Func<TModel, Configuration.Validation.ValidationResult> validate,
            System.Func<System.Action> processChanges)
            where TViewModel : IValidable
        {
            // The second argument is an empty string, and an empty queue is passed last. Together
            // they make this overload the full call with no extra content.
            dialogPresenter.EditPersistedData<TModel, TViewModel>(
                editDialogCaption, string.Empty,
                loadData,
                saveData,
                createViewModel,
                validate,
                processChanges,
                new EmptyQueue<EditingViewModel<TViewModel>>());
        }
    }
}
