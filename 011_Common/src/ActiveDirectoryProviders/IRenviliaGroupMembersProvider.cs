/*
 * Try-pattern lookup of a group's members by group Guid; the members come back through an out
 * parameter as a read-only GroupMember collection.
 */
using System;
using System.Collections.ObjectModel;

namespace Common.ActiveDirectoryProviders
{
    public interface IRenviliaGroupMembersProvider
    {
        bool TryGetGroupMembers(Guid groupGuid, out ReadOnlyCollection<GroupMember> proxyAddresses);
    }
}
