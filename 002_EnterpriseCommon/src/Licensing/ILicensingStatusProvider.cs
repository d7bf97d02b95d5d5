using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Gives the current licensing status.
    /// </summary>
    public interface ILicensingStatusProvider
    {
        LicensingStatusInfo GetLicensingStatusInfo();

        LicensingStatusInfo2 GetLicensingStatusInfo2();
    }
}
