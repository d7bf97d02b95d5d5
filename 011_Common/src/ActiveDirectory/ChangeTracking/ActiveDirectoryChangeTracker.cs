namespace Common.ActiveDirectory.ChangeTracking
{
    using System;
    using System.Linq;
    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Threading;

    using PostSharp.Patterns.Diagnostics;

    using Common.ActiveDirectoryConfigurationStorage;

    /// <summary>
    /// Reads timestamp of latest modification made in active directory.
    /// </summary>
    public class ActiveDirectoryChangeTracker : IActiveDirectoryChangeTracker
    {
        /// <summary>
        /// Last known modification of Active Directory
        /// </summary>
        private DateTime _activeDirectoryModificationDate;

        /// <summary>
        /// The current version of active directory.
        /// </summary>
        private AdVersion _currentAdVersion;

        /// <summary>
        /// The directory entry factory.
        /// </summary>
        private readonly IDirectoryEntryFactory _directoryEntryFactory;

        /// <summary>
        /// The LDAP DC resolver.
        /// </summary>
        private readonly ILdapDcResolver _ldapDcResolver;

        /// <summary>
        /// Current time in UTC timezone provider; usually returns <see cref="DateTime.UtcNow" />.
        /// </summary>
        private readonly ICurrentTimeProvider _currentTimeProvider;

        /// <summary>
        /// The path of EFS container in active directory.
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// The periodic job which checks latest modification made in active directory.
        /// </summary>
        private readonly ICancelableDelayedJob _updateJob;

        /// <summary>
        /// Logger used to write log messages.
        /// </summary>
        private readonly ISupportInformationLogger _logger;

        /// <summary>
        /// How often all configuration should be read even if no changes were detected by checking USN.
        /// </summary>
        private readonly TimeSpan _fullResynchronizationPeriod;

        /// <summary>
        /// The reactive tests logger.
        /// </summary>
        private readonly IComponentLogger<ActiveDirectoryChangeTrackerEvents> _reactiveTestsLogger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryChangeTracker" /> class.
        /// </summary>
        /// <param name="directoryEntryFactory">
        /// The directory entry factory.
        /// </param>
        /// <param name="ldapDcResolver">
        /// The LDAP DC resolver.
        /// </param>
        /// <param name="currentTimeProvider">
        /// Current time provider.
        /// </param>
        /// <param name="delayedJobExecuter">
        /// The delayed job executer.
        /// </param>
        /// <param name="activeDirectoryPathsProvider">
        /// The active directory paths provider.
        /// </param>
        /// <param name="updateInterval">
        /// How often to synchronize dynamic configuration cache with active directory.
        /// </param>
        /// <param name="logger">
        /// Logger used to write log information.
        /// </param>
        /// <param name="fullResynchronizationPeriod">
        /// How often all configuration should be read even if no changes were detected by checking USN.
        /// </param>
        /// <param name="reactiveTestsLogger">
        /// The reactive tests logger.
        /// </param>
        public ActiveDirectoryChangeTracker(
            IDirectoryEntryFactory directoryEntryFactory,
            ILdapDcResolver ldapDcResolver,
            ICurrentTimeProvider currentTimeProvider,
            IDelayedJobExecuter delayedJobExecuter,
            IWellKnownActiveDirectoryPathsProvider activeDirectoryPathsProvider,
            TimeSpan updateInterval,
            ISupportInformationLogger logger,
            TimeSpan fullResynchronizationPeriod,
            IComponentLogger<ActiveDirectoryChangeTrackerEvents> reactiveTestsLogger)
        {
            _ldapDcResolver = ldapDcResolver;
            _currentTimeProvider = currentTimeProvider;
            _logger = logger;
            _fullResynchronizationPeriod = fullResynchronizationPeriod;
            _reactiveTestsLogger = reactiveTestsLogger;
            _path = activeDirectoryPathsProvider.ProductContainerPath;
            // Starts at "now", so the first full resynchronization is due one
            // fullResynchronizationPeriod after construction.
            _activeDirectoryModificationDate = _currentTimeProvider.GetCurrentUtcTime();
            _directoryEntryFactory = directoryEntryFactory;
            // The baseline uses the server-wide highest committed USN, which is at least every
            // container uSNChanged, so the first poll reports no change unless something was
            // written meanwhile.
            _currentAdVersion = new AdVersion(_ldapDcResolver, GetHighestCommittedUsn);
            
            _logger.Log("USN = " + _currentAdVersion);
            // Started last, since the job reads _currentAdVersion and the other fields set above.
            _updateJob = delayedJobExecuter.StartPeriodicJob(updateInterval, UpdateActiveDirectoryModificationDate);
        }

        /// <summary>
        /// Gets date of last modification of data stored in active directory.
        /// </summary>
        public DateTime GetActiveDirectoryModificationDate()
        {
            return _activeDirectoryModificationDate;
        }

        /// <summary>
        /// Disposes resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            _updateJob.Cancel();
        }

        private void UpdateActiveDirectoryModificationDate()
        {
            var adVersion = new AdVersion(_ldapDcResolver, GetMaxContainerUsn);

            // No change is reported only if the USN and controller both match and the full-resync
            // period has not passed; otherwise the date advances even with no detected edit.
            if (adVersion.Equals(_currentAdVersion) &&
                _currentTimeProvider.GetCurrentUtcTime() - _activeDirectoryModificationDate < _fullResynchronizationPeriod)
            {
                _reactiveTestsLogger.Write(ActiveDirectoryChangeTrackerEvents.ActiveDirectoryModificationDateUpdated);
                return;
            }

            // USNs are per server; after a switch to another controller the container maximum is
            // not comparable, so the baseline is re-read from that server's RootDSE.
            _currentAdVersion = adVersion.ControllerName == _currentAdVersion.ControllerName ? adVersion : new AdVersion(_ldapDcResolver, GetHighestCommittedUsn);

            // Consumers detect changes only by this date moving forward.
            _activeDirectoryModificationDate = _currentTimeProvider.GetCurrentUtcTime();
            _logger.Log("Configuration in active directory updated. USN = " + _currentAdVersion);
            _reactiveTestsLogger.Write(ActiveDirectoryChangeTrackerEvents.ActiveDirectoryModificationDateUpdated);
        }

        /// <summary>
        /// Gets the highest committed usn.
        /// </summary>
        /// <returns>
        /// Highest USN committed to active directory.
        /// </returns>
        private long GetHighestCommittedUsn()
        {
            using (var rootDse = _directoryEntryFactory.CreateDirectoryEntry("LDAP://RootDSE"))
            {
                return rootDse.Properties["highestCommittedUSN"].Value.GetLong();
            }
        }

        /// <summary>
        /// Gets the max container usn.
        /// </summary>
        /// <returns>
        /// The max Usn.
        /// </returns>
        private long GetMaxContainerUsn()
        {
            using (var productContainer = _directoryEntryFactory.CreateDirectoryEntry(_path.ToLdapPath()))
            {
                // ">=" rather than ">" keeps the filter from matching nothing, so an unchanged
                // container returns the baseline itself, e.g. baseline 500 finds 500 and yields an
                // equal version.
                var changes = productContainer.Find(string.Format("(uSNChanged>={0})", _currentAdVersion.Version), new[] { "uSNChanged" });

                return changes.Items.Any()
                           ? changes.Items.Max(
                               item => item["uSNChanged"].Single().GetLong())
                           : _currentAdVersion.Version;
            }
        }

        /// <summary>
        /// Pairs a USN with the server it came from because USNs from different controllers cannot
        /// be compared.
        /// </summary>
        private class AdVersion : IEquatable<AdVersion>
        {
            private readonly long _version;
            private readonly string _controllerName;

            public AdVersion(ILdapDcResolver ldapDcResolver, Func<long> getVersion)
            {
                // The name is read before the version, so a controller switch between the two
                // reads could pair them wrongly.
                _controllerName = ldapDcResolver.DcName;
                _version = getVersion();
            }

            public long Version
            {
                get
                {
                    return _version;
                }
            }

            public string ControllerName
            {
                get
                {
                    return _controllerName;
                }
            }

            public bool Equals(AdVersion other)
            {
                // Both parts must match; the same number from another controller counts as a
                // change.
                return Version == other.Version && ControllerName == other.ControllerName;
            }

            public override string ToString()
            {
                return string.Format("{0}:{1}", ControllerName, Version);
            }
        }
    }
}
