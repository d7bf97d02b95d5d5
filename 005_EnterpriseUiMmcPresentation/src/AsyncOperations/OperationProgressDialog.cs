using System;
using System.Windows.Forms;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Shows the progress of a background operation: its stage and how much of its work is done, counted when it
    /// counts it, with a button that cancels it as its <see cref="OperationCancellationMode"/> says. It closes with
    /// OK when the operation is over, and with Cancel when the user left the operation before that.
    /// </summary>
    public sealed class OperationProgressDialog : Form
    {
        private readonly OperationTracker _tracker;
        private readonly OperationCancellationMode _cancellationMode;
        private readonly Label _stageLabel;
        private readonly ProgressBar _progressBar;
        private readonly Button _cancelButton;
        private readonly Timer _refreshTimer;
        private bool _isCompleted;
        private bool _isLeft;

        public OperationProgressDialog(string caption, OperationTracker tracker, OperationCancellationMode cancellationMode)
        {
            _tracker = tracker;
            _cancellationMode = cancellationMode;

            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 110);
            Padding = new Padding(12);

            _stageLabel = new Label { Dock = DockStyle.Top, Height = 36, AutoEllipsis = true };
            _progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 22 };
            _cancelButton = new Button { Text = ResourceProvider.Default.GetString_Common_Cancel() };
            _cancelButton.Click += (sender, args) => Cancel();
            var buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            buttonsPanel.Controls.Add(_cancelButton);

            Controls.Add(buttonsPanel);
            Controls.Add(_progressBar);
            Controls.Add(_stageLabel);
            CancelButton = _cancelButton;

            _refreshTimer = new Timer { Interval = 200 };
            _refreshTimer.Tick += (sender, args) => ShowProgress();
            ShowProgress();
            _refreshTimer.Start();
        }

        /// <summary>
        /// Closes the dialog with OK once the operation is over, unless the user has left it already.
        /// </summary>
        public void Complete()
        {
            if (IsDisposed)
            {
                return;
            }

            _isCompleted = true;
            _refreshTimer.Stop();
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window cancels as the button does; a stoppable operation keeps it open until it ends.
            if (!_isCompleted && !_isLeft)
            {
                Cancel();
                e.Cancel = !_isLeft;
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _refreshTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Asks the operation to stop; a stoppable one is waited for, any other is left at once.
        /// </summary>
        private void Cancel()
        {
            _tracker.Stop();
            if (_cancellationMode == OperationCancellationMode.Stoppable)
            {
                _cancelButton.Enabled = false;
                return;
            }

            _isLeft = true;
            DialogResult = DialogResult.Cancel;
        }

        private void ShowProgress()
        {
            _stageLabel.Text = _tracker.CurrentStageCaption;
            int totalWork = _tracker.TotalWork;
            if (totalWork <= 0)
            {
                _progressBar.Style = ProgressBarStyle.Marquee;
                return;
            }

            _progressBar.Style = ProgressBarStyle.Continuous;
            _progressBar.Maximum = totalWork;
            _progressBar.Value = Math.Max(0, Math.Min(_tracker.WorkProcessed, totalWork));
        }
    }
}
