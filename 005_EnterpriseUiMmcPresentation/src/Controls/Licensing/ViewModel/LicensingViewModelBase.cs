using System;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel
{
    /// <summary>
    /// A product's licence keys, the first (active) one and the additional one, as the server reports them. Whether
    /// the additional key may be added or changed is each product's rule.
    /// </summary>
    public abstract class LicensingViewModelBase : ViewModelBase
    {
        private readonly Action _notifyLicenseUpdated;

        protected LicensingViewModelBase(IResourceProvider resourceProvider, Action notifyLicenseUpdated, ILicensingUiServices licensingUiServices)
        {
            _notifyLicenseUpdated = notifyLicenseUpdated;
            LicensingUiServices = licensingUiServices;
        }

        public LicenseViewModel ActiveLicense { get; protected set; }

        public LicenseViewModel AdditionalLicense { get; protected set; }

        /// <summary>
        /// For the view: whether the additional key's change command is offered.
        /// </summary>
        public bool IsAdditionalKeyChangeable
        {
            get { return CanAddOrChangeAdditionalKey; }
        }

        protected ILicensingUiServices LicensingUiServices { get; private set; }

        protected abstract bool CanAddOrChangeAdditionalKey { get; }

        /// <summary>
        /// Shows the keys of the server's licensing status and then tells the host that the licence shown changed.
        /// </summary>
        public void UpdateLicensingStatus(LicensingStatusInfo licensingStatus)
        {
            ActiveLicense.Key = licensingStatus.ActiveKey;
            AdditionalLicense.Key = licensingStatus.AdditionalKey;
            InvokePropertyChanged(() => IsAdditionalKeyChangeable);
            _notifyLicenseUpdated();
        }
    }
}
