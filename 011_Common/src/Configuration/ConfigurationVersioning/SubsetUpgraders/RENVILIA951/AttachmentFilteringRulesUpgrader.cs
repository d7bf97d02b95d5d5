/*
 * Upgrades attachment filtering from IAttachmentFilteringSettings3 to
 * IAttachmentFilteringSettings4 by assigning the enabled flag and rebuilding the rule list. Each
 * old rule becomes a new IAttachmentFilteringRule2 obtained from IObjectCreator and filled
 * property by property. The target's Rules collection is then refilled with these rules in source
 * order.
 */
using System;
using System.Linq;
using Configuration.SecurityForExchange.AttachmentFiltering;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA951
{
    public class AttachmentFilteringRulesUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;
        /// <summary>
        /// Used only in MapToAttachmentFilteringRule2 to obtain each new rule object.
        /// </summary>
        private readonly IObjectCreator _objectCreator;

        public AttachmentFilteringRulesUpgrader(
            SubsetUpgraderTools upgraderTools,
            IObjectCreator objectCreator)
        {
            _upgraderTools = upgraderTools;
            _objectCreator = objectCreator;
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary<IAttachmentFilteringSettings3, IAttachmentFilteringSettings4>(
                (source, target) =>
                    {
                        target.IsAttachmentFilteringEnabled = source.IsAttachmentFilteringEnabled;
                        // Select maps each source rule in turn, so the mapped sequence has the
                        // same count and order as the old rules. ReplaceContentWithRange works on
                        // the target's existing Rules collection instead of assigning a new one.
                        target.Rules.ReplaceContentWithRange(source.Rules.Select(MapToAttachmentFilteringRule2));
                    }, configurationUpgrader);
        }

        public Type[] DestinationSubsets
        {
            // Names the one subset type this upgrader produces, and a new array is built on each
            // access.
            get { return new[] { typeof(IAttachmentFilteringSettings4) }; }
        }

        /// <summary>
        /// Builds one new rule from one old rule by assigning nineteen properties. Members such as
        /// Recipients, Senders and FileMasks are assigned directly from the old rule and are not
        /// refilled element by element.
        /// </summary>
        private IAttachmentFilteringRule2 MapToAttachmentFilteringRule2(IAttachmentFilteringRule rule)
        {
            // The new rule comes from IObjectCreator and not from the source, so any member the
            // mapping does not set keeps whatever value CreateObject gives it.
            var attachmentFilteringRuleWithUnlimitedAttributes = _objectCreator.CreateObject<IAttachmentFilteringRule2>();
            attachmentFilteringRuleWithUnlimitedAttributes.RuleId = rule.RuleId;
            attachmentFilteringRuleWithUnlimitedAttributes.IsRuleEnabled = rule.IsRuleEnabled;
            attachmentFilteringRuleWithUnlimitedAttributes.RuleName = rule.RuleName;
            attachmentFilteringRuleWithUnlimitedAttributes.FilteringAction = rule.FilteringAction;
            attachmentFilteringRuleWithUnlimitedAttributes.DoSaveOriginalCopyToBackup = rule.DoSaveOriginalCopyToBackup;
            attachmentFilteringRuleWithUnlimitedAttributes.DoAddSubjectPrefix = rule.DoAddSubjectPrefix;
            attachmentFilteringRuleWithUnlimitedAttributes.SubjectPrefix = rule.SubjectPrefix;
            attachmentFilteringRuleWithUnlimitedAttributes.AddSpamConfidenceLevelHeader = rule.AddSpamConfidenceLevelHeader;
            attachmentFilteringRuleWithUnlimitedAttributes.Recipients = rule.Recipients;
            attachmentFilteringRuleWithUnlimitedAttributes.Senders = rule.Senders;
            attachmentFilteringRuleWithUnlimitedAttributes.DetectDocumentsWithMacros = rule.DetectDocumentsWithMacros;
            attachmentFilteringRuleWithUnlimitedAttributes.BySize = rule.BySize;
            attachmentFilteringRuleWithUnlimitedAttributes.FormatIds = rule.FormatIds;
            attachmentFilteringRuleWithUnlimitedAttributes.FileMasks = rule.FileMasks;
            attachmentFilteringRuleWithUnlimitedAttributes.ExcludedFileMasks = rule.ExcludedFileMasks;
            attachmentFilteringRuleWithUnlimitedAttributes.ExcludedRecipients = rule.ExcludedRecipients;
            attachmentFilteringRuleWithUnlimitedAttributes.ExcludedSenders = rule.ExcludedSenders;
            attachmentFilteringRuleWithUnlimitedAttributes.DetectPasswordProtected = rule.DetectPasswordProtected;
            attachmentFilteringRuleWithUnlimitedAttributes.ExcludedFormatIds = rule.ExcludedFormatIds;
            return attachmentFilteringRuleWithUnlimitedAttributes;
        }
    }
}
