/*
 * Builds the rule list of the newer attachment filtering subset from several earlier-version
 * subsets. UpgradeSubset hands the old attachment filtering, antivirus general, antivirus action
 * and subject prefix settings to a lambda. The lambda sets the global enable flag and appends up
 * to two rules: one carrying the old attachment filtering criteria and one for password-protected
 * files derived from antivirus settings. Each rule's exclusion lists are read from further
 * previous-version subsets, and every list copy goes through ReplaceListValuesIfNeeded, which
 * replaces content and enables the list only when the source list is switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Configuration.SecurityForExchange.AttachmentFiltering;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Miscellaneous;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders.RENVILIA95
{
    public class AttachmentFilteringRulesUpgrader : ISubsetUpgrader
    {
		private readonly SubsetUpgraderTools _upgraderTools;
	    private readonly IObjectCreator _objectCreator;
	    private readonly IResourceProvider _resourceProvider;
        public AttachmentFilteringRulesUpgrader(SubsetUpgraderTools upgraderTools, IObjectCreator objectCreator, IResourceProvider resourceProvider)
        {
            _upgraderTools = upgraderTools;
            _objectCreator = objectCreator;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Only IAttachmentFilteringSettings3 is produced; the five type arguments below are four
        /// sources followed by this target.
        /// </summary>
        public Type[] DestinationSubsets => new[] { typeof(IAttachmentFilteringSettings3) };

	    public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
		{
            _upgraderTools.UpgradeSubsetFromSeveralSourcesIfNecessary<
                    IAttachmentFilteringSettings2,
                    ITransportAntivirusGeneralSettings,
                    ITransportAntivirusActionSettings,
                    ITransportAntivirusActionSubjectPrefixSubset2,
                    IAttachmentFilteringSettings3>(
                (attachmentFilteringSettings, antivirusGeneralSettings, antivirusActionSettings, antivirusActionSubjectPrefixSettings, target) =>
                    {
                        // Filtering stays on in the new subset if either old attachment filtering
                        // was on or a password-protected rule is about to be added, so that rule
                        // is not left under a disabled feature.
                        target.IsAttachmentFilteringEnabled = attachmentFilteringSettings.IsAttachmentFilteringEnabled || IsPasswordProtectedFilteringEnabled(antivirusGeneralSettings, antivirusActionSettings, antivirusActionSubjectPrefixSettings);
                        // The attachment rule is appended before the password-protected rule, so
                        // when both apply they appear in Rules in that order.
                        AddAttachmentFilteringRule(configurationUpgrader, attachmentFilteringSettings, target);
                        AddPasswordProtectedRule(configurationUpgrader, antivirusGeneralSettings, antivirusActionSettings, antivirusActionSubjectPrefixSettings, target);
                    },
                configurationUpgrader,
                _objectCreator);
	    }

	    /// <summary>
	    /// True only when antivirus protection is on and the old settings acted on protected files,
	    /// either with a restricted action other than NoAction or with a subject prefix. Example:
	    /// protection on, action NoAction and prefix on gives true.
	    /// </summary>
	    private static bool IsPasswordProtectedFilteringEnabled(IAntivirusGeneralSettings antivirusGeneralSettings, ITransportAntivirusActionSettings antivirusActionSettings, ITransportAntivirusActionSubjectPrefixSubset2 antivirusActionSubjectPrefixSettings)
	    {
	        return antivirusGeneralSettings.ProtectionEnabled &&
	               (antivirusActionSettings.Protected != Enterprise.Configuration.Subsets.Antivirus.AntivirusRestrictedAction.NoAction ||
	                antivirusActionSubjectPrefixSettings.Protected.AddSubjectPrefix);
        }

	    private void AddAttachmentFilteringRule(ConfigurationUpgrader configurationUpgrader, IAttachmentFilteringSettings2 source, IAttachmentFilteringSettings3 target)
	    {
	        // No rule is made when old filtering was off, or when none of the four criteria (size,
	        // macros, format, name) was enabled, since there would be no criterion to carry over.
	        if (!source.IsAttachmentFilteringEnabled ||
	            (!source.IsFilteringBySizeEnabled && !source.IsFilteringByDocumentsWithMacrosEnabled &&
	             !source.IsFilteringByFormatEnabled && !source.IsFilteringByNameEnabled))
	        {
                return;
            }

	        // The three fill steps touch separate properties of this fresh rule. Only the
	        // exclusion step reads other previous-version subsets, through the upgrader.
	        var rule = _objectCreator.CreateObject<IAttachmentFilteringRule>();

            FillAttachmentFilteringRuleCommonProperties(rule, source);
            FillAttachmentFilteringRuleFilteringProperties(rule, source);

            FillAttachmentFilteringRuleExclusionProperties(configurationUpgrader, rule);

            target.Rules.Add(rule);
	    }

	    private void AddPasswordProtectedRule(
	        ConfigurationUpgrader configurationUpgrader,
	        IAntivirusGeneralSettings antivirusGeneralSettings,
	        ITransportAntivirusActionSettings antivirusActionSettings,
	        ITransportAntivirusActionSubjectPrefixSubset2 antivirusActionSubjectPrefixSettings,
	        IAttachmentFilteringSettings3 target)
	    {
            if (!IsPasswordProtectedFilteringEnabled(antivirusGeneralSettings, antivirusActionSettings, antivirusActionSubjectPrefixSettings))
            {
                return;
            }

            var rule = _objectCreator.CreateObject<IAttachmentFilteringRule>();

	        rule.RuleId = Guid.NewGuid();
	        rule.IsRuleEnabled = true;
            rule.RuleName = _resourceProvider.GetString_AttachmentFiltering_DefaultProtectedFilesRuleNameAfterUpgrade();

	        // Reaching here with NoAction means only the subject prefix was on, so the rule maps
	        // to Skip; any other old action becomes Delete. Example: action NoAction with prefix
	        // on gives Skip with DoAddSubjectPrefix true.
	        rule.FilteringAction = antivirusActionSettings.Protected == Enterprise.Configuration.Subsets.Antivirus.AntivirusRestrictedAction.NoAction
	            ? AttachmentFilteringAction.Skip
	            : AttachmentFilteringAction.Delete;
            rule.DoSaveOriginalCopyToBackup = antivirusActionSettings.SaveOriginalCopyToBackup;
            rule.DoAddSubjectPrefix = antivirusActionSubjectPrefixSettings.Protected.AddSubjectPrefix;
            rule.SubjectPrefix = antivirusActionSubjectPrefixSettings.Protected.SubjectPrefix;
            rule.DetectPasswordProtected = true;

            // This rule's exclusions come from the antivirus exclusion subset, not from the
            // attachment filtering whitelists. Its file masks are flattened to their Item strings,
            // and its excluded e-mail addresses become excluded recipients.
            ReplaceListValuesFromAnotherSubset<IAntivirusExclusionSettings3, string, IFileMask>(
                configurationUpgrader,
	            rule.ExcludedFileMasks,
	            subset => subset.ExcludedFileMasks,
	            mask => mask.Item);
	        ReplaceListValuesFromAnotherSubset<IAntivirusExclusionSettings3, IScanExcludedItem, IScanExcludedItem>(
                configurationUpgrader,
	            rule.ExcludedRecipients,
	            subset => subset.ExcludedEmailAddresses,
	            value => value);
	        rule.Senders.Enabled = true;
	        rule.Recipients.Enabled = true;

	        target.Rules.Add(rule);
        }

        private void FillAttachmentFilteringRuleCommonProperties(IAttachmentFilteringRule rule, IAttachmentFilteringSettings2 source)
        {
            rule.RuleId = Guid.NewGuid();
            rule.IsRuleEnabled = true;
            rule.RuleName = _resourceProvider.GetString_AttachmentFiltering_DefaultAttachmentFilteringRuleNameAfterUpgrade();

            rule.FilteringAction = source.FilteringAction;
            rule.DoSaveOriginalCopyToBackup = source.DoSaveOriginalCopyToBackup;
            rule.DoAddSubjectPrefix = source.DoAddSubjectPrefix;
            rule.SubjectPrefix = source.SubjectPrefix;
            rule.Recipients.Enabled = true;
            rule.Senders.Enabled = true;
        }

        private void FillAttachmentFilteringRuleFilteringProperties(IAttachmentFilteringRule rule, IAttachmentFilteringSettings2 source)
        {
            rule.DetectDocumentsWithMacros = source.IsFilteringByDocumentsWithMacrosEnabled;
            rule.BySize.IsFilteringBySizeEnabled = source.IsFilteringBySizeEnabled;
            // The size limit is copied only when size filtering was on; otherwise the rule keeps
            // the limit it was created with.
            if (source.IsFilteringBySizeEnabled)
            {
                rule.BySize.MaximumSizeInBytes = source.MaximumSizeInBytes;
            }
            // Format ids and name patterns are copied, and their lists enabled, only when the
            // matching old criterion was on. Name patterns become the rule's FileMasks.
            ReplaceListValuesIfNeeded(source.IsFilteringByFormatEnabled, rule.FormatIds, source.FormatIds.List, value => value);
            ReplaceListValuesIfNeeded(source.IsFilteringByNameEnabled, rule.FileMasks, source.NamePatterns.List, value => value);
        }

        /// <summary>
        /// Each of these three subsets is itself an entity list, so the shorter overload reads it
        /// directly, and its own Enabled flag decides whether its values replace the rule's list.
        /// </summary>
        private void FillAttachmentFilteringRuleExclusionProperties(ConfigurationUpgrader configurationUpgrader, IAttachmentFilteringRule rule)
        {
            ReplaceListValuesFromAnotherSubset<IAttachmentFilteringExcludedFileMasksSettings, string, IFileMask>(
                configurationUpgrader,
                rule.ExcludedFileMasks,
                mask => mask.Item);
            ReplaceListValuesFromAnotherSubset<IAttachmentFilteringRecipientWhiteListSettings, IScanExcludedItem, IScanExcludedItem>(
                configurationUpgrader,
                rule.ExcludedRecipients,
                value => value);
            ReplaceListValuesFromAnotherSubset<IAttachmentFilteringSenderWhiteListSettings, IScanExcludedItem, IScanExcludedItem>(
                configurationUpgrader,
                rule.ExcludedSenders,
                value => value);
        }

        /// <summary>
        /// When isNeeded is false, the target list and its Enabled flag are left untouched. When it
        /// is true, the content is replaced with the mapped values, not merged with them.
        /// </summary>
        private static void ReplaceListValuesIfNeeded<TRuleValue, T>(bool isNeeded, IEntityListSettings<TRuleValue> objectToUpdate, IEnumerable<T> values, Func<T, TRuleValue> getValueForRule)
	    {
	        if (isNeeded)
	        {
	            objectToUpdate.List.ReplaceContentWithRange(values.Select(getValueForRule));
                objectToUpdate.Enabled = true;
	        }
        }

        /// <summary>
        /// Shortcut for subsets that are themselves IEntityListSettings&lt;T&gt;: the subset serves
        /// as its own list.
        /// </summary>
        private void ReplaceListValuesFromAnotherSubset<TSubset, TRuleValue, T>(ConfigurationUpgrader configurationUpgrader, IEntityListSettings<TRuleValue> objectToUpdate, Func<T, TRuleValue> getRuleValue)
            where TSubset: IEntityListSettings<T>
        {
            ReplaceListValuesFromAnotherSubset<TSubset, TRuleValue, T>(configurationUpgrader, objectToUpdate, subset => subset, getRuleValue);
        }

	    /// <summary>
	    /// valuesGetter picks the list inside the loaded subset, and that list's Enabled flag is
	    /// what ReplaceListValuesIfNeeded checks, so a disabled old list leaves the rule's list as
	    /// created.
	    /// </summary>
	    private static void ReplaceListValuesFromAnotherSubset<TSubset, TRuleValue, T>(ConfigurationUpgrader configurationUpgrader, IEntityListSettings<TRuleValue> objectToUpdate, Func<TSubset, IEntityListSettings<T>> valuesGetter, Func<T, TRuleValue> getRuleValue)
	    {
	        configurationUpgrader.LoadPreviousVersionSubsetAndProcessIfExists<TSubset>(subset =>
	        {
	            var valuesToApply = valuesGetter(subset);
	            ReplaceListValuesIfNeeded(valuesToApply.Enabled, objectToUpdate, valuesToApply.List, getRuleValue);
	        });
	    }
    }
}
