/*
 * Carries the eleven dependencies and settings of the directory-backed configuration storage in
 * one object. Every property is assigned only in the constructor and has a private setter, so code
 * outside the class can only read it.
 */
using ClusterAwareness.ActiveDirectory;
using ClusterAwareness.ActiveDirectoryServices;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration.UpdateNotifications;
using System;

namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Sealed, and nothing outside the constructor writes its properties, so a different set of
    /// values needs a new instance.
    /// </summary>
    public sealed class ActiveDirectoryStorageParameters
    {
        public ActiveDirectoryStorageParameters(
            IComponentLogger<ActiveDirectoryStorageLoggerEvents> logger,
            ActiveDirectoryCredential credential,
            IDelayedJobExecuter delayedJobExecuter,
            ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser,
            TimeSpan activeDirectoryRecheckDelay,
            IActiveDirectoryServices activeDirectoryServices,
            IActiveDirectoryNamedDataStorageFactory activeDirectoryNamedDataStorageFactory,
            IActiveDirectoryStatusManager activeDirectoryStatusManager,
            IResourceProvider resourceProvider,
            IRenviliaActiveDirectotySubsetContainerManager renviliaActiveDirectotySubsetContainerManager,
            IExchangeServerIdentityProvider exchangeServerIdentityProvider)
        {
            // Nine reference arguments go through the null check. Credential and
            // activeDirectoryRecheckDelay are left out, so the credential is stored exactly as
            // passed, and the TimeSpan, a value type, cannot be null.
            AdvancedGuard.CheckValuesNotNull(
                new
                {
                    logger,
                    delayedJobExecuter,
                    subsetUpdatedEventRaiser,
                    activeDirectoryServices,
                    activeDirectoryNamedDataStorageFactory,
                    activeDirectoryStatusManager,
                    resourceProvider,
                    renviliaActiveDirectotySubsetContainerManager,
                    exchangeServerIdentityProvider
                });

            // Assignment only starts after the check, so a failing check throws before any
            // property is set and no instance is returned.
            Logger = logger;
            Credential = credential;
            DelayedJobExecuter = delayedJobExecuter;
            SubsetUpdatedEventRaiser = subsetUpdatedEventRaiser;
            // No range check is applied, so a zero or negative delay is kept exactly as given.
            ActiveDirectoryRecheckDelay = activeDirectoryRecheckDelay;
            ActiveDirectoryServices = activeDirectoryServices;
            ActiveDirectoryNamedDataStorageFactory = activeDirectoryNamedDataStorageFactory;
            ActiveDirectoryStatusManager = activeDirectoryStatusManager;
            ResourceProvider = resourceProvider;
            RenviliaActiveDirectotySubsetContainerManager = renviliaActiveDirectotySubsetContainerManager;
            ExchangeServerIdentityProvider = exchangeServerIdentityProvider;
        }

        public IComponentLogger<ActiveDirectoryStorageLoggerEvents> Logger { get; private set; }

        public IExchangeServerIdentityProvider ExchangeServerIdentityProvider { get; private set; }

        /// <summary>
        /// Not covered by the constructor's null check, so it holds whatever the caller supplied.
        /// </summary>
        public ActiveDirectoryCredential Credential { get; private set; }

        public IDelayedJobExecuter DelayedJobExecuter { get; private set; }

        public ISubsetUpdatedEventRaiser SubsetUpdatedEventRaiser { get; private set; }

        public IActiveDirectoryServices ActiveDirectoryServices { get; private set; }

        public IActiveDirectoryNamedDataStorageFactory ActiveDirectoryNamedDataStorageFactory { get; private set; }

        public TimeSpan ActiveDirectoryRecheckDelay { get; private set; }

        public IActiveDirectoryStatusManager ActiveDirectoryStatusManager { get; private set; }

        public IResourceProvider ResourceProvider { get; private set; }

        public IRenviliaActiveDirectotySubsetContainerManager RenviliaActiveDirectotySubsetContainerManager { get; private set; }
    }
}
