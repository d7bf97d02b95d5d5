using System;

namespace Configuration.SecurityForExchange.Profiles
{
	/// <summary>
	/// The roles of a server or profile that no profile roles hold: no role switched on, no account given.
	/// </summary>
	public sealed class UnknownProfileRoles : IProfileRolesSettings
	{
		public static readonly IProfileRolesSettings ProfileRoles = new UnknownProfileRoles(string.Empty);

		public UnknownProfileRoles(string profileName)
		{
			ProfileName = profileName;
		}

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
