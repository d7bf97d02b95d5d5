using System.Security.Principal;

namespace Enterprise.Common.ServiceInfrastructure
{
    /// <summary>
    /// Tells whether an account is a member of the group or role that the checker stands for.
    /// </summary>
    public interface IUserMembershipChecker
    {
        bool IsUserMember(SecurityIdentifier userSecurityIdentifier);
    }
}
