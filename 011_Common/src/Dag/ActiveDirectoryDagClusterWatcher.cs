/*
 * Finds the DAG that contains this machine. ClusterInformation returns NoDag if the directory is
 * unavailable, or if the query throws a DirectoryServicesCOMException, which is logged. Otherwise
 * GetDagClusterInformation loads every availability group, and GetDagMemberNames turns each member
 * back-link into a server name. A group whose members include the machine name, compared
 * case-insensitively, decides the result: none gives NoDag, and one gives a DagCluster with that
 * group's name.
 */
using ClusterAwareness.Interfaces;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace Common.Dag
{
    /// <summary>
    /// Reports the DAG this machine belongs to, found by searching the Services container of the
    /// directory configuration partition, which holds Exchange's objects, for availability group objects.
    /// </summary>
    public sealed class ActiveDirectoryDagClusterWatcher : IDagClusterWatcher
    {
        private readonly IComponentLogger _componentLogger;
        private readonly IDirectoryEntryFactory _directoryEntryFactory;
        private readonly IActiveDirectoryPartitionResolver _activeDirectoryPartitionResolver;
        private readonly string _machineName;

        public ActiveDirectoryDagClusterWatcher(
            IDirectoryEntryFactory directoryEntryFactory,
            IActiveDirectoryPartitionResolver activeDirectoryPartitionResolver,
            IComponentLogger componentLogger,
            string machineName)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _activeDirectoryPartitionResolver = activeDirectoryPartitionResolver;
            _componentLogger = componentLogger;
            _machineName = machineName;
        }

        public DagClusterInformation ClusterInformation
        {
            get
            {
                // This is checked before any entry is created, so an unavailable directory gives
                // NoDag without any directory call or log entry.
                if (_activeDirectoryPartitionResolver.IsActiveDirectoryAvailable == false)
                {
                    return DagClusterInformation.NoDag;
                }

                DagClusterInformation dagClusterInformation;
                try
                {
                    dagClusterInformation = GetDagClusterInformation();
                }
                catch (DirectoryServicesCOMException e)
                {
                    // Only this COM exception type is caught here; any other exception goes to the
                    // caller, including one from Single below.
                    _componentLogger.WriteException(e);
                    dagClusterInformation = DagClusterInformation.NoDag;
                }

                return dagClusterInformation;
            }
        }

        private DagClusterInformation GetDagClusterInformation()
        {
            // The search root is the Services container of the configuration partition; the entry is
            // disposed once the result array is built.
            using (IDirectoryEntry configurationRootEntry = _directoryEntryFactory.CreateDirectoryEntry(_activeDirectoryPartitionResolver.ServicesPartition.ToLdapPath()))
            {
                // Requests only the name, member back-link and distinguishedName attributes, which
                // are the keys read from each result below.
                var dagEntries = configurationRootEntry.Find("(objectClass=msExchMDBAvailabilityGroup)",
                    "msExchMDBAvailabilityGroupName",
                    "msExchMDBAvailabilityGroupBL",
                    "distinguishedName").Items;

                // Nothing runs until ToArray. Member names are resolved group by group, and
                // Contains stops at the first match, so later members of a matching group are
                // never looked up.
                var dags = dagEntries
                    .Select(dagEntry => new { dagEntry, dagName = dagEntry["msExchMDBAvailabilityGroupName"][0].GetString() })
                    .Select(s => new { s, dagActiveDirectoryPath = s.dagEntry["distinguishedName"][0].GetString() })
                    .Select(s => new { s, dagMemberNames = GetDagMemberNames(s.s.dagEntry) })
                    .Where(s => s.dagMemberNames.Contains(_machineName, StringComparer.OrdinalIgnoreCase))
                    .Select(s => new { dagName = s.s.s.dagName, dagActiveDirectoryPath = s.s.dagActiveDirectoryPath})
                   .ToArray();

                if (!dags.Any())
                {
                    return DagClusterInformation.NoDag;
                }

                // The array is not empty here. Single throws InvalidOperationException if the
                // machine appears in more than one group.
                var dag = dags.Single();
                return new DagClusterInformation(DagClusterType.DagCluster, dag.dagName);
            }
        }

        /// <summary>
        /// The returned sequence is lazy and opens one member entry per element as it is
        /// enumerated, so each enumeration queries the directory again.
        /// </summary>
        private IEnumerable<string> GetDagMemberNames(IDictionary<string, AdPropertyValue[]> dagEntry)
        {
            return dagEntry["msExchMDBAvailabilityGroupBL"]
                .Select(dagMemberPath =>
                    {
                        // The member entry is disposed as soon as its name is read.
                        using (IDirectoryEntry dagMember =
                            _directoryEntryFactory.CreateDirectoryEntry(dagMemberPath.GetString().ToLdapPath()))
                        {
                            return dagMember.Properties["name"].Value.GetString();
                        }
                    });
        }
    }
}
