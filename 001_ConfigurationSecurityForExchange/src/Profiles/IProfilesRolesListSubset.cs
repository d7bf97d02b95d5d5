using System.Collections.Generic;

namespace Configuration.SecurityForExchange.Profiles
{
	/// <summary>
	/// The roles of every profile.
	/// </summary>
	public interface IProfilesRolesListSubset
	{
		IList<IProfileRolesSettings> Profiles { get; set; }
	}
}
