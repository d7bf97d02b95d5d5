/*
 * Builds a report file name from a report name, a timestamp with offset, and an extension.
 */
using System;

namespace Common.Statistics
{
    public interface IReportFileNameGenerator
    {
        string GenerateReportFileName(string reportName, DateTimeOffset reportTime, string extension);
    }
}
