using System;
using System.Linq;

namespace Configuration.SecurityForExchange.Profiles
{
	/// <summary>
	/// Look-ups in the roles of the profiles.
	/// </summary>
	public static class ProfilesRolesListSubsetExtensions
	{
		/// <summary>
		/// Gets the roles of the profile with the name, compared without regard to case; a profile that the list
		/// lacks gets roles of its name with no role switched on and an empty change tracking value, never null.
		/// </summary>
		public static IProfileRolesSettings GetProfileRolesByNameOrDefault( this IProfilesRolesListSubset subset, string profileName )
		{
			return subset.Profiles.FirstOrDefault( profile => string.Equals( profile.ProfileName, profileName, StringComparison.OrdinalIgnoreCase ) )
				?? new UnknownProfileRoles( profileName );
		}
	}
}
