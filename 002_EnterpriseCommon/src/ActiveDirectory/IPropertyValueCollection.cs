using System.Collections.Generic;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The values of one attribute of an Active Directory object. Changes are written to the
    /// directory by the object's <see cref="IDirectoryEntry.CommitChanges"/>.
    /// </summary>
    public interface IPropertyValueCollection
    {
        /// <summary>
        /// Gets the values in the order the directory returns them.
        /// </summary>
        IEnumerable<AdPropertyValue> Values { get; }

        /// <summary>
        /// Gets the first value, or null when the attribute has none; setting it replaces all the
        /// values with the one given.
        /// </summary>
        AdPropertyValue Value { get; set; }

        /// <summary>
        /// Gets the number of values.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Adds a value.
        /// </summary>
        void Add(AdPropertyValue value);

        /// <summary>
        /// Removes the value at the index, in the order of <see cref="Values"/>.
        /// </summary>
        void RemoveAt(int index);

        /// <summary>
        /// Gets the value at the index.
        /// </summary>
        AdPropertyValue Get(int index);

        /// <summary>
        /// Replaces the value at the index; written with the entry's next CommitChanges.
        /// </summary>
        void Set(int index, AdPropertyValue value);
    }
}
