using System;
using Enterprise.Common.Collections;
using Enterprise.Common.ActiveDirectory;
using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
    /// <summary>
    /// Active directory big list subset storage modifier.
    /// </summary>
    public sealed class ActiveDirectoryBigListSubsetStorageModifier<TBigListSubset, TBigListItem> : IServiceSideBigListSubsetModifier<TBigListItem>
        where TBigListItem: class, IIdentifiable
    {
        private readonly IDirectoryEntryFactory _directoryEntryFactory;
        private readonly string _containerPath;
        private readonly IActiveDirectorySubsetModifier _activeDirectorySubsetModifier;
        private readonly ISubsetActiveDirectoryAccessRightsSetter _subsetActiveDirectoryAccessRightsSetter;
        private readonly IAuditDataProvider _auditDataProvider;
        /// <summary>
        /// Audit data is stored in its own "AuditData" entry inside the same container as the
        /// items, with its own serializer.
        /// </summary>
        private readonly IActiveDirectorySubsetModifier _auditDataSubsetModifier;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryBigListSubsetStorageModifier{TBigListSubset,TBigListItem}"/> class.
        /// </summary>
        /// <param name="directoryEntryFactory">The directory entry factory.</param>
        /// <param name="containerPath">The container path.</param>
        /// <param name="serializerProvider">The serializer provider.</param>
        /// <param name="subsetActiveDirectoryAccessRightsSetter">The subset active directory access rights setter.</param>
        /// <param name="auditDataProvider">The audit data provider.</param>
        public ActiveDirectoryBigListSubsetStorageModifier(IDirectoryEntryFactory directoryEntryFactory, string containerPath, IXmlSubsetSerializerProvider serializerProvider, ISubsetActiveDirectoryAccessRightsSetter subsetActiveDirectoryAccessRightsSetter, IAuditDataProvider auditDataProvider)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _containerPath = containerPath;
            _subsetActiveDirectoryAccessRightsSetter = subsetActiveDirectoryAccessRightsSetter;
            _auditDataProvider = auditDataProvider;
            _activeDirectorySubsetModifier = new ActiveDirectorySubsetModifier(serializerProvider.CreateSubsetSerializer(typeof(TBigListItem)));
            _auditDataSubsetModifier = new ActiveDirectorySubsetModifier(serializerProvider.CreateSubsetSerializer(typeof(IAuditDataHolder)));
        }

        /// <summary>
        /// Updates the specified settings.
        /// </summary>
        /// <param name="item">The settings.</param>
        public void Update(TBigListItem item)
        {
            SetAuditData();
            // Update writes to an existing entry named by the item id; the entry is not created
            // here.
            using (var directoryEntry = _directoryEntryFactory.CreateDirectoryEntry(String.Format("CN={0},{1}", item.Id, _containerPath).ToLdapPath()))
            {
                _activeDirectorySubsetModifier.Save(directoryEntry, item);
                directoryEntry.CommitChanges();
            }

        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(TBigListItem item)
        {
            AddItem(item);
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(TBigListItem[] items)
        {
            // Items are added one after another; each Add also rewrites the audit entry, so the
            // audit record is saved once more per item.
            SetAuditData();
            //Creating items in parallel sometimes causes problems, storage for each item and for automatic rights could are saved at the same time
            items.ForEach(Add);
        }

        /// <summary>
        /// Deletes the specified item id.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        public void Delete(string itemId)
        {
            using (var directory = _directoryEntryFactory.CreateDirectoryEntry(String.Format("CN={0},{1}", itemId, _containerPath).ToLdapPath()))
                directory.Delete();
            // The audit record is written after the delete, so a failed delete leaves the audit
            // data unchanged.
            SetAuditData();
        }

        /// <summary>
        /// Deletes the range.
        /// </summary>
        /// <param name="idsToDelete">The ids to delete.</param>
        public void DeleteRange(string[] idsToDelete)
        {
            // Delete also sets audit data, so each id in the range causes another audit write
            // after this one.
            SetAuditData();
            //Deleting items in parallel sometimes causes problems
            idsToDelete.ForEach(Delete);
        }

        /// <summary>
        /// Replaces the content.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="actingUserLogin">The acting user login.</param>
        public void ReplaceContent(TBigListItem[] items, string actingUserLogin)
        {
            using (var containerDirectoryEntry = _directoryEntryFactory.CreateDirectoryEntry(_containerPath.ToLdapPath())) 
            {
                // Every child of the container is removed, which includes the "AuditData" entry;
                // it is recreated by SetAuditData below.
                foreach (var childDirectoryEntry in containerDirectoryEntry.Children.Items) 
                {
                    childDirectoryEntry.Delete();
                }
            }
            // This recreates the audit entry deleted above before any item is added, recording the
            // acting user.
            SetAuditData(actingUserLogin);
                foreach (var item in items)
                    AddItem(item, actingUserLogin);
        }

        /// <summary>
        /// An empty login is passed on to the audit data provider as the acting user when no login
        /// is given.
        /// </summary>
        private void AddItem(TBigListItem item, string actingUserLogin = "")
        {
            SetAuditData(actingUserLogin);
            using (var containerDirectoryEntry = _directoryEntryFactory.CreateDirectoryEntry(_containerPath.ToLdapPath()))
             using (var directoryEntry = containerDirectoryEntry.Children.Add("CN=" + item.Id, "msDS-App-Configuration"))
             {
                 // Access rights are set before the first commit so the new entry is never stored
                 // without them.
                 _subsetActiveDirectoryAccessRightsSetter.SetSubsetAccessRights(typeof(TBigListSubset), directoryEntry);
                 _activeDirectorySubsetModifier.Save(directoryEntry, item);
                 // The container is committed before the child so the new child entry is written
                 // under it.
                 containerDirectoryEntry.CommitChanges();
                 directoryEntry.CommitChanges();
             }
        }
        
        private void SetAuditData(string actingUserLogin = "")
        {
            using (var directoryEntry = GetOrCreateAuditDataEntry())
            {
                _auditDataSubsetModifier.Save(directoryEntry, _auditDataProvider.GetAuditData(actingUserLogin));
                directoryEntry.CommitChanges();
            }
        }

        /// <summary>
        /// The audit entry is created on first use, with the same access rights as item entries,
        /// and then reopened by path so the caller owns and disposes the returned entry.
        /// </summary>
        private IDirectoryEntry GetOrCreateAuditDataEntry()
        {
            var auditDataEntryLdapPath = String.Format("CN={0},{1}", "AuditData", _containerPath).ToLdapPath();
            if (!_directoryEntryFactory.Exists(auditDataEntryLdapPath))
            {
                using (var containerDirectoryEntry = _directoryEntryFactory.CreateDirectoryEntry(_containerPath.ToLdapPath()))
                using (var directoryEntry = containerDirectoryEntry.Children.Add(String.Format("CN={0}", "AuditData"), "msDS-App-Configuration"))
                {
                    _subsetActiveDirectoryAccessRightsSetter.SetSubsetAccessRights(typeof (TBigListSubset), directoryEntry);
                    containerDirectoryEntry.CommitChanges();
                    directoryEntry.CommitChanges();
                }
            }

            return _directoryEntryFactory.CreateDirectoryEntry(auditDataEntryLdapPath);
        }
    }
}
