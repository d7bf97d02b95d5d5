using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Scanning.Dlp.Incidents;
using Enterprise.Ui.Mmc.FileStorage;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.FileStorage;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Renvilia.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// The details of a mail DLP incident of the product: the common ones, the message's sender, recipients and
    /// subject, the record of the incident's creation, and its text for the clipboard.
    /// </summary>
    public sealed class RenviliaDlpIncidentDetailsViewModel : DlpIncidentDetailsViewModelBase<DlpIncident, RenviliaDlpIncidentViewModel>
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly IComponentLogger _logger;

        public RenviliaDlpIncidentDetailsViewModel(
            IDlpIncidentsUpdater incidentsUpdater,
            int incidentMetadataId,
            DlpIncidentsAsyncPageableViewModel<RenviliaDlpIncidentViewModel, DlpIncident> pageableViewModel,
            IStorageFileSaver incidentsFileSaver,
            IResourceProvider resourceProvider,
            IHelpExecuter helpExecuter,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IDlpDetectionContextPartsExtractor dlpDetectionContextPartsExtractor,
            IConfirmationRequester confirmationRequester,
            IUserNotifier userNotifier,
            IDataEditDialogPresenter dataEditDialogPresenter,
            IComponentLogger logger)
            : base(incidentsUpdater, incidentMetadataId, pageableViewModel, incidentsFileSaver, resourceProvider, helpExecuter,
                asyncOperationPerformer, dlpDetectionContextPartsExtractor, confirmationRequester, userNotifier, dataEditDialogPresenter)
        {
            _resourceProvider = resourceProvider;
            _logger = logger;
        }

        /// <summary>
        /// The first entry of the incident's history: when it was detected and by which policy.
        /// </summary>
        public override string IncidentCreationHistoryRecord
        {
            get
            {
                return _resourceProvider.GetString_DlpIncidentDetails_CreationHistoryRecord(
                    CurrentDlpIncidentViewModel.FormattedDetectionTime, CurrentDlpIncidentViewModel.PolicyDescription);
            }
        }

        public string Sender
        {
            get { return CurrentDlpIncidentViewModel.SenderName; }
        }

        public string Recipients
        {
            get { return CurrentDlpIncidentViewModel.ToAddresses; }
        }

        public string Subject
        {
            get { return CurrentDlpIncidentViewModel.Subject; }
        }

        /// <summary>
        /// An incident's object holds the data that the policy protects, so each saving of it is logged.
        /// </summary>
        protected override void OnFileSaving(RenviliaDlpIncidentViewModel incident)
        {
            _logger.Write(EventSeverity.Information, string.Format("The object attached to the DLP incident {0} is being saved ({1}).",
                incident.IncidentDisplayId, incident.Model.FileName));
        }

        /// <summary>
        /// The text builder takes its colours from WPF's resources, so it is made only when the text is asked for.
        /// </summary>
        protected override DlpIncidentText GetDlpIncidentTextPresentation()
        {
            return new RenviliaDlpIncidentTextBuilder(_resourceProvider).GetText(this);
        }
    }
}
