using System;
using System.Collections.Generic;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Gives the users of an Active Directory group.
    /// </summary>
    public interface IGroupMembersProvider
    {
        /// <summary>
        /// Gets the users of the group with the GUID, those of its nested groups included.
        /// </summary>
        IEnumerable<ActiveDirectoryObject> GetGroupUsers(Guid groupGuid);
    }
}
