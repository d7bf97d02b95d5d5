using System;
using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// An account of Active Directory, a user, a computer or a group, as its identifiers.
    /// </summary>
    public sealed class ActiveDirectoryObject
    {
        public ActiveDirectoryObject(Guid objectGuid, SecurityIdentifier securityIdentifier, bool isGroup)
        {
            ObjectGuid = objectGuid;
            SecurityIdentifier = securityIdentifier;
            IsGroup = isGroup;
        }

        public Guid ObjectGuid { get; private set; }

        public SecurityIdentifier SecurityIdentifier { get; private set; }

        public bool IsGroup { get; private set; }
    }
}
