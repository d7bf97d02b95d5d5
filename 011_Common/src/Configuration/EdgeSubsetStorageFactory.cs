/*
 * Wraps storages from an inner factory so that saving a subset marked with the identifiable trait
 * fills an empty Id with this server's identifier before the inner storage writes it. Loads and
 * the settings type pass through unchanged. CanHandleSubsetType ignores the type it is given and
 * answers only from the roles provider, so the factory accepts either every settings type or none.
 */
using System;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange.ExchangeWebServices;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Transport;

namespace Common.Configuration
{
    public sealed class EdgeSubsetStorageFactory : IEdgeSubsetStorageFactory
    {
        private readonly ISubsetStorageFactory _wrappedStorageFactory;
        private readonly IExchangeRolesProvider _exchangeRolesProvider;
        private readonly string _serverIdentifier;
        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
        

        public EdgeSubsetStorageFactory(ISubsetStorageFactory wrappedStorageFactory, IExchangeRolesProvider exchangeRolesProvider, string serverIdentifier,
            ISubsetDescriptionProvider subsetDescriptionProvider)
        {
            _wrappedStorageFactory = wrappedStorageFactory;
            _exchangeRolesProvider = exchangeRolesProvider;
            _serverIdentifier = serverIdentifier;
            _subsetDescriptionProvider = subsetDescriptionProvider;
        }

        /// <summary>
        /// Each call asks the inner factory for a storage for the same settingsType and wraps it in
        /// a new decorator, so wrappers share no state beyond the constructor arguments.
        /// </summary>
        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            ISubsetStorage subsetStorage = new IdentifiableAwareSubsetStorage(
                _wrappedStorageFactory.CreateSubsetStorage(settingsType), _serverIdentifier, _subsetDescriptionProvider);
            return subsetStorage;
        }

        /// <summary>
        /// settingsType is unused; the answer depends only on IsEdgeTransportRoleExist at the
        /// moment of the call.
        /// </summary>
        public bool CanHandleSubsetType(Type settingsType)
        {
            return _exchangeRolesProvider.IsEdgeTransportRoleExist;
        }

        private sealed class IdentifiableAwareSubsetStorage : ISubsetStorage
        {
            private readonly ISubsetStorage _subsetStorage;
            private readonly string _serverIdentifier;
            private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

            public IdentifiableAwareSubsetStorage(ISubsetStorage subsetStorage, string serverIdentifier,
                ISubsetDescriptionProvider subsetDescriptionProvider)
            {
                _subsetStorage = subsetStorage;
                _serverIdentifier = serverIdentifier;
                _subsetDescriptionProvider = subsetDescriptionProvider;
            }
            public Type SettingsType
            {
                get { return _subsetStorage.SettingsType; }
            }

            public SubsetLoadingResult Load()
            {
                return _subsetStorage.Load();
            }

            /// <summary>
            /// The trait is looked up for the inner storage's SettingsType. When the trait is
            /// present, settings must implement IIdentifiable or the cast throws. A null or empty
            /// Id is replaced on the caller's own object before saving, so "" becomes the server
            /// identifier while an existing Id such as "node-a" is kept.
            /// </summary>
            public void Save(object settings)
            {
                if (_subsetDescriptionProvider.SubsetHasTrait<IdentifiableSubsetTrait>(SettingsType))
                {
                    var identifiableSettings = ((IIdentifiable) settings);
                    if (string.IsNullOrEmpty(identifiableSettings.Id))
                    {
                        identifiableSettings.Id = _serverIdentifier;
                    }
                }
                _subsetStorage.Save(settings);
            }
        }
    }
}
