/*
 * Turns typed big-list item operations into string-based calls on a transport modifier. Items are
 * serialized to XML. The subset is identified by the full name of TBigListSubset, taken once in
 * the constructor and reused on every call.
 */
using System.Linq;
using Configuration.SecurityForExchange;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
	public sealed class BigListSubsetModifierAdapter<TBigListSubset, TBigListItem> : IBigListSubsetModifier<TBigListItem>
		where TBigListSubset : class, IBigListSubset<TBigListItem>
		where TBigListItem : class, IIdentifiable
	{
		public BigListSubsetModifierAdapter(ITransportBigListSubsetModifier transportBigListSubsetModifier, IXmlSerializerProvider xmlSerializerProvider, ISubsetTypeManager subsetTypeManager)
		{
			_typeName = typeof(TBigListSubset).FullName;
			_transportBigListSubsetModifier = transportBigListSubsetModifier;
			// The serializer is resolved for the implementation type the subset type manager maps
			// TBigListItem to, not for the interface itself. That lets concrete item instances
			// serialize with their real shape.
			_xmlSerializer = xmlSerializerProvider.GetXmlSerializer(subsetTypeManager.GetImplementationType(typeof(TBigListItem)));
		}

		public void Update(TBigListItem item)
		{
			_transportBigListSubsetModifier.Update(_typeName, _xmlSerializer.Serialize(item));
		}

		public void Add(TBigListItem item)
		{
			_transportBigListSubsetModifier.Add(_typeName, _xmlSerializer.Serialize(item));
		}

		public void AddRange(TBigListItem[] items)
		{
			// Each item is serialized separately and the array is sent in a single transport call,
			// so order is preserved.
			_transportBigListSubsetModifier.AddRange(_typeName, items.Select(item => _xmlSerializer.Serialize(item)).ToArray());
		}

		/// <summary>
		/// Deletes send only identifiers, so no serialization is needed.
		/// </summary>
		public void Delete(string itemId)
		{
			_transportBigListSubsetModifier.Delete(_typeName, itemId);
		}

		public void DeleteRange(string[] idsToDelete)
		{
			_transportBigListSubsetModifier.DeleteRange(_typeName, idsToDelete);
		}

		private readonly ITransportBigListSubsetModifier _transportBigListSubsetModifier;
		private readonly IXmlSerializer _xmlSerializer;
		private readonly string _typeName;
	}
}
