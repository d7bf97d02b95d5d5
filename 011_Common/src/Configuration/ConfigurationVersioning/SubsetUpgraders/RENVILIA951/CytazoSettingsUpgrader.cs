/*
 * Assigns the cloud type and refills three collections on the target. It is one version step after
 * the upgrader in the RENVILIA95 namespace that produces ICytazoCloudSettingsSubset2.
 */
using System;
using Configuration.SecurityForExchange.Cytazo;
using Enterprise.Common.Collections;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA951
{
    /// <summary>
    /// Moves cloud reputation settings from ICytazoCloudSettingsSubset2 to ICytazoCloudSettingsSubset3,
    /// applying the same staged-to-production rule as the previous step.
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
                // Names the one destination type, and the array is built anew on each access.
                var subsetTypes = new[] {typeof (ICytazoCloudSettingsSubset3)};
                return subsetTypes;
            }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary
                <ICytazoCloudSettingsSubset2, ICytazoCloudSettingsSubset3>(
                    (source, target) =>
                        {
                            // The rule is applied again here instead of being assumed from the
                            // earlier step. A StagedCloud read from the version 2 subset still
                            // becomes ProductionCloud, and any other value passes through.
                            target.CytazoCloudType = source.CytazoCloudType == CytazoCloudType.StagedCloud
                                ? CytazoCloudType.ProductionCloud
                                : source.CytazoCloudType;
                            // The three collections are refilled in place from the source with
                            // ReplaceContentWithRange, and the target properties themselves are
                            // not reassigned.
                            target.KcPrivateXms.ReplaceContentWithRange(source.KcPrivateXms);
                            target.KhPrivateXms.ReplaceContentWithRange(source.KhPrivateXms);
                            target.KsncliPrivateDat.ReplaceContentWithRange(source.KsncliPrivateDat);
                        }, configurationUpgrader);
        }
    }
}
