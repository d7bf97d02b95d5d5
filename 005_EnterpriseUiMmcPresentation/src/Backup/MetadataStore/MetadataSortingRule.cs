using System.ComponentModel;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The field the found items are sorted by, and in which direction.
    /// </summary>
    public class MetadataSortingRule
    {
        public MetadataSortingRule(string fieldName, ListSortDirection sortDirection)
        {
            FieldName = fieldName;
            SortDirection = sortDirection;
        }

        public string FieldName { get; private set; }

        public ListSortDirection SortDirection { get; private set; }
    }
}
