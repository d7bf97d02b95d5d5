/*
 * Combines two licensing status refreshers behind one interface. A single refresh call runs the
 * base refresher first and the DLP refresher second. If the base refresher throws, the DLP
 * refresher is not run for that call. The constructor accepts both references without checks.
 */
namespace Enterprise.Common.Licensing
{
    public sealed class AggregatedLicensingStatusRefresher : ILicensingStatusRefresher
    {
        private readonly ILicensingStatusRefresher _baseLicensingStatusRefresher;
        private readonly ILicensingStatusRefresher _dlpLicensingStatusRefresher;

        public AggregatedLicensingStatusRefresher(ILicensingStatusRefresher baseLicensingStatusRefresher, 
            ILicensingStatusRefresher dlpLicensingStatusRefresher)
        {
            _baseLicensingStatusRefresher = baseLicensingStatusRefresher;
            _dlpLicensingStatusRefresher = dlpLicensingStatusRefresher;
        }

        public void RefreshLicensingStatus()
        {
            // Order matters: the DLP refresh only starts after the base refresh has returned.
            _baseLicensingStatusRefresher.RefreshLicensingStatus();
            _dlpLicensingStatusRefresher.RefreshLicensingStatus();
        }
    }
}
