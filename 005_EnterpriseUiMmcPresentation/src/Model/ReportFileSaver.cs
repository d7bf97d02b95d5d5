/*
 * Writes one or more statistics reports to disk as text files after the user picks where they go.
 * Save sends a single report to a file-path dialog and several reports to a folder picker. Either
 * way, the chosen location arrives in a callback that starts a tracked background operation.
 * Inside that operation each report body is fetched by id and written with the configured
 * encoding. Invoke turns service faults and blocked-file errors into a deferred error
 * notification, which it returns as the operation's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Common.IO;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Model
{
    public sealed class ReportFileSaver
    {
        private readonly ReportFileSaverParameters _parameters;

        public ReportFileSaver(ReportFileSaverParameters reportFileSaverParameters)
        {
            _parameters = reportFileSaverParameters;
        }

        public void Save(IEnumerable<IReport> readyReports)
        {
			// An empty sequence is rejected before any dialog opens. The sequence is enumerated up
			// to three times here, so a lazy source is evaluated each time.
			Guard.CheckTrue(readyReports.Any(), "reports");

            // Count() walks the sequence again, and only exactly one report takes the single-file
            // dialog path, so two reports already go through the folder picker.
            if (readyReports.Count() == 1)
            {
                SaveSingle(readyReports.Single());
            }
            else
            {
                SaveMany(readyReports);
            }
        }

        private void SaveReportToFile(string reportFilePath, string reportBody)
        {
            File.WriteAllText(reportFilePath, reportBody, _parameters.ReportFileEncoding);
        }

        private void SaveSingle(IReport report)
        {
            // The suggested name is the timestamped report name plus the extension, and the filter
            // is built as "{0}|*{1}", so a message "Reports" with extension ".csv" gives
            // "Reports|*.csv". The body is fetched only after the user has chosen a path.
            _parameters.SaveFilePathRequester.RequestFilePath(
                ReportFileNameBuilder.BuildFileName(CreateReportName(report), _parameters.ReportFileExtension),
                String.Format("{0}|*{1}", _parameters.FileDialogReportFilterMessage, _parameters.ReportFileExtension),
                fileName => _parameters.AsyncOperationPerformer.Execute(new AsyncOperation(
                    _parameters.ResourceProvider.GetString_Reports_Saving(),
                    operationTracker => Invoke(
                        () => SaveReportToFile(
                            fileName,
                            _parameters.ReportDataProvider.GetReportBody(report.Id))))
                    { CancellationMode = OperationCancellationMode.Immediate }));
        }

        private void SaveMany(IEnumerable<IReport> reports)
        {
            _parameters.UserFolderRequester.RequestFolder(
                directoryName => _parameters.AsyncOperationPerformer.Execute(new AsyncOperation(
                    _parameters.ResourceProvider.GetString_Reports_Saving(),
                    tracker => Invoke(() =>
                    {
                        // Reports are enumerated again here, and any exception ends the loop, so
                        // files already written stay on disk and the remaining reports are
                        // skipped.
                        foreach (IReport report in reports)
                        {
                            SaveReportToFile(
                                directoryName.GetUniqueFileName(CreateReportName(report), _parameters.ReportFileExtension),
                                _parameters.ReportDataProvider.GetReportBody(report.Id));

                            // TotalWork is set from the same sequence, so three reports move
                            // progress to 1/3, 2/3, then 3/3.
                            ++tracker.WorkProcessed;
                        }
                    }))
                    {
                        TotalWork = reports.Count(),
                        CancellationMode = OperationCancellationMode.Immediate
                    }), true);
        }

        private Action Invoke(Action action)
        {
            // This stays DoNothing on success, so the operation returns a no-op; the blocked-file
            // handler replaces it with the error action.
            Action continuation = Actions.DoNothing;
            try
            {
                action.SafeHandleFileBlockedError(exception => continuation = SavingCanceledAction(exception.Message));
            }
            catch (FaultException<HumanReadableException> exception)
            {
                // Only the fault detail's message reaches the user, and exception types other than
                // this fault propagate out of Invoke.
                return SavingCanceledAction(exception.Detail.Message);
            }

            return continuation;
        }

        private Action SavingCanceledAction(string message)
        {
            // The error dialog appears only when the returned action is invoked, not when it is
            // built.
            return () => _parameters.UserNotifier.ShowError(_parameters.ResourceProvider.GetString_Reports_SavingError(message));
        }

        private string CreateReportName(IReport report)
        {
            return ReportFileNameBuilder.BuildReportNameWithTimeStamp(
                report.ReportName,
                _parameters.CurrentTimeProvider.ToLocalTime(report.UtcCreationDate),
                _parameters.FormatProvider);
        }
    }
}
