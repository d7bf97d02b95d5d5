/*
 * Ensures a subset container exists in Active Directory by creating each missing container along
 * its path below the product container and applying subset permissions to every container it
 * creates. Callers for the same path string are serialized by a per-path lock object. The
 * existence check runs inside that lock, so a second caller finds the container already made and
 * returns at once. The returned value is always the path from ProductAdPath, whether the container
 * was found or created.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading.SynchronizedCollections;

namespace Common.Configuration.BigListStorage
{
    /// <summary>
    /// Creates needed subset container on demand, also setting container security.
    /// Thread-safe.
    /// </summary>
    public sealed class ActiveDirectorySubsetContainersManager : ISubsetContainersManager
    {
        private readonly IDirectoryEntryFactory _directoryEntryFactory;
        private readonly IComponentLogger _logger;
        /// <summary>
        /// Holds one lock object per path string, created on first request and kept for the life of
        /// the manager, so different paths do not block each other.
        /// </summary>
        private readonly SynchronizedDictionary<string /*productAdPath.Path*/, object> _syncRoots =
            new SynchronizedDictionary<string, object>();

        public ActiveDirectorySubsetContainersManager(IDirectoryEntryFactory directoryEntryFactory, IComponentLogger logger)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _logger = logger;
        }

        public string GetOrCreateSubsetContainer(Type subsetType, ActiveDirectory.ProductAdPath productAdPath, ISubsetPermissionsSetter subsetPermissionsSetter)
        {
            string subsetPath = productAdPath.Path;

            lock (_syncRoots.GetOrCreateValue(productAdPath.Path, () => new object()))
            {
                if (_directoryEntryFactory.DoesDirectoryEntryExist(subsetPath.ToLdapPath()))
                {
                    return subsetPath;
                }

                using (var productContainer = _directoryEntryFactory.CreateDirectoryEntry(productAdPath.ProductContainerPath.ToLdapPath()))
                {
                    var subsetContainerSubPathElements = productAdPath.PathItemsInProductContainer.ToList();
                    // Reversed so the walk goes from the product container downward: with items
                    // ["B", "A"] it visits CN=A first, then CN=B inside it.
                    subsetContainerSubPathElements.Reverse();

                    // Aggregate passes each returned child into the next step as the new parent,
                    // so every name is looked up or created beneath the one before it.
                    subsetContainerSubPathElements
                        .Select(subsetContainerSubPathElement => "CN=" + subsetContainerSubPathElement)
                        .Aggregate(productContainer, (currentEntry, name) => GetOrCreateChild(currentEntry, name, subsetType, subsetPermissionsSetter));

                    _logger.WriteVerbose("Subset container was created: " + subsetContainerSubPathElements.JoinToString(","));
                }
            }

            return subsetPath;
        }

        private IDirectoryEntry GetOrCreateChild(IDirectoryEntry currentEntry, string name, Type subsetType, ISubsetPermissionsSetter subsetPermissionsSetter)
        {
            try
            {
                var entry = currentEntry.Children.Items.FirstOrDefault(item => name.EqualsIgnoreCase(item.Name));
                // A new container has its permissions set and is committed before the parent is
                // committed. An existing one is returned untouched, so its permissions are not
                // reapplied.
                if (entry == null)
                {
                    entry = currentEntry.CreateContainer(name);
                    subsetPermissionsSetter.SetSubsetPermissions(subsetType, entry);
                    entry.CommitChanges();

                    currentEntry.CommitChanges();
                }
                return entry; 	
            }
            catch (Exception)
            {
                // The error is logged with the child's name and then rethrown unchanged, which
                // aborts the rest of the walk.
                _logger.Write(EventSeverity.Error, "Can not access the object " + name);
                throw;
            }
        }
    }
}
