/*
 * Reuses the inherited antispam performance settings upgrade with IAntispamPerformanceSettings3 as
 * its destination.
 */
using System;
using Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA951;
using Configuration.SecurityForExchange.Antispam.BusinessRules;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA96
{
    public class AntispamPerformanceSettingsUpgrader : RENVILIA951.AntispamPerformanceSettingsUpgrader
    {
        public AntispamPerformanceSettingsUpgrader(SubsetUpgraderTools upgrader) : base(upgrader)
        {
        }

        public override Type[] DestinationSubsets => new[] { typeof(IAntispamPerformanceSettings3) };

        public override void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            // Only the target type argument differs from the base class's upgrade.
            UpgradeSubsetIfNecessary<IAntispamPerformanceSettings3>(configurationUpgrader);
        }
    }
}
