using System;
using System.IO;
using Microsoft.Win32;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Where a product writes its logs.
    /// </summary>
    public static class LoggingUtils
    {
        /// <summary>
        /// Stands in a configured log folder for the installation folder of the product.
        /// </summary>
        public const string InstallationPathPlaceholder = "%InstallationPath%";

        private const string LogsFolderValueName = "LogsFolder";

        /// <summary>
        /// The log folder that the product's registry key configures, or the "logs" folder of the
        /// installation when it configures none.
        /// </summary>
        public static string GetLogFolderFromRegistry(string productRegistryPath, string installationPath)
        {
            using (RegistryKey productKey = Registry.LocalMachine.OpenSubKey(productRegistryPath, false))
            {
                var logsFolder = productKey?.GetValue(LogsFolderValueName) as string;
                return logsFolder.IsNullOrWhiteSpace()
                    ? Path.Combine(installationPath, "logs")
                    : InjectInstallationPathPlaceholder(logsFolder, installationPath);
            }
        }

        /// <summary>
        /// Puts the installation folder in place of the placeholder in the configured log folder.
        /// </summary>
        public static string InjectInstallationPathPlaceholder(string logsFolder, string installationPath)
        {
            int placeholderIndex = logsFolder.IndexOf(InstallationPathPlaceholder, StringComparison.OrdinalIgnoreCase);
            return placeholderIndex < 0
                ? logsFolder
                : logsFolder.Remove(placeholderIndex, InstallationPathPlaceholder.Length).Insert(placeholderIndex, installationPath);
        }
    }
}
