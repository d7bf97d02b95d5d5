using System;
using Enterprise.Configuration;

namespace Configuration.SecurityForExchange.Antispam.Engine
{
	/// <summary>
	/// An item of the antispam allow list.
	/// </summary>
	public interface IAntispamWhitelistItem : IIdentifiable
	{
		AntispamWhitelistItemType ItemType { get; set; }

		string ItemValue { get; set; }

		/// <summary>
		/// Whether the item is matched against the sender; otherwise against the receivers.
		/// </summary>
		bool IsSender { get; set; }

		DateTime ModificationDateTimeUtc { get; set; }

		string ModifiedByUser { get; set; }
	}
}
