namespace Configuration.SecurityForExchange.Profiles
{
	/// <summary>
	/// Whether the server is a member of a profile, and the display name of that profile.
	/// </summary>
	public sealed class ProfileCentralizationEnvironment
	{
		/// <summary>
		/// A server that no profile holds.
		/// </summary>
		public static readonly ProfileCentralizationEnvironment StandaloneServer = new ProfileCentralizationEnvironment(false, string.Empty);

		private ProfileCentralizationEnvironment(bool isMemberOfProfile, string profileDisplayName)
		{
			IsMemberOfProfile = isMemberOfProfile;
			ProfileDisplayName = profileDisplayName;
		}

		public bool IsMemberOfProfile { get; private set; }

		public string ProfileDisplayName { get; private set; }

		public static ProfileCentralizationEnvironment CreateMemberOfProfile(string profileDisplayName)
		{
			return new ProfileCentralizationEnvironment(true, profileDisplayName);
		}
	}
}
