/*
 * Gives one category's closed-incident counts, split by closing reason into resolved, false
 * positive, not an incident and other.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpClosedIncidentsForCategoriesStatistics
    {
        IDlpCategory Category { get; set; }
        uint ResolvedCount { get; set; }
        uint FalsePositiveCount { get; set; }
        uint NotAnIncidentCount { get; set; }
        uint ClosedByOtherReasonCount { get; set; }
    }
}
