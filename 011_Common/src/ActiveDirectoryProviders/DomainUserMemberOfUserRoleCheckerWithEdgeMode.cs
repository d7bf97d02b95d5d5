/*
 * Wraps one of two role-membership checkers, chosen once at construction from the ADAM mode flag
 * of LdapDcResolverWithAdamSupport, and forwards every membership query to it. A
 * DisposedObjectGuard checks access after disposal and releases the inner checker through its
 * DisposeOnce.
 */
using System;
using System.Security.Principal;
using Common.ActiveDirectory;
using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Common;

namespace Common.ActiveDirectoryProviders
{
    public sealed class DomainUserMemberOfUserRoleCheckerWithEdgeMode : IDomainUserMemberOfUserRoleChecker, IDisposable
    {
        private readonly IDomainUserMemberOfUserRoleChecker _domainUserMemberOfUserRoleChecker;

        private readonly DisposedObjectGuard _disposeGuard;

        public DomainUserMemberOfUserRoleCheckerWithEdgeMode(
            LdapDcResolverWithAdamSupport ldapDcResolverWithAdamSupport,
            Func<IDomainUserMemberOfUserRoleChecker> domainUserMemberOfUserRoleCheckerFactory,
            Func<IDomainUserMemberOfUserRoleChecker> edgeDomainUserMemberOfUserRoleCheckerFactory)
        {
            // Only the chosen factory is invoked. The flag is read here once, so a later change in
            // ADAM mode does not switch checkers for this instance.
            _domainUserMemberOfUserRoleChecker = ldapDcResolverWithAdamSupport.IsAdamModeEnabled
                                                    ? edgeDomainUserMemberOfUserRoleCheckerFactory()
                                                    : domainUserMemberOfUserRoleCheckerFactory();

            _disposeGuard = new DisposedObjectGuard(this, throwOnRepeatedDispose: true);
        }

        public bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, UserRole userRole)
        {
            _disposeGuard.CheckDisposedObjectAccess();
            return _domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(userSecurityIdentifier, userRole);
        }

        public void Dispose()
        {
            // The inner checker's interface does not require IDisposable, so it is released
            // through DisposeIfDisposable inside the guard's DisposeOnce.
            _disposeGuard.DisposeOnce(() => _domainUserMemberOfUserRoleChecker.DisposeIfDisposable());
        }
    }
}
