using System;

namespace Configuration.SecurityForExchange.ScanExcludedItem
{
	/// <summary>
	/// An item of a scan exclusion list: a directory object (a user or a container of users) or, when it has
	/// no directory object, the text that was entered.
	/// </summary>
	public interface IScanExcludedItem
	{
		/// <summary>
		/// The GUID of the directory object; empty when the item has none.
		/// </summary>
		Guid ItemGuid { get; set; }

		/// <summary>
		/// Whether the directory object is a container (a group) of users.
		/// </summary>
		bool IsContainer { get; set; }

		/// <summary>
		/// The text of the exclusion as it was entered.
		/// </summary>
		string RawExclusionValue { get; set; }
	}
}
