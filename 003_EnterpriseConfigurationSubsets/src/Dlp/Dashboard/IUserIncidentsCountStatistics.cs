/*
 * Pairs a user-and-department label with that user's incident count.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IUserIncidentsCountStatistics
    {
        string UserNameWithDepartment { get; set; }
        int IncidentsCount { get; set; }
    }
}
