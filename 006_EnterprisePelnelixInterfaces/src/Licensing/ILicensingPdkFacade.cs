using System;
using System.ServiceModel;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Serves for working with validating and storing license key.
    /// </summary>
    [ServiceContract]
    public interface ILicensingPdkFacade : IDisposable
    {
        /// <summary>
        ///   Installs license key as an active key.
        /// </summary>
        /// <param name="keyImage">License key image.</param>
        /// <returns>Operation result.</returns>
        [OperationContract]
        LicenseOperationResult InstallActiveKey(byte[] keyImage);

        /// <summary>
        ///   Installs license key as an reserve key.
        /// </summary>
        /// <param name="keyImage">License key image.</param>
        /// <returns>Operation result.</returns>
        [OperationContract]
        LicenseOperationResult InstallReserveKey(byte[] keyImage);

        /// <summary>
        ///   Removes license key from appInfo file where key is used as an active key.
        /// </summary>
        [OperationContract]
        void RevokeActiveKey();

        /// <summary>
        ///   Removes license key from appInfo file where key is used as an reserve key.
        /// </summary>
        [OperationContract]
        void RevokeReserveKey();

        /// <summary>
        ///   Retrieves licensing status information.
        /// </summary>
        /// <returns>Licensing status information.</returns>
        LicensingStatusInfo GetLicensingStatusInfo();

        /// <summary>
        /// Retrieves licensing status information.
        /// </summary>
        /// <returns>Licensing status information.</returns>
        LicensingStatusInfo2 GetLicensingStatusInfo2();

        /// <summary>
        ///   Checks whether product has license for object or not.
        /// </summary>
        /// <param name="keyImage">License key image with license information.</param>
        /// <param name="licensedObjectId">Licensed object identifier.</param>
        /// <returns><code>true</code>if product has license for object; otherwise <code>false</code>.</returns>
        bool ContainsLicensedObject(byte[] keyImage, int licensedObjectId);

        /// <summary>
        ///   Checks applicability of <paramref name="licenseObject"/>.
        /// </summary>
        /// <param name="licenseObject">Instance of <see cref="LicenseObjectToCheck"/> which is checked for applicability.</param>
        /// <returns>License applicability check result.</returns>
        LicenseApplicabilityCheckResult CheckLicenseApplicability(LicenseObjectToCheck licenseObject);

        /// <summary>
        ///   Checks applicability of <paramref name="licenseObject"/>.
        /// </summary>
        /// <param name="licenseObject">Instance of <see cref="LicenseObjectToCheck"/> which is checked for applicability.</param>
        /// <returns>License applicability check result.</returns>
        LicenseApplicabilityCheckResult2 CheckLicenseApplicability2(LicenseObjectToCheck licenseObject);

        /// <summary>
        ///   Attempts to install and activate key using specified activation code.
        /// </summary>
        /// <param name="activationCode">Activation code to check and use.</param>
        /// <returns>Operation result.</returns>
        LicenseOperationResult Activate(string activationCode);

        /// <summary>
        ///   Installs reserve key with using <paramref name="activationCode"/>.
        /// </summary>
        /// <param name="activationCode">Reserve key activation code.</param>
        /// <returns>Operation result.</returns>
        LicenseOperationResult AddReserveActivationCode(string activationCode);

        /// <summary>
        ///   Refreshes ticket of active key.
        /// </summary>
        /// <returns>Operation result.</returns>
        LicenseOperationResult RefreshTicket();

        /// <summary>
        ///   Requests information about activation code with specified activation code.
        /// </summary>
        /// <param name="activationCode">Activation code.</param>
        /// <param name="timeout">Timeout for connecting to activation service.</param>
        /// <returns>Information about activation code.</returns>
        /// <exception cref="PelnelixException">because of any error occured.</exception>
        ActivationCodeInfo RequestActivationCodeInfo(string activationCode, TimeSpan timeout);
    }
}
