using System;
using System.Collections.Generic;
using System.Security.Principal;

using Enterprise.Common.Localizing;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Opens Active Directory objects by their ADsPath ("LDAP://...").
    /// </summary>
    public interface IDirectoryEntryFactory
    {
        /// <summary>
        /// Creates an entry for the object at the path. The object is read only when the entry is
        /// first used, so an absent object is not reported here.
        /// </summary>
        IDirectoryEntry CreateDirectoryEntry(string path);

        /// <summary>
        /// Binds to the path and tells whether an object is there. Failures other than an absent
        /// object, for example an unreachable server, are thrown.
        /// </summary>
        bool DoesDirectoryEntryExist(string path);

        /// <summary>
        /// Tells whether an object is at the path, bound as the current account whatever the
        /// factory's binding options; failures other than an absent object are thrown.
        /// </summary>
        bool Exists(string path);

        /// <summary>
        /// Searches the subtree under the object at the path for the objects that match the LDAP
        /// filter, loading the attributes named.
        /// </summary>
        DirectorySearchResults FindByPath(string searchRootPath, string filter, string[] propertiesToLoad);

        /// <summary>
        /// Creates an entry for the object with the GUID in the global catalog, which holds the
        /// objects of every domain of the forest.
        /// </summary>
        IDirectoryEntry SearchInGlobalCatalogByGuid(Guid objectGuid);

        /// <summary>
        /// Finds the account with the SID in the domain; false when there is none.
        /// </summary>
        bool TryGetObjectBySid(SecurityIdentifier securityIdentifier, out ActiveDirectoryObject activeDirectoryObject);

        /// <summary>
        /// Finds the account of this computer in the domain.
        /// </summary>
        /// <exception cref="ActiveDirectoryUserNotFoundException">The domain has no account of this computer.</exception>
        ActiveDirectoryObject GetCurrentComputerFromAd();

        /// <summary>
        /// The SID of the domain group with this account name.
        /// </summary>
        SecurityIdentifier GetGroupSid(string groupName);

        /// <summary>
        /// The groups of the domain with the given account name.
        /// </summary>
        IEnumerable<ActiveDirectoryObject> GetGroupsFromAd(string groupName);

        /// <summary>
        /// The SIDs of every domain group with this account name; empty when there is none.
        /// </summary>
        SecurityIdentifier[] FindGroupSids(string groupName);

        /// <summary>
        /// The distinguished name of the domain group with this account name.
        /// </summary>
        string GetGroupDistinguishedName(string groupName, IResourceProvider resourceProvider);
    }
}
