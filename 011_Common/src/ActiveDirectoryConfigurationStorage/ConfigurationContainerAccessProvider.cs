/*
 * Maps each configuration container type to a fixed table of role access levels. The global
 * container grants write to the watchdog service and product administrators and read to every
 * other listed role, including authenticated users. The profile container also grants write to
 * profile administrators and leaves authenticated users out.
 */
using Enterprise.Common;
using Enterprise.Configuration.SubsetTraits;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class ConfigurationContainerAccessProvider : IConfigurationContainerAccessProvider
	{
		public RoleAccess[] GetAccessForContainer(ConfigurationContainerType containerType)
		{
			switch (containerType)
			{
				case ConfigurationContainerType.Global:
					return new[]
					{
						new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Write),
						new RoleAccess(UserRole.ProductAdministrator, SubsetAccessLevel.Write),
						new RoleAccess(UserRole.ProfileAdministrator, SubsetAccessLevel.Read),
						new RoleAccess(UserRole.AvSecurityOfficer, SubsetAccessLevel.Read),
						new RoleAccess(UserRole.AvOperator, SubsetAccessLevel.Read),
						new RoleAccess(UserRole.AuthenticatedUser, SubsetAccessLevel.Read),
					};
				case ConfigurationContainerType.Profile:
					return new[]
					{
						new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Write),
						new RoleAccess(UserRole.ProductAdministrator, SubsetAccessLevel.Write),
						new RoleAccess(UserRole.ProfileAdministrator, SubsetAccessLevel.Write),
						new RoleAccess(UserRole.AvSecurityOfficer, SubsetAccessLevel.Read),
						new RoleAccess(UserRole.AvOperator, SubsetAccessLevel.Read)
					};
				// Any container type other than Global and Profile is rejected with an exception
				// rather than answered with an empty table.
				default:
					throw new InvalidEnumValueException(containerType);
			}
		}
	}
}
