using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// A modal Windows Forms dialog that hosts a WPF view of the edited data above its OK and Cancel buttons and
    /// the text of what is wrong with the data; F1 shows the dialog's help.
    /// </summary>
    public class EditingDialog : Form
    {
        private readonly System.Windows.Forms.Label _validationErrorLabel;
        private readonly CommandSkeleton _okCommand;
        private readonly Button _okButton;

        public EditingDialog(string caption, FrameworkElement settingsView, IHelpExecuter helpExecuter)
        {
            _okCommand = new CommandSkeleton(OnOkCommanded, () => OkCommandCanExecute == null || OkCommandCanExecute());
            ViewModel = new EditingDialogViewModel(_okCommand, new CommandSkeleton(OnCancelCommanded));

            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(520, 420);

            var okButton = _okButton = new Button { Text = ResourceProvider.Default.GetString_Common_Ok(), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new System.Drawing.Point(340, 8) };
            okButton.Click += (sender, args) => ExecuteIfPossible(ViewModel.OkCommand);
            var cancelButton = new Button { Text = ResourceProvider.Default.GetString_Common_Cancel(), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new System.Drawing.Point(425, 8) };
            cancelButton.Click += (sender, args) => ExecuteIfPossible(ViewModel.CancelCommand);
            _okCommand.CanExecuteChanged += (sender, args) => okButton.Enabled = _okCommand.CanExecute(null);

            _validationErrorLabel = new System.Windows.Forms.Label { Dock = DockStyle.Bottom, AutoSize = true, ForeColor = Color.Red };
            var buttonsPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            buttonsPanel.Controls.Add(okButton);
            buttonsPanel.Controls.Add(cancelButton);

            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = settingsView });
            Controls.Add(_validationErrorLabel);
            Controls.Add(buttonsPanel);
            CancelButton = cancelButton;

            HelpRequested += (sender, args) =>
            {
                helpExecuter.ExecuteHelp();
                args.Handled = true;
            };
        }

        /// <summary>
        /// The commands of the dialog's buttons.
        /// </summary>
        public EditingDialogViewModel ViewModel { get; private set; }

        /// <summary>
        /// Whether Enter presses OK.
        /// </summary>
        public bool IsOkDefaultButton
        {
            set { AcceptButton = value ? _okButton : null; }
        }

        /// <summary>
        /// Whether OK may be pressed now; always, when not set.
        /// </summary>
        protected Func<bool> OkCommandCanExecute { get; set; }

        /// <summary>
        /// Closes the dialog with OK.
        /// </summary>
        protected virtual void OnOkCommanded()
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closes the dialog with Cancel.
        /// </summary>
        protected virtual void OnCancelCommanded()
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Shows what is wrong with the data; an empty message hides the text.
        /// </summary>
        protected void SetValidationErrorMessage(string message)
        {
            _validationErrorLabel.Text = message;
        }

        private static void ExecuteIfPossible(System.Windows.Input.ICommand command)
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
