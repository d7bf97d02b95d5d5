using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads of the directory's RootDSE and objects through a directory entry factory.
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
        /// The display name of the object found by its GUID in the global catalog, with the DNS name of its domain
        /// (the DC parts of its distinguished name): "Jane Doe (corp.example.com)".
        /// </summary>
        public static string GetDisplayNameWithDomain(this IDirectoryEntryFactory directoryEntryFactory, Guid objectGuid)
        {
            using (IDirectoryEntry entry = directoryEntryFactory.SearchInGlobalCatalogByGuid(objectGuid))
            {
                string displayName = entry.Properties["displayName"].Values.Select(value => value.GetString()).FirstOrDefault();
                string domain = string.Join(".", entry.GetDistinguishedName().Split(',')
                    .Select(part => part.Trim())
                    .Where(part => part.StartsWith("DC=", StringComparison.OrdinalIgnoreCase))
                    .Select(part => part.Substring(3)));
                return string.Format("{0} ({1})", displayName, domain);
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
