namespace Common
{
    using ClusterAwareness.Interfaces;
    using Enterprise.Common;
    using Enterprise.Common.Aspects;

    /// <summary>
    /// Provides an interface for retrieving current status of the local server.
    /// </summary>
    public interface IExchangeServerEnvironment
    {
        /// <summary>
        /// Gets the canonical server HostName.
        /// </summary>
        string CanonicalServerHostName { get; }

        /// <summary>
        /// Gets the DAG Information for this server.
        /// </summary>
        DagClusterInformation DagClusterInformation { get; }

        /// <summary>
        /// Gets the Server's configuration type, whether standalone or DAG Member
        /// </summary>
        MailboxConfigurationType MailboxConfigurationType { get; }
    }

    /// <summary>
    /// Provides an interface for retrieving the exchange server identifier.
    /// </summary>
    public interface IExchangeServerIdentityProvider
    {
        /// <summary>
        /// Gets the server identifier.
        /// </summary>
        string ServerIdentifier { get; }
    }

    /// <summary>
    /// enum describing the server configuration, whether it part of a DAG cluster or standalone
    /// </summary>
    public enum MailboxConfigurationType
    {
        /// <summary>
        /// Standalone comes first, so it has the value 0 and is what
        /// default(MailboxConfigurationType) or an unassigned field yields. Reordering these
        /// members changes that default and every member's numeric value.
        /// </summary>
        Standalone,
        /// <summary>
        /// DagGroupMember takes the implicit value 1; adding members before it would shift that
        /// number.
        /// </summary>
        DagGroupMember
    }
}
