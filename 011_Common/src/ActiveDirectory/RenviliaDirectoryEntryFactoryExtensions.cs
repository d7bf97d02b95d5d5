namespace Common.ActiveDirectory
{
    using Enterprise.Common.ActiveDirectory;
    using Common;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.ExtensionAlgorithms;
    using System.Security.Principal;

    /// <summary>
    /// product specific extensions
    /// </summary>
    public static class RenviliaDirectoryEntryFactoryExtensions
    {
        private const string AuthenticatedUsersGroupName = "Authenticated Users";

        /// <summary>
        /// Gets the watchdog group distinguished name.
        /// </summary>
        /// <param name="directoryEntryFactory">
        /// The directory entry factory to use.
        /// </param>
        /// <param name="resourceProvider"></param>
        /// <returns>
        /// Watchdog group distinguished name.
        /// </returns>
        public static string GetWatchdogGroupDistinguishedName(this IDirectoryEntryFactory directoryEntryFactory, IResourceProvider resourceProvider)
        {
            // Must match the group name used when granting read-write rights on the product
            // container.
            return directoryEntryFactory.GetGroupDistinguishedName("Renvilia Watchdog Service", resourceProvider);
        }

        /// <summary>
        /// Gets the SID of a well-known group (Authenticated Users) by its name, or the SIDs of the
        /// domain groups with the account name: none when the domain has none, several when it
        /// has several.
        /// </summary>
        public static SecurityIdentifier[] GetWellKnownSidOrFindFromAd(this IDirectoryEntryFactory directoryEntryFactory, string groupName)
        {
            if (groupName.EqualsIgnoreCase(AuthenticatedUsersGroupName))
            {
                return new[] { new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null) };
            }

            return directoryEntryFactory.FindGroupSids(groupName);
        }

        /// <summary>
        /// Sets the access for group.
        /// </summary>
        /// <param name="directoryEntryFactory">
        /// The directory entry factory to use.
        /// </param>
        /// <param name="directoryEntry">
        /// The directory entry.
        /// </param>
        /// <param name="groupName">
        /// Name of the group.
        /// </param>
        /// <param name="accessLevel">
        /// The access level.
        /// </param>
        public static void SetAccessForGroup(this IDirectoryEntryFactory directoryEntryFactory, IDirectoryEntry directoryEntry, string groupName, ActiveDirectoryAccess accessLevel)
        {
            var groupSid = directoryEntryFactory.GetGroupSid(groupName);
            // The SID, not the name, goes into the ACL, so renaming the group later does not drop
            // the right.
            directoryEntry.SetAccess(groupSid, accessLevel);
        }
    }
}
