/*
 * A WCF service contract with two operations; each returns its own licensing status type and
 * neither takes arguments.
 */
using System.ServiceModel;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Gives the current licensing status.
    /// </summary>
    [ServiceContract]
    public interface ILicensingStatusProvider
    {
        [OperationContract]
        LicensingStatusInfo GetLicensingStatusInfo();

        [OperationContract]
        LicensingStatusInfo2 GetLicensingStatusInfo2();
    }
}
