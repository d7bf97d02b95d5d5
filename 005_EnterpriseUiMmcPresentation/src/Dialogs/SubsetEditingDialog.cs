using System;
using System.Windows;
using System.Windows.Forms;
using Enterprise.Configuration.Editing;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// An editing dialog over settings that take part in the edit: it begins their edit when it opens, ends it
    /// on an OK that their check passes (otherwise it stays open and shows what is wrong), and cancels it when
    /// it closes otherwise.
    /// </summary>
    public class SubsetEditingDialog : EditingDialog
    {
        private readonly ISubsetEditableObject _subsetEditableObject;

        public SubsetEditingDialog(string caption, FrameworkElement settingsView, ISubsetEditableObject subsetEditableObject,
            IHelpExecuter helpExecuter, Func<bool> okCommandCanExecute)
            : base(caption, settingsView, helpExecuter)
        {
            _subsetEditableObject = subsetEditableObject;
            OkCommandCanExecute = okCommandCanExecute;
        }

        protected override void OnLoad(EventArgs e)
        {
            _subsetEditableObject.BeginEdit();
            base.OnLoad(e);
        }

        protected override void OnOkCommanded()
        {
            ValidationResult validationResult = _subsetEditableObject.Validate();
            SetValidationErrorMessage(validationResult.ErrorText);
            if (!validationResult.IsValid)
            {
                return;
            }

            _subsetEditableObject.EndEdit();
            base.OnOkCommanded();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                _subsetEditableObject.CancelEdit();
            }

            base.OnFormClosed(e);
        }
    }
}
