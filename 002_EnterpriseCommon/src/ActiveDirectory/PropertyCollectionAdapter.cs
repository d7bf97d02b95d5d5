using System.DirectoryServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// <see cref="IPropertyCollection"/> over the <see cref="PropertyCollection"/> of a
    /// <see cref="DirectoryEntry"/>.
    /// </summary>
    internal sealed class PropertyCollectionAdapter : IPropertyCollection
    {
        private readonly DirectoryEntry _entry;

        public PropertyCollectionAdapter(DirectoryEntry entry)
        {
            _entry = entry;
        }

        public IPropertyValueCollection this[string propertyName]
        {
            get { return new PropertyValueCollectionAdapter(_entry, propertyName); }
        }
    }
}
