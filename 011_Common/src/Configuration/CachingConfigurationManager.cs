/*
 * Caches configuration subsets per interface type over an inner configuration manager that is
 * created on first use, and returns the copy made by the subset type manager rather than the
 * cached instance. Load finds or creates a record for the type and reloads it from the inner
 * manager once its age reaches the cache period. Save goes straight to the inner manager and
 * leaves the cache alone. Cached records for matching types are dropped only when
 * RaiseSubsetUpdatedEvent is called, which then passes the notification on. The inner manager's
 * factory receives this instance as its event raiser.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Threading;
using Enterprise.Common.Threading.SynchronizedCollections;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Configuration
{
	[Concurrent]
	public sealed class CachingConfigurationManager : IConfigurationManager, ISubsetUpdatedEventRaiser
	{
		private readonly SynchronizedDictionary<Type, SubsetRecord> _cache = new SynchronizedDictionary<Type, SubsetRecord>();
		private readonly object _syncRoot = new object();
		/// <summary>
		/// Null until first use; volatile so the unlocked null check in GetConfigurationManager
		/// sees an instance published by another thread.
		/// </summary>
		private volatile IConfigurationManager _configurationManager;
		private readonly Func<ISubsetUpdatedEventRaiser, IConfigurationManager> _createConfigurationManager;
		private readonly ISubsetUpdatedEventRaiser _subsetUpdatedEventRaiser;
		private readonly ISubsetTypeManager _subsetTypeManager;
		private readonly ICurrentTimeProvider _currentTimeProvider;
		private readonly TimeSpan _cachePeriod;

		public IConfigurationManager NonCachingConfigManager
		{
			get { return GetConfigurationManager(); }
		}

		public CachingConfigurationManager(
			Func<ISubsetUpdatedEventRaiser, IConfigurationManager> createConfigurationManager, // метод создания ConfigurationManager (используется при создании в ленивом режиме)
			ISubsetTypeManager subsetTypeManager, // необходим для создания копии subset-а
			ICurrentTimeProvider currentTimeProvider, // провайдер текущего времени
			TimeSpan cachePeriod, // период жизни закэшированных подсетов
			ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser)
		{
			_subsetTypeManager = subsetTypeManager;
			_currentTimeProvider = currentTimeProvider;
			_cachePeriod = cachePeriod;
			_subsetUpdatedEventRaiser = subsetUpdatedEventRaiser;

			_createConfigurationManager = createConfigurationManager.ToNotNullResultGuarded();
		}

		public object Load(Type subsetInterface)
		{
			return CloneSubset(GetSubsetInstance(subsetInterface));
		}

		public void Save(object subset)
		{
			GetConfigurationManager().Save(subset);
		}

		public void RaiseSubsetUpdatingEvent(object newSubsetValue)
		{
			_subsetUpdatedEventRaiser.RaiseSubsetUpdatingEvent(newSubsetValue);
		}

		public void RaiseSubsetUpdatedEvent(Func<Type, bool> subsetSelector)
		{
			// ToArray collects the matching entries first, so removal does not run while the Where
			// query is still enumerating the cache.
			foreach (var item in _cache.Where(pair => subsetSelector(pair.Key)).ToArray())
			{
				_cache.Remove(item);
			}
			// Records are removed before forwarding, so a handler that loads during this
			// notification gets a new record and a fresh load from the inner manager.
			_subsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(subsetSelector);
		}

		private IConfigurationManager GetConfigurationManager()
		{
			// Double-checked creation: the lock is taken only while no manager exists, and the
			// second check stops two threads that both saw null from creating two managers.
			if (_configurationManager == null)
			{
				lock (_syncRoot)
				{
					if (_configurationManager == null)
					{
						// This instance is handed to the factory as the ISubsetUpdatedEventRaiser,
						// so notifications raised through it reach the cache-clearing logic here.
						_configurationManager = _createConfigurationManager(this);
					}
				}
			}
			return _configurationManager;
		}

		private object GetSubsetInstance(Type subsetInterface)
		{
			var currentTime = _currentTimeProvider.GetCurrentUtcTime();
			// A new record starts at DateTime.MinValue, so the age check below treats it as
			// expired and loads it on first use.
			var record = _cache.GetOrCreateValue(subsetInterface, () => new SubsetRecord());
			lock (record.SyncRoot)
			{
				// Example: with a 30-second period, a record loaded at time T is reused at T+29s
				// and reloaded at T+30s; a zero period reloads on every call.
				if ((currentTime - record.LoadingUtcTime) >= _cachePeriod)
				{
					record.SetInstance(currentTime, GetConfigurationManager().Load(subsetInterface));
				}
			}
			return record.SubsetInstance;
		}

		private object CloneSubset(object subsetInstance)
		{
			return _subsetTypeManager.CloneObjectUntyped(subsetInstance);
		}

		/// <summary>
		/// Cache entry pairing one loaded subset with its load time. Its SyncRoot serializes
		/// reloads of a single type without blocking other types.
		/// </summary>
		private sealed class SubsetRecord
		{
			private DateTime _loadingUtcTime;

			private object _subsetInstance;

			private readonly object _syncRoot = new object();

			public SubsetRecord()
			{
				LoadingUtcTime = DateTime.MinValue;
			}

			public DateTime LoadingUtcTime
			{
				get { return _loadingUtcTime; }
				private set { _loadingUtcTime = value; }
			}

			public object SubsetInstance
			{
				get { return _subsetInstance; }
				private set { _subsetInstance = value; }
			}

			public object SyncRoot
			{
				get { return _syncRoot; }
			}

			/// <summary>
			/// Called only while the caller holds SyncRoot, so the time and instance are replaced
			/// together.
			/// </summary>
			public void SetInstance(DateTime loadingUtcTime, object instance)
			{
				LoadingUtcTime = loadingUtcTime;
				SubsetInstance = instance;
			}
		}
	}
}
