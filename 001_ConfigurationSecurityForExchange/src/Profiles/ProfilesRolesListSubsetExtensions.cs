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
				?? new NoRoles { ProfileName = profileName };
		}

		private sealed class NoRoles : IProfileRolesSettings
		{
			public string ProfileName { get; set; }

			public bool IsProductAdministratorEnabled { get; set; }

			public string ProductAdministratorSid { get; set; }

			public bool IsAvSecurityOfficerEnabled { get; set; }

			public string AvSecurityOfficerSid { get; set; }

			public bool IsAvOperatorEnabled { get; set; }

			public string AvOperatorSid { get; set; }

			public Guid ChangeTrackingValue { get; set; }
		}
	}
}
