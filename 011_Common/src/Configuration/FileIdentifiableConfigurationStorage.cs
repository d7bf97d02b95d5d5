/*
 * Presents one locally stored subset as a global list subset. Load builds a new list object
 * through the type manager, reads the local storage and, when a subset is available, adds it to
 * LocalSubsets after giving an empty Id the instance name. Save writes every entry of LocalSubsets
 * back to that same local storage, one call per entry in enumeration order.
 */
using System;
using Configuration.SecurityForExchange.GlobalStorage;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration
{
    /// <summary>
    /// Класс работы с конфигурационными файлами, который помогает когда,
    /// в файлах присутствует подсеть IIdentifiable, тогда запись и чтение из файлов производится
    /// как обычно, а при чтении загружается еще и локальный конфигурационный файл
    /// </summary>
    public sealed class FileIdentifiableConfigurationStorage<TDistributedItem> : ISubsetStorage
        where TDistributedItem : class, IIdentifiable
    {
        private readonly ISubsetTypeManager _subsetTypeManager;
        private readonly Type _settingsType;
        private readonly ISubsetStorage _localStorage;
        private readonly string _instanceName;

        public FileIdentifiableConfigurationStorage(ISubsetTypeManager subsetTypeManager, Type settingsType, ISubsetStorage localStorage, string instanceName)
        {
            _subsetTypeManager = subsetTypeManager;
            _settingsType = settingsType;
            _localStorage = localStorage;
            _instanceName = instanceName;
        }

        public Type SettingsType
        {
            get { return _settingsType; }
        }

        public SubsetLoadingResult Load()
        {
            // The object created for _settingsType must implement IGlobalListSubset of
            // TDistributedItem, otherwise this cast throws.
            var settings = (IGlobalListSubset<TDistributedItem>)_subsetTypeManager.CreateObject(_settingsType);

            var loadingResult = _localStorage.Load();
            if (loadingResult.IsSubsetAvailable)
            {
                var identifiableSettings = (TDistributedItem)loadingResult.Subset;
                // The instance name is set only on the loaded object in memory; the local storage
                // keeps the empty Id until a later Save writes it.
                if (string.IsNullOrEmpty(identifiableSettings.Id))
                {
                    identifiableSettings.Id = _instanceName;
                }
                settings.LocalSubsets.Add(identifiableSettings);
            }
            // When the local subset is unavailable, nothing is added and the freshly created list
            // is still returned wrapped in a result.
            return new SubsetLoadingResult(settings);
        }

        public void Save(object settings)
        {
            foreach (var localSubset in ((IGlobalListSubset<TDistributedItem>)settings).LocalSubsets)
            {
                _localStorage.Save(localSubset);
            }
        }
    }
}
