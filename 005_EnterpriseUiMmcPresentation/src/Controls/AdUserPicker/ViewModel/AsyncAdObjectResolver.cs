using System;
using System.Collections.Generic;
using System.Threading;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;

namespace Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel
{
    /// <summary>
    /// Gives the names of directory objects by their GUIDs without waiting for the directory: the first request of a
    /// GUID starts its look-up in the global catalog and gives a "resolving" text; the name (or a "not found" text)
    /// is kept on the synchronization context, which is then told through <see cref="ResolvingFinished"/>.
    /// </summary>
    public sealed class AsyncAdObjectResolver
    {
        private readonly IJobExecuter _jobExecuter;
        private readonly IDirectoryEntryFactory _directoryEntryFactory;
        private readonly SynchronizationContext _synchronizationContext;
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// Read and written on the synchronization context only.
        /// </summary>
        private readonly Dictionary<Guid, string> _resolvedValues = new Dictionary<Guid, string>();
        private readonly HashSet<Guid> _resolvingGuids = new HashSet<Guid>();

        public AsyncAdObjectResolver(IJobExecuter jobExecuter, IDirectoryEntryFactory directoryEntryFactory,
            SynchronizationContext synchronizationContext, IResourceProvider resourceProvider)
        {
            _jobExecuter = jobExecuter;
            _directoryEntryFactory = directoryEntryFactory;
            _synchronizationContext = synchronizationContext;
            _resourceProvider = resourceProvider;
        }

        public event Action ResolvingFinished = delegate { };

        public string GetResolvingObjectValue(Guid objectGuid)
        {
            string value;
            if (_resolvedValues.TryGetValue(objectGuid, out value))
            {
                return value;
            }

            if (_resolvingGuids.Add(objectGuid))
            {
                _jobExecuter.Add(new Job(() =>
                {
                    string resolvedValue = Resolve(objectGuid);
                    _synchronizationContext.Post(_ =>
                    {
                        _resolvingGuids.Remove(objectGuid);
                        _resolvedValues[objectGuid] = resolvedValue;
                        ResolvingFinished();
                    }, null);
                }));
            }

            return EnterpriseResourcesStringsResourceProviderHelper.GetString_ActiveDirectory_ObjectResolving(_resourceProvider);
        }

        private string Resolve(Guid objectGuid)
        {
            try
            {
                using (IDirectoryEntry entry = _directoryEntryFactory.SearchInGlobalCatalogByGuid(objectGuid))
                {
                    return entry.Name;
                }
            }
            catch (Exception)
            {
                return _resourceProvider.GetString_Configuration_ActiveDirectoryObjectNotFound(objectGuid.ToString());
            }
        }
    }
}
