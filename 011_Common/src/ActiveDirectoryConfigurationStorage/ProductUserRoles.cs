/*
 * Computes once, at construction, which product roles the identity running the current code holds,
 * and exposes them as read-only flags. Each flag comes from one membership query to the injected
 * checker. Failures of those queries go to the error handler passed alongside the work. Disposal
 * is passed on to the checker if it is disposable.
 */
using System;
using System.DirectoryServices;
using System.Security.Principal;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.ServiceInfrastructure;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class ProductUserRoles : IProductUserRoles, IDisposable
	{
		private readonly DisposedObjectGuard _disposedGuard;
		private readonly IDomainUserMemberOfUserRoleChecker _domainUserMemberOfUserRoleChecker;

		public ProductUserRoles(IDomainUserMemberOfUserRoleChecker domainUserMemberOfUserRoleChecker, Action<Exception> reportActiveDirectoryError)
		{
			_disposedGuard = new DisposedObjectGuard(this, true);
			_domainUserMemberOfUserRoleChecker = domainUserMemberOfUserRoleChecker;
			ExceptionHandling.CriticalExceptionSafeHandle(() =>
			{
				// WindowsIdentity.GetCurrent is read only here, so later impersonation or identity
				// changes do not update the flags.
				SecurityIdentifier currentUserSecurityIdentifier = WindowsIdentity.GetCurrent().User;
				IsProductAdministrator = domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(currentUserSecurityIdentifier, UserRole.ProductAdministrator);
				// IsSecurityOfficer reflects the ProfileAdministrator role, not AvSecurityOfficer.
				IsSecurityOfficer = domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(currentUserSecurityIdentifier, UserRole.ProfileAdministrator);
				IsAvOperator = domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(currentUserSecurityIdentifier, UserRole.AvOperator);
				IsAvSecurityOfficer = domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(currentUserSecurityIdentifier, UserRole.AvSecurityOfficer);
			},
			exception =>
			{
				// IsSecurityOfficer is not cleared here; it keeps whatever value was set
				// before the failure.
				IsProductAdministrator = IsAvOperator = IsAvSecurityOfficer = false;
				// ReSharper disable once PossibleNullReferenceException
				if (exception is DirectoryServicesCOMException && ((DirectoryServicesCOMException) exception).ErrorCode == unchecked((int)0x8007052E))
				{
					// Returning here skips the error callback, so a DirectoryServicesCOMException
					// with exactly this error code leaves the flags cleared and unreported. Every
					// other exception reaches the callback.
					return;
				}

				reportActiveDirectoryError(exception);
			});
		}

		public bool IsProductAdministrator { get; private set; }

		public bool IsSecurityOfficer { get; private set; }

		public bool IsAvOperator { get; private set; }

		public bool IsAvSecurityOfficer { get; private set; }

		public void Dispose()
		{
			// DisposeOnce makes repeated Dispose calls dispose the checker at most once.
			_disposedGuard.DisposeOnce(() => _domainUserMemberOfUserRoleChecker.DisposeIfDisposable());
		}
	}
}
