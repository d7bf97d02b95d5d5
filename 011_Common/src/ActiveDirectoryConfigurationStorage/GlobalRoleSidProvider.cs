/*
 * Resolves a role to the SIDs of its domain-wide group. It finds the group name the role maps to
 * either as a well-known SID or in Active Directory. The result holds at most one SID: ambiguity
 * and absence are both logged, and ProfileAdministrator never gets a global group.
 */
using System.Linq;
using System.Security.Principal;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using IResourceProvider = Enterprise.Common.Localizing.IResourceProvider;
using EnterpriseResourcesStringsResourceProviderHelper = Enterprise.Common.Localizing.EnterpriseResourcesStringsResourceProviderHelper;
using RenviliaDirectoryEntryFactoryExtensions = Common.ActiveDirectory.RenviliaDirectoryEntryFactoryExtensions;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class GlobalRoleSidProvider : IRoleSidProvider
	{
		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		private readonly IResourceProvider _resourceProvider;
		private readonly IComponentLogger<ActiveDirectoryLoggerEventType> _componentLogger;

		public GlobalRoleSidProvider(IDirectoryEntryFactory directoryEntryFactory, IResourceProvider resourceProvider, IComponentLogger<ActiveDirectoryLoggerEventType> componentLogger)
		{
			_directoryEntryFactory = directoryEntryFactory;
			_resourceProvider = resourceProvider;
			_componentLogger = componentLogger;
		}

		public SecurityIdentifier[] GetSidsForRole(UserRole role)
		{
			// ProfileAdministrator gets no global SIDs, and no directory lookup is made for it.
			if (role == UserRole.ProfileAdministrator)
			{
				return new SecurityIdentifier[0];
			}

			string roleName = role.GetWellKnownGroup();
			SecurityIdentifier[] groupSecurityIdentifiers = RenviliaDirectoryEntryFactoryExtensions.GetWellKnownSidOrFindFromAd(_directoryEntryFactory, roleName);
			// More than one match is logged as a configuration error and nothing is returned, so
			// no group is granted the role rather than an arbitrary one of them.
			if (groupSecurityIdentifiers.Length > 1)
			{
				_componentLogger.Write(EnterpriseResourcesStringsResourceProviderHelper.GetString_ActiveDirectory_SeveralGroupsWereFound(_resourceProvider, roleName), ActiveDirectoryLoggerEventType.ConfigurationError);
				return new SecurityIdentifier[0];
			}

			// No match is logged as a missing group, and the empty array from the lookup is
			// returned as is.
			if (!groupSecurityIdentifiers.Any())
			{
				_componentLogger.Write(EnterpriseResourcesStringsResourceProviderHelper.GetString_ActiveDirectory_GroupWasNotFound(_resourceProvider, roleName), ActiveDirectoryLoggerEventType.GroupWasNotFound);
			}

			// At this point the array holds zero or one SID.
			return groupSecurityIdentifiers;
		}
	}
}
