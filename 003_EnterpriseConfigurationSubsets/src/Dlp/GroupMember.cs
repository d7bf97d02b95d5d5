/*
 * Immutable record holding an object GUID and a group GUID.
 */
using System;
using Enterprise.Common.Aspects;

namespace Enterprise.Configuration.Subsets.Dlp
{
    [AutoToString]
    public sealed class GroupMember
    {
        /// <summary>
        /// The one-argument form sets GroupObjectGuid to Guid.Empty.
        /// </summary>
        public GroupMember(Guid objectGuid)
            : this(objectGuid, Guid.Empty)
        {
        }

        public GroupMember(Guid objectGuid, Guid groupObjectGuid)
        {
            ObjectGuid = objectGuid;
            GroupObjectGuid = groupObjectGuid;
        }

        public Guid ObjectGuid { get; private set; }


        public Guid GroupObjectGuid { get; private set; }
    }
}
