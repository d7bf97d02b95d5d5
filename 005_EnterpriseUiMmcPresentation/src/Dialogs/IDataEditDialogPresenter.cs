using System;
using System.Windows;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Edits a view model in a dialog that shows the given view, and puts each dialog shown into the given queue.
    /// </summary>
    public interface IDataEditDialogPresenter
    {
        /// <summary>
        /// Shows the view over the view model in a modal dialog; <paramref name="processChanges"/> runs with the
        /// view model after OK.
        /// </summary>
        void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, FrameworkElement view,
            Action<TViewModel> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
            where TViewModel : IValidable;
    }
}
