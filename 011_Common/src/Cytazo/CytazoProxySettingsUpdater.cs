/*
 * Builds the proxy settings for cloud connections from four configuration subsets and subscribes
 * the inherited UpdateCytazoProxySettings handler to updates of each of them. GetProxySettings
 * reads current values on every call and returns a new ProxySettings. The subscriptions are made
 * once, in the constructor.
 */
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Pelnelix.Interfaces;
using Enterprise.Scanning.Common.Cytazo;
using Enterprise.AI.Interfaces;
using System;

namespace Common.Cytazo
{
    public sealed class CytazoProxySettingsUpdater : CytazoProxySettingsUpdaterBase
    {
        /// <summary>
        /// Each entry gets its own subscription. A subset that GetProxySettings reads but that is
        /// missing from this list would not cause an update when it changes.
        /// </summary>
        public static readonly Type[] ProxySettingsInvalidatingSubsets =
            new[]
            {
                typeof(IProxySettings),
                typeof(IProxyAuthenticationLoginSubset),
                typeof(IProxyAuthenticationPasswordSubset),
                typeof(ICytazoConnectionSettings),
            };

        public CytazoProxySettingsUpdater(IConfigurationManager configurationManager,
                                        IAfterSubsetUpdatedEventSource subsetUpdatedEventSource,
                                        ICytazoInfrastructure cytazoInfrastructure)
            : base(cytazoInfrastructure, configurationManager)
        {
            // This runs after the base constructor, so the base already holds the configuration
            // manager when the handlers are registered.
            foreach(var invalidatingSubsetType in ProxySettingsInvalidatingSubsets)
            {
                subsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent(invalidatingSubsetType, UpdateCytazoProxySettings);
            }
        }

        protected override ProxySettings GetProxySettings()
        {
            // UseProxy comes from the cloud connection settings and not from the general proxy
            // subset. A proxy can therefore be configured and still go unused for these
            // connections.
            var cytazoConnectionSettingsSubset = ConfigurationManager.Load<ICytazoConnectionSettings>();
            var proxySettingsSubset = ConfigurationManager.Load<IProxySettings>();
            var authLoginSubset = ConfigurationManager.Load<IProxyAuthenticationLoginSubset>();
            var authPasswordSubset = ConfigurationManager.Load<IProxyAuthenticationPasswordSubset>();
            // Login and password come from two separate subsets, each read through its Value
            // property.
            return new ProxySettings(cytazoConnectionSettingsSubset.UseProxy, proxySettingsSubset.ProxyAddress, 
                                                proxySettingsSubset.ProxyPort, proxySettingsSubset.UseProxyAuthentification, 
                                                proxySettingsSubset.BypassProxyForLocalAdresses, authLoginSubset.Value, 
                                                authPasswordSubset.Value);
        }
    }
}
