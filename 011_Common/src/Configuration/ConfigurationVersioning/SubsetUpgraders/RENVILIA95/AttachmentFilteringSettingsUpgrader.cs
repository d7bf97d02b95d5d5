/*
 * Maps attachment filtering settings from IAttachmentFilteringSettings to
 * IAttachmentFilteringSettings2 through SubsetUpgraderTools. It assigns each setting across,
 * derives the FormatIds Enabled flag and removes two named format IDs from the resulting list.
 */
using System;
using System.Linq;
using Configuration.SecurityForExchange.AttachmentFiltering;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA95
{
    public class AttachmentFilteringSettingsUpgrader : ISubsetUpgrader
    {
        /// <summary>
        /// These are the two IDs removed from the target's FormatIds list during the upgrade.
        /// </summary>
        private const uint OfficeSpecializedMsgOft = 4090620909U;
        private const uint OfficeSpecializedEml = 3193003010U;

        private readonly SubsetUpgraderTools _upgrader;

        public AttachmentFilteringSettingsUpgrader(SubsetUpgraderTools upgrader)
        {
            _upgrader = upgrader;
        }

        public Type[] DestinationSubsets
        {
            // A new array is returned on each access, naming the one subset type this upgrader
            // produces.
            get { return new[] { typeof(IAttachmentFilteringSettings2) }; }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            // The source and target types are the generic arguments, and the lambda assigns values
            // from the old subset into the new one.
            _upgrader.UpgradeSubsetIfNecessary<IAttachmentFilteringSettings, IAttachmentFilteringSettings2>(
                (source, target) =>
                    {
                        target.DoAddSubjectPrefix = source.DoAddSubjectPrefix;
                        target.DoSaveOriginalCopyToBackup = source.DoSaveOriginalCopyToBackup;
                        target.FilteringAction = source.FilteringAction;
                        target.FormatIds = source.FormatIds;
                        // Enabled is set from whether the list has any entry, so an empty list
                        // gives false. This runs before the two removals below, so it reflects the
                        // list as it came from the source.
                        target.FormatIds.Enabled = target.FormatIds.List.Any();
                        target.IsAttachmentFilteringEnabled = source.IsAttachmentFilteringEnabled;
                        target.IsFilteringByDocumentsWithMacrosEnabled = source.IsFilteringByDocumentsWithMacrosEnabled;
                        target.IsFilteringByFormatEnabled = source.IsFilteringByFormatEnabled;
                        target.IsFilteringByNameEnabled = source.IsFilteringByNameEnabled;
                        target.IsFilteringBySizeEnabled = source.IsFilteringBySizeEnabled;
                        target.MaximumSizeInBytes = source.MaximumSizeInBytes;
                        target.NamePatterns = source.NamePatterns;
                        target.SubjectPrefix = source.SubjectPrefix;
                        target.FormatIds.List.Remove(OfficeSpecializedMsgOft);
                        target.FormatIds.List.Remove(OfficeSpecializedEml);
                    },
                configurationUpgrader);
        }
    }
}
