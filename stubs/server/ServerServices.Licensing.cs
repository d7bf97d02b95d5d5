using System;
using System.Xml.Linq;
using Enterprise.Pelnelix.Interfaces.Licensing;
using CommonLicensing = Enterprise.Common.Licensing;

namespace ServerStandIn
{
    /// <summary>
    /// The licensing part of the server's services. Stands in for the product server's licensing (its licence library behind <see cref="ILicensingPdkFacade"/> and the
    /// status that <see cref="CommonLicensing.ILicensingStatusProvider"/> gives): the status is the seeded one, read from
    /// seed/licensing.xml at start, and no key is ever installed. The stand-in checks no key: it refuses every key and
    /// activation code it is given, so the seeded status never changes.
    /// </summary>
    public sealed partial class ServerServices : CommonLicensing.ILicensingStatusProvider, ILicensingPdkFacade
    {
        /// <summary>The answer to every key operation: the stand-in is not the product that a key is made for.</summary>
        private static readonly LicenseOperationResult Refused =
            new LicenseOperationResult(LicenseOperationStatus.OperationFail, LicenseOperationStatusCode.WrongProduct);

        private InvalidityReason _invalidityReason;

        /// <param name="stateFile">The seeded state: a LicensingState element whose InvalidityReason attribute says why no
        /// key is in force.</param>
        private void LoadLicensingState(string stateFile)
        {
            _invalidityReason = (InvalidityReason)Enum.Parse(typeof(InvalidityReason), (string)XElement.Load(stateFile).Attribute("InvalidityReason"));
        }

        CommonLicensing.LicensingStatusInfo CommonLicensing.ILicensingStatusProvider.GetLicensingStatusInfo()
        {
            var absent = new CommonLicensing.LicenseKeyInfo(CommonLicensing.LicenseKeyType.Absent, DateTime.MinValue, string.Empty, 0, string.Empty, false);
            return new CommonLicensing.LicensingStatusInfo(absent, absent, false, false, DateTime.MinValue, 0, _invalidityReason, FunctionalityLevel.NoFeatures);
        }

        public LicensingStatusInfo GetLicensingStatusInfo()
        {
            return new LicensingStatusInfo(LicenseKeyInfo.Absent, LicenseKeyInfo.Absent, DateTime.MinValue, DateTime.MinValue, 0, 0, _invalidityReason, false, false);
        }

        public LicensingStatusInfo2 GetLicensingStatusInfo2()
        {
            return new LicensingStatusInfo2(LicenseKeyInfo2.Absent, LicenseKeyInfo2.Absent, DateTime.MinValue, DateTime.MinValue, 0, 0, _invalidityReason, false, false);
        }

        public LicenseOperationResult InstallActiveKey(byte[] keyImage)
        {
            Console.WriteLine("Licensing: refused an active key of {0} bytes.", keyImage.Length);
            return Refused;
        }

        public LicenseOperationResult InstallReserveKey(byte[] keyImage)
        {
            Console.WriteLine("Licensing: refused an additional key of {0} bytes.", keyImage.Length);
            return Refused;
        }

        /// <summary>No key is installed, so there is none to remove.</summary>
        public void RevokeActiveKey()
        {
        }

        /// <summary>No key is installed, so there is none to remove.</summary>
        public void RevokeReserveKey()
        {
        }

        public bool ContainsLicensedObject(byte[] keyImage, int licensedObjectId)
        {
            return false;
        }

        public LicenseApplicabilityCheckResult CheckLicenseApplicability(LicenseObjectToCheck licenseObject)
        {
            return new LicenseApplicabilityCheckResult(false, Refused, GetLicensingStatusInfo());
        }

        public LicenseApplicabilityCheckResult2 CheckLicenseApplicability2(LicenseObjectToCheck licenseObject)
        {
            return new LicenseApplicabilityCheckResult2(false, Refused, GetLicensingStatusInfo2());
        }

        public LicenseOperationResult Activate(string activationCode)
        {
            return Refused;
        }

        public LicenseOperationResult AddReserveActivationCode(string activationCode)
        {
            return Refused;
        }

        public LicenseOperationResult RefreshTicket()
        {
            return Refused;
        }

        /// <summary>The stand-in reaches no activation service.</summary>
        public ActivationCodeInfo RequestActivationCodeInfo(string activationCode, TimeSpan timeout)
        {
            throw new NotSupportedException("The server's stand-in reaches no activation service.");
        }

        public void Dispose()
        {
        }
    }
}
