using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The DLP categories and policies: the keywords category dialog's keywords and names, the list updater that merges
    /// freshly loaded categories into the shown ones, and the policy items with their captions, modes and notification
    /// recipients.
    /// </summary>
    public sealed class DlpCategoriesAndPoliciesTests
    {
        private readonly IObjectCreator _objectCreator = new SubsetTypeManager();
        private readonly IResourceProvider _resources = ResourceProvider.Default;

        [Fact]
        public void KeywordsAreALineEachWithBlankLinesDropped()
        {
            var settings = CreateKeywordsSettings(CreateKeywordsCategory("Cards"), CreateKeywordsList());

            settings.Keywords = "visa" + Environment.NewLine + Environment.NewLine + "  " + Environment.NewLine + "\"master card\"";

            Assert.Equal(new[] { "visa", "\"master card\"" }, settings.Category.Keywords);
            Assert.Equal("visa" + Environment.NewLine + "\"master card\"", settings.Keywords);
            Assert.Equal(string.Empty, settings["Keywords"]);
        }

        [Theory]
        [InlineData(" ", 0, "Specify the keywords.")]
        [InlineData("visa", 1024, "")]
        [InlineData("visa", 1025, "A keyword line is too long: at most 1024 characters.")]
        public void KeywordsMustBeGivenAndEachLineShort(string keywords, int longLineLength, string error)
        {
            var settings = CreateKeywordsSettings(CreateKeywordsCategory("Cards"), CreateKeywordsList());

            settings.Keywords = keywords + (longLineLength == 0 ? string.Empty : Environment.NewLine + new string('k', longLineLength));

            Assert.Equal(error, settings["Keywords"]);
        }

        [Fact]
        public void KeywordsOfAllCategoriesTogetherMustFitTheStoredListWhichStaysUntouched()
        {
            var passports = CreateKeywordsCategory("Passports");
            passports.Keywords.Add(new string('p', 483000));
            var list = CreateKeywordsList(passports);
            var settings = CreateKeywordsSettings(CreateKeywordsCategory("Cards"), list);

            settings.Keywords = new string('c', 999);
            Assert.Equal(string.Empty, settings["Keywords"]);

            settings.Keywords = new string('c', 1000);
            Assert.Equal("The keywords are too long: the categories' keywords may total at most 480000 characters.", settings["Keywords"]);
            Assert.Equal(new[] { passports }, list.Items);
        }

        [Theory]
        [InlineData(false, " cards ", "A category with this name already exists.")]
        [InlineData(false, "Visa", "")]
        [InlineData(true, "CARDS", "")]
        [InlineData(true, "Passports", "A category with this name already exists.")]
        [InlineData(true, "  ", "Specify the category name.")]
        public void ACategoryNameIsRequiredAndUniqueIgnoringCaseAndSpaces(bool editsCards, string name, string error)
        {
            var cards = CreateKeywordsCategory("Cards");
            var list = CreateKeywordsList(cards, CreateKeywordsCategory("Passports"));
            var settings = CreateKeywordsSettings(editsCards ? _objectCreator.CloneObject(cards) : CreateKeywordsCategory("New"), list);

            settings.Name = name;

            Assert.Equal(error, settings["Name"]);
        }
        [Theory]
        [InlineData(true, false, "Cards", false)]
        [InlineData(true, true, "Cards", true)]
        [InlineData(false, false, "Cards", true)]
        [InlineData(false, true, " ", false)]
        public void AnSdfCategoryIsSavedWithAValidNameAndANewOneOnlyWithItsCsvFile(bool isNew, bool withFile, string name, bool canSave)
        {
            var existing = _objectCreator.CreateObject<IDlpSdfCategory>();
            existing.Id = Guid.NewGuid();
            existing.Name = "Cards";
            var settings = isNew ? new DlpSdfCategoryImportSettings(Guid.NewGuid()) : new DlpSdfCategoryImportSettings(existing);
            var container = CreateSettingsContainer(CreateKeywordsList());
            container.SdfCategoryList.Items.Add(existing);
            var csvFile = Path.GetTempFileName();
            try
            {
                var sdfSettings = new DlpSdfCategorySettingsViewModel(settings, _resources, null, null, null, null, container, null);
                sdfSettings.Name = isNew ? "New " + name : name;
                sdfSettings.CsvFilePath = withFile ? csvFile : string.Empty;

                Assert.Equal(canSave, sdfSettings.OkCommand.CanExecute(null));
            }
            finally
            {
                File.Delete(csvFile);
            }
        }

        [Fact]
        public void AnSdfCategoryIsReimportedOnlyWithItsFileWhosePollingEndsWithTheImport()
        {
            var manager = new SdfManager();
            var jobs = new PendingDelayedJobs.Executer();
            var client = new SdfCategoryManagerClient(manager, manager, jobs);
            var settings = new DlpSdfCategoryImportSettings(Guid.NewGuid()) { Name = "Cards" };
            var tracker = new Tracker();

            client.UpdateCategory(settings, tracker);
            Assert.Equal(new[] { "settings Cards" }, manager.Calls);

            settings.CsvFilePath = Path.GetTempFileName();
            try
            {
                File.WriteAllText(settings.CsvFilePath, "4111,Visa");
                manager.OnImport = () => jobs.RunPending();
                client.UpdateCategory(settings, tracker);
            }
            finally
            {
                File.Delete(settings.CsvFilePath);
            }

            Assert.Equal(new[] { "settings Cards", "validate 9 bytes", "import from 0", "state" }, manager.Calls);
            Assert.Equal("Importing", tracker.Caption);
            Assert.Empty(jobs.Pending);

            client.RemoveCategory(settings.CategoryId);
            Assert.Equal(new[] { "remove", "dependencies" }, manager.Calls.Skip(4));
        }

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

        private DlpKeywordsCategorySettingsViewModel CreateKeywordsSettings(IDlpKeywordsCategory category, IDlpKeywordsCategoryListSubset list)
        {
            return new DlpKeywordsCategorySettingsViewModel(category, list, _resources, null, CreateSettingsContainer(list), new KeywordsLengthSerializer(), _objectCreator);
        }

        private DlpSettingsContainer CreateSettingsContainer(IDlpKeywordsCategoryListSubset list)
        {
            return new DlpSettingsContainer(CultureInfo.InvariantCulture)
            {
                UpdateableCategoryList = _objectCreator.CreateObject<IDlpGlobalUpdateableCategoryListSubset2>(),
                SdfCategoryList = _objectCreator.CreateObject<IDlpSdfCentralizedCategoryListSubset>(),
                QuoteFingerprintingCategoryList = _objectCreator.CreateObject<IDlpQuoteFingerprintingCentralizedCategoryListSubset>(),
                TemplateFingerprintingCategoryList = _objectCreator.CreateObject<IDlpTemplateFingerprintingCentralizedCategoryListSubset>(),
                DisabledSubcategoryList = _objectCreator.CreateObject<IDlpDisabledSubcategoryListSubset>(),
                KeywordsCategoryList = list
            };
        }

        private IDlpKeywordsCategory CreateKeywordsCategory(string name)
        {
            var category = _objectCreator.CreateObject<IDlpKeywordsCategory>();
            category.Id = Guid.NewGuid();
            category.Name = name;
            return category;
        }

        private IDlpKeywordsCategoryListSubset CreateKeywordsList(params IDlpKeywordsCategory[] categories)
        {
            var list = _objectCreator.CreateObject<IDlpKeywordsCategoryListSubset>();
            foreach (var category in categories)
                list.Items.Add(category);
            return list;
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

        /// <summary>
        /// The DLP server's SDF category manager and the category dependencies deleter, writing down what they are asked.
        /// </summary>
        private sealed class SdfManager : ISdfCategoryManager, IDlpCategoryDependenciesDeleter
        {
            public readonly List<string> Calls = new List<string>();
            public Action OnImport = () => { };

            public Guid RegisterOperation() => Guid.NewGuid();

            public LongOperationState GetOperationState(Guid operationId)
            {
                Calls.Add("state");
                return new LongOperationState { CurrentStageCaption = "Importing", TotalWork = 2, WorkProcessed = 1 };
            }

            public void CancelOperation(Guid operationId) => Calls.Add("cancel");

            public void ValidateCsvFile(SdfCategoryOperationArguments arguments)
            {
                arguments.OwnedSourceContent.CopyTo(Stream.Null);
                Calls.Add("validate " + arguments.OwnedSourceContent.Position + " bytes");
            }

            public void CreateOrReImportCategory(SdfCategoryOperationArguments arguments)
            {
                Calls.Add("import from " + arguments.OwnedSourceContent.Position);
                OnImport();
            }

            public void UpdateCategorySettings(SdfCategorySettings settings) => Calls.Add("settings " + settings.Name);

            public void RemoveCategory(Guid categoryId) => Calls.Add("remove");

            public void DeleteDependencies(Guid categoryId) => Calls.Add("dependencies");
        }

        private sealed class Tracker : IOperationTracker
        {
            public string Caption;

            public int TotalWork { set { } }

            public int WorkProcessed { get; set; }

            public string CurrentStageCaption { set { Caption = value; } }

            public bool ShouldStop => false;
        }

        /// <summary>
        /// Serializes a keywords list as as many characters as its keywords hold.
        /// </summary>
        private sealed class KeywordsLengthSerializer : IXmlSubsetSerializerProvider
        {
            public string SerializeSubset(object subset)
            {
                return new string('x', ((IDlpKeywordsCategoryListSubset)subset).Items.Sum(category => category.Keywords.Sum(keyword => keyword.Length)));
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
