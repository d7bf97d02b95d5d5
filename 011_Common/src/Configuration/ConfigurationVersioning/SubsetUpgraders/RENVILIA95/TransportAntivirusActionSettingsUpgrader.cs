/*
 * Upgrades transport antivirus action settings from ITransportAntivirusActionSettings to
 * ITransportAntivirusActionSettings2 through SubsetUpgraderTools, carrying two values over
 * unchanged.
 */
using System;
using Configuration.SecurityForExchange.Antivirus;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA95
{
    public class TransportAntivirusActionSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;

        public TransportAntivirusActionSettingsUpgrader(SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
        }

        public Type[] DestinationSubsets
        {
            get
            {
                // Names the one subset type this upgrader produces, and a new array is built on
                // each access.
                var subsetTypes = new[] { typeof(ITransportAntivirusActionSettings2) };
                return subsetTypes;
            }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary
                <ITransportAntivirusActionSettings, ITransportAntivirusActionSettings2>(
                    (source, target) =>
                    {
                        // Only Infected and SaveOriginalCopyToBackup are assigned, and the lambda
                        // sets no other target member.
                        target.Infected = source.Infected;
                        target.SaveOriginalCopyToBackup = source.SaveOriginalCopyToBackup;
                    }, configurationUpgrader);
        }
    }
}
