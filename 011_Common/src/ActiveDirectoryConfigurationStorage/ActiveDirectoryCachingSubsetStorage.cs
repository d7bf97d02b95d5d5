using System;
using System.Diagnostics.CodeAnalysis;

using Enterprise.Common.Threading;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Provides caching logic for AD subset storage to prevent unnecessary loading from AD
	/// </summary>
    [Concurrent]
	public class ActiveDirectoryCachingSubsetStorage : ISubsetStorage
	{
		private readonly IActiveDirectorySubsetStorage _subsetStorage;
		private readonly IActiveDirectorySubsetsCache _cache;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryCachingSubsetStorage"/> class.
		/// </summary>
		/// <param name="subsetStorage">AD subset storage</param>
		/// <param name="cache">AD subsets cache</param>
		public ActiveDirectoryCachingSubsetStorage(IActiveDirectorySubsetStorage subsetStorage, IActiveDirectorySubsetsCache cache)
		{
			_subsetStorage = subsetStorage;
			_cache = cache;
		}

		/// <summary>
		/// Loads subset from cache or from the underlying storage
		/// </summary>
		public SubsetLoadingResult Load()
		{
			// The subset path is the cache key, so storages that share a path share one cached
			// entry.
			return _cache.GetCachedOrLoad(_subsetStorage.SubsetPath, () => _subsetStorage.Load());
		}

		/// <summary>
		/// Saves subset to the underlying storage and resets the cached value
		/// </summary>
		public void Save(object settings)
		{
			// The store is written before the cache is reset; if Save throws, the reset is skipped
			// and the cached entry stays as it was.
			_subsetStorage.Save(settings);
			// Marking the entry unavailable makes the next Load read from the directory again
			// instead of waiting for the change tracker to report a newer date.
			_cache.Reset(_subsetStorage.SubsetPath);
		}

		/// <summary>
		/// Settings type of the underlying storage
		/// </summary>
		public Type SettingsType
		{
			get { return _subsetStorage.SettingsType; }
		}
	}
}
