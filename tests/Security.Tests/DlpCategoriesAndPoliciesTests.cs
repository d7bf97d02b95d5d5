using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The DLP categories and policies tree: the list updater that merges freshly loaded categories into the shown ones,
    /// and the policy items with their captions, modes and notification recipients.
    /// </summary>
    public sealed class DlpCategoriesAndPoliciesTests
    {
        [Fact]
        public void UpdaterKeepsShownItemsByIdRemovesTheGoneAndAddsTheNew()
        {
            var cards = new Category("Cards");
            var passports = new Category("Passports");
            var keptPolicy = new Policy("Block cards", cards.Id);
            var gonePolicy = new Policy("Old", cards.Id);
            var kept = CreateItem(cards, keptPolicy, gonePolicy);
            var shown = new List<DlpCategoryItemViewModelBase> { kept, CreateItem(passports) };
            var keptPolicyItem = kept.DlpPolicies.First();

            var renamedCards = new Category("Credit cards") { Id = cards.Id };
            var renamedPolicy = new Policy("Block credit cards", cards.Id) { Id = keptPolicy.Id, Enabled = false };
            var newPolicy = new Policy("New", cards.Id);
            var added = CreateItem(new Category("Keywords"));
            new DlpCategoryViewModelListUpdater().UpdateCategories(shown,
                new List<DlpCategoryItemViewModelBase> { CreateItem(renamedCards, renamedPolicy, newPolicy), added });

            Assert.Equal(new[] { kept, added }, shown);
            Assert.Equal("Credit cards", kept.CategoryCaption);
            Assert.Same(keptPolicyItem, kept.DlpPolicies.First());
            Assert.Equal(new[] { keptPolicy.Id, newPolicy.Id }, kept.DlpPolicies.Select(policy => policy.PolicyId));
            Assert.Equal("Block credit cards", keptPolicyItem.PolicyName);
            Assert.Equal(PolicyWorkingType.Disabled, keptPolicyItem.PolicyWorkingType);
        }

        [Theory]
        [InlineData(true, true, PolicyWorkingType.Block, "Policy Cards")]
        [InlineData(true, false, PolicyWorkingType.DetectOnly, "Policy Cards")]
        [InlineData(false, true, PolicyWorkingType.Disabled, "Policy Cards (disabled)")]
        public void PolicyModeAndCaptionFollowEnabledBeforeBlocking(bool enabled, bool blockObjects, PolicyWorkingType mode, string caption)
        {
            var item = CreatePolicyItem(new Policy("Cards", Guid.NewGuid()) { Enabled = enabled, BlockObjects = blockObjects });

            Assert.Equal(mode, item.PolicyWorkingType);
            Assert.Equal(caption, item.PolicyCaption);
        }

        [Fact]
        public void PolicyNotifiesTheChosenRecipientsOnlyWhileNotificationsAreOn()
        {
            var policy = new Policy("Cards", Guid.NewGuid())
            {
                SendNotification = true,
                SendToViolator = true,
                SendToManager = true,
                SendToAdditionalEmailAddresses = true,
                AdditionalEmailAddresses = "audit@example.com"
            };

            Assert.Equal(new[] { "Violator", "Manager", "audit@example.com" }, CreatePolicyItem(policy).NotificationReceivers);

            policy.SendNotification = false;

            Assert.Empty(CreatePolicyItem(policy).NotificationReceivers);
        }

        private static DlpCategoryItemViewModelBase CreateItem(IDlpCategory category, params IDlpPolicy[] policies)
        {
            return new CategoryItem(category, policies.Select(CreatePolicyItem));
        }

        private static DlpPolicyItemViewModel CreatePolicyItem(IDlpPolicy policy)
        {
            return new DlpPolicyItemViewModel(policy, null, new Strings(), null, null, CultureInfo.InvariantCulture);
        }

        private sealed class CategoryItem : DlpCategoryItemViewModelBase
        {
            public CategoryItem(IDlpCategory category, IEnumerable<DlpPolicyItemViewModel> policies)
                : base(category, policies,
                    new DlpCategoryItemViewModelArguments(null, null, new Strings(), CultureInfo.InvariantCulture, null, null, null, null,
                        CultureInfo.InvariantCulture, null, null),
                    new VendorCategoryCaptionProvider())
            {
            }

            public override void Edit()
            {
            }

            protected override void RemoveInternal()
            {
            }
        }

        private sealed class Category : IDlpCategory
        {
            public Category(string name)
            {
                Name = name;
                Id = Guid.NewGuid();
            }

            public Guid Id { get; set; }
            public string Name { get; set; }
        }

        private sealed class Policy : IDlpPolicy
        {
            public Policy(string name, Guid categoryId)
            {
                Name = name;
                CategoryId = categoryId;
                Id = Guid.NewGuid();
                Enabled = true;
            }

            public Guid Id { get; set; }
            public string Name { get; set; }
            public string RegulationReferenceText { get; set; }
            public Guid CategoryId { get; set; }
            public bool BlockObjects { get; set; }
            public bool Enabled { get; set; }
            public DlpIncidentSeverity Severity { get; set; }
            public bool AttachObjectToIncident { get; set; }
            public bool WriteToEventLogOnIncidentCreated { get; set; }
            public bool SendNotification { get; set; }
            public bool SendToSecurityOfficer { get; set; }
            public bool SendToViolator { get; set; }
            public bool SendToManager { get; set; }
            public bool SendToAdditionalEmailAddresses { get; set; }
            public string AdditionalEmailAddresses { get; set; }
        }

        private sealed class Strings : IResourceProvider
        {
            public string GetString(string name)
            {
                switch (name)
                {
                    case "DlpCategoriesAndPolicies_Policy": return "Policy {0}";
                    case "DlpPolicyDescription_PolicyIsDisabled": return "disabled";
                    case "DlpPolicy_NotificationReceivers_Violator": return "Violator";
                    case "DlpPolicy_NotificationReceivers_Manager": return "Manager";
                    default: return name;
                }
            }
        }
    }
}
