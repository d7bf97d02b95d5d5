/*
 * Builds the main product's two key rows, whose change and remove commands pass straight to the
 * licensing services, and allows the additional key to be changed only while the active key
 * exists; the base class re-reads that rule after each status update.
 */
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel
{
    /// <summary>
    /// The main product's licence keys, its active key and its additional one.
    /// </summary>
    public sealed class ProductLicensingViewModel : LicensingViewModelBase
    {
        public ProductLicensingViewModel(IResourceProvider resourceProvider, System.Action notifyLicenseUpdated, ILicensingUiServices licensingUiServices)
            : base(resourceProvider, notifyLicenseUpdated, licensingUiServices)
        {
            // The commands read LicensingUiServices only when run, and the base constructor has
            // set it before this body runs.
            ActiveLicense = new LicenseViewModel(resourceProvider.GetString_Licensing_FirstKey(),
                new CommandSkeleton(() => LicensingUiServices.ChangeActiveLicense()),
                new CommandSkeleton(() => LicensingUiServices.RemoveActiveKey()),
                resourceProvider);
            AdditionalLicense = new LicenseViewModel(resourceProvider.GetString_Licensing_AdditionalKey(),
                new CommandSkeleton(() => LicensingUiServices.ChangeAdditionalKey()),
                new CommandSkeleton(() => LicensingUiServices.RemoveAdditionalKey()),
                resourceProvider);
        }

        /// <summary>
        /// An additional key is added to an active one only.
        /// </summary>
        protected override bool CanAddOrChangeAdditionalKey
        {
            // The base class raises IsAdditionalKeyChangeable after setting both keys, so the view
            // re-reads this against the new active key.
            get { return ActiveLicense.IsExists; }
        }
    }
}
