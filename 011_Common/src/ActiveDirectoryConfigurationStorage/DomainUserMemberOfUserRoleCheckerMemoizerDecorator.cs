/*
 * Caches role-membership answers from another checker, keyed by role and user SID. The constructor
 * starts a periodic ten-minute job that discards the whole cache. Disposing cancels that job.
 */
using System;
using System.Security.Principal;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Threading;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class DomainUserMemberOfUserRoleCheckerMemoizerDecorator : IDomainUserMemberOfUserRoleChecker, IDisposable
	{
		private readonly IDomainUserMemberOfUserRoleChecker _wrappedChecker;
		private readonly ICancelableDelayedJob _invalidateCacheJob;
		private ConcurrentMemoizer<string, bool> _userInGroupMemoizer = new ConcurrentMemoizer<string, bool>();

		public DomainUserMemberOfUserRoleCheckerMemoizerDecorator(IDomainUserMemberOfUserRoleChecker wrappedChecker, IDelayedJobExecuter delayedJobExecuter)
		{
			_wrappedChecker = wrappedChecker;
			_invalidateCacheJob = delayedJobExecuter.StartPeriodicJob(TimeSpan.FromMinutes(10d), InvalidateUserInGroupMemoizer);
		}

		public bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, UserRole userRole)
		{
			Func<bool> getValueFunc = () => _wrappedChecker.IsUserMemberOfRole(userSecurityIdentifier, userRole);
			// The wrapped checker is called only when the key has no cached answer, and a false
			// answer is cached just as a true one is.
			return _userInGroupMemoizer.GetValue(GetUserOfGroupUniqueId(userSecurityIdentifier, userRole), getValueFunc);
		}

		public void Dispose()
		{
			// Only the refresh job is cancelled; the wrapped checker is not disposed here.
			_invalidateCacheJob.Cancel();
		}

		private void InvalidateUserInGroupMemoizer()
		{
			//  потоки наживую дергают _userInGroupMemoizer, нигде не блокируясь
			_userInGroupMemoizer = new ConcurrentMemoizer<string, bool>();
		}

		private static string GetUserOfGroupUniqueId(IdentityReference userSecurityIdentifier, UserRole userRole)
		{
			// The key is the role's enum name followed directly by the SID string. For example,
			// AvOperator with SID S-1-5-21-1-2-3-500 gives "AvOperatorS-1-5-21-1-2-3-500".
			return userRole + userSecurityIdentifier.Value;
		}
	}
}
