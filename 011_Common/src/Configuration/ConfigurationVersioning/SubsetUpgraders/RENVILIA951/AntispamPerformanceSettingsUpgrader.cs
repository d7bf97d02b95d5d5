/*
 * Upgrades antispam performance settings to IAntispamPerformanceSettings2 by assigning the timeout
 * and the maximum message size and capping that size at 2096128. The virtual members and the
 * protected generic method let a derived class target a subset type derived from
 * IAntispamPerformanceSettings2 while reusing the same mapping.
 */
using System;
using Configuration.SecurityForExchange.Antispam.BusinessRules;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA951
{
    public class AntispamPerformanceSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgrader;

        public AntispamPerformanceSettingsUpgrader(SubsetUpgraderTools upgrader)
        {
            _upgrader = upgrader;
        }

        public virtual Type[] DestinationSubsets
        {
            get { return new[] { typeof(IAntispamPerformanceSettings2) }; }
        }

        public virtual void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            UpgradeSubsetIfNecessary<IAntispamPerformanceSettings2>(configurationUpgrader);
        }

        protected void UpgradeSubsetIfNecessary<TDestinationSubset>(ConfigurationUpgrader configurationUpgrader) where TDestinationSubset : IAntispamPerformanceSettings2
        {
            _upgrader.UpgradeSubsetIfNecessary<IAntispamPerformanceSettings, TDestinationSubset>(
                (source, target) =>
                    {
                        target.TimeoutInSeconds = source.TimeoutInSeconds;
                        target.MessageMaximumSizeInKb = source.MessageMaximumSizeInKb;
                        
                        // Values above the cap are lowered to it: a source size of 3000000 becomes
                        // 2096128, while 2096128 or less is kept as is.
                        if (target.MessageMaximumSizeInKb > 2096128)
                        {
                            target.MessageMaximumSizeInKb = 2096128;
                        }
                    }, configurationUpgrader);
        }
    }
}
