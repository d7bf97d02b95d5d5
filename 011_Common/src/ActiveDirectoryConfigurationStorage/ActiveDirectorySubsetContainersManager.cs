/*
 * Creates, on demand, the chain of directory containers below the product container that hold
 * subsets. GetOrCreateSubsetContainer locks on an object kept per path and checks whether the full
 * path exists. If it does not, it walks from the product container downward, finding or creating
 * each level. Each new container receives access rights and is committed at once, so a later
 * existence check sees it.
 */
using System.Linq;
using Common.ActiveDirectory;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Common.Threading.SynchronizedCollections;

namespace Common.ActiveDirectoryConfigurationStorage
{
  public class ActiveDirectorySubsetContainersManager : IActiveDirectorySubsetContainersManager
  {
    public ActiveDirectorySubsetContainersManager(IDirectoryEntryFactory directoryEntryFactory, IWellKnownActiveDirectoryPathsProvider activeDirectoryPathsProvider, IComponentLogger logger, IActiveDirectoryContainerAccessRightsSetter containerAccessRightsSetter)
    {
      _directoryEntryFactory = directoryEntryFactory;
      _activeDirectoryPathsProvider = activeDirectoryPathsProvider;
      _logger = logger;
      _containerAccessRightsSetter = containerAccessRightsSetter;
    }

    public string GetOrCreateSubsetContainer(ProductAdPath productAdPath)
    {
      var activeDirectoryObjectBrowserPath = productAdPath.Path;
      
      // Each path string gets one lock object, kept for the lifetime of the manager, so two
      // threads asking for the same path cannot both create it. Different paths still proceed in
      // parallel. The existence check sits inside the lock, so a thread that waited sees the
      // container the first thread made.
      lock (_syncRoots.GetOrCreateValue(productAdPath.Path, () => new object()))
      {
        if (_directoryEntryFactory.Exists(activeDirectoryObjectBrowserPath.ToLdapPath()))
          return activeDirectoryObjectBrowserPath;

        using (var productContainerDirectoryEntry = CreateProductContainerDirectoryEntry())
        {
          // The last item is the level nearest the product container, so the list is reversed
          // before the walk. For example, items Leaf, Parent become Parent, Leaf: Aggregate
          // creates CN=Parent under the product container, then CN=Leaf under the entry returned
          // for CN=Parent.
          var activeDirectorySubsetContainerSubPathElements = productAdPath.PathItemsInProductContainer.ToList();
          activeDirectorySubsetContainerSubPathElements.Reverse();
          activeDirectorySubsetContainerSubPathElements.Select(subsetContainerSubPathElement => "CN=" + subsetContainerSubPathElement)
            .Aggregate(productContainerDirectoryEntry, GetOrCreateChild);

          _logger.WriteVerbose("Subset container was created: " + activeDirectorySubsetContainerSubPathElements.JoinToString(","));
        }
      }

      return activeDirectoryObjectBrowserPath;
    }

    private IDirectoryEntry CreateProductContainerDirectoryEntry()
    {
      return _directoryEntryFactory.CreateDirectoryEntry(_activeDirectoryPathsProvider.ProductContainerPath.ToLdapPath());
    }

    /// <summary>
    /// Existing children are matched by name ignoring case, so CN=Config finds cn=config. A new
    /// container is committed first, then its parent. Any failure is logged with the name and
    /// rethrown unchanged.
    /// </summary>
    private IDirectoryEntry GetOrCreateChild(IDirectoryEntry currentEntry, string name)
    {
      try
      {
        var directoryEntry = currentEntry.Children.Items.FirstOrDefault(item => name.EqualsIgnoreCase(item.Name));
        if (directoryEntry == null)
        {
          directoryEntry = currentEntry.CreateContainer(name);
          _containerAccessRightsSetter.SetContainerAccessRights(directoryEntry);
          directoryEntry.CommitChanges();
          currentEntry.CommitChanges();
        }

        return directoryEntry;
      }
      catch (System.Exception)
      {
        _logger.Write(EventSeverity.Error, "Can not access the object " + name);
        throw;
      }
    }

    private readonly IDirectoryEntryFactory _directoryEntryFactory;

    private readonly IWellKnownActiveDirectoryPathsProvider _activeDirectoryPathsProvider;

    private readonly IComponentLogger _logger;

    private readonly IActiveDirectoryContainerAccessRightsSetter _containerAccessRightsSetter;

    private readonly SynchronizedDictionary<string, object> _syncRoots = new SynchronizedDictionary<string, object>();
  }
}
