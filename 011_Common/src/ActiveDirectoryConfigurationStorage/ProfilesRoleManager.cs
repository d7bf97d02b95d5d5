/*
 * Implements IProfilesRoleManager by forwarding each call to two collaborators. One updates
 * permissions on the profile or global subsets, and the other updates the matching containers.
 * Both operations keep the same order: subsets first, then the container. The class holds no state
 * of its own beyond the two collaborators passed to its constructor.
 */
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public class ProfilesRoleManager : IProfilesRoleManager
    {
        private readonly ProfilesContainerRoleManager _profilesContainerRoleManager;
        private readonly ProfilesSubsetRoleManager _profilesSubsetRoleManager;

        public ProfilesRoleManager( ProfilesContainerRoleManager profilesContainerRoleManager,
                                    ProfilesSubsetRoleManager profilesSubsetRoleManager )
        {
            _profilesContainerRoleManager = profilesContainerRoleManager;
            _profilesSubsetRoleManager = profilesSubsetRoleManager;
        }

        /// <summary>
        /// Subsets are updated before the container. If the subset step throws, the container
        /// permissions are left untouched.
        /// </summary>
        public void SetProfileAccessPermissionsWithMissingObjectsInitialization(IProfileRolesSettings profileSettings)
        {
            _profilesSubsetRoleManager.ModifyProfileSubsetsPermissions(profileSettings);
            _profilesContainerRoleManager.ModifyProfileContainerPermissions(profileSettings);
        }

        /// <summary>
        /// Global permissions follow the same order as the profile case: subsets from the whole
        /// list first, then the container.
        /// </summary>
        public void SetGlobalAccessPermissions(IProfileRolesSettings[] profileList)
        {
            _profilesSubsetRoleManager.ModifyGlobalSubsetsPermissions(profileList);
            _profilesContainerRoleManager.ModifyGlobalContainerPermissions(profileList);
        }
    }
}
