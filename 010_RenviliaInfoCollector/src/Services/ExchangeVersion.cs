using System.Collections.Generic;

namespace Renvilia.InfoCollector.Services
{
	/// <summary>
	/// Provides the version and installed roles of the Exchange Server.
	/// </summary>
	public sealed class ExchangeVersion
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ExchangeVersion"/> class.
		/// </summary>
		/// <param name="exchangeInfoProvider"> Exchange info provider. </param>
		public ExchangeVersion(ExchangeInfoProvider exchangeInfoProvider)
		{
			// Version and Roles each read the registry separately, so both lookups run twice per
			// instance.
			Version = exchangeInfoProvider.GetVersion();
			Roles = exchangeInfoProvider.ListRoles();
		}

		/// <summary>
		/// Gets a version of the Exchange Server.
		/// </summary>
		public string Version { get; private set; }

		/// <summary>
		/// Gets installed Exchange Server roles.
		/// </summary>
		public Dictionary<string, string> Roles { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the Mailbox role is installed.
		/// </summary>
		public bool HasMailboxRole
		{
			get
			{
				// The key must match the role name used in ExchangeInfoProvider exactly.
				return Roles.ContainsKey("MailboxRole");
			}
		}
	}
}
