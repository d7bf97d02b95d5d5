/*
 * Builds IProxySettings2 from three earlier subsets. The old proxy settings supply the address,
 * port, authentication and local-bypass values, while the Cytazo connection and updater connection
 * settings together decide whether a proxy is used.
 */
using System;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Updates;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA96
{
    public class ProxySettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;
        private readonly Enterprise.Configuration.IObjectCreator _objectCreator;

        public ProxySettingsUpgrader(SubsetUpgraderTools upgraderTools, Enterprise.Configuration.IObjectCreator objectCreator)
        {
            _upgraderTools = upgraderTools;
            _objectCreator = objectCreator;
        }

        public Type[] DestinationSubsets => new[] { typeof(IProxySettings2) };

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            // The type arguments are the three sources followed by the target, matching the
            // lambda's parameter order.
            _upgraderTools.UpgradeSubsetFromSeveralSourcesIfNecessary<
                ICytazoConnectionSettings , 
                IUpdaterConnectionSettingsSubset2, 
                IProxySettings, 
                IProxySettings2>(
            (cytazoSettings, updaterSettings, oldProxySettings, newProxySettings) =>
            {
                newProxySettings.ProxyAddress = oldProxySettings.ProxyAddress;
                newProxySettings.ProxyPort = oldProxySettings.ProxyPort;
                newProxySettings.UseProxyAuthentication = oldProxySettings.UseProxyAuthentification;
                newProxySettings.BypassProxyForLocalAddresses = oldProxySettings.BypassProxyForLocalAdresses;
                // UseProxy is set when either component used a proxy before. Example: Cytazo false
                // with updater true gives true; the result is false only when both were false.
                newProxySettings.UseProxy = cytazoSettings.UseProxy || updaterSettings.UseProxy;
            }, configurationUpgrader, _objectCreator);
        }
    }
}
