using System;

namespace Enterprise.Configuration.Subsets.Dlp
{
    /// <summary>
    /// A document of a fingerprint category, by its file name; its hashes are counted once it is imported.
    /// </summary>
    [Serializable]
    public class FingerprintInputFile : IDlpFingerprintInputFile
    {
        public FingerprintInputFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; set; }

        public int HashesCount { get; set; }
    }
}
