/*
 * Picks an XmlSerializer for a type and wraps it in an IXmlSerializer that writes to and reads
 * from strings. The stored assembly is not loaded in the constructor. It is loaded at most once,
 * on the first GetXmlSerializer call. Its XmlSerializerImplementation then decides, type by type,
 * whether a stored serializer exists. When the load yields null, every type gets a new
 * XmlSerializer. Nothing is reused between calls: each Serialize or Deserialize builds a new
 * wrapper, and XmlSerializersCache can hold these wrappers per type.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Gives the serializers stored in a pre-generated serializer assembly (made by sgen) for the types that it
    /// holds, and serializers made at run time for the others, or for all when the assembly is not there.
    /// </summary>
    public sealed class StoredXmlSerializersProvider : IXmlSerializerProvider
    {
        /// <summary>
        /// Lazy in its default thread-safe mode, so threads that race on the first call load the
        /// assembly only once. A null result is kept and never retried. An exception other than
        /// FileNotFoundException is also kept and is rethrown on every later call.
        /// </summary>
        private readonly Lazy<XmlSerializerImplementation> _storedSerializers;

        public StoredXmlSerializersProvider(string storedSerializersAssemblyName)
        {
            _storedSerializers = new Lazy<XmlSerializerImplementation>(() => LoadStoredSerializers(storedSerializersAssemblyName));
        }

        public string Serialize(object value)
        {
            // Uses the runtime type, not the declared one, so a derived object gets a serializer
            // for its own type. A null value throws here.
            return GetXmlSerializer(value.GetType()).Serialize(value);
        }

        public T Deserialize<T>(string serializedValue)
        {
            return GetXmlSerializer(typeof(T)).Deserialize<T>(serializedValue);
        }

        public IXmlSerializer GetXmlSerializer(Type type)
        {
            XmlSerializerImplementation storedSerializers = _storedSerializers.Value;

            // The stored serializer is used only when the implementation reports that it can
            // serialize the type. Otherwise a serializer is generated at run time.
            return new Serializer(storedSerializers != null && storedSerializers.CanSerialize(type)
                ? storedSerializers.GetSerializer(type)
                : new XmlSerializer(type));
        }

        [return: NullIsOk]
        private static XmlSerializerImplementation LoadStoredSerializers(string storedSerializersAssemblyName)
        {
            Assembly assembly;
            try
            {
                // Only a missing assembly falls back to runtime serializers. Other load failures
                // propagate to the caller.
                assembly = Assembly.Load(storedSerializersAssemblyName);
            }
            catch (FileNotFoundException)
            {
                return null;
            }

            // Takes the first concrete XmlSerializerImplementation in the assembly. If there is
            // none, the provider acts as if the assembly were absent.
            Type implementationType = assembly.GetTypes().FirstOrDefault(type => typeof(XmlSerializerImplementation).IsAssignableFrom(type) && !type.IsAbstract);

            return implementationType == null ? null : (XmlSerializerImplementation)Activator.CreateInstance(implementationType);
        }

        private sealed class Serializer : IXmlSerializer
        {
            private readonly XmlSerializer _serializer;

            public Serializer(XmlSerializer serializer)
            {
                _serializer = serializer;
            }

            public string Serialize(object value)
            {
                using (var writer = new StringWriter())
                {
                    _serializer.Serialize(writer, value);
                    return writer.ToString();
                }
            }

            public T Deserialize<T>(string serializedValue)
            {
                using (var reader = new StringReader(serializedValue))
                {
                    return (T)_serializer.Deserialize(reader);
                }
            }
        }
    }
}
