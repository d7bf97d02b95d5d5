/*
 * Try-pattern lookup: returns a bool and, through an out parameter, a read-only GroupMember
 * collection for a member Guid.
 */
using System;
using System.Collections.ObjectModel;

namespace Common.ActiveDirectoryProviders
{
    public interface IMemberEmailsProvider
    {
        bool TryGetProxyAddressesByGuid(Guid memberGuid, out ReadOnlyCollection<GroupMember> proxyAddresses);
    }
}
