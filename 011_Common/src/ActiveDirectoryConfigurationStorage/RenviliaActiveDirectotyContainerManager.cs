/*
 * Keeps a two-level container tree in the directory's services partition: a root container named
 * by an installer resource string, with the product container inside it, both opened or created on
 * demand. Granting access looks up a user, or the Exchange Servers group, in the given domain and
 * sets an allow permission for its SID on the product container. Subset containers are opened or
 * created directly below the product container.
 */
using ClusterAwareness.ActiveDirectoryServices;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using System;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Security.AccessControl;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public class RenviliaActiveDirectotyContainerManager : IRenviliaActiveDirectotyProductContainerManager,
                                                      IRenviliaActiveDirectotySubsetContainerManager
    {
        private readonly IActiveDirectoryServices _activeDirectoryServices;
        private readonly IResourceProvider _resourceProvider;

        public RenviliaActiveDirectotyContainerManager(IActiveDirectoryServices activeDirectoryServices, IResourceProvider resourceProvider)
        {
            AdvancedGuard.CheckValuesNotNull(new { activeDirectoryServices, resourceProvider });

            _activeDirectoryServices = activeDirectoryServices;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// The user name is used both for the FindByIdentity lookup and for the error text if no
        /// principal is found.
        /// </summary>
        public void CreateProductContainerOnBehalfOfUser(string userName, string domain)
        {
            CreateProductContainer(
                domain,
                principalContext => UserPrincipal.FindByIdentity(principalContext, userName),
                userName);
        }

        public void CreateProductContainerOnBehalfOfExchangeServersGroup(string domain)
        {
            CreateProductContainer(
                domain,
                principalContext => GroupPrincipal.FindByIdentity(principalContext, "Exchange Servers"),
                "Exchange Servers");
        }

        public IActiveDirectoryObject OpenOrCreateSubsetContainer(string subsetContainerName)
        {
            // The root and product containers are resolved afresh, and created if absent, on every
            // call. A subset container can therefore be requested before any permission has been
            // granted.
            var productContainer = GetProductContainer();
            return
                _activeDirectoryServices.GetObject(
                    new LdapObject(productContainer.Path, "container", subsetContainerName), CreationFlag.OpenOrCreate);
        }

        private void CreateProductContainer(
            string domain, 
            Func<PrincipalContext, Principal> principalCreator, 
            string userOrGroupName
            )
        {
            // Both the principal context and the principal are disposed when the permission step
            // finishes or throws.
            using (var principalContext = new PrincipalContext(ContextType.Domain, domain))
            {
                using (var principal = principalCreator(principalContext))
                {
                    // FindByIdentity returns null for an unknown identity. Checking before
                    // GetProductContainer means a missing principal leaves the container tree
                    // untouched.
                    if (principal == null)
                    {
                        throw new ActiveDirectoryObjectNotFoundException("User or group not found: " + userOrGroupName);
                    }

                    var container = GetProductContainer();
                    // The permission is set by SID on the product container only; the root
                    // container above it is not changed here.
                    container.SetPermissions(principal.Sid, AccessControlType.Allow);
                }
            }
        }

        private IActiveDirectoryObject GetProductContainer()
        {
            var renviliaContainer =
                _activeDirectoryServices.GetObjectInServicesPartition(
                    "container",
                    _resourceProvider.GetString_Installer_RootActiveDirectoryContainerName(),
                    CreationFlag.OpenOrCreate);

            // The product container is looked up by path under the root container just obtained,
            // so the two-level order must be kept.
            return
                _activeDirectoryServices.GetObject(
                    new LdapObject(
                        renviliaContainer.Path,
                        "container",
                        _resourceProvider.GetString_Installer_RootActiveDirectoryObjectName()),
                    CreationFlag.OpenOrCreate);
        }
    }
}
