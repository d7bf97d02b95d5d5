using System;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads the attributes of the members of an Active Directory group.
    /// </summary>
    public interface IGroupMembersDataProvider
    {
        /// <summary>
        /// Reads the attributes named of the members of the group with the GUID; false when they
        /// cannot be read, the result then being null.
        /// </summary>
        bool TryGetGroupMembers(Guid groupGuid, string[] propertiesToLoad, out QueryResult queryResult);
    }
}
