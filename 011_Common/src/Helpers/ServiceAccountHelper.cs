using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.DatabaseAccess;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Localizing;
using System;
using System.Linq;
using System.Net;
using System.Security.Principal;

namespace Common.Helpers
{
	/// <summary>
	/// Helper for work with service accounts
	/// </summary>
	public static class ServiceAccountHelper
	{
		/// <summary>
		/// Grants db access to service account. <see cref="GetServiceAccount"/> by
		/// default (if watchdog security group is not explicitly specified). Otherwise watchdog domain account is used.
		/// </summary>
		/// <param name="connection">Executer.</param>
		/// <param name="isWatchdogSecurityGroupEnabled">If true don't create login for product service account, but for RENVILIA watchdog service account</param>
		/// <param name="directoryEntryFactory">Factory of <see cref="IDirectoryEntry"/>.</param>
		/// <param name="resourceProvider">Resource provider.</param>
		public static void GrantDbAccessToWatchdogAccount(IDatabaseExecuter connection, bool isWatchdogSecurityGroupEnabled,
														  IDirectoryEntryFactory directoryEntryFactory, IResourceProvider resourceProvider)
		{
			string domain, userName;
			// With the group enabled the group name and its domain are used; otherwise the service
			// login is used, or SQL Server's view of LocalSystem.
			GetSqlUserAccount(out domain, out userName, connection, isWatchdogSecurityGroupEnabled, directoryEntryFactory, resourceProvider);

			if (isWatchdogSecurityGroupEnabled)
			{
				// A group needs a login created from the security group, whereas an account gets a
				// user only.
				connection.CreateLoginAndUserFromSecurityGroupAndGrantHimCommonProductPermissions(userName, domain);
			}
			else
			{
				connection.CreateUserAndGrantHimCommonProductPermissions(userName, domain);
			}
		}

		/// <summary>
		/// Gets the domain where group is placed.
		/// </summary>
		/// <param name="groupName">Name of the group.</param>
		/// <param name="directoryEntryFactory">The directory entry factory.</param>
		public static string GetGroupDomain(string groupName, IDirectoryEntryFactory directoryEntryFactory)
		{
			// Translating the SID gives "DOMAIN\Name"; the part before the backslash is the
			// domain, e.g. "CORP\Group" gives "CORP".
			return GetGroupSid(groupName, directoryEntryFactory).Translate(typeof(NTAccount)).ToString().Split('\\')[0];
		}

		/// <summary>
		/// Gets the domain where service group is placed.
		/// </summary>
		/// <param name="directoryEntryFactory">The directory entry factory.</param>
		public static string GetWatchdogServiceGroupDomain(IDirectoryEntryFactory directoryEntryFactory)
		{
			return GetWatchdogServiceGroupSid(directoryEntryFactory).Translate(typeof(NTAccount)).ToString().Split('\\')[0];
		}

		/// <summary>
		/// Gets the service account.
		/// </summary>
		/// <param name="resourceProvider">Resource provider.</param>
		/// <returns>Account service is run under.</returns>
		public static string GetServiceAccount(IResourceProvider resourceProvider)
		{
			var managementService = new ServiceManager(resourceProvider.GetString_Installer_ServiceName());

			string serviceAccount;
			// Throws when the installer service name is not registered as a service on this
			// machine.
			if (managementService.TryGetServiceAccountLogin(out serviceAccount) == false)
			{
				throw new ApplicationException("Product service is not registered");
			}

			return serviceAccount;
		}

		private static SecurityIdentifier GetWatchdogServiceGroupSid(IDirectoryEntryFactory directoryEntryFactory)
		{
			// Single throws unless the directory returns exactly one group with this name.
			var group = directoryEntryFactory.GetGroupsFromAd("Renvilia Watchdog Service").Single();

			return group.SecurityIdentifier;
		}

		private static SecurityIdentifier GetGroupSid(string groupName, IDirectoryEntryFactory directoryEntryFactory)
		{
			var group = directoryEntryFactory.GetGroupsFromAd(groupName).Single();

			return group.SecurityIdentifier;
		}

		private static bool IsServiceRunUnderLocalSystemAccount(string serviceAccountLogin)
		{
			// Compared ignoring case, so "localsystem" also matches.
			return serviceAccountLogin.EqualsIgnoreCase("LocalSystem");
		}

		private static void GetSqlUserAccount(out string domain, out string userName, IDatabaseExecuter connection,
											  bool isWatchdogSecurityGroupEnabled, IDirectoryEntryFactory directoryEntryFactory, IResourceProvider resourceProvider)
		{
			if (isWatchdogSecurityGroupEnabled)
			{
				userName = "Renvilia Watchdog Service";
				domain = GetGroupDomain(userName, directoryEntryFactory);
			}
			else
			{
				string serviceAccountLogin = GetServiceAccount(resourceProvider);
				if (IsServiceRunUnderLocalSystemAccount(serviceAccountLogin))
				{
					// LocalSystem has no domain account of its own, so the name SQL Server sees
					// for it is asked from the server.
					NetworkCredential networkCredential = connection.GetLocalSystemAccountFromThePointOfViewOfSqlServer();
					domain = networkCredential.Domain;
					userName = networkCredential.UserName;
				}
				else
				{
					string[] parts = serviceAccountLogin.Split('\\');
					domain = parts[0];
					userName = parts[1];
				}
			}
		}
	}
}
