using System.Collections.Generic;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The values of one attribute of an Active Directory object.
    /// </summary>
    public interface IPropertyValueCollection
    {
        /// <summary>
        /// Gets the values in the order the directory returns them.
        /// </summary>
        IEnumerable<AdPropertyValue> Values { get; }
    }
}
