using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Tells whether a domain account is a member of a group.
    /// </summary>
    public interface IDomainUserMemberOfGroupChecker
    {
        /// <summary>
        /// Tells whether the account with the SID is a member of the group with the name.
        /// </summary>
        bool IsUserMemberOfGroup(SecurityIdentifier userSecurityIdentifier, string groupName);
    }
}
