/*
 * Upgrades updater connection settings from IUpdaterConnectionSettingsSubset2 to
 * IUpdaterConnectionSettingsSubset3 through the shared upgrade helper, carrying over
 * ConnectionTimeout alone.
 */
using System;
using Enterprise.Configuration.Subsets.Updates;


namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA96
{
    public class UpdaterConnectionSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;

        public UpdaterConnectionSettingsUpgrader(SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
        }

        public Type[] DestinationSubsets => new[] { typeof(IUpdaterConnectionSettingsSubset3) };

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary<IUpdaterConnectionSettingsSubset2, IUpdaterConnectionSettingsSubset3>(
                (oldSubset, newSubset) => newSubset.ConnectionTimeout = oldSubset.ConnectionTimeout, configurationUpgrader);
        }
    }
}
