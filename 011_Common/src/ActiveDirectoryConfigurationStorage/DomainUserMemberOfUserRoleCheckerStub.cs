/*
 * Fixed-answer membership checker: the user SID is ignored, and the answer depends only on which
 * of three role flags were set at construction.
 */
using System.Security.Principal;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class DomainUserMemberOfUserRoleCheckerStub : IDomainUserMemberOfUserRoleChecker
	{
		private readonly bool _isProductAdministrator;
		private readonly bool _isAvOperator;
		private readonly bool _isAvSecurityOfficer;

		public DomainUserMemberOfUserRoleCheckerStub(bool isProductAdministrator, bool isAvOperator, bool isAvSecurityOfficer)
		{
			_isProductAdministrator = isProductAdministrator;
			_isAvOperator = isAvOperator;
			_isAvSecurityOfficer = isAvSecurityOfficer;
		}

		public bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, UserRole userRole)
		{
			if (_isProductAdministrator && userRole == UserRole.ProductAdministrator)
			{
				return true;
			}
			
			if (_isAvOperator && userRole == UserRole.AvOperator)
			{
				return true;
			}

			// Any role outside these three, ProfileAdministrator among them, always returns false.
			return _isAvSecurityOfficer && userRole == UserRole.AvSecurityOfficer;
		}
	}
}
