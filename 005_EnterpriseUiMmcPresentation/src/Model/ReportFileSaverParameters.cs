/*
 * Immutable bundle of the services and settings that ReportFileSaver reads, each set once in the
 * constructor and exposed through a property with a private setter.
 */
using System;
using System.Text;

using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Model
{
    public sealed class ReportFileSaverParameters
    {
        /// <summary>
        /// No argument is checked, so a null is stored as given and fails only when the saver first
        /// uses that member.
        /// </summary>
        public ReportFileSaverParameters(
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IResourceProvider resourceProvider,
            IReportDataProvider reportDataProvider,
            IFilePathRequester saveFilePathRequester,
            IUserFolderRequester userFolderRequester,
            IUserNotifier userNotifier,
            ICurrentTimeProvider currentTimeProvider,
            IFormatProvider formatProvider,
            string fileDialogReportFilterMessage,
            string reportFileExtension,
            Encoding reportFileEncoding)
        {
            AsyncOperationPerformer = asyncOperationPerformer;
            ResourceProvider = resourceProvider;
            ReportDataProvider = reportDataProvider;
            SaveFilePathRequester = saveFilePathRequester;
            UserFolderRequester = userFolderRequester;
            UserNotifier = userNotifier;
            CurrentTimeProvider = currentTimeProvider;
            FormatProvider = formatProvider;
            FileDialogReportFilterMessage = fileDialogReportFilterMessage;
            ReportFileExtension = reportFileExtension;
            ReportFileEncoding = reportFileEncoding;
        }

        public ITrackableAsyncOperationPerformer AsyncOperationPerformer { get; private set; }

        public IResourceProvider ResourceProvider { get; private set; }

        public IReportDataProvider ReportDataProvider { get; private set; }

        /// <summary>
        /// Used only when exactly one report is saved; two or more reports go through
        /// UserFolderRequester instead.
        /// </summary>
        public IFilePathRequester SaveFilePathRequester { get; private set; }

        public IUserFolderRequester UserFolderRequester { get; private set; }

        public IUserNotifier UserNotifier { get; private set; }

        /// <summary>
        /// Converts each report's UTC creation date to local time before the date is stamped into
        /// the file name, where it is formatted with FormatProvider.
        /// </summary>
        public ICurrentTimeProvider CurrentTimeProvider { get; private set; }

        public IFormatProvider FormatProvider { get; private set; }

        public String FileDialogReportFilterMessage { get; private set; }

        /// <summary>
        /// Appended to generated file names and placed after "*" in the dialog filter, so with
        /// ".txt" both the names and the filter end in .txt.
        /// </summary>
        public String ReportFileExtension { get; private set; }

        /// <summary>
        /// Passed to File.WriteAllText for every report written.
        /// </summary>
        public Encoding ReportFileEncoding { get; private set; }
    }
}
