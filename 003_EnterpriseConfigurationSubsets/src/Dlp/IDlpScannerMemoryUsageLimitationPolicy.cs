/*
 * Sets memory limits for the scanner process. Each property's default is declared through
 * DefaultPropertyValue: dumps off, restart on, a 6000 MB restart limit and a 7000 MB termination
 * limit.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpScannerMemoryUsageLimitationPolicy
    {
        [DefaultPropertyValue(false)]
        bool NeedCreateDumpOnTermination { get; set; }
        [DefaultPropertyValue(true)]
        bool EnableProcessRestart { get; set; }
        [DefaultPropertyValue(6000)]
        int RestartMemoryLimitInMegabytes { get; set; }
        [DefaultPropertyValue(7000)]
        int TerminationMemoryLimitInMegabytes { get; set; }
    }
}
