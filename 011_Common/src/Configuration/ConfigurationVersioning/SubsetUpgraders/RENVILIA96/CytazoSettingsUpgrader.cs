/*
 * Carries Cytazo cloud settings from ICytazoCloudSettingsSubset3 to ICytazoCloudSettingsSubset4
 * through the shared upgrade helper, remapping one cloud type and copying three lists.
 */
using System;
using Configuration.SecurityForExchange.Cytazo;
using Enterprise.Common.Collections;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA96
{
    public class CytazoSettingsUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;
        public CytazoSettingsUpgrader(SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
        }
        public Type[] DestinationSubsets => new[] { typeof(ICytazoCloudSettingsSubset4) };

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary<ICytazoCloudSettingsSubset3, ICytazoCloudSettingsSubset4>((source, target) =>
            {
                // A development cloud selection is moved to the production cloud; every other
                // CytazoCloudType is copied as is.
                target.CytazoCloudType = source.CytazoCloudType == CytazoCloudType.DevelopmentCytazoCloud ? CytazoCloudType.ProductionCytazoCloud : source.CytazoCloudType;

                // The three lists are filled through ReplaceContentWithRange rather than assigned,
                // so the target keeps its own list objects.
                target.KcPrivateXms.ReplaceContentWithRange(source.KcPrivateXms);
                target.KhPrivateXms.ReplaceContentWithRange(source.KhPrivateXms);
                target.KsncliPrivateDat.ReplaceContentWithRange(source.KsncliPrivateDat);
            }, configurationUpgrader);
        }
    }
}
