using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;

using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Creates entries over System.DirectoryServices, all bound as the current account with the
    /// binding options chosen at construction.
    /// </summary>
    public sealed class DirectoryEntryFactory : IDirectoryEntryFactory
    {
        /// <summary>
        /// ERROR_DS_NO_SUCH_OBJECT as an HRESULT: no object at the bound path.
        /// </summary>
        private const int NoSuchObjectErrorCode = unchecked((int)0x80072030);

        private const string RootDsePathEnd = "/RootDSE";

        private readonly IComponentLogger _logger;
        private readonly AuthenticationTypes _authenticationTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryEntryFactory"/> class.
        /// </summary>
        /// <param name="logger">Receives the paths found absent.</param>
        /// <param name="useServerBind">
        /// True when the paths name a server ("LDAP://dc01/CN=..."), so the binding goes to that
        /// server without locating a domain controller first. False for serverless paths such as
        /// "LDAP://RootDSE", which are bound to a controller of the current domain.
        /// </param>
        /// <param name="useSecureAuthentication">
        /// True binds with the credentials of the current account (Kerberos or NTLM). False binds
        /// anonymously, which Active Directory answers for RootDSE only.
        /// </param>
        public DirectoryEntryFactory(IComponentLogger logger, bool useServerBind, bool useSecureAuthentication)
        {
            _logger = logger;
            _authenticationTypes = (useServerBind ? AuthenticationTypes.ServerBind : AuthenticationTypes.None)
                | (useSecureAuthentication ? AuthenticationTypes.Secure : AuthenticationTypes.None);
        }

        public IDirectoryEntry CreateDirectoryEntry(string path)
        {
            var entry = CreateEntry(path);
            if (path.EndsWith(RootDsePathEnd, StringComparison.OrdinalIgnoreCase))
            {
                // Mono's DirectoryEntry reads RootDSE when it binds, which reading the name does;
                // unbound, its properties are searched for with "RootDSE" as a distinguished name,
                // which fails. Under .NET this binds a little earlier than the first use.
                _ = entry.Name;
            }

            return new DirectoryEntryAdapter(entry);
        }

        public bool DoesDirectoryEntryExist(string path)
        {
            using (var entry = CreateEntry(path))
            {
                try
                {
                    // Reading the object binds to it, which fails when it is absent.
                    entry.RefreshCache();
                    return true;
                }
                catch (COMException exception) when (exception.ErrorCode == NoSuchObjectErrorCode)
                {
                    _logger.WriteVerbose(path + " does not exist.");
                    return false;
                }
            }
        }

        public bool Exists(string path)
        {
            return DirectoryEntry.Exists(path);
        }

        public DirectorySearchResults FindByPath(string searchRootPath, string filter, string[] propertiesToLoad)
        {
            using (var searchRoot = CreateEntry(searchRootPath))
            {
                return DirectorySearchResults.Search(searchRoot, filter, propertiesToLoad);
            }
        }

        public IDirectoryEntry SearchInGlobalCatalogByGuid(Guid objectGuid)
        {
            // A GUID binding: "GC://<GUID=...>" names the object wherever it is in the forest.
            return CreateDirectoryEntry(string.Format("GC://<GUID={0}>", objectGuid));
        }

        private DirectoryEntry CreateEntry(string path)
        {
            // No user name and password: the current account's credentials are used.
            return new DirectoryEntry(path, null, null, _authenticationTypes);
        }
    }
}
