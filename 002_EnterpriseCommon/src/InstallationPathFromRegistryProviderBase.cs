using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Gives the installation folder of a product, as its registry entry names it.
    /// </summary>
    public abstract class InstallationPathFromRegistryProviderBase
    {
        /// <summary>
        /// The value of a snap-in's registry entry that holds the folder of its assembly.
        /// </summary>
        protected const string InstallationRegistryValueName = "ApplicationBase";

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> when the registry names no installation folder.
        /// </summary>
        public string InstallationPath
        {
            get
            {
                string installationPath = GetInstallationPathFromRegistry();
                if (installationPath.IsNullOrWhiteSpace())
                {
                    throw new InvalidOperationException("The installation path of the product is not found in the registry.");
                }
                return installationPath;
            }
        }

        protected abstract string GetInstallationPathFromRegistry();
    }
}
