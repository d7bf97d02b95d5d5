namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;   
    using Common.Configuration.SubsetsInformation;

    using global::Configuration.SecurityForExchange.GlobalStorage;

    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Collections;
    using Enterprise.Configuration.Persistence;
    using Enterprise.Configuration.Storage;

    using System.Linq;

    /// <summary>
    /// Serialize/Deserializes a sequence of bytes (or a sequence of sequences of bytes) to the object of <typeparamref name="TGlobalList"/> type.
    /// </summary>
    /// <typeparam name="TGlobalList">Global list subset type.</typeparam>
    /// <typeparam name="TDistributedItem">Item type.</typeparam>
    public class GlobalListActiveDirectorySubsetModifier<TGlobalList, TDistributedItem> : ActiveDirectorySubsetModifier
        where TGlobalList : IGlobalListSubset<TDistributedItem>
        where TDistributedItem : Enterprise.Configuration.IIdentifiable
    {
        private readonly ISubsetTypeManager _subsetTypeManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalListActiveDirectorySubsetModifier{TGlobalList, TDistributedItem}"/> class.
        /// </summary>
        /// <param name="subsetSerializer">A subset serializer.</param>
        /// <param name="subsetTypeManager">Subset type manager.</param> 
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="subsetSerializer"/> is null.
        /// The <paramref name="subsetTypeManager"/> is null.
        /// </exception>
        public GlobalListActiveDirectorySubsetModifier(ISubsetSerializer subsetSerializer, ISubsetTypeManager subsetTypeManager)
            : base(subsetSerializer)
        {
            _subsetTypeManager = subsetTypeManager;
        }
   
        /// <summary>
        /// Lists are written item by item by their storage, so writing the whole list into one
        /// attribute is refused.
        /// </summary>
        protected override void SaveSubsetToDirectoryEntryProperty(IPropertyValueCollection subsetActiveDirectoryProperty, byte[] subsetBytes)
        {
            // Any base Save call on this modifier therefore throws after serializing, leaving the
            // attribute untouched.
            throw new NotSupportedException();
        }       
        protected override Enterprise.Configuration.Storage.SubsetLoadingResult LoadSubsetFromDirectoryEntryProperty(IPropertyValueCollection subsetActiveDirectoryProperty)
        {
            // The list is created through the type manager, not by a constructor call, because
            // TGlobalList may be an interface.
            TGlobalList genericList = (TGlobalList)_subsetTypeManager.CreateObject(typeof(TGlobalList));

            // Each attribute value holds one serialized item, kept in the directory's value order.
            // An item of the wrong type throws InvalidCastException, and no values yield an empty
            // list.
            genericList.LocalSubsets.AddRange(subsetActiveDirectoryProperty.Values.Select(instanceSubset => (TDistributedItem)DeserializeSubset(instanceSubset.GetBytes())));

            return new SubsetLoadingResult(genericList);
        }        
    }
}
