/*
 * Extends fingerprint categories with a minimum and maximum matching percentage for template
 * matching.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpTemplateFingerprintingCategory : IDlpFingerprintCategory
    {
        int MatchingMinPercent { get; set; }
        int MatchingMaxPercent { get; set; }
    }
}
