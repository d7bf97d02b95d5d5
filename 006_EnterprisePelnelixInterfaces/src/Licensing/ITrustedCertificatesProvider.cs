using System.Collections.Generic;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Provides an API to deliver different certificates
    /// </summary>
    public interface ITrustedCertificatesProvider
    {
        /// <summary>
        /// Returns signature verification certificates
        /// </summary>
        IReadOnlyCollection<byte[]> LoadSignatureVerificationCertificates();

        /// <summary>
        /// Returns server access certificate
        /// </summary>
        byte[] LoadServerConnectionCertificate();
    }
}
