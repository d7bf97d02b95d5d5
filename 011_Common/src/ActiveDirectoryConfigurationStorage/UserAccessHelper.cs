namespace Common.ActiveDirectoryConfigurationStorage
{
    using System.Linq;

    using Enterprise.Configuration.SubsetTraits;

    /// <summary>
    /// Provides helper methods to work with user permissions.
    /// </summary>
    public static class UserAccessHelper
    {
        /// <summary>
        /// Selects permissions with the highest clearance value for each user. Useful if we have duplicate permissions with
        /// different clearance values.
        /// </summary>
        /// <param name="permissions">Permissions to select from.</param>
        public static UserAccess[] SelectMostPowerfulPermissions(UserAccess[] permissions)
        {
            // Grouping by SID merges duplicates. Example: one SID listed with Read and with Write
            // gives a single Write entry. Empty input gives an empty array.
            var groupedPermissions = permissions.GroupBy(userAccess => userAccess.Sid);

            var selectedPermissions = groupedPermissions.Select(
                userPermissions => new UserAccess(userPermissions.Key, SelectMostPowerfulAccessLevel(userPermissions)));

            return selectedPermissions.ToArray();
        }

        /// <summary>
        /// Selects most powerful access level from the given permissions.
        /// </summary>
        private static SubsetAccessLevel SelectMostPowerfulAccessLevel(System.Collections.Generic.IEnumerable<UserAccess> userPermissions)
        {
            var isWriteAccessAvailable = userPermissions.Any(userAccess => userAccess.Access == SubsetAccessLevel.Write);

            return isWriteAccessAvailable ? SubsetAccessLevel.Write : SubsetAccessLevel.Read;
        }
    }
}
