/*
 * Fetches dated verdict statistics for an array of requested days.
 */
using System;

namespace Common.Dashboard
{
    public interface IComponentStatisticsFetcher
    {
        DatedVerdictStatistics[] GetDailyStatistics(DateTime[] days);
    }
}
