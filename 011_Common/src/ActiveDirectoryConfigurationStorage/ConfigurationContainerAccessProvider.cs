using Enterprise.Common;
using Enterprise.Configuration.SubsetTraits;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Fixed table of which roles get which access level on each container type.
	/// </summary>
	public sealed class ConfigurationContainerAccessProvider : IConfigurationContainerAccessProvider
	{
		public RoleAccess[] GetAccessForContainer(ConfigurationContainerType containerType)
		{
			switch (containerType)
			{
				case ConfigurationContainerType.Global:
					return new[]
					{
						new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Enrollment),
						new RoleAccess(UserRole.ProductAdministrator, SubsetAccessLevel.Enrollment),
						new RoleAccess(UserRole.ProfileAdministrator, SubsetAccessLevel.Custom),
						new RoleAccess(UserRole.AvSecurityOfficer, SubsetAccessLevel.Custom),
						new RoleAccess(UserRole.AvOperator, SubsetAccessLevel.Custom),
						new RoleAccess(UserRole.AuthenticatedUser, SubsetAccessLevel.Custom),
					};
				case ConfigurationContainerType.Profile:
					return new[]
					{
						new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Enrollment),
						new RoleAccess(UserRole.ProductAdministrator, SubsetAccessLevel.Enrollment),
						new RoleAccess(UserRole.ProfileAdministrator, SubsetAccessLevel.Enrollment),
						new RoleAccess(UserRole.AvSecurityOfficer, SubsetAccessLevel.Custom),
						new RoleAccess(UserRole.AvOperator, SubsetAccessLevel.Custom)
					};
				// Any container type not listed throws rather than returning an empty grant list.
				default:
					throw new InvalidEnumValueException(containerType);
			}
		}
	}
}
