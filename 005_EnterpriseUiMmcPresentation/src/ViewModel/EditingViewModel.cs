using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A dialog that has been shown for editing: the edited view model and the dialog's own view model, whose
    /// commands press its buttons.
    /// </summary>
    public sealed class EditingViewModel<T>
    {
        public EditingViewModel(T edited, EditingDialogViewModel dialog)
        {
            Edited = edited;
            Dialog = dialog;
        }

        public T Edited { get; private set; }

        public EditingDialogViewModel Dialog { get; private set; }
    }
}
