using System;

namespace Enterprise.Configuration.Storage
{
	public static class SubsetStorageExtensions
	{
		/// <summary>
		/// The stored subset, or the one <paramref name="createDefaultSubset"/> makes when the storage holds none.
		/// </summary>
		public static object Load(this ISubsetStorage storage, Func<object> createDefaultSubset)
		{
			var loadingResult = storage.Load();

			return loadingResult.IsSubsetAvailable ? loadingResult.Subset : createDefaultSubset();
		}
	}
}
