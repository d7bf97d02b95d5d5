using System;

namespace Configuration.SecurityForExchange.Profiles
{
	/// <summary>
	/// The accounts (as SIDs in SDDL form) given each role of a profile, each role switched on or off.
	/// </summary>
	public interface IProfileRolesSettings
	{
		string ProfileName { get; set; }

		bool IsProductAdministratorEnabled { get; set; }

		string ProductAdministratorSid { get; set; }

		bool IsAvSecurityOfficerEnabled { get; set; }

		string AvSecurityOfficerSid { get; set; }

		bool IsAvOperatorEnabled { get; set; }

		string AvOperatorSid { get; set; }

		/// <summary>
		/// Changed on every change of the profile's roles, so a changed profile is told from its stored form.
		/// </summary>
		Guid ChangeTrackingValue { get; set; }
	}
}
