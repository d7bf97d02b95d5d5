using System.Drawing;
using System.Windows.Forms;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// A message box that the console shows through its dialog presenter, so that it stays over the console's
    /// window: the message beside its icon, above an OK button or the Yes and No buttons of a question.
    /// </summary>
    public sealed class MessageDialog : Form
    {
        private readonly FlowLayoutPanel _buttonsPanel = new FlowLayoutPanel
        {
            AutoSize = true,
            FlowDirection = FlowDirection.RightToLeft,
            Anchor = AnchorStyles.Right,
            WrapContents = false
        };

        /// <summary>
        /// A message with an OK button.
        /// </summary>
        public MessageDialog(string caption, string message, Icon icon)
        {
            Arrange(caption, message, icon);
            Button okButton = AddButton(ResourceProvider.Default.GetString_Common_Ok(), DialogResult.OK);
            AcceptButton = okButton;
            CancelButton = okButton;
        }

        /// <summary>
        /// A question with Yes and No buttons, answered Yes with <see cref="DialogResult.Yes"/>; Enter presses the
        /// default button and Esc answers No.
        /// </summary>
        public MessageDialog(string caption, string question, bool isYesDefault)
        {
            Arrange(caption, question, SystemIcons.Question);
            // The panel lays its buttons out from the right, so No is added first to stand last.
            Button noButton = AddButton(ResourceProvider.Default.GetString_Common_No(), DialogResult.No);
            Button yesButton = AddButton(ResourceProvider.Default.GetString_Common_Yes(), DialogResult.Yes);
            AcceptButton = isYesDefault ? yesButton : noButton;
            CancelButton = noButton;
            ActiveControl = isYesDefault ? yesButton : noButton;
        }

        private void Arrange(string caption, string message, Icon icon)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2, Dock = DockStyle.Fill };
            layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 12, 12) }, 0, 0);
            layout.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(0, 8, 0, 16) }, 1, 0);
            layout.Controls.Add(_buttonsPanel, 0, 1);
            layout.SetColumnSpan(_buttonsPanel, 2);
            Controls.Add(layout);
        }

        private Button AddButton(string text, DialogResult dialogResult)
        {
            var button = new Button { Text = text, DialogResult = dialogResult };
            _buttonsPanel.Controls.Add(button);
            return button;
        }
    }
}
