/*
 * Extends role-based WCF authorization so that a LocalSystem client calling a service that also
 * runs as LocalSystem is admitted without a group membership check.
 */
using System.ServiceModel;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.ServiceInfrastructure;

namespace Common.Services
{
	public sealed class LocalSystemAwareRoleBasedAuthorizationManager : RoleBasedAuthorizationManager
	{
		private readonly LocalSystemAwareAccountChecker _localSystemAwareAccountChecker;

		public LocalSystemAwareRoleBasedAuthorizationManager(IUserMembershipChecker groupMembershipChecker, LocalSystemAwareAccountChecker localSystemAwareAccountChecker, IComponentLogger<RoleBasedAuthorizationManagerLoggingEvents> logger, IResourceProvider resourceProvider)
			: base(groupMembershipChecker, logger, resourceProvider)
		{
			_localSystemAwareAccountChecker = localSystemAwareAccountChecker;
		}

		protected override bool CheckAccessCore(OperationContext operationContext)
		{
			// The client must present a Windows identity, and this null check runs before either
			// access decision.
			System.Security.Principal.WindowsIdentity notNull = Guard.GetNotNull(operationContext.ServiceSecurityContext.WindowsIdentity, "clientWindowsIdentity");
			// Because of short-circuit order, the base role check, and whatever it logs, runs only
			// when the LocalSystem shortcut denies access.
			return _localSystemAwareAccountChecker.IsAccessPermitted(notNull) || base.CheckAccessCore(operationContext);
		}
	}
}
