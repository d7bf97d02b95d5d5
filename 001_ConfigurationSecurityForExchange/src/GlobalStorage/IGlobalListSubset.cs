using System.Collections.Generic;

namespace Configuration.SecurityForExchange.GlobalStorage
{
	/// <summary>
	/// A global list: the items that each server keeps, together.
	/// </summary>
	public interface IGlobalListSubset<T>
	{
		IList<T> LocalSubsets { get; set; }
	}
}
