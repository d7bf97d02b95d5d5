using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Security;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;

namespace Enterprise.Common.ServiceInfrastructure
{
    /// <summary>
    /// Lets into a service's operations only the callers that are members of the service's role.
    /// </summary>
    public class RoleBasedAuthorizationManager : ServiceAuthorizationManager
    {
        private readonly IUserMembershipChecker _userMembershipChecker;
        private readonly IComponentLogger<RoleBasedAuthorizationManagerLoggingEvents> _logger;
        private readonly IResourceProvider _resourceProvider;

        public RoleBasedAuthorizationManager(IUserMembershipChecker userMembershipChecker, IComponentLogger<RoleBasedAuthorizationManagerLoggingEvents> logger, IResourceProvider resourceProvider)
        {
            _userMembershipChecker = userMembershipChecker;
            _logger = logger;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// A caller without a Windows identity is rejected; one that is not a member of the role is logged and refused
        /// with the product's access denied message.
        /// </summary>
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            WindowsIdentity clientWindowsIdentity = Guard.GetNotNull(operationContext.ServiceSecurityContext.WindowsIdentity, "clientWindowsIdentity");
            if (clientWindowsIdentity.User != null && _userMembershipChecker.IsUserMember(clientWindowsIdentity.User))
            {
                return true;
            }

            _logger.Write("Access was denied to user " + clientWindowsIdentity.Name + ".", RoleBasedAuthorizationManagerLoggingEvents.AccessDenied);
            throw new SecurityAccessDeniedException(_resourceProvider.GetString_Error_OperationAccessDeniedMessage());
        }
    }
}
