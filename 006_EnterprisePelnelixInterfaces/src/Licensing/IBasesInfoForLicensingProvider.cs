using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Provides bases related information for licensing components
    /// </summary>
    public interface IBasesInfoForLicensingProvider
    {
        /// <summary>
        /// Returns base release date
        /// </summary>
        DateTime GetReleaseDate();

        /// <summary>
        /// Indication of bases integrity.
        /// </summary>
        /// <returns>
        /// True if bases are consistent. False if consistency is violated.
        /// </returns>
        bool AreBasesConsistent();

        /// <summary>
        /// Paths to black list files.
        /// </summary>
        string[] GetBlackListFilePaths();
    }
}
