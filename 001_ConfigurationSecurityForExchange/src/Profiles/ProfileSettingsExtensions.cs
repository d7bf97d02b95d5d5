using System;
using System.Linq;

namespace Configuration.SecurityForExchange.Profiles
{
	/// <summary>
	/// Comparisons of profiles and of their members, by name without regard to case.
	/// </summary>
	public static class ProfileSettingsExtensions
	{
		public static bool ProfileEquals( this IProfileSettings profile, string profileName )
		{
			return string.Equals( profile.Name, profileName, StringComparison.OrdinalIgnoreCase );
		}

		public static bool ProfileMemberEquals( this string member, string serverName )
		{
			return string.Equals( member, serverName, StringComparison.OrdinalIgnoreCase );
		}

		public static bool ContainsServer( this IProfileSettings profile, string serverName )
		{
			return profile.Members.Any( member => member.ProfileMemberEquals( serverName ) );
		}
	}
}
