/*
 * Holds the switch that enables scanning, with DefaultPropertyValue set to true.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpScanningSettings
    {
        [DefaultPropertyValue(true)]
        bool IsDlpScanningEnabled { get; set; }
    }
}
