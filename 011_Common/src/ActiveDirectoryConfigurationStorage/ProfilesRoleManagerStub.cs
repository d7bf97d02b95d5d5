namespace Common.ActiveDirectoryConfigurationStorage
{
    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Dummy implementation of profile role manager for creation for cases when creating accounts of special role is disabled.
    /// Mainly for tests.
    /// </summary>
    public class ProfilesRoleManagerStub : IProfilesRoleManager
    {
        /// <summary>
        /// Does nothing
        /// </summary>
        public void SetProfileAccessPermissionsWithMissingObjectsInitialization(
            IProfileRolesSettings profileRolesSettings)
        {
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        public void SetGlobalAccessPermissions(IProfileRolesSettings[] profileRolesList)
        {
        }
    }
}
