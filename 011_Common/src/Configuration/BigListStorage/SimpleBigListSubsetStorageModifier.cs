using System;
using System.Collections.Generic;
using Configuration.SecurityForExchange;
using Enterprise.Common.Collections;
using Enterprise.Configuration;
using Enterprise.Configuration.Loader;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration.BigListStorage
{
    /// <summary>
    /// Class used to manage modifications of big lists of items.
    /// </summary>
    /// <typeparam name="TBigListSubset">Type of big list subset, maen single list of big lists.</typeparam>
    /// <typeparam name="TBigListItem">Typ of the item kept by big list kept in main list.</typeparam>
    public sealed class SimpleBigListSubsetStorageModifier<TBigListSubset, TBigListItem> : IServiceSideBigListSubsetModifier<TBigListItem>
        where TBigListSubset : class, IBigListSubset<TBigListItem>
        where TBigListItem : class, IIdentifiable
    {
        private readonly ISubsetStorage _storage;
        private readonly ISubsetsProvider _defaultSubsetsProvider;
        private readonly IAuditDataProvider _auditDataProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleBigListSubsetStorageModifier{TBigListSubset,TBigListItem}"/> class.
        /// </summary>
        /// <param name="storageFactory">The storage factory.</param>
        /// <param name="defaultSubsetsProvider">The default subsets provider.</param>
        /// <param name="auditDataProvider">The audit data provider.</param>
        public SimpleBigListSubsetStorageModifier(
            ISubsetStorageFactory storageFactory,
            ISubsetsProvider defaultSubsetsProvider,
            IAuditDataProvider auditDataProvider)
        {
            // Nothing is loaded or checked here; the storage is created once for the subset type,
            // and every modification later loads it afresh.
            _defaultSubsetsProvider = defaultSubsetsProvider;
            _auditDataProvider = auditDataProvider;
            _storage = storageFactory.CreateSubsetStorage(typeof(TBigListSubset));
        }

        /// <summary>Instructs the modifier to update the item in big list.</summary>
        /// <param name="item">The item to update</param>
        public void Update(TBigListItem item)
        {
            Modify(subset => subset.Items.ReplaceById(item));
        }

        /// <summary>Instructs the modifier to add the item to the big list.</summary>
        /// <param name="item">The item to add.</param>
        public void Add(TBigListItem item)
        {
            Modify(subset => subset.Items.Add(item));
        }

        /// <summary>Instructs the modifier to add the items to the big list.</summary>
        /// <param name="items">The item to add.</param>
        public void AddRange(TBigListItem[] items)
        {
            Modify(subset => subset.Items.AddRange(items));
        }

        /// <summary>Instructs the modifier to delete the item from the big list.</summary>
        /// <param name="itemId">Id of item to delete.</param>
        public void Delete(string itemId)
        {
            Modify(subset => subset.Items.RemoveById(itemId));
        }

        /// <summary>Instructs the modifier to delete items from the big list.</summary>
        /// <param name="idsToDelete">Ids of items to delete.</param>
        public void DeleteRange(string[] idsToDelete)
        {
            Modify(subset => subset.Items.RemoveByIds(idsToDelete));
        }

        /// <summary>Instructs the modifier to replace the specified items.</summary>
        /// <param name="items">The items to replace.</param>
        /// <param name="actingUserLogin">Login of the user performing the change.</param>
        public void ReplaceContent(TBigListItem[] items, string actingUserLogin)
        {
            Modify(subset => subset.Items.ReplaceContentWithRange(items), actingUserLogin);
        }

        /// <summary>
        /// Every public mutator funnels through here, so each call is a full load, change and save
        /// round trip with no batching. Only ReplaceContent passes a login; the others record
        /// whatever the audit provider returns for an empty login.
        /// </summary>
        private void Modify(Action<TBigListSubset> modify, string actingUserLogin = "")
        {
            var loadingResult = _storage.Load();
            // When no stored subset is available, the default subset for this type is used
            // instead, so the first change creates the list rather than failing.
            var subset = (TBigListSubset) (loadingResult.IsSubsetAvailable
                ? loadingResult.Subset
                : _defaultSubsetsProvider.Handle(typeof(TBigListSubset)));

            ((IAuditDataHolder) subset).AuditDataUserLogin = _auditDataProvider.GetAuditData(actingUserLogin).AuditDataUserLogin;
            modify(subset);

            // If the modify delegate throws, nothing is saved and the stored subset is left as it
            // was loaded.
            _storage.Save(subset);
        }
    }
}
