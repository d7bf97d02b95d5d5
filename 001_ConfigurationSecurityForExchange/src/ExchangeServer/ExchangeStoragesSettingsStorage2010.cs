using System;
using ClusterAwareness.Interfaces;
using Enterprise.Common;
using Enterprise.Configuration.Storage;

namespace Configuration.SecurityForExchange.ExchangeServer
{
	/// <summary>
	/// Настройки хранилища Exchange для Exchange 2010.
	/// </summary>
	public class ExchangeStoragesSettingsStorage2010 : ISubsetStorage
	{
		/// <summary>
		/// All three dependencies are checked for null in the constructor, so later calls can
		/// dereference them without checks.
		/// </summary>
		private readonly IDagClusterWatcher _dagClusterWatcher;
		private readonly ISubsetStorage _subsetStorageForStandalone;
		private readonly ISubsetStorage _subsetStorageForDag;

		/// <summary>
		/// Конструктор класса <see cref="ExchangeStoragesSettingsStorage2010" />.
		/// </summary>
		/// <param name="dagClusterWatcher">Наблюдатель за кластером Database Availability Group (DAG).</param>
		/// <param name="subsetStorageForStandalone">Хранилище настроек для автономного Exchange.</param>
		/// <param name="subsetStorageForDag">Хранилище настроек для Exchange, сконфигурированного в DAG.</param>
		public ExchangeStoragesSettingsStorage2010(IDagClusterWatcher dagClusterWatcher, ISubsetStorage subsetStorageForStandalone, ISubsetStorage subsetStorageForDag)
		{
			AdvancedGuard.CheckValuesNotNull(new { dagClusterWatcher, subsetStorageForStandalone, subsetStorageForDag });

			_dagClusterWatcher = dagClusterWatcher;
			_subsetStorageForStandalone = subsetStorageForStandalone;
			_subsetStorageForDag = subsetStorageForDag;
		}

		/// <see cref="ISubsetStorage.Load" />
		public SubsetLoadingResult Load()
		{
			// The store is chosen again on every call. A node that joins or leaves a DAG switches
			// storage without re-creating this object.
			return GetActiveSubsetStorage().Load();
		}

		/// <see cref="ISubsetStorage.Save" />
		public void Save(object settings)
		{
			GetActiveSubsetStorage().Save(settings);
		}

		/// <see cref="ISubsetStorage.SettingsType" />
		public Type SettingsType
		{
			// SettingsType also follows the active store, so Load, Save and SettingsType can
			// report different stores over time if cluster membership changes.
			get { return GetActiveSubsetStorage().SettingsType; }
		}

		private ISubsetStorage GetActiveSubsetStorage()
		{
			return _dagClusterWatcher.ClusterInformation.IsPresent ? _subsetStorageForDag : _subsetStorageForStandalone;
		}
	}
}
