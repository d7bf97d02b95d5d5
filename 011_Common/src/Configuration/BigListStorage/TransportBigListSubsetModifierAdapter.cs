using System;
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange;
using Enterprise.Common.Patterns;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
    /// <summary>
    /// Class to adapt IBigListSubsetModifier{TItem} to ITransportBigListSubsetModifier.
    /// </summary>
    public sealed class TransportBigListSubsetModifierAdapter : ITransportBigListSubsetModifier
    {
        /// <summary>
        /// Keys are subset type full names. The values are factories, so every request builds a new
        /// ItemModifier and serializer pairing.
        /// </summary>
        private readonly Dictionary<string, Func<IModifier>> _itemModifiers;
        private readonly ISubsetTypeManager _subsetTypeManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransportBigListSubsetModifierAdapter"/> class.
        /// </summary>
        /// <param name="subsetDescriptionProvider">The subset description provider.</param>
        /// <param name="modifierFactory">The modifier factory.</param>
        /// <param name="xmlSerializerProvider">The XML serializer provider.</param>
        /// <param name="subsetTypeManager">The subset type manager.</param>
        public TransportBigListSubsetModifierAdapter(ISubsetDescriptionProvider subsetDescriptionProvider,
            IServiceSideBigListSubsetModifierFactory modifierFactory, IXmlSerializerProvider xmlSerializerProvider, ISubsetTypeManager subsetTypeManager)
        {
            _subsetTypeManager = subsetTypeManager;
            // Only subsets carrying BigListSubsetTrait are routable. ToDictionary throws at
            // construction if two such subsets share a full name.
            _itemModifiers = subsetDescriptionProvider.WhereHasTrait<BigListSubsetTrait>()
                .Select(subsetDescription => new
                                                 {
                                                     SubsetType = subsetDescription.Type,
                                                     Modifier =
                                                 (Func<IModifier>)(() => CreateModifier(subsetDescription.Type, modifierFactory, xmlSerializerProvider))
                                                 })
                .ToDictionary(item => item.SubsetType.FullName, item => item.Modifier);
        }

        /// <summary>Instructs modifier to update the item in big list.</summary>
        /// <param name="bigListType">Type of big list (it have to be type of big list supported by modifier).</param>
        /// <param name="serializedItem">Serialized XML of item that have to be updated.</param>
        public void Update(string bigListType, string serializedItem)
        {
            // An unsupported bigListType throws KeyNotFoundException from the indexer. The same
            // applies to every method below.
            _itemModifiers[bigListType]().Update(serializedItem);
        }

        /// <summary>Instructs modifier to add the item to big list.</summary>
        /// <param name="bigListType">Type of big list (it have to be type of big list supported by modifier).</param>
        /// <param name="serializedItem">Serialized XML of the item that have to be added.</param>
        public void Add(string bigListType, string serializedItem)
        {
            _itemModifiers[bigListType]().Add(serializedItem);
        }

        /// <summary>Instructs the modifier to add the items to the big list.</summary>
        /// <param name="bigListType">Type of big list (it have to be type of big list supported by modifier).</param>
        /// <param name="serializedItems">Serialized XMLs of the items that have to be added.</param>
        public void AddRange(string bigListType, string[] serializedItems)
        {
            _itemModifiers[bigListType]().AddRange(serializedItems);
        }

        /// <summary>Instructs modifier to delete the item from big list.</summary>
        /// <param name="bigListType">Type of big list (it have to be type of big list supported by modifier).</param>
        /// <param name="itemId">Id of item that have to be deleted.</param>
        public void Delete(string bigListType, string itemId)
        {
            _itemModifiers[bigListType]().Delete(itemId);
        }

        /// <summary>Instructs modifier to delete items from big list.</summary>
        /// <param name="bigListType">Type of big list (it have to be type of big list supported by modifier).</param>
        /// <param name="idsToDelete">Ids of items that have to be deleted.</param>
        public void DeleteRange(string bigListType, string[] idsToDelete)
        {
            _itemModifiers[bigListType]().DeleteRange(idsToDelete);
        }

        /// <summary>
        /// Reflection is used because subset types are only known at run time. The item type is
        /// taken from the subset's IBigListSubset&lt;&gt; argument. The serializer is built for the
        /// item's implementation type, since the item type itself may be an interface.
        /// </summary>
        private IModifier CreateModifier(Type bigListType, IServiceSideBigListSubsetModifierFactory modifierFactory,
            IXmlSerializerProvider xmlSerializerProvider)
        {
            Type itemType = GenericSubsetTypeHelper.GetGenericSubsetArgument(bigListType, typeof (IBigListSubset<>));
            Type modifierType = typeof (ItemModifier<,>).MakeGenericType(bigListType, itemType);
            // The argument order must match the ItemModifier constructor, which takes the factory
            // first and then the serializer, or Activator fails at run time.
            return (IModifier) Activator.CreateInstance(modifierType,
                                                         modifierFactory,
                                                         xmlSerializerProvider.GetXmlSerializer(_subsetTypeManager.GetImplementationType(itemType)));
        }

        /// <summary>
        /// This is a non-generic view of ItemModifier, so the dictionary can hold modifiers for
        /// differing item types.
        /// </summary>
        private interface IModifier
        {
            void Update(string serializedItem);
            void Add(string serializedItem);
            void AddRange(string[] serializedItems);
            void Delete(string itemId);
            void DeleteRange(string[] idsToDelete);
        }

        /// <summary>
        /// This class binds one subset and item type pair, and turns serialized XML into typed
        /// items before passing them to the service-side modifier.
        /// </summary>
        private sealed class ItemModifier<TBigListSubset, TBigListItem> : IModifier
            where TBigListSubset : class, IBigListSubset<TBigListItem>
            where TBigListItem : class, IIdentifiable
        {
            private readonly IServiceSideBigListSubsetModifier<TBigListItem> _modifier;
            private readonly IXmlSerializer _xmlSerializer;

            public ItemModifier(IServiceSideBigListSubsetModifierFactory modifierFactory, IXmlSerializer xmlSerializer)
            {
                _xmlSerializer = xmlSerializer;
                _modifier = modifierFactory.Create<TBigListSubset, TBigListItem>();
            }

            public void Update(string serializedItem)
            {
                _modifier.Update(_xmlSerializer.Deserialize<TBigListItem>(serializedItem));
            }

            public void Add(string serializedItem)
            {
                _modifier.Add(_xmlSerializer.Deserialize<TBigListItem>(serializedItem));
            }

            public void AddRange(string[] serializedItems)
            {
                // All items are deserialized before any is added, so one bad entry aborts the
                // whole range with nothing saved.
                _modifier.AddRange(serializedItems.Select(item => _xmlSerializer.Deserialize<TBigListItem>(item)).ToArray());
            }

            public void Delete(string itemId)
            {
                _modifier.Delete(itemId);
            }

            public void DeleteRange(string[] idsToDelete)
            {
                _modifier.DeleteRange(idsToDelete);
            }
        }
    }
}
