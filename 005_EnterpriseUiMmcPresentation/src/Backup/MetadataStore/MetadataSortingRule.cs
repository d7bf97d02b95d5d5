using System.ComponentModel;
using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The field the found items are sorted by, and in which direction.
    /// </summary>
    [DataContract]
    public class MetadataSortingRule
    {
        public MetadataSortingRule(string fieldName, ListSortDirection sortDirection)
        {
            FieldName = fieldName;
            SortDirection = sortDirection;
        }

        [DataMember]
        public string FieldName { get; private set; }

        [DataMember]
        public ListSortDirection SortDirection { get; private set; }
    }
}
