/*
 * Reports node event set with a single member, for a generated report being loaded.
 */
namespace Common.Logging
{
    public enum ReportsNodeEvent
    {
        GeneratedReportLoaded,
    }
}
