using System.Collections.Generic;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The metadata store's database: the fields it indexes, by which the items can be sorted.
    /// </summary>
    public class DatabaseSchemaDefinition
    {
        public IList<FieldDefinition> IndexedFields { get; set; }
    }
}
