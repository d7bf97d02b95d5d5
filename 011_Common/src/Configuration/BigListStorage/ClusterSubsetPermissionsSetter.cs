/*
 * Applies to a directory entry the permissions that SubsetUserAccessProvider gives global users
 * for a subset type. It is one ISubsetPermissionsSetter of the kind that
 * ActiveDirectorySubsetContainersManager calls on each container it creates.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Subsets;
using Common.ActiveDirectoryConfigurationStorage;

namespace Common.Configuration.BigListStorage
{
    public sealed class ClusterSubsetPermissionsSetter : ISubsetPermissionsSetter
    {
        private readonly SubsetUserAccessProvider _subsetUserAccessProvider;
        private readonly DirectoryEntryUserAccessSetter _directoryEntryUserAccessSetter;


        public ClusterSubsetPermissionsSetter(
            SubsetUserAccessProvider subsetUserAccessProvider,
            DirectoryEntryUserAccessSetter directoryEntryUserAccessSetter)
        {
            _subsetUserAccessProvider = subsetUserAccessProvider;
            _directoryEntryUserAccessSetter = directoryEntryUserAccessSetter;
        }


        public void SetSubsetPermissions(Type subsetType, IDirectoryEntry subsetObject)
        {
            // The permissions depend only on the subset type and not on any profile, so every
            // container created for the same type gets the same list.
            UserAccess[] directoryEntryPermissions = _subsetUserAccessProvider.GetSubsetPermissionsForGlobalUsers(subsetType);
            _directoryEntryUserAccessSetter.SetDirectoryEntryPermissions(subsetObject, directoryEntryPermissions);
        }
    }
}
