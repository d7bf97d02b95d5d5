using System;
using System.Diagnostics.CodeAnalysis;

using Common.ActiveDirectory.ChangeTracking;
using Enterprise.Common.Threading.SynchronizedCollections;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Offers caching capabilities for AD subsets
	/// </summary>
	public class ActiveDirectorySubsetsCache : IActiveDirectorySubsetsCache
	{
		private readonly IActiveDirectoryChangeTracker _activeDirectoryChangeTracker;

		private readonly SynchronizedDictionary<string, SubsetHolder> _cache = new SynchronizedDictionary<string, SubsetHolder>();
		private readonly ISubsetTypeManager _subsetTypeManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectorySubsetsCache"/> class
		/// </summary>
		/// <param name="activeDirectoryChangeTracker">AD change tracker</param>
		/// <param name="subsetTypeManager">Subset type manager</param>
		public ActiveDirectorySubsetsCache(IActiveDirectoryChangeTracker activeDirectoryChangeTracker, ISubsetTypeManager subsetTypeManager)
		{
			_activeDirectoryChangeTracker = activeDirectoryChangeTracker;
			_subsetTypeManager = subsetTypeManager;
		}

		/// <summary>
		/// Gets cached subset. If there is no subset cached it loads it.
		/// </summary>
		/// <param name="subsetPath">Path to subset</param>
		/// <param name="load">Function which provides loading result</param>
		/// <returns><see cref="SubsetLoadingResult"/></returns>
		public SubsetLoadingResult GetCachedOrLoad(string subsetPath, Func<SubsetLoadingResult> load)
		{
			// A path seen for the first time gets the Unavailable sentinel, which the check below
			// always reloads.
			var cachedValue = _cache.GetOrCreateValue(subsetPath, () => SubsetHolder.Unavailable);

			// Unavailable is compared by reference, so a genuine result of SubsetIsUnavailable
			// stored in a fresh holder is still reused until the directory changes.
			if (cachedValue == SubsetHolder.Unavailable || cachedValue.LoadTime < _activeDirectoryChangeTracker.GetActiveDirectoryModificationDate())
			{
				// The modification date is read again here, after the staleness check; a change
				// between the two reads gets this newer stamp, so that change will not trigger a
				// later reload.
				cachedValue = new SubsetHolder(_activeDirectoryChangeTracker.GetActiveDirectoryModificationDate(), load());
				// Two threads can both find the entry stale and both load; the last write wins.
				_cache[subsetPath] = cachedValue;
			}

			// Each caller receives a clone made when the subset is requested, so changes made by
			// callers never reach the cached copy.
			return new SubsetLoadingResult(cachedValue.Result.IsSubsetAvailable, () => ((IObjectCreator) _subsetTypeManager).CloneObject(cachedValue.Result.Subset));
		}

		/// <summary>
		/// Removes subset holder from cache
		/// </summary>
		/// <param name="subsetPath">Path to subset</param>
		public void Reset(string subsetPath)
		{
			// Overwrites instead of removing, so the key stays and the next lookup reloads.
			_cache[subsetPath] = SubsetHolder.Unavailable;
		}

		private class SubsetHolder
		{
			/// <summary>
			/// MinValue means no real load time, so it is earlier than any directory modification
			/// date.
			/// </summary>
			public static readonly SubsetHolder Unavailable = new SubsetHolder(DateTime.MinValue, SubsetLoadingResult.SubsetIsUnavailable);

			private readonly DateTime _loadTime;
			private readonly SubsetLoadingResult _result;

			public SubsetHolder(DateTime loadTime, SubsetLoadingResult result)
			{
				_loadTime = loadTime;
				_result = result;
			}

			public DateTime LoadTime
			{
				get { return _loadTime; }
			}

			public SubsetLoadingResult Result
			{
				get { return _result; }
			}
		}
	}
}
