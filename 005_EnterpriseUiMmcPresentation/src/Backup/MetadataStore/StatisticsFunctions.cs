namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// What a statistics field computes over the filtered items.
    /// </summary>
    public enum StatisticsFunctions
    {
        Min,
        Max
    }
}
