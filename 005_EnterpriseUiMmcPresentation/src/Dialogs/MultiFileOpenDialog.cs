using System;
using System.Windows.Forms;
using Enterprise.Ui.Mmc.InputServices;
using PostSharp.Laos;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Запрашивающий на открытие нескольких файлов по корректному пути.
    /// </summary>
    public sealed class MultiFileOpenDialog : IMultiFilePathRequester
    {
        /// <summary>
        /// The presenter shows the dialog; this lets callers control how and on which owner it is
        /// displayed.
        /// </summary>
        private readonly IDialogPresenter _dialogPresenter;

        /// <summary>
        /// Инициализирует экземпляр класса для отображения диалогов.
        /// </summary>
        /// <param name="dialogPresenter">Отображающий диалоги объект.</param>
        [Log(AttributePriority = -15)]
        public MultiFileOpenDialog(IDialogPresenter dialogPresenter)
        {
            _dialogPresenter = dialogPresenter;
        }

        /// <summary>
        /// Запрашивает пути до нескольких файлов.
        /// </summary>
        /// <param name="filePathProvidedContinuation">
        /// Процедура, вызываемая после получения пути до файла.
        /// </param>
        [Log(AttributePriority = -14)]
        public void RequestPathsToMultipleFiles(Action<string[]> filePathProvidedContinuation)
        {
            // An empty start folder and an empty filter are passed, so the dialog opens with its
            // default location and shows all file types.
            RequestPathsToMultipleFiles(string.Empty, string.Empty, filePathProvidedContinuation);
        }

        /// <summary>
        /// Запрашивает пути до нескольких файлов с указанием фильтра и
        /// предлагаемого пути до файла.
        /// </summary>
        /// <param name="pathSuggestion">Предлагаемый путь до файла.</param>
        /// <param name="filter">Фильтр типов файлов.</param>
        /// <param name="filePathProvidedContinuation">
        /// Процедура, вызываемая после получения пути до файла.
        /// </param>
        private void RequestPathsToMultipleFiles(string pathSuggestion, 
                                                 string filter, 
                                                 Action<string[]> filePathProvidedContinuation)
        {
            // The dialog is disposed right after the result is read. The continuation gets the
            // file names array, not the dialog.
            using (var dialog = CreateDialog(pathSuggestion, filter))
            {
                // The continuation runs only on OK. On cancel or close, nothing is called.
                if (_dialogPresenter.ShowDialog(dialog) == DialogResult.OK)
                    filePathProvidedContinuation(dialog.FileNames);
            }
        }

        /// <summary>
        /// Создает диалог.
        /// </summary>
        /// <param name="pathSuggestion">Предлагаемый путь до файла.</param>
        /// <param name="filter">Фильтр типов файлов.</param>
        /// <returns>Возвращает диалог.</returns>
        private OpenFileDialog CreateDialog(string pathSuggestion, string filter)
        {
            // RestoreDirectory makes the process working directory return to its previous value
            // after browsing. CheckFileExists rejects names of files that do not exist.
            return new OpenFileDialog
                   {
                       InitialDirectory = pathSuggestion,
                       RestoreDirectory = true,
                       CheckFileExists = true,
                       Filter = filter,
                       Multiselect = true
                   };
        }
    }
}
