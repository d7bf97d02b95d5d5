/*
 * Assigns the cloud type and refills three collections from the old cloud settings subset into
 * ICytazoCloudSettingsSubset2, replacing StagedCloud with ProductionCloud along the way.
 */
using System;
using Configuration.SecurityForExchange.Cytazo;
using Enterprise.Common.Collections;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA95
{
    /// <summary>
    /// Upgrades cloud reputation settings from ICytazoCloudSettingsSubset to ICytazoCloudSettingsSubset2
    /// when the stored configuration still holds the older subset.
    /// </summary>
    public class CytazoSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;

        public CytazoSettingsUpgrader(SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
        }

        public Type[] DestinationSubsets
        {
            get
            {
                // This is the single destination type, placed in a new array on each access.
                var subsetTypes = new[] { typeof(ICytazoCloudSettingsSubset2) };
                return subsetTypes;
            }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary
                <ICytazoCloudSettingsSubset, ICytazoCloudSettingsSubset2>(
                    (source, target) =>
                    {
                        // Only StagedCloud is rewritten, and ProductionCloud or any other value
                        // passes through unchanged, so after this step the target does not hold
                        // StagedCloud.
                        target.CytazoCloudType = source.CytazoCloudType == CytazoCloudType.StagedCloud
                            ? CytazoCloudType.ProductionCloud
                            : source.CytazoCloudType;
                        // ReplaceContentWithRange is called on the target's existing collections
                        // instead of assigning the properties, so the target keeps its own
                        // collection instances.
                        target.KcPrivateXms.ReplaceContentWithRange(source.KcPrivateXms);
                        target.KhPrivateXms.ReplaceContentWithRange(source.KhPrivateXms);
                        target.KsncliPrivateDat.ReplaceContentWithRange(source.KsncliPrivateDat);
                    }, configurationUpgrader);
        }
    }
}
