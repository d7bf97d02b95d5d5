/*
 * Looks up a group's members by GUID, reporting success through the return value.
 */
using System;
using System.Collections.ObjectModel;

namespace Common.ActiveDirectoryProviders
{
	public interface IGroupMembersProvider
	{
		bool TryGetGroupMembers( Guid groupGuid, out ReadOnlyCollection<GroupMember> proxyAddresses );
	}
}
