/*
 * Picks where a settings type's subset is stored from the local server's status. A server that is
 * not a cluster node gets file storage. A cluster node gets the overriding storage when that
 * storage can provide a value, and directory storage otherwise. Whether a type is handled at all
 * is decided by the directory factory alone. A server-status change raises an update for the
 * subsets that factory handles.
 */
using System;
using ClusterAwareness.Interfaces;
using Enterprise.Common;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.ActiveDirectoryConfigurationStorage
{
    ///<summary>
    /// Creates active directory or overriden storage depending on cluster information
    /// </summary>
    public sealed class ClusterStorageFactory : ISubsetStorageFactory
    {
        private readonly ISubsetStorageFactory _fileStorageFactory;
        private readonly ISubsetStorageFactory _overridenStorageFactory;
        private readonly ISubsetStorageFactory _activeDirectoryStorageFactory;
        private readonly IExchangeServerContext _exchangeServerContext;
        private readonly ISubsetUpdatedEventRaiser _subsetStatusUpdater;

        ///<summary>
        /// Constructor
        ///</summary>
        public ClusterStorageFactory(
            ISubsetStorageFactory fileStorageFactory,
            ISubsetStorageFactory overridenStorageFactory,
            ISubsetStorageFactory activeDirectoryStorageFactory,
            IExchangeServerContext exchangeServerContext,
            ISubsetUpdatedEventRaiser subsetStatusUpdater)
        {
            // All five collaborators are required, including the file factory that a cluster node
            // never uses.
            AdvancedGuard.CheckValuesNotNull(
                new
                {
                    fileStorageFactory,
                    overridenStorageFactory,
                    activeDirectoryStorageFactory,
                    exchangeServerContext,
                    subsetStatusUpdater
                });

            _fileStorageFactory = fileStorageFactory;
            _overridenStorageFactory = overridenStorageFactory;
            _activeDirectoryStorageFactory = activeDirectoryStorageFactory;
            _exchangeServerContext = exchangeServerContext;
            _subsetStatusUpdater = subsetStatusUpdater;
        }

        ///<summary>
        /// Create Subset storage
        ///</summary>
        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            // Any status other than ClusterNode, whatever its value, selects file storage.
            if (_exchangeServerContext.Info.Status != ServerStatus.ClusterNode)
            {
                return _fileStorageFactory.CreateSubsetStorage(settingsType);
            }

            return GetStorageForCluster(settingsType);
        }

        ///<summary>Can handle subset type</summary>
        public bool CanHandleSubsetType(Type settingsType)
        {
            // Only the directory factory is asked, so a type it rejects is reported as unhandled
            // even on a server that would use file storage.
            return _activeDirectoryStorageFactory.CanHandleSubsetType(settingsType);
        }

        ///<summary>
        /// This event handles situation when server status is changed and shared subsets should be reloaded
        ///</summary>
        public void OnServerSatusChanged(object sender, DataEventArgs<string> args)
        {
            // Sender and args are ignored. The directory factory's CanHandleSubsetType is handed
            // over as the filter, so the update is limited to the subset types that factory
            // accepts.
            _subsetStatusUpdater.RaiseSubsetUpdatedEvent(_activeDirectoryStorageFactory.CanHandleSubsetType);
        }

        private ISubsetStorage GetStorageForCluster(Type settingsType)
        {
            // The overriding storage is built on every call and used only when CanProvideValue is
            // true. Otherwise it is dropped, and directory storage is built for the same type,
            // e.g. a cluster node with no override value gets directory storage.
            var overridenStorage = _overridenStorageFactory.CreateSubsetStorage(settingsType);
            return overridenStorage.CanProvideValue()
                       ? overridenStorage
                       : _activeDirectoryStorageFactory.CreateSubsetStorage(settingsType);
        }
    }
}
