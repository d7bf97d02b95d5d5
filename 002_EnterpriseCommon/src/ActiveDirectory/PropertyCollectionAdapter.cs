using System.DirectoryServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// <see cref="IPropertyCollection"/> over <see cref="PropertyCollection"/>.
    /// </summary>
    internal sealed class PropertyCollectionAdapter : IPropertyCollection
    {
        private readonly PropertyCollection _properties;

        public PropertyCollectionAdapter(PropertyCollection properties)
        {
            _properties = properties;
        }

        public IPropertyValueCollection this[string propertyName]
        {
            get { return new PropertyValueCollectionAdapter(_properties[propertyName]); }
        }
    }
}
