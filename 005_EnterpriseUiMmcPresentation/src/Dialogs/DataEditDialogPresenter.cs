using System;
using System.Windows;
using System.Windows.Forms;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Edits view models in the modal dialogs that its factory creates, the view bound to the view model.
    /// </summary>
    public sealed class DataEditDialogPresenter : IDataEditDialogPresenter
    {
        private readonly IHelpExecuter _helpExecuter;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IEditingDialogFactory _editingDialogFactory;
        private readonly bool _isOkDefaultButton;

        /// <param name="isOkDefaultButton">Whether Enter presses OK in the dialogs.</param>
        public DataEditDialogPresenter(IHelpExecuter helpExecuter, IDialogPresenter dialogPresenter,
            IEditingDialogFactory editingDialogFactory, bool isOkDefaultButton)
        {
            _helpExecuter = helpExecuter;
            _dialogPresenter = dialogPresenter;
            _editingDialogFactory = editingDialogFactory;
            _isOkDefaultButton = isOkDefaultButton;
        }

        public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, FrameworkElement view,
            Action<TViewModel> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
            where TViewModel : IValidable
        {
            view.DataContext = viewModel;
            using (EditingDialog dialog = _editingDialogFactory.CreateEditingDialog(editDialogCaption, view, _helpExecuter))
            {
                dialog.IsOkDefaultButton = _isOkDefaultButton;
                var onceDoer = new OnceDoer();
                // Activated is raised again whenever the hosted WPF view gives the focus back, so the
                // queue gets the dialog once.
                dialog.Activated += delegate
                {
                    onceDoer.DoOnce(() => editStartedQueue.Enqueue(new EditingViewModel<TViewModel>(viewModel, dialog.ViewModel)));
                };

                if (_dialogPresenter.ShowDialog(dialog) == DialogResult.OK)
                {
                    processChanges(viewModel);
                }
            }
        }
    }
}
