/*
 * Splits the old proxy authentication settings, which hold login and password together, into
 * separate login and password subsets. It hands SubsetUpgraderTools a lambda that copies each
 * value across unchanged.
 */
using System;
using Enterprise.Configuration.Subsets.Miscellaneous;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders
{
    public sealed class ProxyAuthenticationSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgrader;

        public ProxyAuthenticationSettingsUpgrader(SubsetUpgraderTools upgrader)
        {
            _upgrader = upgrader;
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgrader.UpgradeSplittedSubsetsIfNecessary<IProxyAuthenticationSettings, IProxyAuthenticationLoginSubset, IProxyAuthenticationPasswordSubset>(
                (settings, login, password) =>
                {
                    login.Value = settings.Login;
                    password.Value = settings.Password;
                },
                configurationUpgrader);
        }

        /// <summary>
        /// Lists the two subsets written by UpgradeSubset; the combined proxy settings type is only
        /// a source and is not listed.
        /// </summary>
        public Type[] DestinationSubsets
        {
            get { return new[] { typeof(IProxyAuthenticationLoginSubset), typeof(IProxyAuthenticationPasswordSubset) }; }
        }
    }
}
