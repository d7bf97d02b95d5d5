namespace Common.ActiveDirectory
{
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Security.Principal;

    using Enterprise.Common.ActiveDirectory;

    /// <summary>
    /// Class which is able to set access rights on active directory containers.
    /// </summary>
    public class ActiveDirectoryContainerAccessRightsSetter : IActiveDirectoryContainerAccessRightsSetter
    {
        /// <summary>	
        ///     The directory entry factory.	
        /// </summary>
        private readonly IDirectoryEntryFactory _directoryEntryFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryContainerAccessRightsSetter" /> class.
        /// </summary>
        /// <param name="directoryEntryFactory">The directory entry factory.</param>
        public ActiveDirectoryContainerAccessRightsSetter(IDirectoryEntryFactory directoryEntryFactory)
        {
            _directoryEntryFactory = directoryEntryFactory;
        }

        /// <summary>
        /// Grants specific rights to specific user group for container.
        /// </summary>
        /// <param name="container">The container.</param>
        public void SetContainerAccessRights(IDirectoryEntry container)
        {
            // Group names are passed as plain names and resolved to SIDs one by one; an unknown
            // name fails in the factory and stops the remaining grants.
            SetAccessForGroups(container, new[] { "Renvilia Watchdog Service", "Renvilia Administrators" }, ActiveDirectoryAccess.WriteProperty);
            // Read-only groups are applied after the read-write ones, so each group keeps only the
            // right given to it in this list.
            SetAccessForGroups(container, new[] { "Renvilia AV Security Officers", "Renvilia AV Operators", "Renvilia Security Officers" }, ActiveDirectoryAccess.ReadProperty);
        }

        private void SetAccessForGroups(IDirectoryEntry result, IEnumerable<string> groupNames, ActiveDirectoryAccess access)
        {
            foreach (var groupName in groupNames)
            {
                // One SID lookup and one ACL write per group, in list order.
                _directoryEntryFactory.SetAccessForGroup(result, groupName, access);
            }
        }
    }
}
