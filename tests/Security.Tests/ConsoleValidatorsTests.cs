/*
 * Tests the console's input validators one rule at a time, each at its edge values. The cases
 * cover equal and one-tick-apart dates, blank and filled recipient lists, empty and single
 * selections, names and texts one character inside and outside their limits, and serialized sizes
 * either side of the Active Directory limit. Subsets come from the type manager through its
 * object-creator interface. Messages come from the default resource provider and are compared word
 * for word. A serializer that turns a number into that many characters lets plain integers drive
 * the size check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Ui.Mmc.Presentation.Validation;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The console's checks of what the user enters: report periods, additional recipients, category and policy
    /// filters, DLP policies and the size of subsets stored in Active Directory.
    /// </summary>
    public sealed class ConsoleValidatorsTests
    {
        private readonly IObjectCreator _objectCreator = new SubsetTypeManager();
        /// <summary>
        /// The messages below are compared as exact text, so they depend on the default resources'
        /// wording.
        /// </summary>
        private readonly IResourceProvider _resources = ResourceProvider.Default;

        [Fact]
        public void AReportPeriodMayEndWhenItStartsButNotBefore()
        {
            var validator = new ReportPeriodValidator(_resources);
            var start = new DateTime(2024, 3, 1, 9, 0, 0);

            // An equal start and end are valid, but an end one tick before the start already
            // fails, so the rule is that the start is not later than the end.
            Assert.True(validator.Validate(new ReportPeriodValidator.ReportPeriod(start, start)).IsValid);
            Assert.True(validator.Validate(new ReportPeriodValidator.ReportPeriod(start, start.AddDays(7))).IsValid);
            Assert.Equal(new[] { "The start of the report period cannot be later than its end." },
                validator.Validate(new ReportPeriodValidator.ReportPeriod(start, start.AddTicks(-1))).ErrorMessages);
        }

        [Fact]
        public void AdditionalRecipientsAreRequiredOnlyWhileSendingToThemIsOn()
        {
            var validator = new AdditionalEmailRecipientsValidator(_resources);
            var settings = _objectCreator.CreateObject<IAdditionalEmailAddressesSettings>();

            settings.SendToAdditionalEmailAddresses = false;
            // A single space passes while sending is off, so the addresses are checked only once
            // the switch is on.
            settings.AdditionalEmailAddresses = " ";
            Assert.True(validator.Validate(settings).IsValid);

            settings.SendToAdditionalEmailAddresses = true;
            // With the switch on, the blank value fails and one address makes the settings valid
            // again.
            Assert.Equal(new[] { "Specify at least one additional recipient address." }, validator.Validate(settings).ErrorMessages);
            settings.AdditionalEmailAddresses = "officer@example.com";
            Assert.True(validator.Validate(settings).IsValid);
        }

        [Fact]
        public void ASpecificCategoryAndPolicyFilterNeedsOneCategoryOrPolicy()
        {
            // This validator takes its message as an argument instead of reading it from
            // resources.
            var validator = new DlpCategoriesAndPoliciesFilterValidator("Select a category or a policy.");
            var filter = _objectCreator.CreateObject<IDlpCategoriesAndPoliciesFilter>();

            filter.FiltrationMode = CategoriesAndPoliciesFiltrationMode.All;
            Assert.True(validator.Validate(filter).IsValid);

            filter.FiltrationMode = CategoriesAndPoliciesFiltrationMode.Specific;
            // Specific mode with both lists empty fails, and either one policy id alone or one
            // category id alone is enough.
            Assert.Equal(new[] { "Select a category or a policy." }, validator.Validate(filter).ErrorMessages);
            filter.SelectedPolicyIds.Add(Guid.NewGuid());
            Assert.True(validator.Validate(filter).IsValid);
            filter.SelectedPolicyIds.Clear();
            filter.SelectedCategoryIds.Add(Guid.NewGuid());
            Assert.True(validator.Validate(filter).IsValid);
        }

        [Fact]
        public void APolicyNameMustBeNonBlankAtMostOneHundredCharactersAndUniqueInItsCategory()
        {
            Guid category = Guid.NewGuid();
            // The stored name has two inner spaces. The cases below show that outer spaces are
            // ignored and inner runs of spaces count as one, but letter case is compared as
            // written.
            IDlpPolicy stored = Policy("Card  numbers", category);
            var policies = new List<IDlpPolicy> { stored, Policy("Passports", Guid.NewGuid()) };
            // The list is fetched through the delegate on each check, so the policy added further
            // down is seen without a new validator.
            var validator = new DlpPolicyValidator(() => policies, _resources);

            // The stored policy is not a duplicate of itself, and an equal name in another
            // category does not count either.
            Assert.True(validator.ValidatePolicyName(stored).IsValid);
            Assert.True(validator.ValidatePolicyName(Policy("Passports", category)).IsValid);
            Assert.True(validator.ValidatePolicyName(Policy("card numbers", category)).IsValid);
            // Exactly 100 characters passes and 101 fails; a name of two spaces counts as empty.
            Assert.True(validator.ValidatePolicyName(Policy(new string('x', 100), category)).IsValid);
            Assert.Equal(new[] { "A policy with this name already exists in the category." },
                validator.ValidatePolicyName(Policy(" Card numbers ", category)).ErrorMessages);
            Assert.Equal(new[] { "The policy name cannot be longer than 100 characters." },
                validator.ValidatePolicyName(Policy(new string('x', 101), category)).ErrorMessages);
            Assert.Equal(new[] { "The policy name cannot be empty." }, validator.ValidatePolicyName(Policy("  ", category)).ErrorMessages);

            policies.Add(Policy("Card numbers", category));
            // The added policy's name equals the stored one once spaces are evened out, so the
            // stored policy now reports a duplicate too.
            Assert.Equal(new[] { "A policy with this name already exists in the category." }, validator.ValidatePolicyName(stored).ErrorMessages);
        }

        [Fact]
        public void APolicyRegulationTextHasAtMostFiveHundredCharactersAndItsRecipientsFollowTheRecipientRule()
        {
            var validator = new DlpPolicyValidator(() => new IDlpPolicy[0], _resources);
            IDlpPolicy policy = Policy("Passports", Guid.NewGuid());

            policy.RegulationReferenceText = new string('r', 500);
            // 500 characters is the longest valid text, and 501 fails.
            Assert.True(validator.ValidateRegulationReferenceText(policy).IsValid);
            policy.RegulationReferenceText = new string('r', 501);
            Assert.Equal(new[] { "The regulation reference text cannot be longer than 500 characters." },
                validator.ValidateRegulationReferenceText(policy).ErrorMessages);

            policy.SendToAdditionalEmailAddresses = true;
            policy.AdditionalEmailAddresses = string.Empty;
            // An empty address list while sending is on fails, the same rule as the
            // additional-recipients validator.
            Assert.False(validator.ValidateAdditionalNotificationRecipients(policy).IsValid);
        }

        [Fact]
        public void ASubsetIsTooLargeForActiveDirectoryFrom484000SerializedCharacters()
        {
            // Checked on both sides of the limit: 483999 characters fits and 484000 is too large.
            var validator = new ActiveDirectoryBasedSubsetValidator(new LengthSerializer());

            Assert.False(validator.SubsetIsTooLarge(483999));
            Assert.True(validator.SubsetIsTooLarge(484000));
            // Validate returns an empty string for a subset that fits and the given message
            // unchanged for one that does not.
            Assert.Equal(string.Empty, validator.Validate(483999, "Too large."));
            Assert.Equal("Too large.", validator.Validate(484000, "Too large."));
        }

        /// <summary>
        /// Each policy gets a new id, so two policies with the same name and category are still
        /// different policies.
        /// </summary>
        private IDlpPolicy Policy(string name, Guid categoryId)
        {
            var policy = _objectCreator.CreateObject<IDlpPolicy>();
            policy.Id = Guid.NewGuid();
            policy.Name = name;
            policy.CategoryId = categoryId;
            return policy;
        }

        /// <summary>
        /// Serializes a number as that many characters.
        /// </summary>
        private sealed class LengthSerializer : IXmlSubsetSerializerProvider
        {
            public string SerializeSubset(object subset)
            {
                // The subset is the length itself, so the size validator can be fed integers
                // instead of real subsets.
                return new string('x', (int)subset);
            }

            public object DeserializeSubset(Type subsetType, string serializedSubset)
            {
                throw new NotSupportedException();
            }

            public ISubsetSerializer CreateSubsetSerializer(Type subsetType)
            {
                throw new NotSupportedException();
            }
        }
    }
}
