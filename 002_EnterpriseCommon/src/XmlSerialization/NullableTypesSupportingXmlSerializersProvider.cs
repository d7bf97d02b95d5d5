/*
 * Wraps another serializer provider so that Nullable<T> types get a serializer of their own. That
 * serializer writes null as empty text, reads empty text back as null, and hands every other value
 * to the underlying type's serializer. All other types go straight to the wrapped provider, and
 * every serializer of a nullable type is built new on each request.
 */
using System;

namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Gives the serializers of another provider, with those of nullable value types writing a null value as empty
    /// text and reading empty text back as null; a value is written as its underlying type's.
    /// </summary>
    public sealed class NullableTypesSupportingXmlSerializersProvider : IXmlSerializerProvider
    {
        private readonly IXmlSerializerProvider _xmlSerializerProvider;

        public NullableTypesSupportingXmlSerializersProvider(IXmlSerializerProvider xmlSerializerProvider)
        {
            _xmlSerializerProvider = xmlSerializerProvider;
        }

        public string Serialize(object value)
        {
            // A boxed Nullable reports its underlying type from GetType, so this path always uses
            // the wrapped provider's serializer for the value's own type.
            return GetXmlSerializer(value.GetType()).Serialize(value);
        }

        public T Deserialize<T>(string serializedValue)
        {
            // Here T keeps its nullable form, so Deserialize<int?> goes through
            // NullableValueSerializer while Deserialize<int> does not.
            return GetXmlSerializer(typeof(T)).Deserialize<T>(serializedValue);
        }

        public IXmlSerializer GetXmlSerializer(Type type)
        {
            Type underlyingType = Nullable.GetUnderlyingType(type);

            // Nullable.GetUnderlyingType returns null for any type that is not Nullable<T>.
            return underlyingType == null
                ? _xmlSerializerProvider.GetXmlSerializer(type)
                : new NullableValueSerializer(_xmlSerializerProvider.GetXmlSerializer(underlyingType));
        }

        private sealed class NullableValueSerializer : IXmlSerializer
        {
            private readonly IXmlSerializer _underlyingTypeSerializer;

            public NullableValueSerializer(IXmlSerializer underlyingTypeSerializer)
            {
                _underlyingTypeSerializer = underlyingTypeSerializer;
            }

            public string Serialize(object value)
            {
                return value == null ? string.Empty : _underlyingTypeSerializer.Serialize(value);
            }

            public T Deserialize<T>(string serializedValue)
            {
                // For T = int?, empty text or null gives null. Otherwise the underlying serializer
                // returns a boxed int, and the cast unboxes it into int?.
                return string.IsNullOrEmpty(serializedValue) ? default(T) : (T)_underlyingTypeSerializer.Deserialize<object>(serializedValue);
            }
        }
    }
}
