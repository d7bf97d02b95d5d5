using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    public static class LicenseKeyInfoExtensions
    {
        /// <summary>
        /// True when the key is installed and installed as an activation ticket.
        /// </summary>
        public static bool IsActivationTicketInstalled(this LicenseKeyInfo2 licenseKeyInfo)
        {
            return licenseKeyInfo.IsInstalled && licenseKeyInfo.IsActivationTicket;
        }
    }
}
