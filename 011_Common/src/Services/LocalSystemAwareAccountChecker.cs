/*
 * Grants access only when both this process and the client run as the LocalSystem account, judged
 * by the well-known LocalSystem SID.
 */
using System.Security.Principal;
using Enterprise.Common;

namespace Common.Services
{
	public sealed class LocalSystemAwareAccountChecker
	{
		private readonly bool _isServiceRunningUnderLocalSystemAccount;

		/// <summary>
		/// The process identity is checked once, here. If there is no current identity or it has no
		/// user SID, the flag stays false and every client is refused.
		/// </summary>
		public LocalSystemAwareAccountChecker()
		{
			WindowsIdentity current = WindowsIdentity.GetCurrent();
			if (current != null)
			{
				_isServiceRunningUnderLocalSystemAccount = IsLocalSystemAccount(current);
			}
		}

		public bool IsAccessPermitted(WindowsIdentity clientWindowsIdentity)
		{
			if (!(clientWindowsIdentity.User != null))
			{
				return false;
			}
			return IsAccessPermitted(clientWindowsIdentity.User);
		}

		public bool IsAccessPermitted(SecurityIdentifier sid)
		{
			if (!_isServiceRunningUnderLocalSystemAccount)
			{
				return false;
			}
			return IsLocalSystemAccount(sid);
		}

		private static bool IsLocalSystemAccount(WindowsIdentity account)
		{
			if (account.User != null)
			{
				return IsLocalSystemAccount(account.User);
			}
			return false;
		}

		private static bool IsLocalSystemAccount(SecurityIdentifier sid)
		{
			return sid.IsWellKnown(WellKnownSidType.LocalSystemSid);
		}
	}
}
