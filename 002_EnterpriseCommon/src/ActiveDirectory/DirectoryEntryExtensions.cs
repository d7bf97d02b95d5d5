using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads of the directory's RootDSE through a directory entry factory.
    /// </summary>
    public static class DirectoryEntryExtensions
    {
        private static readonly string RootDsePath = "RootDSE".ToLdapPath();
        private const string ConfigurationNamingContextPropertyName = "configurationNamingContext";

        /// <summary>
        /// Namespace of the exceptions of the LDAP client under Mono's System.DirectoryServices,
        /// which throws them instead of COMException.
        /// </summary>
        private const string MonoLdapExceptionNamespace = "Novell.Directory.Ldap";

        /// <summary>
        /// Tells whether RootDSE can be read and names the configuration partition; a directory that
        /// cannot be bound is not available, other failures are thrown.
        /// </summary>
        public static bool CheckConfigurationPartitionAvailability(IDirectoryEntryFactory directoryEntryFactory)
        {
            try
            {
                return GetConfigurationPartition(directoryEntryFactory) != null;
            }
            catch (Exception exception) when (exception is COMException || exception.GetType().Namespace == MonoLdapExceptionNamespace)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the distinguished name of the configuration partition from RootDSE; null when
        /// RootDSE names none.
        /// </summary>
        public static string GetConfigurationPartition(IDirectoryEntryFactory directoryEntryFactory)
        {
            using (var rootDse = directoryEntryFactory.CreateDirectoryEntry(RootDsePath))
            {
                return rootDse.Properties[ConfigurationNamingContextPropertyName].Values.Select(value => value.GetString()).FirstOrDefault();
            }
        }
    }
}
