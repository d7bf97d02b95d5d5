namespace Common
{
    using ClusterAwareness.Interfaces;

    using Enterprise.Common;

    /// <summary>
    /// Provides information whether the component is running on machine with mailbox role installed.
    /// </summary>
    public sealed class ExchangeServerEnvironment : IExchangeServerEnvironment
    {
        /// <summary>
        /// Initializes a new instance of the ExchangeServerEnvironment class.
        /// </summary>
        public ExchangeServerEnvironment(IDagClusterWatcher dagClusterWatcher)
        {
            // The watcher is not null-checked. A null watcher fails later, on the first property
            // access.
            _dagClusterWatcher = dagClusterWatcher;
        }

        /// <summary>
        /// Gets string that contains information, depending from which machine is component running on.
        /// (canonical server host name).
        /// </summary>
        public string CanonicalServerHostName
        {
            // This is the full machine name of the local host, even when the server belongs to a
            // DAG.
            get { return HostAndDomainEnvironment.FullMachineName; }
        }

        /// <summary>
        /// Gets the DAG cluster information.
        /// </summary>
        public DagClusterInformation DagClusterInformation
        {
            get { return _dagClusterWatcher.ClusterInformation; }
        }

        /// <summary>
        /// Gets the mailbox configuration type.
        /// </summary>
        public MailboxConfigurationType MailboxConfigurationType
        {
            // Any present cluster information means DAG membership. Otherwise the server is
            // treated as standalone.
            get { return _dagClusterWatcher.ClusterInformation.IsPresent ? MailboxConfigurationType.DagGroupMember : MailboxConfigurationType.Standalone; }
        }

        /// <summary>
        /// Holds the DAG cluster watcher.
        /// </summary>
        private readonly IDagClusterWatcher _dagClusterWatcher;
    }
}
