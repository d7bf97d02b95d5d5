using System;
using System.Linq;
using System.Runtime.InteropServices;

using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads the configuration partition from RootDSE once, on first use. A RootDSE that cannot be
    /// bound or has no configuration partition makes the directory unavailable; the reason is
    /// logged and nothing is thrown.
    /// </summary>
    public sealed class ActiveDirectoryPartitionResolver : IActiveDirectoryPartitionResolver
    {
        private static readonly string RootDsePath = "RootDSE".ToLdapPath();
        private const string ConfigurationNamingContextPropertyName = "configurationNamingContext";

        /// <summary>
        /// Namespace of the exceptions of the LDAP client under Mono's System.DirectoryServices,
        /// which throws them instead of COMException.
        /// </summary>
        private const string MonoLdapExceptionNamespace = "Novell.Directory.Ldap";

        private readonly IDirectoryEntryFactory _directoryEntryFactory;
        private readonly IComponentLogger _logger;

        /// <summary>
        /// The configuration partition, or null when the directory is not available.
        /// </summary>
        private readonly Lazy<string> _configurationPartition;

        public ActiveDirectoryPartitionResolver(IDirectoryEntryFactory directoryEntryFactory, IComponentLogger logger)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _logger = logger;
            _configurationPartition = new Lazy<string>(ReadConfigurationPartition);
        }

        public string ServicesPartition
        {
            get { return IsActiveDirectoryAvailable ? "CN=Services," + _configurationPartition.Value : string.Empty; }
        }

        public bool IsActiveDirectoryAvailable
        {
            get { return _configurationPartition.Value != null; }
        }

        private string ReadConfigurationPartition()
        {
            try
            {
                using (var rootDse = _directoryEntryFactory.CreateDirectoryEntry(RootDsePath))
                {
                    var configurationPartition = rootDse.Properties[ConfigurationNamingContextPropertyName].Values
                        .Select(value => value.GetString()).FirstOrDefault();
                    if (configurationPartition == null)
                    {
                        _logger.WriteWarning("Active Directory is not available: " + RootDsePath + " has no " + ConfigurationNamingContextPropertyName + ".");
                    }

                    return configurationPartition;
                }
            }
            catch (Exception exception) when (IsDirectoryAccessFailure(exception))
            {
                _logger.WriteWarning("Active Directory is not available: " + RootDsePath + " cannot be read. " + exception.GetType().Name + ": " + exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Tells the failures of binding to the directory: COMException under .NET, the LDAP
        /// client's exceptions under Mono (for example "Connect Error" with no server).
        /// </summary>
        private static bool IsDirectoryAccessFailure(Exception exception)
        {
            return exception is COMException || exception.GetType().Namespace == MonoLdapExceptionNamespace;
        }
    }
}
