using Enterprise.Configuration.Subsets;

namespace Configuration.SecurityForExchange
{
	/// <summary>
	/// A big list: a list of items that is stored an item at a time and changed by item.
	/// </summary>
	public interface IBigListSubset<T> : IItemsSubset<T>
	{
	}
}
