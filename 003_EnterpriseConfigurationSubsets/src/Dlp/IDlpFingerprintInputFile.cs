/*
 * Records one fingerprint input file's name and how many hashes it produced.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpFingerprintInputFile
    {
        string FileName { get; set; }
        int HashesCount { get; set; }
    }
}
