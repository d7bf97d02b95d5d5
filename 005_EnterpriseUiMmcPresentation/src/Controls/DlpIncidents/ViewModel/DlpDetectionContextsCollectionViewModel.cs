using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Модель представления для коллекции контекстов обнаружения дектектов.
    /// </summary>
    public sealed class DlpDetectionContextsCollectionViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept as the array passed in; callers that change it afterwards change what this view
        /// model shows.
        /// </summary>
        private DlpDetectionContextViewModel[] _detectionContexts;
        /// <summary>
        /// Set when the incident had more detection contexts than were stored, so the view can warn
        /// that the list is partial.
        /// </summary>
        private bool _notAllDetectionContextsAreStored;

        /// <summary>
        /// Создает модель представления для коллекции контекстов обнаружения детектов.
        /// </summary>
        /// <param name="detectionContexts">Контексты обнаружения детектов.</param>
        /// <param name="notAllDetectionContextsAreStored">Не все контексты обнаружения сохранены.</param>
        public DlpDetectionContextsCollectionViewModel(
            [NotNull] DlpDetectionContextViewModel[] detectionContexts,
            bool notAllDetectionContextsAreStored)
        {
            // Must not be null; the NotNull contract rejects a null array, while an empty array is
            // allowed and shows no contexts.
            DetectionContexts = detectionContexts;
            NotAllDetectionContextsAreStored = notAllDetectionContextsAreStored;
        }

        /// <summary>
        /// Возвращает модели предстравлений для контекстов обнаружения детектов.
        /// </summary>
        [NotNull]
        public DlpDetectionContextViewModel[] DetectionContexts
        {
            // Private setters make both properties fixed after construction, so no change
            // notification is raised for them.
            get { return _detectionContexts; }
            private set { _detectionContexts = value; }
        }

        /// <summary>
        /// Возвращает значение указывающее, что не все контексты обнаружения сохранены.
        /// </summary>
        public bool NotAllDetectionContextsAreStored
        {
            get { return _notAllDetectionContextsAreStored; }
            private set { _notAllDetectionContextsAreStored = value; }
        }
    }
}
