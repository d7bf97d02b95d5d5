using System;
using System.ServiceModel;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Allows to get current UTC time.
    /// </summary>
    [ServiceContract]
    public interface ILicensingCurrentTimeProvider
    {
        /// <summary>
        /// Returns current UTC time.
        /// </summary>
        /// <returns>Current UTC time.</returns>
        [OperationContract]
        DateTime GetCurrentTimeUtc();
    }
}
