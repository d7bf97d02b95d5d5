/*
 * Treats sort properties as equal when their Name strings match, ignoring LocalizedName.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public class SortedPropertyEqualityComparer : IEqualityComparer<ISortedProperty>
    {
        /// <summary>
        /// Both arguments must be non-null. Two properties named "UserName" with different
        /// localized texts count as equal.
        /// </summary>
        public bool Equals(ISortedProperty firstProperty, ISortedProperty secondProperty)
        {
            return firstProperty.Name == secondProperty.Name;
        }

        /// <summary>
        /// Hashes Name only, matching Equals. Name must be non-null.
        /// </summary>
        public int GetHashCode(ISortedProperty property)
        {
            return property.Name.GetHashCode();
        }
    }
}
