using System;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Презентер деталей DLP-инцидента.
    /// </summary>
    /// <typeparam name="TIncidentViewModel">
    ///     Тип модели представления для инцидентов.
    /// </typeparam>
    /// <typeparam name="TDlpIncident">Тип DLP-инцидента.</typeparam>
    /// <typeparam name="TIncidentDetailsViewModel">
    ///     Тип модели представления для деталей инцидента.
    /// </typeparam>
    public class DlpIncidentDetailsPresenter<TIncidentViewModel, TDlpIncident, TIncidentDetailsViewModel> :
        IDlpIncidentDetailsPresenter<TIncidentViewModel, TDlpIncident, TIncidentDetailsViewModel>

        where TIncidentViewModel : DlpIncidentViewModelBase<TDlpIncident>

        where TDlpIncident : DlpIncidentBase

        where TIncidentDetailsViewModel :
            DlpIncidentDetailsViewModelBase<TDlpIncident, TIncidentViewModel>
    {
        #region Поля

        /// <summary>
        /// Поставщик ресурсов.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// Метод формирующий модель представления для деталей инцидента.
        /// </summary>
        private readonly
            Func<TIncidentViewModel, TIncidentDetailsViewModel>
            _createIncidentDetailsViewModel;

        /// <summary>
        /// Метод формирующий представление для деталей инцидента.
        /// </summary>
        private readonly Func<TIncidentDetailsViewModel, System.Windows.FrameworkElement>
            _createIncidentDetailsView;

        /// <summary>
        /// Обработчик запроса справки.
        /// </summary>
        private readonly IHelpExecuter _helpExecuter;

        /// <summary>
        /// Презентер диалогов.
        /// </summary>
        private readonly IDialogPresenter _dialogPresenter;

        /// <summary>
        /// Очередь событий отображения диалогов.
        /// </summary>
        [NotNull]
        private readonly
            IBlockingQueue<EditingViewModel<TIncidentDetailsViewModel>>
            _dialogShowEvents;

        #endregion // Поля

        /// <summary>
        /// Создает экземпляр класса с заданными параметрами.
        /// </summary>
        /// <param name="resourceProvider">
        /// Поставщик ресурсов.
        /// </param>
        /// <param name="createIncidentDetailsViewModel">
        /// Метод формирующий модель представления для инцидента.
        /// </param>
        /// <param name="createIncidentDetailsView">
        /// Метод формирующий представление для инцидента.
        /// </param>
        /// <param name="helpExecuter">Исполнитель команды справки.</param>
        /// <param name="dialogPresenter">Презентер диалогов.</param>
        /// <param name="dialogShowEvents">
        /// Очередь событий отображения диалогов.
        /// </param>     
        public DlpIncidentDetailsPresenter(
            [NotNull] IResourceProvider resourceProvider,
            [NotNull] Func<TIncidentViewModel, TIncidentDetailsViewModel>
                          createIncidentDetailsViewModel,
            [NotNull] Func<TIncidentDetailsViewModel, System.Windows.FrameworkElement>
                          createIncidentDetailsView,
            [NotNull] IHelpExecuter helpExecuter,
            [NotNull] IDialogPresenter dialogPresenter,
            [NotNull] IBlockingQueue<EditingViewModel<TIncidentDetailsViewModel>>
                          dialogShowEvents)
        {
            // Constructor arguments are marked NotNull, so each dependency is always present once
            // the object is built.
            _resourceProvider = resourceProvider;
            _createIncidentDetailsViewModel = createIncidentDetailsViewModel;
            _createIncidentDetailsView = createIncidentDetailsView;
            _helpExecuter = helpExecuter;
            _dialogPresenter = dialogPresenter;
            // Consumers read dialog show events from this queue; a blocking queue lets them wait
            // for the next dialog.
            _dialogShowEvents = dialogShowEvents;
        }

        #region Методы

        /// <summary>
        /// Показывает детали DLP-инцидента.
        /// </summary>
        /// <param name="incidentViewModel">Отображаемая модель.</param>
        public void ShowDlpIncidentDetails(TIncidentViewModel incidentViewModel)
        {
            // The dialog is disposed when ShowDialog returns, whether the user confirms, cancels
            // or an exception is thrown.
            using (DlpIncidentDetailsEditingDialog<TDlpIncident, TIncidentViewModel>
                       dialog = CreateDialog(incidentViewModel))
            {
                // ShowDialog is modal here: disposal happens right after it returns, so it must
                // not return before the dialog is closed.
                _dialogPresenter.ShowDialog(dialog);
            }
        }

        /// <summary>
        /// Создает модель представления для деталей инцидента
        /// </summary>
        /// <param name="incidentViewModel">Отображаемый инцидент.</param>
        /// <returns>Модель представления для деталей инцидента.</returns>
        public TIncidentDetailsViewModel GetIncidentDetailsViewModel(
            TIncidentViewModel incidentViewModel)
        {
            // A new details view model is built on each call, so edits in one dialog are not
            // carried over to the next.
            TIncidentDetailsViewModel detailsViewModel =
                _createIncidentDetailsViewModel(incidentViewModel);

            return detailsViewModel;
        }

        /// <summary>
        /// Публикация события отображения модели представления деталей
        /// контекста DLP-инцидента.
        /// </summary>
        /// <param name="incidentViewModel">
        /// Модель представления деталей контекста DLP-инцидента.
        /// </param>
        /// <param name="dialog">Диалог детали контекста DLP-инцидента.</param>
        private void PublishDialogShownEvent(
            TIncidentDetailsViewModel incidentViewModel,
            EditingDialog dialog)
        {
            // The event pairs the details view model with the dialog's own view model, so
            // listeners can reach both before the dialog is shown.
            _dialogShowEvents.Enqueue(
                new EditingViewModel<TIncidentDetailsViewModel>(
                    incidentViewModel,
                    dialog.ViewModel));
        }

        /// <summary>
        /// Создает диалог с деталями DLP-инцидента.
        /// </summary>
        /// <param name="incidentViewModel">Отображаемая модель.</param>
        /// <returns>Диалог с деталями DLP-инцидента.</returns>
        private DlpIncidentDetailsEditingDialog<TDlpIncident, TIncidentViewModel>
            CreateDialog(TIncidentViewModel incidentViewModel)
        {
            // The same details view model must be passed to both the dialog and the view factory,
            // so validation and editing work on one object.
            TIncidentDetailsViewModel detailsViewModel =
                GetIncidentDetailsViewModel(incidentViewModel);

            var dialog = new DlpIncidentDetailsEditingDialog<TDlpIncident, TIncidentViewModel>(
                _resourceProvider,
                detailsViewModel,
                _createIncidentDetailsView(detailsViewModel),
                _helpExecuter);

            // Published before the dialog is returned and shown; if a listener depends on the
            // window already being visible, it must allow for this order.
            PublishDialogShownEvent(detailsViewModel, dialog);

            return dialog;
        }

        #endregion // Методы
    }
}
