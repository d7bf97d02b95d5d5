/*
 * Applies to a directory entry the permissions that SubsetUserAccessProvider gives for a subset
 * type within one profile, whose name is fixed at construction.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Subsets;
using Common.ActiveDirectoryConfigurationStorage;

namespace Common.Configuration.BigListStorage
{
    public sealed class ProfileBigListSubsetPermissionsSetter : ISubsetPermissionsSetter
    {
        /// <summary>
        /// The same profile name is used on every call, so one instance serves the containers of a
        /// single profile only.
        /// </summary>
        private readonly string _profileName;
        private readonly SubsetUserAccessProvider _subsetUserAccessProvider;
        private readonly DirectoryEntryUserAccessSetter _directoryEntryUserAccessSetter;


        public ProfileBigListSubsetPermissionsSetter(
            string profileName,
            SubsetUserAccessProvider subsetUserAccessProvider,
            DirectoryEntryUserAccessSetter directoryEntryUserAccessSetter)
        {
            _profileName = profileName;
            _subsetUserAccessProvider = subsetUserAccessProvider;
            _directoryEntryUserAccessSetter = directoryEntryUserAccessSetter;
        }


        public void SetSubsetPermissions(Type subsetType, IDirectoryEntry subsetObject)
        {
            // Differs from the cluster setter only in asking for profile permissions by
            // _profileName instead of the global-user permissions.
            UserAccess[] directoryEntryPermissions = _subsetUserAccessProvider.GetProfileSubsetPermissions(subsetType, _profileName);
            _directoryEntryUserAccessSetter.SetDirectoryEntryPermissions(subsetObject, directoryEntryPermissions);
        }
    }
}
