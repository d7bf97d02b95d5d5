namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// Compares an item's field with a value.
    /// </summary>
    public sealed class BinaryPredicate : MetadataFilteringExpression
    {
        public BinaryPredicate(string fieldName, BinaryPredicateTypes predicateType, object value)
        {
            FieldName = fieldName;
            PredicateType = predicateType;
            Value = value;
        }

        public string FieldName { get; private set; }

        public BinaryPredicateTypes PredicateType { get; private set; }

        public object Value { get; private set; }
    }
}
