using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Creates entries over System.DirectoryServices, all bound as the current account with the
    /// binding options chosen at construction.
    /// </summary>
    public sealed class DirectoryEntryFactory : IDirectoryEntryFactory, IGroupMembersProvider
    {
        /// <summary>
        /// ERROR_DS_NO_SUCH_OBJECT as an HRESULT: no object at the bound path.
        /// </summary>
        private const int NoSuchObjectErrorCode = unchecked((int)0x80072030);

        private const string RootDsePathEnd = "/RootDSE";

        private const string DefaultNamingContextPropertyName = "defaultNamingContext";
        private const string ObjectGuidPropertyName = "objectGUID";
        private const string ObjectSidPropertyName = "objectSid";
        private const string ObjectClassPropertyName = "objectClass";
        private const string DistinguishedNamePropertyName = "distinguishedName";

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

        public bool TryGetObjectBySid(SecurityIdentifier securityIdentifier, out ActiveDirectoryObject activeDirectoryObject)
        {
            activeDirectoryObject = FindInDomain("(" + ObjectSidPropertyName + "=" + ToLdapFilterValue(securityIdentifier) + ")");
            return activeDirectoryObject != null;
        }

        public ActiveDirectoryObject GetCurrentComputerFromAd()
        {
            // A computer's account name is its NetBIOS name followed by "$".
            string accountName = Environment.MachineName + "$";
            var computer = FindInDomain("(&(objectCategory=computer)(sAMAccountName=" + accountName + "))");
            if (computer == null)
            {
                throw new ActiveDirectoryUserNotFoundException("The computer account " + accountName + " is not in Active Directory.");
            }

            return computer;
        }

        /// <summary>
        /// Searches the domain of RootDSE's default naming context for the group; throws when none matches.
        /// </summary>
        public SecurityIdentifier GetGroupSid(string groupName)
        {
            var group = FindInDomain(GetGroupFilter(groupName));
            if (group == null)
            {
                throw new ActiveDirectoryUserNotFoundException("The group " + groupName + " is not in Active Directory.");
            }

            return group.SecurityIdentifier;
        }

        public SecurityIdentifier[] FindGroupSids(string groupName)
        {
            return FindItemsInDomain(GetGroupFilter(groupName), new[] { ObjectSidPropertyName })
                .Select(found => new SecurityIdentifier(found[ObjectSidPropertyName][0].GetBytes(), 0))
                .ToArray();
        }

        public string GetGroupDistinguishedName(string groupName, IResourceProvider resourceProvider)
        {
            var found = FindItemInDomain(GetGroupFilter(groupName), new[] { DistinguishedNamePropertyName });
            if (found == null)
            {
                throw new ActiveDirectoryUserNotFoundException(resourceProvider.GetString_ActiveDirectory_GroupWasNotFound(groupName));
            }

            return found[DistinguishedNamePropertyName][0].GetString();
        }

        /// <summary>
        /// Searches the domain of RootDSE's default naming context for the groups of that account name.
        /// </summary>
        public IEnumerable<ActiveDirectoryObject> GetGroupsFromAd(string groupName)
        {
            string domainPath;
            using (var rootDse = CreateDirectoryEntry("RootDSE".ToLdapPath()))
            {
                domainPath = rootDse.Properties[DefaultNamingContextPropertyName].Value.GetString().ToLdapPath();
            }

            return FindByPath(domainPath, GetGroupFilter(groupName), new[] { ObjectGuidPropertyName, ObjectSidPropertyName })
                .Items
                .Select(found => new ActiveDirectoryObject(
                    new Guid(found[ObjectGuidPropertyName][0].GetBytes()),
                    new SecurityIdentifier(found[ObjectSidPropertyName][0].GetBytes(), 0),
                    true))
                .ToList();
        }

        /// <summary>
        /// The domain's users whose chain of memberships reaches the group (the in-chain matching rule), its direct
        /// members where the directory knows no such rule (OpenLDAP, which stands in for it here); none when the
        /// domain has no object with the GUID.
        /// </summary>
        public IEnumerable<ActiveDirectoryObject> GetGroupUsers(Guid groupGuid)
        {
            var group = FindItemInDomain("(" + ObjectGuidPropertyName + "=" + ToLdapFilterValue(groupGuid.ToByteArray()) + ")", new[] { DistinguishedNamePropertyName });
            if (group == null)
            {
                return Enumerable.Empty<ActiveDirectoryObject>();
            }

            string groupDistinguishedName = group[DistinguishedNamePropertyName][0].GetString();
            string nestedMembershipFilter = "(&(objectCategory=person)(|(memberOf=" + groupDistinguishedName + ")(memberOf:1.2.840.113556.1.4.1941:=" + groupDistinguishedName + ")))";
            return FindItemsInDomain(nestedMembershipFilter, new[] { ObjectGuidPropertyName, ObjectSidPropertyName })
                .Select(found => new ActiveDirectoryObject(
                    new Guid(found[ObjectGuidPropertyName][0].GetBytes()),
                    new SecurityIdentifier(found[ObjectSidPropertyName][0].GetBytes(), 0),
                    false))
                .ToList();
        }

        private static string GetGroupFilter(string groupName)
        {
            return "(&(objectCategory=group)(sAMAccountName=" + groupName + "))";
        }

        private ActiveDirectoryObject FindInDomain(string filter)
        {
            var found = FindItemInDomain(filter, new[] { ObjectGuidPropertyName, ObjectSidPropertyName, ObjectClassPropertyName });
            if (found == null)
            {
                return null;
            }

            return new ActiveDirectoryObject(
                new Guid(found[ObjectGuidPropertyName][0].GetBytes()),
                new SecurityIdentifier(found[ObjectSidPropertyName][0].GetBytes(), 0),
                found[ObjectClassPropertyName].Any(value => string.Equals(value.GetString(), "group", StringComparison.OrdinalIgnoreCase)));
        }

        private IDictionary<string, AdPropertyValue[]> FindItemInDomain(string filter, string[] propertiesToLoad)
        {
            return FindItemsInDomain(filter, propertiesToLoad).FirstOrDefault();
        }

        private IEnumerable<IDictionary<string, AdPropertyValue[]>> FindItemsInDomain(string filter, string[] propertiesToLoad)
        {
            string domainPath;
            using (var rootDse = CreateDirectoryEntry("RootDSE".ToLdapPath()))
            {
                domainPath = rootDse.Properties[DefaultNamingContextPropertyName].Value.GetString().ToLdapPath();
            }

            return FindByPath(domainPath, filter, propertiesToLoad).Items;
        }

        /// <summary>
        /// Writes the SID's binary form as an LDAP filter value, each byte escaped as "\xx".
        /// </summary>
        private static string ToLdapFilterValue(SecurityIdentifier securityIdentifier)
        {
            var bytes = new byte[securityIdentifier.BinaryLength];
            securityIdentifier.GetBinaryForm(bytes, 0);
            return ToLdapFilterValue(bytes);
        }

        private static string ToLdapFilterValue(byte[] bytes)
        {
            var value = new StringBuilder();
            foreach (byte item in bytes)
            {
                value.Append('\\').Append(item.ToString("x2"));
            }

            return value.ToString();
        }

        private DirectoryEntry CreateEntry(string path)
        {
            // No user name and password: the current account's credentials are used.
            return new DirectoryEntry(path, null, null, _authenticationTypes);
        }
    }
}
