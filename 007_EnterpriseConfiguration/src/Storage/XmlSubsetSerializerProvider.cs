/*
 * Turns subset objects into compact XML text and back by walking each subset interface's
 * properties through reflection. ToElement and FromElement recurse together through nested subsets
 * and lists, and hand every other value to the XmlSerializer from the injected provider. The
 * subset type manager supplies the interface a subset object stands for and the blank objects that
 * reading fills in. Each call works through a SubsetSerializer bound to one subset interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using Enterprise.Common.Helpers;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Persistence;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Serializes subsets as XML: an element named after the subset interface holds an element per property of
	/// the interface (and of those it inherits); a nested subset holds its own properties, a list an "Item" element
	/// per item, and any other value is written by the value type's XmlSerializer, its root element taking the
	/// property's name. A null value is left out. Reading back fills a blank subset of the type manager, so a
	/// property that the XML leaves out keeps its blank value.
	/// </summary>
	public sealed class XmlSubsetSerializerProvider : IXmlSubsetSerializerProvider
	{
		private const string ItemElementName = "Item";

		private readonly ISubsetTypeManager _subsetTypeManager;
		private readonly IXmlSerializerProvider _xmlSerializerProvider;

		public XmlSubsetSerializerProvider(ISubsetTypeManager subsetTypeManager, IXmlSerializerProvider xmlSerializerProvider)
		{
			_subsetTypeManager = subsetTypeManager;
			_xmlSerializerProvider = xmlSerializerProvider;
		}

		public string SerializeSubset(object subset)
		{
			// The root element is named after the interface the object implements, not after its
			// run-time class.
			return CreateSubsetSerializer(_subsetTypeManager.GetImplementedInterface(subset.GetType())).Serialize(subset);
		}

		public object DeserializeSubset(Type subsetType, string serializedSubset)
		{
			return CreateSubsetSerializer(subsetType).Deserialize(serializedSubset);
		}

		public ISubsetSerializer CreateSubsetSerializer(Type subsetType)
		{
			return new SubsetSerializer(this, _subsetTypeManager.GetImplementedInterface(subsetType));
		}

		private XElement ToElement(string name, Type type, object value)
		{
			if (value == null)
			{
				return null;
			}

			if (IsSubsetType(type))
			{
				// A null property value yields null here and is filtered out, so a null property
				// writes no element at all.
				return new XElement(name, GetProperties(type).Select(property => ToElement(property.Name, property.PropertyType, property.GetValue(value, null)))
					.Where(element => element != null));
			}

			if (IsListType(type))
			{
				Type itemType = GetItemType(type);
				// A null item also yields no element, since XElement ignores null content, so it
				// is dropped from the written list.
				return new XElement(name, ((System.Collections.IEnumerable)value).Cast<object>().Select(item => ToElement(ItemElementName, itemType, item)));
			}

			// Each value is serialized on its own; namespace declarations on its root are then
			// removed and the root is renamed to the property, so an int property Port with value
			// 8080 becomes <Port>8080</Port>.
			XElement element = XElement.Parse(_xmlSerializerProvider.GetXmlSerializer(type).Serialize(value));
			element.Attributes().Where(attribute => attribute.IsNamespaceDeclaration).Remove();
			element.Name = name;
			return element;
		}

		private object FromElement(XElement element, Type type, object blankValue)
		{
			if (IsSubsetType(type))
			{
				// A given blank value, such as a nested subset the manager already created, is
				// filled in place, and properties that the XML lacks keep what that value already
				// holds.
				object subset = blankValue ?? _subsetTypeManager.CreateObject(type);
				foreach (PropertyInfo property in GetProperties(type))
				{
					XElement propertyElement = element.Element(property.Name);
					if (propertyElement != null)
					{
						property.SetValue(subset, FromElement(propertyElement, property.PropertyType, property.GetValue(subset, null)), null);
					}
				}

				return subset;
			}

			if (IsListType(type))
			{
				Type itemType = GetItemType(type);
				// Items are always rebuilt from scratch with no blank value, and child elements
				// not named Item are ignored.
				object[] items = element.Elements(ItemElementName).Select(itemElement => FromElement(itemElement, itemType, null)).ToArray();
				if (type.IsArray)
				{
					Array array = Array.CreateInstance(itemType, items.Length);
					Array.Copy(items, array, items.Length);
					return array;
				}

				// A blank list taken from the owning subset gets the read items appended after any
				// items it already holds.
				var list = (ObjectList)(blankValue ?? Activator.CreateInstance(typeof(ObjectList<>).MakeGenericType(itemType)));
				foreach (object item in items)
				{
					list.AddObject(item);
				}

				return list;
			}

			// XmlSerializer expects its own root name, so a copy of the element is renamed to the
			// value type's mapped name, with any nullable type unwrapped first: <Port>8080</Port>
			// is read as <int>8080</int>.
			XmlTypeMapping mapping = new XmlReflectionImporter().ImportTypeMapping(Nullable.GetUnderlyingType(type) ?? type);
			var valueElement = new XElement(element) { Name = XName.Get(mapping.ElementName, mapping.Namespace ?? string.Empty) };
			return _xmlSerializerProvider.GetXmlSerializer(type).Deserialize<object>(valueElement.ToString());
		}

		private static bool IsSubsetType(Type type)
		{
			return type.IsInterface && !ReflectionHelper.IsGenericCollection(type);
		}

		private static bool IsListType(Type type)
		{
			// byte[] is kept off the list path and goes to XmlSerializer, which writes it as a
			// single base64 text.
			return type != typeof(byte[]) && ReflectionHelper.IsGenericCollection(type);
		}

		private static Type GetItemType(Type listType)
		{
			// The candidates start with the type itself, so a property typed as IEnumerable<T>
			// itself still yields T.
			return new[] { listType }.Concat(listType.GetInterfaces())
				.First(candidate => candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IEnumerable<>))
				.GetGenericArguments()[0];
		}

		/// <summary>
		/// The readable and writable properties, one of each name.
		/// </summary>
		private static IEnumerable<PropertyInfo> GetProperties(Type subsetInterface)
		{
			// When several interfaces declare a property of the same name, the one on the subset
			// interface itself comes first and wins; the others are neither written nor read.
			return new[] { subsetInterface }.Concat(subsetInterface.GetInterfaces())
				.SelectMany(type => type.GetProperties())
				.Where(property => property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
				.GroupBy(property => property.Name)
				.Select(properties => properties.First());
		}

		private sealed class SubsetSerializer : ISubsetSerializer
		{
			private readonly XmlSubsetSerializerProvider _provider;
			private readonly Type _subsetType;

			public SubsetSerializer(XmlSubsetSerializerProvider provider, Type subsetType)
			{
				_provider = provider;
				_subsetType = subsetType;
			}

			public string Serialize(object subset)
			{
				// DisableFormatting writes the whole subset on one line with no indentation.
				return _provider.ToElement(_subsetType.Name, _subsetType, subset).ToString(SaveOptions.DisableFormatting);
			}

			public T Deserialize<T>(string serializedSubset)
			{
				return (T)Deserialize(serializedSubset);
			}

			public object Deserialize(string serializedSubset)
			{
				return _provider.FromElement(XElement.Parse(serializedSubset), _subsetType, null);
			}
		}
	}
}
