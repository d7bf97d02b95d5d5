/*
 * Extends database-stored categories with the list of input files that were fingerprinted.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpFingerprintCategory : IDlpDatabaseStorageCategory
    {
        IList<IDlpFingerprintInputFile> Files { get; set; }
    }
}
