/*
 * Adapts one named property of a directory entry. Every member looks up the entry's property
 * collection again by name, so the adapter holds no copy of the values.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// <see cref="IPropertyValueCollection"/> over a <see cref="PropertyValueCollection"/>.
    /// </summary>
    internal sealed class PropertyValueCollectionAdapter : IPropertyValueCollection
    {
        private readonly DirectoryEntry _entry;
        private readonly string _propertyName;

        public PropertyValueCollectionAdapter(DirectoryEntry entry, string propertyName)
        {
            _entry = entry;
            _propertyName = propertyName;
        }

        public IEnumerable<AdPropertyValue> Values
        {
            get
            {
                // Mono gives the values of octet strings as text too; their bytes are read from
                // the directory once, when a caller first asks for them.
                var bytes = new Lazy<byte[][]>(() => MonoLdapValuesReader.ReadBytes(_entry, _propertyName));
                // Each read of Values makes a new Lazy, so a second enumeration reads the bytes
                // from the directory again; value i is paired with byte array i.
                return _entry.Properties[_propertyName].Cast<object>()
                    .Select((value, index) => new AdPropertyValue(value, () => bytes.Value[index]));
            }
        }

        public AdPropertyValue Value
        {
            // Gives the first value, or default when the property has none.
            get { return Values.FirstOrDefault(); }
            // Setting replaces all values of the property with this one.
            set { _entry.Properties[_propertyName].Value = value.Value; }
        }

        public int Count
        {
            get { return _entry.Properties[_propertyName].Count; }
        }

        public void Add(AdPropertyValue value)
        {
            _entry.Properties[_propertyName].Add(value.Value);
        }

        public void RemoveAt(int index)
        {
            _entry.Properties[_propertyName].RemoveAt(index);
        }

        public AdPropertyValue Get(int index)
        {
            // Walks Values up to the index; an index past the end throws
            // ArgumentOutOfRangeException.
            return Values.ElementAt(index);
        }

        public void Set(int index, AdPropertyValue value)
        {
            _entry.Properties[_propertyName][index] = value.Value;
        }
    }
}
