using Enterprise.Common.Dlp;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Модель представления для контекста обнаружения детекта.
    /// </summary>
    public sealed class DlpDetectionContextViewModel : ViewModelBase
    {
        /// <summary>
        /// The array is stored as passed, not copied.
        /// </summary>
        private DlpDetectionContextPart[] _detectionContextParts;

        /// <summary>
        /// Создает модель представления для контекста обнаружения детекта с заданными параметрами.
        /// </summary>
        /// <param name="detectionContextParts"> Части контекста обнаружения детекта. </param>
        public DlpDetectionContextViewModel([NotNull] DlpDetectionContextPart[] detectionContextParts)
        {
            // The NotNull contract rejects null; an empty array gives a context with no parts.
            DetectionContextParts = detectionContextParts;
        }

        /// <summary>
        /// Возвращает части контекста обнаружения детекта.
        /// </summary>
        [NotNull]
        public DlpDetectionContextPart[] DetectionContextParts
        {
            // There is no change notification; the parts are fixed once the view model is built.
            get { return _detectionContextParts; }

            private set { _detectionContextParts = value; }
        }
    }
}
