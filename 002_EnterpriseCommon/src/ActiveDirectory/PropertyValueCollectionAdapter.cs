using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// <see cref="IPropertyValueCollection"/> over <see cref="PropertyValueCollection"/>.
    /// </summary>
    internal sealed class PropertyValueCollectionAdapter : IPropertyValueCollection
    {
        private readonly PropertyValueCollection _values;

        public PropertyValueCollectionAdapter(PropertyValueCollection values)
        {
            _values = values;
        }

        public IEnumerable<AdPropertyValue> Values
        {
            get { return _values.Cast<object>().Select(value => new AdPropertyValue(value)); }
        }
    }
}
