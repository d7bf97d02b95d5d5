using Common.Registry.Logging;
using Enterprise.Common;
using Enterprise.Common.Logging;
using System;
using Microsoft.Win32;

namespace Common.Registry
{
    /// <summary>
    /// Class reload vsapi on mailbox server.
    /// </summary>
    public sealed class VsapiReloader
    {
        /// <summary>
        /// Deafult VSAPI subkey, that indicates that the VSAPI mode is enabled.
        /// </summary>
        private const int VirusScanEnabledValue = 1;
        
        /// <summary>
        /// Initializes a new instance of the VsapiReloader class.
        /// </summary>
        /// <param name="logger">Logger to use.</param>
        public VsapiReloader(IComponentLogger<VsapiReloaderEvents> logger)
        {
            Guard.CheckNotNull("logger", logger);
            _logger = logger;
        }

        /// <summary>
        /// Logger to use.
        /// </summary>
        readonly IComponentLogger<VsapiReloaderEvents> _logger;

        /// <summary>
        /// Signals to vsapi that it is withing at reload mailbox list
        /// for antivirus filtering.
        /// </summary>
        public void SignalReloadNeeded()
        {
            // CreateSubKey opens the key, or creates it when it is missing.
            using (var registryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\Services\MSExchangeIS\VirusScan"))
            {
                // A null key is turned into an ApplicationException that names the path, instead
                // of failing at SetValue.
                Guard.CheckTrue<ApplicationException>(registryKey != null, () => new ApplicationException(string.Format("Registry key {0} is not opened", @"System\CurrentControlSet\Services\MSExchangeIS\VirusScan")));
                // ReloadNow is written as DWORD 1. Writing it again when it is already 1 still
                // rewrites the value and logs the event.
                registryKey.SetValue("ReloadNow", VirusScanEnabledValue, RegistryValueKind.DWord);
                _logger.Write(VsapiReloaderEvents.FlagSet);
            }
        }
    }
}
