namespace Enterprise.Backup.MetadataStore.MetadataFiltering
{
    /// <summary>
    /// How a binary predicate compares the field with its value.
    /// </summary>
    public enum BinaryPredicateTypes
    {
        Equals,
        NotEquals,
        LessOrEquals,
        GreaterOrEquals
    }
}
