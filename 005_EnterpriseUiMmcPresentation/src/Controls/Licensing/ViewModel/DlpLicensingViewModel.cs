/*
 * Builds the view model for a DLP key pair on top of the shared licensing base behavior. The
 * constructor creates an active-key entry and an additional-key entry. Each entry's change and
 * remove commands call the matching licensing UI service when run. Adding or changing the
 * additional DLP key also depends on another licensing view model passed in.
 */
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel
{
    public sealed class DlpLicensingViewModel : LicensingViewModelBase
    {
        public DlpLicensingViewModel(IResourceProvider resourceProvider, System.Action notifyLicenseUpdated,
                                     ILicensingUiServices licensingUiServices, LicensingViewModelBase baseLicenseViewModel)
            : base(resourceProvider, notifyLicenseUpdated, licensingUiServices)
        {
            _resourceProvider = resourceProvider;
            // This reference is read each time CanAddOrChangeAdditionalKey is evaluated, so that
            // view model's state at query time counts, not its state at construction.
            _baseLicenseViewModel = baseLicenseViewModel;

            // The entries are created only after _resourceProvider is assigned, because both
            // factory methods read it for their captions.
            ActiveLicense = CreateActiveLicenseViewModel();
            AdditionalLicense = CreateAdditionalLicenseViewModel();
        }

        protected override bool CanAddOrChangeAdditionalKey
        {
            get
            {
                // Both keys must exist: this view model's active key and the other view model's
                // additional key.
                return ActiveLicense.IsExists && _baseLicenseViewModel.AdditionalLicense.IsExists;
            }
        }

        private LicenseViewModel CreateActiveLicenseViewModel()
        {
            return new LicenseViewModel(
                _resourceProvider.GetString_Licensing_DlpFirstKey(), 
                new CommandSkeleton(() => LicensingUiServices.ChangeActiveLicense()),
                new CommandSkeleton(() => LicensingUiServices.RemoveActiveKey()), 
                _resourceProvider);
        }

        private LicenseViewModel CreateAdditionalLicenseViewModel()
        {
            return new LicenseViewModel(
                _resourceProvider.GetString_Licensing_DlpAdditionalKey(),
                new CommandSkeleton(() => LicensingUiServices.ChangeAdditionalKey()),
                new CommandSkeleton(() => LicensingUiServices.RemoveAdditionalKey()),
                _resourceProvider);
        }

        readonly IResourceProvider _resourceProvider;
        readonly LicensingViewModelBase _baseLicenseViewModel;
    }
}
