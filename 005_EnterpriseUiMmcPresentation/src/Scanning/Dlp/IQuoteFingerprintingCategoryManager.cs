using System.ServiceModel;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// The DLP server's manager of quote fingerprint categories.
    /// </summary>
    [ServiceContract]
    public interface IQuoteFingerprintingCategoryManager : IFingerprintCategoryManager<QuoteFingerprintCategorySettings>
    {
    }
}
