/*
 * Extends fingerprint categories with a detection threshold expressed as a hash count.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpQuoteFingerprintingCategory : IDlpFingerprintCategory
    {
        int DetectionThresholdInHashesCount { get; set; }
    }
}
