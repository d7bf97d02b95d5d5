/*
 * An identifiable report with a name and its creation time in UTC.
 */
using System;

namespace Enterprise.Configuration.Subsets.Statistics
{
    public interface IReport : IIdentifiable
    {
        String ReportName { get; set; }
        DateTime UtcCreationDate { get; set; }
    }
}
