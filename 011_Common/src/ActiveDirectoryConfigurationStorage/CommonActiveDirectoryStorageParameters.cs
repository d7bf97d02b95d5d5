/*
 * Bundles the dependencies that every Active Directory subset storage shares into one object
 * passed to their constructors. A factory hands the same instance from its parameters to each
 * ActiveDirectoryConfigurationStorage it creates, and the global list storage forwards the
 * instance it receives to its base class, so one set of services serves many storages. The
 * constructor stores each argument as given through private setters, and nothing else in the class
 * writes them, so the values fixed at construction are the ones every storage sees.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    using Common.Configuration.SubsetsInformation;

    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;

    /// <summary>
    /// A class that contains common parameters for the classes compatible with Active Directory for Configuration subsets storage. 
    /// </summary>
    public sealed class CommonActiveDirectoryStorageParameters
    {
        /// <summary>
        /// These backing fields are assigned only by the constructor, through the private setters;
        /// no other member writes them.
        /// </summary>
        private IComponentLogger<ActiveDirectoryStorageLoggerEvents> _logger;
        private IExchangeServerIdentityProvider _exchangeServerIdentityProvider;
        private IResourceProvider _resourceProvider;
        private IDirectoryEntryFactory _directoryEntryFactory;
        private IWellKnownActiveDirectoryPathsProvider _wellKnownActiveDirectoryPathsProvider;
        private string _serverIdentifier;
        private ISubsetNameGetter _subsetNameGetter;
        private ISubsetActiveDirectoryAccessRightsSetter _subsetActiveDirectoryAccessRightsSetter;
        private IActiveDirectorySubsetContainersManager _activeDirectorySubsetContainersManager;
       
        /// <summary>
        /// Argument order differs from property order: resourceProvider comes second and
        /// exchangeServerIdentityProvider third, so check positions when adding or reordering
        /// parameters.
        /// </summary>
        public CommonActiveDirectoryStorageParameters(
            IComponentLogger<ActiveDirectoryStorageLoggerEvents> logger,
            IResourceProvider resourceProvider,
            IExchangeServerIdentityProvider exchangeServerIdentityProvider,
            IDirectoryEntryFactory directoryEntryFactory,
            IWellKnownActiveDirectoryPathsProvider wellKnownActiveDirectoryPathsProvider,
            string serverIdentifier,
            ISubsetNameGetter subsetNameGetter,
            ISubsetActiveDirectoryAccessRightsSetter subsetActiveDirectoryAccessRightsSetter,
            IActiveDirectorySubsetContainersManager activeDirectorySubsetContainersManager)
        {
            Logger = logger;
            ResourceProvider = resourceProvider;
            ExchangeServerIdentityProvider = exchangeServerIdentityProvider;
            DirectoryEntryFactory = directoryEntryFactory;
            WellKnownActiveDirectoryPathsProvider = wellKnownActiveDirectoryPathsProvider;
            ServerIdentifier = serverIdentifier;
            SubsetNameGetter = subsetNameGetter;
            SubsetActiveDirectoryAccessRightsSetter = subsetActiveDirectoryAccessRightsSetter;
            ActiveDirectorySubsetContainersManager = activeDirectorySubsetContainersManager;
        }

        /// <summary>
        /// Configuration reading and writing logger.
        /// </summary>
        public IComponentLogger<ActiveDirectoryStorageLoggerEvents> Logger
        {
            get { return _logger; }
            // A private setter keeps code outside this class from replacing the logger after
            // construction.
            private set { _logger = value; }
        }

        /// <summary>
        /// An exchange server identifier for the machine where the code is run.
        /// </summary>
        public IExchangeServerIdentityProvider ExchangeServerIdentityProvider
        {
            get { return _exchangeServerIdentityProvider; }
            private set { _exchangeServerIdentityProvider = value; }
        }

        public IResourceProvider ResourceProvider
        {
            get { return _resourceProvider; }
            private set { _resourceProvider = value; }
        }

        /// <summary>
        /// Produces IDirectoryEntry objects from LDAP path strings through CreateDirectoryEntry.
        /// </summary>
        public IDirectoryEntryFactory DirectoryEntryFactory
        {
            get { return _directoryEntryFactory; }
            private set { _directoryEntryFactory = value; }
        }

        /// <summary>
        /// Resolves container paths from name segments through GetSubsetContainerPath; the result's
        /// Path converts to an LDAP path for the directory entry factory.
        /// </summary>
        public IWellKnownActiveDirectoryPathsProvider WellKnownActiveDirectoryPathsProvider
        {
            get { return _wellKnownActiveDirectoryPathsProvider; }
            private set { _wellKnownActiveDirectoryPathsProvider = value; }
        }

        /// <summary>
        /// The only plain value among these parameters; a null or empty string is kept unchanged,
        /// since the setter does no checks.
        /// </summary>
        public string ServerIdentifier
        {
            get { return _serverIdentifier; }
            private set { _serverIdentifier = value; }
        }

        public ISubsetNameGetter SubsetNameGetter
        {
            get { return _subsetNameGetter; }
            private set { _subsetNameGetter = value; }
        }

        public ISubsetActiveDirectoryAccessRightsSetter SubsetActiveDirectoryAccessRightsSetter
        {
            get { return _subsetActiveDirectoryAccessRightsSetter; }
            private set { _subsetActiveDirectoryAccessRightsSetter = value; }
        }

        public IActiveDirectorySubsetContainersManager ActiveDirectorySubsetContainersManager
        {
            get { return _activeDirectorySubsetContainersManager; }
            private set { _activeDirectorySubsetContainersManager = value; }
        }
    }
}
