/*
 * Single parameterless method that returns ContentReputationStatistics.
 */
namespace Common.Dashboard
{
    public interface IContentReputationStatisticsProvider
    {
        ContentReputationStatistics GetContentReputationStatistics();
    }
}
