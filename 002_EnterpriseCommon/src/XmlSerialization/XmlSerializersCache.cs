/*
 * Decorates another IXmlSerializerProvider and keeps one IXmlSerializer per Type in a concurrent
 * dictionary. The dictionary grows with each distinct type and is never cleared.
 */
using System;
using System.Collections.Concurrent;

namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Keeps the serializer of each type that another provider gave, so a type's serializer is made once.
    /// </summary>
    public sealed class XmlSerializersCache : IXmlSerializerProvider
    {
        private readonly IXmlSerializerProvider _xmlSerializerProvider;
        private readonly ConcurrentDictionary<Type, IXmlSerializer> _serializers = new ConcurrentDictionary<Type, IXmlSerializer>();

        public XmlSerializersCache(IXmlSerializerProvider xmlSerializerProvider)
        {
            _xmlSerializerProvider = xmlSerializerProvider;
        }

        public string Serialize(object value)
        {
            return GetXmlSerializer(value.GetType()).Serialize(value);
        }

        public T Deserialize<T>(string serializedValue)
        {
            return GetXmlSerializer(typeof(T)).Deserialize<T>(serializedValue);
        }

        public IXmlSerializer GetXmlSerializer(Type type)
        {
            // When threads race on a new type, GetOrAdd may call the inner provider more than
            // once. Only one result is stored, and every caller receives that one.
            return _serializers.GetOrAdd(type, _xmlSerializerProvider.GetXmlSerializer);
        }
    }
}
