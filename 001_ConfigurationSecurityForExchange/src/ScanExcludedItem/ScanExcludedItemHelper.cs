using System;

namespace Configuration.SecurityForExchange.ScanExcludedItem
{
	/// <summary>
	/// Helpers of scan exclusion list items.
	/// </summary>
	public static class ScanExcludedItemHelper
	{
		/// <summary>
		/// Whether the item names a directory object, that is, has its GUID.
		/// </summary>
		public static bool IsAdVerified( this IScanExcludedItem item )
		{
			return item.ItemGuid != Guid.Empty;
		}
	}
}
