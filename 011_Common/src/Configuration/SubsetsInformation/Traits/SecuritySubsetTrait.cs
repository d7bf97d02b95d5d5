using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.SubsetsInformation.Traits
{
	public sealed class SecuritySubsetTrait : ISubsetTrait
	{
		public SecuritySubsetTrait(UserRole userRole, SubsetAccessLevel accessLevel = SubsetAccessLevel.ReadWrite)
		{
			UserRole = userRole;
			AccessLevel = accessLevel;
		}

		public UserRole UserRole { get; }

		public SubsetAccessLevel AccessLevel { get; }
	}
}
