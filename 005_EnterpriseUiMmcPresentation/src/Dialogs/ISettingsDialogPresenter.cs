using System;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Shows the settings dialogs in which data is edited, and puts each dialog shown into the given queue.
    /// </summary>
    public interface ISettingsDialogPresenter
    {
        /// <summary>
        /// Edits the view model in a dialog; <paramref name="processChanges"/> runs with it after OK.
        /// </summary>
        void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
            IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
            where TViewModel : IValidable;

        /// <summary>
        /// Loads the data in the background, edits it in a dialog through the view model made of it, checks and
        /// saves it on OK, and then runs the action that <paramref name="processChanges"/> gives.
        /// </summary>
        void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
            Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
            Func<Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
            where TViewModel : IValidable;
    }
}
