namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;

    using Common.Configuration.SubsetsInformation;

    using global::Configuration.SecurityForExchange.GlobalStorage;

    using Enterprise.Common.Collections;
    using Enterprise.Configuration.Persistence;
    using Enterprise.Configuration.Storage;

    /// <summary>
    /// Provides Active Directory store functionality for shared lists subset.
    /// </summary>
    /// <typeparam name="TGlobalList">Distributed list subset type.</typeparam>
    /// <typeparam name="TDistributedItem">Distributed item type.</typeparam>
    public sealed class ActiveDirectoryGlobalListConfigurationStorage<TGlobalList, TDistributedItem> : GlobalActiveDirectoryConfigurationStorage
        where TGlobalList : IGlobalListSubset<TDistributedItem>
        where TDistributedItem : global::Enterprise.Configuration.IIdentifiable
    {
        private readonly ISubsetTypeManager _subsetTypeManager;
        private readonly ISubsetStorage _identifiableStorage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryGlobalListConfigurationStorage{TGlobalList, TDistributedItem}"/> class.
        /// </summary>
        /// <param name="commonActiveDirectoryStorageParameters">Parameters for <see cref="ActiveDirectoryConfigurationStorage"/> constructor.</param>
        /// <param name="activeDirectoryConfigurationStorageParameters">The parameters.</param>
        /// <param name="subsetTypeManager">Subset type manager.</param>
        /// <param name="identifiableStorage">Storage of the objects which this storage contains.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="commonActiveDirectoryStorageParameters"/> is null.
        /// The <paramref name="activeDirectoryConfigurationStorageParameters"/> is null.
        /// The <paramref name="subsetTypeManager"/> is null.
        /// </exception>        
        public ActiveDirectoryGlobalListConfigurationStorage(
            CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters,
            ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters,
            ISubsetTypeManager subsetTypeManager,
            ISubsetStorage identifiableStorage)
            : base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
        {
            _subsetTypeManager = subsetTypeManager;
            _identifiableStorage = identifiableStorage;
        }

        /// <summary>
        /// The "_List" suffix keeps the list's directory location apart from the single-subset
        /// location of the same base path, e.g. "X" becomes "X_List".
        /// </summary>
        public override string SubsetPath
        {
            get { return base.SubsetPath + "_List"; }
        }
        
        public override void Save(object subset)
        {
            // The cast throws InvalidCastException for any other type, and a null subset fails
            // when LocalSubsets is read.
            var globalList = (TGlobalList) subset;
            // Items are saved one by one through the item storage, so the list itself is never
            // written as a whole. A failure partway leaves the earlier items already saved.
            foreach (var localSubset in globalList.LocalSubsets)
            {
                // Each item's storage decides where and how it is persisted; this loop adds no
                // ordering or deduplication.
                _identifiableStorage.Save(localSubset);
            }
        }
        protected override IActiveDirectorySubsetModifier CreateActiveDirectorySubsetModifier()
        {
            // Lists need the list-aware modifier, which rebuilds the list from many attribute
            // values and refuses whole-list writes.
            return new GlobalListActiveDirectorySubsetModifier<TGlobalList, TDistributedItem>(
                ActiveDirectoryConfigurationStorageParameters.SubsetSerializer, _subsetTypeManager);            
        }
    }
}
