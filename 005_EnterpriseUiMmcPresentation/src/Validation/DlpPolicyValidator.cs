/*
 * Checks a DLP policy's name, regulation reference text and additional notification recipients,
 * and each method returns a ValidationResult. Name checks come from an iterator and are collected
 * into one result, so several errors can be reported together. Duplicate detection reads the
 * current policy list through the injected delegate on each call. The recipient check is delegated
 * to a new AdditionalEmailRecipientsValidator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Common.Bootstrapping.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
	public sealed class DlpPolicyValidator
	{
		[EventLogAspect(EntryWriteMode = EntryWriteMode.ExitOnly)]
		public DlpPolicyValidator(Func<IEnumerable<IDlpPolicy>> getDlpPolicies, IResourceProvider resourceProvider)
		{
			_getDlpPolicies = getDlpPolicies;
			_resourceProvider = resourceProvider;
		}

		[EventLogAspect(EntryWriteMode = EntryWriteMode.ExitOnly)]
		public ValidationResult ValidatePolicyName(IDlpPolicy dlpPolicy)
		{
			// ToArray runs every name check at once, so the result can carry several messages, for
			// example for a name that is too long and also duplicated.
			return new ValidationResult(GetErrorMessages(dlpPolicy).ToArray());
		}

		[EventLogAspect(EntryWriteMode = EntryWriteMode.ExitOnly)]
		public ValidationResult ValidateRegulationReferenceText(IDlpPolicy dlpPolicy)
		{
			// The limit is inclusive: a 500-character text passes, and 501 characters fail.
			var isValid = dlpPolicy.RegulationReferenceText.Length
			              <= MaxRegulationReferenceTextLength;

			return
				isValid
					? ValidationResult.Valid
					: new ValidationResult(
						_resourceProvider.GetString_DlpPolicy_RegulationReferenceTextIsTooLong(
							MaxRegulationReferenceTextLength.ToString(CultureInfo.InvariantCulture)));
		}

		[EventLogAspect(EntryWriteMode = EntryWriteMode.ExitOnly)]
		public ValidationResult ValidateAdditionalNotificationRecipients(
			IDlpNotificationSettings notificationSettings)
		{
			// A new validator is built on each call from the same resource provider; none is kept
			// between calls.
			return
				new AdditionalEmailRecipientsValidator(_resourceProvider).Validate(notificationSettings);
		}

		private IEnumerable<string> GetErrorMessages(IDlpPolicy dlpPolicy)
		{
			if (dlpPolicy.Name.IsNullOrWhiteSpace())
			{
				yield return _resourceProvider.GetString_DlpPolicy_NameEmpty();
			}

			if (dlpPolicy.Name.Length > MaxPolicyNameLength)
			{
				yield return
					_resourceProvider.GetString_DlpPolicy_PolicyNameIsTooLong(
						MaxPolicyNameLength.ToString(CultureInfo.InvariantCulture));
			}

			// The policy list is fetched anew on every validation, and the policy being checked is
			// not counted against itself because the pair test requires different Ids.
			if (
                _getDlpPolicies().Any(policy => AreDifferentPoliciesWithSameName(policy, dlpPolicy))
                )
			{
				yield return _resourceProvider.GetString_DlpPolicy_NameAlreadyExists();
			}
		}

		/// <summary>
		/// True only when the Ids differ, the CategoryIds match and the names match after
		/// NormalizeWhiteSpaces; an equal name in another category is not a duplicate.
		/// </summary>
		private static bool AreDifferentPoliciesWithSameName(IDlpPolicy policy1, IDlpPolicy policy2)
		{
			var policiesHasEqualIds = policy1.Id == policy2.Id;
			var policiesHasEqualCategoryIds = policy1.CategoryId == policy2.CategoryId;
			var policiesHasEqualNames = policy1.Name.NormalizeWhiteSpaces() == policy2.Name.NormalizeWhiteSpaces();

			return
				!policiesHasEqualIds
				&& policiesHasEqualCategoryIds
				&& policiesHasEqualNames;
		}

		/// <summary>
		/// Both limits are inclusive: a 100-character name passes, while 101 characters add a
		/// message whose limit is formatted with the invariant culture.
		/// </summary>
		private const int MaxPolicyNameLength = 100;
		private const int MaxRegulationReferenceTextLength = 500;

		private readonly Func<IEnumerable<IDlpPolicy>> _getDlpPolicies;
		private readonly IResourceProvider _resourceProvider;
	}
}
