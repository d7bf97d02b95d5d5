/*
 * Splits the old Exchange authentication settings, which hold login and password together, into
 * separate login and password subsets. It passes SubsetUpgraderTools a lambda that copies each
 * value across unchanged.
 */
using System;
using Configuration.SecurityForExchange.ExchangeAuthentication;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders
{
    public sealed class ExchangeAuthenticationSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgrader;

        public ExchangeAuthenticationSettingsUpgrader(SubsetUpgraderTools upgrader)
        {
            _upgrader = upgrader;
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgrader.UpgradeSplittedSubsetsIfNecessary<IExchangeAuthenticationSettings, IExchangeAuthenticationLoginSubset, IExchangeAuthenticationPasswordSubset>(
                (settings, login, password) =>
                {
                    login.Value = settings.Login;
                    password.Value = settings.Password;
                },
                configurationUpgrader);
        }

        /// <summary>
        /// Lists both targets filled by UpgradeSubset; the combined settings type is only read as a
        /// source and is not listed here.
        /// </summary>
        public Type[] DestinationSubsets
        {
            get { return new[] { typeof (IExchangeAuthenticationLoginSubset), typeof (IExchangeAuthenticationPasswordSubset) }; }
        }
    }
}
