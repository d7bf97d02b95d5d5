/*
 * Answers whether the license is functional, and why it is not, by asking the status provider for
 * a fresh LicensingStatusInfo on every property read. Nothing is cached, so two reads can come
 * from different snapshots.
 */
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// The default implementation of the ILicensingFunctionalStatusProvider interface.
    /// </summary>
    public sealed class LicensingFunctionalStatusProvider : ILicensingFunctionalStatusProvider
    {
        private readonly ILicensingStatusProvider _statusProvider;

        public LicensingFunctionalStatusProvider(ILicensingStatusProvider statusProvider)
        {
            _statusProvider = statusProvider;
        }

        public bool IsLicenseFunctional
        {
            get
            {
                LicensingStatusInfo status = _statusProvider.GetLicensingStatusInfo();
                // The value reflects the status at the time of this read. A caller that needs both
                // values to agree should read the LicensingStatusInfo once itself.
                return status.IsFunctional;
            }
        }

        public InvalidityReason InvalidityReason
        {
            get
            {
                LicensingStatusInfo status = _statusProvider.GetLicensingStatusInfo();
                return status.InvalidityReason;                
            }
        }
    }
}
