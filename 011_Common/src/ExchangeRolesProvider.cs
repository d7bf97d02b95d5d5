namespace Common
{
    using System.Linq;

    using Microsoft.Win32;

    /// <summary>
    /// Provides information about installed Exchange roles.
    /// </summary>
    public sealed class ExchangeRolesProvider : IExchangeRolesProvider
    {
        /// <summary>
        /// Possible Exchange versions, where RENVILIA may be installed
        /// </summary>
        private static readonly string[] AllExchangeVersions =
        {
            @"ExchangeServer\v14",
            @"ExchangeServer\v15"
        };

        /// <summary>
        /// Checks whether specified exchange role exists in specified versions
        /// </summary>
        /// <param name="roleName">A name of a role (ExchangePath\{2})</param>
        /// <param name="exchangeVersions">A versions of exchange (@"ExchangeServer\v14", @"ExchangeServer\v15")</param>
        private static bool ExchangeRoleExists(string roleName, params string[] exchangeVersions)
        {
            // The role counts as installed if any listed Exchange version reports it. With an
            // empty version list the result is false.
            return exchangeVersions.Any(pathElement => ExchangeRoleIsMentionedInRegistry(roleName, pathElement));
        }

        /// <summary>
        /// Checks if Exchange Role key with some minimal version exists in registry
        /// </summary>
        private static bool ExchangeRoleIsMentionedInRegistry(string roleName, string pathElement)
        {
            // Only the Wow6432Node view under HKLM is read. Example path:
            // Software\Wow6432Node\Microsoft\ExchangeServer\v15\MailboxRole.
            string registryKeyPath = string.Format(@"Software\Wow6432Node\Microsoft\{0}\{1}", pathElement, roleName);
            // The key is opened read-only. OpenSubKey returns null when the key is absent, and
            // that is treated as "not installed".
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyPath, false))
            {
                // A key alone is not enough. The role counts as installed only when it also has a
                // ConfiguredVersion value.
                return key != null && (key.GetValue("ConfiguredVersion") != null);
            }
        }

        #region ExchangeRolesProvider members

        /// <summary>
        /// Gets True if 'TransportRole' is installed on this machine.
        /// </summary>
        public bool IsHubTransportRoleExist
        {
            get 
            {
                // The registry is read again on every property access, so the result is never
                // cached.
                bool isHubTransportRoleExist = ExchangeRoleExists("HubTransportRole", AllExchangeVersions);
                
                return isHubTransportRoleExist;
            }
        }

        /// <summary>
        /// Gets True if 'EdgeTransportRole' is installed on this machine.
        /// </summary>
        public bool IsEdgeTransportRoleExist
        {
            get
            {
                bool isEdgeRoleExist = ExchangeRoleExists("EdgeTransportRole", AllExchangeVersions);

                return isEdgeRoleExist;
            }
        }

        /// <summary>
        /// Gets True if 'MailboxRole' is installed on this machine.
        /// </summary>
        public bool IsMailboxRoleExist
        {
            get
            {
                bool isMailboxRoleExist = ExchangeRoleExists("MailboxRole", AllExchangeVersions);

                return isMailboxRoleExist;
            }
        }

        #endregion
    }
}
