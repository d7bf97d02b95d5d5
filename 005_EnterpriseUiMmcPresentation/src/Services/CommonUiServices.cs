/*
 * Bundles the console's shared services into one object that is passed around as
 * ICommonUiServices. The constructor stores each of its eleven arguments in the property for the
 * same role. Because the setters are private, the constructor is the only place any of them is
 * assigned, so every reader sees the same instances for the object's whole life.
 */
using Enterprise.Common;
using Enterprise.Common.Ui;
using Enterprise.Configuration;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Presenters;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Services
{
    /// <summary>
    /// The console's shared services, as they were given to it.
    /// </summary>
    public sealed class CommonUiServices : ICommonUiServices
    {
        public CommonUiServices(
            CommonServices commonServices,
            IObjectCreator objectCreator,
            ITrackableAsyncOperationPerformer trackableAsyncOperationPerformer,
            IReportPresenter reportPresenter,
            IAdObjectPicker adObjectPicker,
            IUserNotifier userNotifier,
            IConfirmationRequester confirmationRequester,
            IFilePathRequester saveFilePathRequester,
            IUserFolderRequester userFolderRequester,
            IHelpExecuter helpExecuter,
            IDialogPresenter dialogPresenter)
        {
            // Each argument is stored as given, with no null check, so a null service shows up
            // only when a caller reads its property and uses it.
            CommonServices = commonServices;
            ObjectCreator = objectCreator;
            TrackableAsyncOperationPerformer = trackableAsyncOperationPerformer;
            ReportPresenter = reportPresenter;
            AdObjectPicker = adObjectPicker;
            UserNotifier = userNotifier;
            ConfirmationRequester = confirmationRequester;
            // The IFilePathRequester argument is exposed under the name SaveFilePathRequester; no
            // other file path requester is held here.
            SaveFilePathRequester = saveFilePathRequester;
            UserFolderRequester = userFolderRequester;
            HelpExecuter = helpExecuter;
            DialogPresenter = dialogPresenter;
        }

        /// <summary>
        /// CommonServices is held by its concrete type, not by an interface as every other service
        /// here is.
        /// </summary>
        public CommonServices CommonServices { get; private set; }

        public IObjectCreator ObjectCreator { get; private set; }

        public ITrackableAsyncOperationPerformer TrackableAsyncOperationPerformer { get; private set; }

        public IReportPresenter ReportPresenter { get; private set; }

        public IAdObjectPicker AdObjectPicker { get; private set; }

        public IUserNotifier UserNotifier { get; private set; }

        public IConfirmationRequester ConfirmationRequester { get; private set; }

        public IFilePathRequester SaveFilePathRequester { get; private set; }

        public IUserFolderRequester UserFolderRequester { get; private set; }

        public IHelpExecuter HelpExecuter { get; private set; }

        public IDialogPresenter DialogPresenter { get; private set; }
    }
}
