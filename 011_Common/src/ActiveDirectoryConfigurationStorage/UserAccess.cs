/*
 * Read-only pair of a security identifier and the subset access level granted to it, as consumed
 * by DirectoryEntryUserAccessSetter.
 */
using System.Security.Principal;
using Enterprise.Configuration.SubsetTraits;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public sealed class UserAccess
    {
        public UserAccess(SecurityIdentifier sid, SubsetAccessLevel access)
        {
            Sid = sid;
            Access = access;
        }

        public SecurityIdentifier Sid { get; }

        public SubsetAccessLevel Access { get; }
    }
}
