using System;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Represents dlp incidents archived files header.
    /// </summary>
    [Serializable]
    public sealed class ArchiveHeader
    {
        /// <summary>
        /// ProductVersion of archiving product.
        /// </summary>
        string _productVersion;
        /// <summary>
        /// Carries the product version of whatever wrote the archive, so readers can tell which
        /// version it came from.
        /// </summary>
        public string ProductVersion
        {
            get { return _productVersion; }
            set { _productVersion = value; }
        }
    }
}
