/*
 * Displays reports for the console. TryPresentReport fetches a report in the background and then
 * shows it or an error; PresentReport puts the report's HTML body into a browser control inside a
 * modal window. Fetching and display are split: the async performer runs the fetch under a loading
 * message, and the window is built only by the continuation the fetch returns.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Statistics;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Presenters
{
    /// <summary>
    /// Shows a report's HTML in a window over the console, titled with the report's name and creation time.
    /// </summary>
    public sealed class ReportPresenter : IReportPresenter
    {
        private readonly IDialogPresenter _dialogPresenter;
        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
        private readonly IUserNotifier _userNotifier;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly IResourceProvider _resourceProvider;

        public ReportPresenter(IDialogPresenter dialogPresenter, ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IUserNotifier userNotifier, ICurrentTimeProvider currentTimeProvider, IResourceProvider resourceProvider)
        {
            _dialogPresenter = dialogPresenter;
            _asyncOperationPerformer = asyncOperationPerformer;
            _userNotifier = userNotifier;
            _currentTimeProvider = currentTimeProvider;
            _resourceProvider = resourceProvider;
        }

        public void PresentReport(Report report, DateTime creationTime)
        {
            // The window has an 800 by 600 client area, is centred on its parent, stays out of the
            // taskbar and cannot be minimized. Its title formats creationTime with the current
            // culture's default date and time pattern.
            using (var window = new Form
            {
                Text = string.Format("{0} ({1})", report.Name, creationTime),
                StartPosition = FormStartPosition.CenterParent,
                ShowInTaskbar = false,
                MinimizeBox = false,
                ClientSize = new System.Drawing.Size(800, 600)
            })
            using (var browser = new WebBrowser { Dock = DockStyle.Fill, DocumentText = report.Body })
            {
                window.Controls.Add(browser);
                // Both using blocks dispose the window and the browser once ShowDialog returns.
                _dialogPresenter.ShowDialog(window);
            }
        }

        /// <summary>
        /// Gets the report in the background while the console shows that it is loading data; a failure to get it
        /// is shown as an error, with the server's own message when it sent one.
        /// </summary>
        public void TryPresentReport(Func<Report> getReport)
        {
            _asyncOperationPerformer.Execute(new AsyncOperation(
                _resourceProvider.GetString_Common_LoadingData(),
                tracker => ExceptionHandling.CriticalExceptionSafeHandle<Action>(
                    () =>
                    {
                        // The creation time is read only after the report has arrived, so it
                        // reflects when the fetch finished.
                        Report report = getReport();
                        DateTime creationTime = _currentTimeProvider.GetCurrentLocalTime();
                        // Nothing is shown here: the lambda returns the action to run next, and
                        // the error handler likewise returns an action that shows the message.
                        return () => PresentReport(report, creationTime);
                    },
                    exception => () => _userNotifier.ShowError(GetMessage(exception)))));
        }

        private static string GetMessage(Exception exception)
        {
            var humanReadableFault = exception as FaultException<HumanReadableException>;
            return humanReadableFault != null ? humanReadableFault.Detail.Message : exception.Message;
        }
    }
}
