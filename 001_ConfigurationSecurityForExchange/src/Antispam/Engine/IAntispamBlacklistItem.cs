using System;
using Enterprise.Configuration;

namespace Configuration.SecurityForExchange.Antispam.Engine
{
	/// <summary>
	/// An item of the antispam blocklist.
	/// </summary>
	public interface IAntispamBlacklistItem : IIdentifiable
	{
		AntispamBlacklistItemType ItemType { get; set; }

		string ItemValue { get; set; }

		DateTime ModificationDateTimeUtc { get; set; }

		string ModifiedByUser { get; set; }
	}
}
