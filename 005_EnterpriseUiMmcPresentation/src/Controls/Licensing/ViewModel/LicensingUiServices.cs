/*
 * Four public operations map onto two flows: InstallKey for the active or reserve key and
 * RemoveKey for either key. Each flow first asks the user for a key file path or for a
 * confirmation. Only inside that callback is an AsyncOperation queued on the trackable performer,
 * with a saving-data caption. The operation fetches the licensing facade from the server services,
 * installs or revokes the key, and refreshes the status. It then returns an Action for the
 * performer: either an error message or nothing.
 */
using System;
using System.IO;
using Enterprise.Common.Localizing;
using Enterprise.Common.Services;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel
{
    /// <summary>
    /// The console's licence operations over a server's licensing: a key to install is read from the file that the
    /// user picks, a key is removed once the user confirms; the server installs or removes it, and afterwards the
    /// licensing status is shown again. The server's refusal of a key is shown with its status code.
    /// </summary>
    public sealed class LicensingUiServices : ILicensingUiServices
    {
        private readonly IProvider _serverServices;
        private readonly IFilePathRequester _keyFileRequester;
        private readonly IConfirmationRequester _confirmationRequester;
        private readonly IUserNotifier _userNotifier;
        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Called after every install or removal that does not throw, whether or not the server
        /// accepted the key.
        /// </summary>
        private readonly Action _refreshLicensingStatus;

        public LicensingUiServices(IProvider serverServices, IFilePathRequester keyFileRequester, IConfirmationRequester confirmationRequester,
            IUserNotifier userNotifier, ITrackableAsyncOperationPerformer asyncOperationPerformer, IResourceProvider resourceProvider,
            Action refreshLicensingStatus)
        {
            _serverServices = serverServices;
            _keyFileRequester = keyFileRequester;
            _confirmationRequester = confirmationRequester;
            _userNotifier = userNotifier;
            _asyncOperationPerformer = asyncOperationPerformer;
            _resourceProvider = resourceProvider;
            _refreshLicensingStatus = refreshLicensingStatus;
        }

        public void ChangeActiveLicense()
        {
            InstallKey(licensing => licensing.InstallActiveKey);
        }

        public void RemoveActiveKey()
        {
            RemoveKey(licensing => licensing.RevokeActiveKey);
        }

        public void ChangeAdditionalKey()
        {
            InstallKey(licensing => licensing.InstallReserveKey);
        }

        public void RemoveAdditionalKey()
        {
            RemoveKey(licensing => licensing.RevokeReserveKey);
        }

        /// <summary>
        /// getInstall picks the facade method, for example licensing =&gt;
        /// licensing.InstallActiveKey. The result is a delegate that takes all the bytes of the key
        /// file.
        /// </summary>
        private void InstallKey(Func<ILicensingPdkFacade, Func<byte[], LicenseOperationResult>> getInstall)
        {
            _keyFileRequester.RequestFilePath(string.Empty, _resourceProvider.GetString_Licensing_KeyFileFilter(), keyFile =>
                _asyncOperationPerformer.Execute(new AsyncOperation(_resourceProvider.GetString_Common_SavingData(), tracker =>
                {
                    // The facade is fetched first, then the whole file is read, and only then is
                    // the key installed. A read failure therefore throws before the key is
                    // installed and before the status is refreshed.
                    LicenseOperationResult result = getInstall(_serverServices.GetService<ILicensingPdkFacade>())(File.ReadAllBytes(keyFile));
                    _refreshLicensingStatus();
                    // Only OperationFail produces an error, which shows the text of StatusCode.
                    // Every other status returns an empty action.
                    return result.Status == LicenseOperationStatus.OperationFail
                        ? () => _userNotifier.ShowError(_resourceProvider.GetString_Licensing_KeyNotInstalled(result.StatusCode.ToString()))
                        : (Action)(() => { });
                })));
        }

        /// <summary>
        /// Same shape as InstallKey, but the facade method takes no key and returns nothing, so
        /// there is no result to check.
        /// </summary>
        private void RemoveKey(Func<ILicensingPdkFacade, Action> getRemove)
        {
            // The dialog's default button is No. The removal is queued only from the confirm
            // callback.
            _confirmationRequester.RequestConfirmation(_resourceProvider.GetString_Licensing_RemoveKeyQuestion(), () =>
                _asyncOperationPerformer.Execute(new AsyncOperation(_resourceProvider.GetString_Common_SavingData(), tracker =>
                {
                    getRemove(_serverServices.GetService<ILicensingPdkFacade>())();
                    _refreshLicensingStatus();
                    return () => { };
                })), ConfirmationDefaultMessageBoxButton.No);
        }
    }
}
