/*
 * Builds a server's licensing screen node around two view models that share one set of licensing
 * UI services. A single status action reads the server's licensing status and hands it to both
 * view models. The same action serves three callers: the services, the refresh action, and every
 * creation of the view.
 */
using Enterprise.Common;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Controls.Licensing.View;
using Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the licence keys: the DLP keys beside the main product's, with the server's
        /// licensing status, shown again after each key operation.
        /// </summary>
        private ScopeNode CreateLicensingNode(ServerConnection connection)
        {
            // Both are declared as null first so the status action can capture them before they
            // exist. The action must not run until both view models have been assigned below.
            ProductLicensingViewModel productLicensing = null;
            DlpLicensingViewModel dlpLicensing = null;
            System.Action showLicensingStatus = () =>
            {
                // The read happens on the thread that calls the action, which is a pool thread for
                // loads. Only the view model updates are queued to the UI job executer.
                LicensingStatusInfo status = connection.Provider.GetService<ILicensingStatusProvider>().GetLicensingStatusInfo();
                _uiJobExecuter.Add(() =>
                {
                    productLicensing.UpdateLicensingStatus(status);
                    dlpLicensing.UpdateLicensingStatus(status);
                });
            };
            var licensingUiServices = new LicensingUiServices(connection.Provider, _openFilePathRequester, _commonUiServices.ConfirmationRequester,
                _commonUiServices.UserNotifier, _commonUiServices.TrackableAsyncOperationPerformer, _resourceProvider, showLicensingStatus);
            // The DLP view model takes the product view model as an argument, so the product one
            // must be made first. The DLP one becomes the screen's data context.
            productLicensing = new ProductLicensingViewModel(_resourceProvider, Actions.DoNothing, licensingUiServices);
            dlpLicensing = new DlpLicensingViewModel(_resourceProvider, Actions.DoNothing, licensingUiServices, productLicensing);
            System.Action refresh = () => LoadInBackground(showLicensingStatus);
            return CreateScreenNode(_resourceProvider.GetString_SnapIn_LicensingNodeName(), dlpLicensing,
                host =>
                {
                    // Every time the view is built, a background load starts, so an opened screen
                    // asks the server for its status again.
                    refresh();
                    return new LicensingView { DataContext = dlpLicensing };
                },
                CreateRefreshAction(refresh));
        }
    }
}
