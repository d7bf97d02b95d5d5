/*
 * Gives a product's installation and log folders. The installation path is looked up once from the
 * subclass's registry provider and then cached. Subclasses name the product, its registry path and
 * its install log.
 */
using System.IO;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.InfoCollector.Services
{
    public abstract class RuntimeEnvironmentBase
    {
        private string _installationPath;
        private readonly InfoCollectorLogger _logger;

        public abstract string InstallLogFileName { get; }
        public abstract string ProductName { get; }
        protected abstract string ProductRegistryPath { get; }

        protected RuntimeEnvironmentBase(InfoCollectorLogger logger)
        {
            _logger = logger;
        }

        public string InstallationPath
        {
            get
            {
                InitializeInstallationPathIfNeeded();
                return _installationPath;
            }
        }

        public string ConfigurableLogPath
        {
            get
            {
                // Read from the registry on each access, with InstallationPath passed along.
                return LoggingUtils.GetLogFolderFromRegistry(ProductRegistryPath, InstallationPath);
            }
        }

        public string DefaultLogPath
        {
            get
            {
                return Path.Combine(InstallationPath, "logs");
            }
        }

        public bool IsProductInstalled()
        {
            return InstallationPath.IsNotBlank();
        }

        public bool IsConfigurableLogPathSameAsDefault()
        {
            // Trailing separators are trimmed and case is ignored, so "C:\P\logs\" equals
            // "c:\p\LOGS".
            return DefaultLogPath.TrimEnd(Path.DirectorySeparatorChar)
                .EqualsIgnoreCase(ConfigurableLogPath.TrimEnd(Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// An InvalidOperationException from the provider is logged and cached as an empty string,
        /// which IsProductInstalled tests; other exceptions escape and nothing is cached.
        /// </summary>
        private void InitializeInstallationPathIfNeeded()
        {
            if (_installationPath != null)
                return;

            try
            {
                // Cached only when non-null, so a null provider result is looked up again on the
                // next access.
                _installationPath = GetInstallationPathProvider().InstallationPath;
            }
            catch (System.InvalidOperationException ex)
            {
                _logger.WriteInformation(ex.Message);
                _installationPath = string.Empty;
            }
        }

        protected abstract InstallationPathFromRegistryProviderBase GetInstallationPathProvider();
    }
}
