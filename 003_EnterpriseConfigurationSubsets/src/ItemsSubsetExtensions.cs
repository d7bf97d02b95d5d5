/*
 * Returns the subset item whose Id equals the given identifier's Id. When no item matches, it
 * returns a newly created blank item that carries that Id instead of null.
 */
using Enterprise.Common.Collections;

namespace Enterprise.Configuration.Subsets
{
	public static class ItemsSubsetExtensions
	{
		public static T GetItemOrEmpty<T>(this IItemsSubset<T> subset, IIdentifiable id, Configuration.IObjectCreator objectCreator) where T : class, IIdentifiable
		{
			return subset.Items.SelectDefaultableSingleElement(item => item.Id == id.Id, item => item,
													  () =>
													  {
															var result = objectCreator.CreateObject<T>();
															result.Id = id.Id;
															return result;
													  });
		}
	}
}
