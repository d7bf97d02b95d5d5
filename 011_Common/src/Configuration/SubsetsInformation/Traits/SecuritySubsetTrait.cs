/*
 * Subset trait naming the security group that may access a subset and the access level that group
 * gets, which defaults to Write when not given.
 */
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.SubsetsInformation.Traits
{
	public sealed class SecuritySubsetTrait : ISubsetTrait
	{
		public SecuritySubsetTrait(string securityGroup, SubsetAccessLevel accessLevel = SubsetAccessLevel.Write)
		{
			SecurityGroup = securityGroup;
			AccessLevel = accessLevel;
		}

		public string SecurityGroup { get; }

		public SubsetAccessLevel AccessLevel { get; }
	}
}
