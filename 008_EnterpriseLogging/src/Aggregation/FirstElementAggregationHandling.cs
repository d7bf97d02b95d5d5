/*
 * Selects whether a group's first entry is handled separately or aggregated with the others.
 */
namespace Enterprise.Logging.Aggregation
{
    public enum FirstElementAggregationHandling
    {
        HandleSeparetely,
        TreatAsOthers
    }
}
