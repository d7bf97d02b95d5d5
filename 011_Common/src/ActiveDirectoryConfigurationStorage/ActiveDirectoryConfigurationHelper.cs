using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public static class ActiveDirectoryConfigurationHelper
    {
        /// <summary>
        /// Builds the LDAP path of the RENVILIAGlobal container under the localized root object and
        /// container names in the services partition.
        /// </summary>
        public static string GetGlobalContainerLdapPath(IResourceProvider resourceProvider, IActiveDirectoryPartitionResolver partitionResolver)
        {
            return ("CN=RENVILIAGlobal,CN=" + resourceProvider.GetString_Installer_RootActiveDirectoryObjectName()
                    + ",CN=" + resourceProvider.GetString_Installer_RootActiveDirectoryContainerName()
                    + "," + partitionResolver.ServicesPartition).ToLdapPath();
        }
    }
}
