namespace Common
{
    using System;

    using ClusterAwareness.Interfaces;

    using Enterprise.Common;

    /// <summary>
    /// Represents an object which provides a cluster unique server identifying string. In the case of
    /// standalone Exchange installation it is considered that the machine is a cluster of a single node.
    /// </summary>
    public sealed class ExchangeServerIdentityProvider : IExchangeServerIdentityProvider
    {
        /// <summary>
        /// Initializes a new instance of the ExchangeServerIdentityProvider class.
        /// </summary>
        public ExchangeServerIdentityProvider(IDagClusterWatcher dagClusterWatcher)
        {
            // Not null-checked. A null watcher fails on the first read of ServerIdentifier.
            _dagClusterWatcher = dagClusterWatcher;
        }

        /// <summary>
        /// Gets server identifier.
        /// </summary>
        public string ServerIdentifier
        {
            get
            {
                // The cluster information is read once into a local, so IsPresent and Name come
                // from the same snapshot.
                var dagClusterInformation = _dagClusterWatcher.ClusterInformation;
                // DAG members share the cluster name as their identifier. A standalone server uses
                // its NetBIOS machine name, acting as a one-node cluster.
                return dagClusterInformation.IsPresent ? dagClusterInformation.Name : Environment.MachineName;
            }
        }

        /// <summary>
        /// Holds the DAG cluster watcher.
        /// </summary>
        private readonly IDagClusterWatcher _dagClusterWatcher;
    }
}
