/*
 * Keeps a subset as a string so that the holder can be marked Serializable. The constructor
 * serializes the subset with the serializer for TSubset, and every GetSubset call deserializes
 * that string into a new object.
 */
using System;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Storage;

namespace Enterprise.Configuration.Subsets
{
	[Serializable]
	public sealed class SerializableSubsetStorage<TSubset>
	{
		private readonly string _serializedSubset;

		public SerializableSubsetStorage(TSubset subset, IXmlSubsetSerializerProvider serializerProvider)
		{
			this._serializedSubset = serializerProvider.CreateSubsetSerializer(typeof(TSubset)).Serialize(subset);
		}

		public TSubset GetSubset(IXmlSubsetSerializerProvider serializerProvider)
		{
			return serializerProvider.CreateSubsetSerializer(typeof(TSubset)).Deserialize<TSubset>(this._serializedSubset);
		}
	}
}
