/*
 * Grants a directory entry access for a list of user permissions, after reducing the list with
 * UserAccessHelper.SelectMostPowerfulPermissions.
 */
using Enterprise.Common.Collections;
using Enterprise.Configuration.SubsetTraits;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public sealed class DirectoryEntryUserAccessSetter
    {
        public void SetDirectoryEntryPermissions(Enterprise.Common.ActiveDirectory.IDirectoryEntry subsetObject, UserAccess[] permissions)
        {
            var userPermissions = UserAccessHelper.SelectMostPowerfulPermissions(permissions);

            // Each access level is mapped to Active Directory rights. With inheritance None, the
            // rule does not propagate to child objects.
            userPermissions.ForEach(userAccess => subsetObject.SetAccess(userAccess.Sid, userAccess.Access.MapToActiveDirectoryAccess(), System.DirectoryServices.ActiveDirectorySecurityInheritance.None));
        }
    }
}
