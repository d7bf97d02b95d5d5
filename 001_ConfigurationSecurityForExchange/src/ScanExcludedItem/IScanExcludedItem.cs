using System;

namespace Configuration.SecurityForExchange.ScanExcludedItem
{
	/// <summary>
	/// An item of a scan exclusion list: a directory object (a user, or a group or other container)
	/// named by its GUID, or text that names no directory object.
	/// </summary>
	public interface IScanExcludedItem
	{
		/// <summary>
		/// The text of the item as entered.
		/// </summary>
		string RawExclusionValue { get; set; }

		/// <summary>
		/// The GUID of the directory object; empty when the item names none.
		/// </summary>
		Guid ItemGuid { get; set; }

		/// <summary>
		/// Whether the directory object holds members, such as a group.
		/// </summary>
		bool IsContainer { get; set; }
	}
}
