/*
 * Describes where the backend SQL Server database lives and how clients fail over to a partner
 * server.
 */
namespace Enterprise.Configuration.Subsets.DeploymentInformation
{
    public interface IBackendDatabaseConfiguration
    {
        string SqlServerName { get; set; }
        string DatabaseName { get; set; }
        string FailoverPartner { get; set; }
        bool MultiSubnetFailover { get; set; }
    }
}
