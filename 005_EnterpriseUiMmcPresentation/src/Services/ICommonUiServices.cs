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
    /// The console's services that the screens share: dialogs, questions and notices to the user, long operations,
    /// the report window and the directory object picker.
    /// </summary>
    public interface ICommonUiServices
    {
        CommonServices CommonServices { get; }

        IObjectCreator ObjectCreator { get; }

        ITrackableAsyncOperationPerformer TrackableAsyncOperationPerformer { get; }

        IReportPresenter ReportPresenter { get; }

        IAdObjectPicker AdObjectPicker { get; }

        IUserNotifier UserNotifier { get; }

        IConfirmationRequester ConfirmationRequester { get; }

        IFilePathRequester SaveFilePathRequester { get; }

        IUserFolderRequester UserFolderRequester { get; }

        IHelpExecuter HelpExecuter { get; }

        IDialogPresenter DialogPresenter { get; }
    }
}
