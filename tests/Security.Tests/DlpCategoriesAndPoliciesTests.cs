/*
 * Drives the DLP view models and service clients directly, using small classes of its own that
 * record calls, answer confirmations, act as the user in dialogs and run asynchronous operations
 * at once, so each assertion can follow a whole flow synchronously. The helpers near the end build
 * keywords categories and lists, a settings container with empty lists of every other category
 * kind, policy items and panes. Strings supplies the few captions that the assertions match and
 * returns any other key unchanged. PolicyStorage hands out the policies subset and any added
 * subset by interface and records each save, which is how the results of removing and editing are
 * read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Configuration.Validation;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using DialogResult = System.Windows.Forms.DialogResult;
using Xunit;
using static Security.Tests.DlpTestEntities;

namespace Security.Tests
{
    /// <summary>
    /// The DLP categories and policies: the keywords category dialog's keywords and names, the list updater that merges
    /// freshly loaded categories into the shown ones, the policy items with their captions, modes and notification
    /// recipients, a new policy's wizard pages, a policy edited, a policy and a category removed, and a compliance
    /// category's subcategories.
    /// </summary>
    public sealed class DlpCategoriesAndPoliciesTests
    {
        /// <summary>
        /// Creates every subset object these tests build, and clones the category that the edit
        /// cases work on.
        /// </summary>
        private readonly IObjectCreator _objectCreator = new SubsetTypeManager();
        /// <summary>
        /// ResourceProvider.Default supplies the texts compared in the error and confirmation
        /// assertions; Strings is used only where a policy caption is checked.
        /// </summary>
        private readonly IResourceProvider _resources = ResourceProvider.Default;

        [Fact]
        public void KeywordsAreALineEachWithBlankLinesDropped()
        {
            var settings = CreateKeywordsSettings(CreateKeywordsCategory("Cards"), CreateKeywordsList());

            // Four lines go in: visa, an empty line, a line of spaces and a quoted phrase; the two
            // blank lines are dropped and the quotes are kept.
            settings.Keywords = "visa" + Environment.NewLine + Environment.NewLine + "  " + Environment.NewLine + "\"master card\"";

            Assert.Equal(new[] { "visa", "\"master card\"" }, settings.Category.Keywords);
            // Reading the property back joins the kept keywords with Environment.NewLine.
            Assert.Equal("visa" + Environment.NewLine + "\"master card\"", settings.Keywords);
            // The indexer, given a property name, returns that property's validation error, and an
            // empty string when there is none.
            Assert.Equal(string.Empty, settings["Keywords"]);
        }

        [Theory]
        [InlineData(" ", 0, "Specify the keywords.")]
        [InlineData("visa", 1024, "")]
        [InlineData("visa", 1025, "A keyword line is too long: at most 1024 characters.")]
        public void KeywordsMustBeGivenAndEachLineShort(string keywords, int longLineLength, string error)
        {
            var settings = CreateKeywordsSettings(CreateKeywordsCategory("Cards"), CreateKeywordsList());

            // A length of 0 adds nothing; otherwise a second line of that many characters is
            // appended, so the rows test 1024 as allowed and 1025 as too long.
            settings.Keywords = keywords + (longLineLength == 0 ? string.Empty : Environment.NewLine + new string('k', longLineLength));

            Assert.Equal(error, settings["Keywords"]);
        }

        [Fact]
        public void KeywordsOfAllCategoriesTogetherMustFitTheStoredListWhichStaysUntouched()
        {
            var passports = CreateKeywordsCategory("Passports");
            // A single keyword of 483000 characters already fills most of the total across the
            // list.
            passports.Keywords.Add(new string('p', 483000));
            var list = CreateKeywordsList(passports);
            // Cards is not in the list, so the check has to count it together with the stored
            // categories.
            var settings = CreateKeywordsSettings(CreateKeywordsCategory("Cards"), list);

            settings.Keywords = new string('c', 999);
            // 483000 + 999 = 483999 characters, as KeywordsLengthSerializer counts them, is
            // accepted.
            Assert.Equal(string.Empty, settings["Keywords"]);

            settings.Keywords = new string('c', 1000);
            // One more character, 484000 in all, is rejected with the total length message.
            Assert.Equal("The keywords are too long: the categories' keywords may total at most 480000 characters.", settings["Keywords"]);
            // The stored list still holds only Passports, so the check measured the edited
            // category without adding it to the list.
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
            // The edit case works on a clone of Cards, not on the listed object, yet renaming it
            // to CARDS is no clash; a new category named " cards " does clash, so trimming and
            // case are ignored.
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
            // A new category is made from a fresh id, an existing one from the stored category.
            var settings = isNew ? new DlpSdfCategoryImportSettings(Guid.NewGuid()) : new DlpSdfCategoryImportSettings(existing);
            var container = CreateSettingsContainer(CreateKeywordsList());
            container.SdfCategoryList.Items.Add(existing);
            // GetTempFileName creates an empty file, so the path given exists; it is deleted in
            // finally.
            var csvFile = Path.GetTempFileName();
            try
            {
                var sdfSettings = new DlpSdfCategorySettingsViewModel(settings, _resources, null, null, null, null, container, null);
                // The New prefix keeps a new category's name clear of the existing Cards, so for
                // new categories only the CSV file decides whether OK can run.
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

            // Without a CSV path the update only sends the settings; no file is validated or
            // imported.
            client.UpdateCategory(settings, tracker);
            Assert.Equal(new[] { "settings Cards" }, manager.Calls);

            settings.CsvFilePath = Path.GetTempFileName();
            try
            {
                // Nine ASCII characters, which File.WriteAllText writes as 9 bytes of UTF-8
                // without a byte order mark.
                File.WriteAllText(settings.CsvFilePath, "4111,Visa");
                // During the import call the pending jobs are run, so the client's progress
                // polling happens while the import is still in progress.
                manager.OnImport = () => jobs.RunPending();
                client.UpdateCategory(settings, tracker);
            }
            finally
            {
                File.Delete(settings.CsvFilePath);
            }

            // Validation reads the content to its end, at position 9, yet the import starts from
            // 0, so the import gets the content from its start; the single state entry is the poll
            // run during the import.
            Assert.Equal(new[] { "settings Cards", "validate 9 bytes", "import from 0", "state" }, manager.Calls);
            // The stage caption reported by GetOperationState was copied to the tracker.
            Assert.Equal("Importing", tracker.Caption);
            // No job is left pending once the import returns, so the polling stops with it.
            Assert.Empty(jobs.Pending);

            client.RemoveCategory(settings.CategoryId);
            // Skip(4) passes over the four earlier calls; removing the category also deletes its
            // dependencies, after the removal.
            Assert.Equal(new[] { "remove", "dependencies" }, manager.Calls.Skip(4));
        }

        [Fact]
        public void FingerprintDocumentsAreCountedOnceEachAndTheImportKeptOnlyWhenOneIsTaken()
        {
            var manager = new FingerprintManager();
            var client = new TemplateFingerprintCategoryManagerClient(manager, manager, _resources);
            // A folder with a unique name for each run, deleted with everything in it in finally.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                var letter = Path.Combine(folder, "letter.docx");
                var locked = Path.Combine(folder, "locked.docx");
                File.WriteAllText(letter, "text");
                File.WriteAllText(locked, "text");
                var tracker = new Tracker();

                // gone.docx is never created, so it cannot be read; the manager records no feed
                // for it.
                var results = client.CreateCategory(CreateTemplateSettings(letter, locked, Path.Combine(folder, "gone.docx")), tracker);

                // One result per file, in the order given: the document read, the password
                // protected one, and the missing one.
                Assert.Equal(new[] { "Success", "PasswordProtectedError", "FileAccessError" },
                    results.Select(result => result.OperationStatus.ToString()));
                // All three files count toward the total and the work processed, failed ones
                // included.
                Assert.Equal(new[] { 3, 3 }, new[] { tracker.Total, tracker.WorkProcessed });
                // Only the readable document is fed, and since one was taken the import is
                // committed.
                Assert.Equal(new[] { "start", "feed letter.docx", "commit" }, manager.Calls);

                manager.Calls.Clear();
                client.CreateCategory(CreateTemplateSettings(locked), tracker);
                // When no document is taken the import is cancelled instead of committed.
                Assert.Equal(new[] { "start", "cancel" }, manager.Calls);

                manager.Calls.Clear();
                // With Stop already set, the client cancels right after starting, before feeding
                // any document, and throws HumanReadableException.
                Assert.Throws<HumanReadableException>(() => client.CreateCategory(CreateTemplateSettings(letter), new Tracker { Stop = true }));
                Assert.Equal(new[] { "start", "cancel" }, manager.Calls);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheUsersApplicablePoliciesAreTheStoredOnesTheTesterKeepsTitledByTheirCategories()
        {
            var cards = CreateKeywordsCategory("Cards");
            var blocking = new Policy("Block cards", cards.Id) { BlockObjects = true };
            var disabled = new Policy("Old cards", cards.Id) { Enabled = false };
            var other = new Policy("Other", cards.Id);
            // Tester rules out other, so only blocking and disabled can remain applicable.
            var applicability = new PolicyApplicability(new PoliciesApplicabilityViewModelArguments<Policy>(
                new Tester(other.Id), null, new PolicyStorage(blocking, disabled, other), CreateSettingsContainer(CreateKeywordsList(cards)),
                new SynchronousPerformer(), null, _resources, null));
            var user = Guid.NewGuid();

            // The results are read right after this call; with SynchronousPerformer the override
            // below has already run, and CheckedUser shows which user it saw.
            applicability.SetUserForPolicyCheck(user);

            // Each title is the category name, looked up in the container by the policy's
            // CategoryId, then the policy name.
            Assert.Equal(new[] { "Cards: Block cards", "Cards: Old cards" }, applicability.UserApplicablePolicies.Select(policy => policy.Title));
            // An enabled policy that blocks shows as Blocked; the disabled one shows as Disabled.
            Assert.Equal(new[] { "Blocked", "Disabled" }, applicability.UserApplicablePolicies.Select(policy => policy.Result));
            Assert.Equal(user, applicability.CheckedUser);
            Assert.False(applicability.OpenPolicyCommand.CanExecute(null));
        }

        [Fact]
        public void UpdaterKeepsShownItemsByIdRemovesTheGoneAndAddsTheNew()
        {
            var cards = new Category("Cards");
            var passports = new Category("Passports");
            var keptPolicy = new Policy("Block cards", cards.Id);
            var gonePolicy = new Policy("Old", cards.Id);
            var kept = CreateItem(cards, keptPolicy, gonePolicy);
            // Shown holds Cards with two policies, then Passports; the fresh list has no
            // Passports.
            var shown = new List<DlpCategoryItemViewModelBase> { kept, CreateItem(passports) };
            var keptPolicyItem = kept.DlpPolicies.First();

            // The same Id as Cards with a new name, so the updater must match items by Id, not by
            // caption.
            var renamedCards = new Category("Credit cards") { Id = cards.Id };
            // The same Id as the kept policy, now renamed and disabled.
            var renamedPolicy = new Policy("Block credit cards", cards.Id) { Id = keptPolicy.Id, Enabled = false };
            var newPolicy = new Policy("New", cards.Id);
            // Keywords is not shown yet, so its fresh item should be added as it is.
            var added = CreateItem(new Category("Keywords"));
            new DlpCategoryViewModelListUpdater().UpdateCategories(shown,
                new List<DlpCategoryItemViewModelBase> { CreateItem(renamedCards, renamedPolicy, newPolicy), added });

            // Passports is gone, Cards stays as the same item object and the new item follows it.
            Assert.Equal(new[] { kept, added }, shown);
            Assert.Equal("Credit cards", kept.CategoryCaption);
            // The shown policy item is kept and updated in place, the gone policy is removed and
            // the new one appended.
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
            // The mode comes from Enabled first: a disabled policy is Disabled whatever
            // BlockObjects is; otherwise BlockObjects chooses between Block and DetectOnly.
            var item = CreatePolicyItem(new Policy("Cards", Guid.NewGuid()) { Enabled = enabled, BlockObjects = blockObjects });

            Assert.Equal(mode, item.PolicyWorkingType);
            // The caption fills Policy {0} from Strings with the name, and a disabled policy gets
            // disabled added in parentheses.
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

            // The recipients are listed in a fixed order: violator, manager, then the additional
            // address text as entered.
            Assert.Equal(new[] { "Violator", "Manager", "audit@example.com" }, CreatePolicyItem(policy).NotificationReceivers);

            policy.SendNotification = false;

            // With SendNotification off the list is empty, even though every recipient flag is
            // still set.
            Assert.Empty(CreatePolicyItem(policy).NotificationReceivers);
        }

        [Fact]
        public void ANewPolicyIsEnabledAttachesObjectsAndTakesWhatTheUserSetsOnTheWizardsPages()
        {
            var cards = CreateKeywordsCategory("Cards");
            // The initializer gives the new policy its default name and settings for the chosen
            // category.
            var policy = new DlpPolicyInitializer<IDlpPolicy>(_objectCreator, _resources).InitializeNewPolicySettings(cards);
            // The validator sees only this policy, so no other policy name can clash.
            var common = new DlpPolicyCommonSettingsViewModel(policy, cards.Name, new DlpPolicyValidator(() => new[] { policy }, _resources), true, _resources);
            var actions = new DlpPolicyActionsViewModel(policy, _resources);
            var window = new Window();
            // Two wizard pages: the common settings, then the actions; the window closes the
            // wizard.
            var wizard = new NavigationWindowViewModel(new NavigationWindowViewModelArguments(window, window,
                new[] { new WizardPageDescriptor(common, () => null), new WizardPageDescriptor(actions, () => null) }, window, _resources));

            Assert.Equal("Policy for Cards", common.PolicyName);
            common.PolicyName = " ";
            // A blank name makes the common page invalid, so Next cannot run.
            Assert.False(wizard.NextCommand.CanExecute(null));
            // Spaces at both ends and runs of inner spaces are reduced, and the name is saved as
            // Block cards.
            common.PolicyName = "  Block   cards ";
            wizard.NextCommand.Execute(null);
            actions.BlockObjects = true;
            actions.SendToManager = true;
            // Next on the last page finishes the wizard and closes the window with OK.
            wizard.NextCommand.Execute(null);

            Assert.Equal(DialogResult.OK, window.Result);
            // Enabled and AttachObjectToIncident come from the new policy's defaults, and
            // SendNotification comes out true while SendToViolator stays false after only
            // SendToManager was set.
            Assert.Equal(new object[] { "Block cards", cards.Id, true, true, true, true, false },
                new object[] { policy.Name, policy.CategoryId, policy.Enabled, policy.AttachObjectToIncident, policy.BlockObjects, policy.SendNotification, policy.SendToViolator });
        }

        [Fact]
        public void AnEditedPolicyIsSavedAsTheUserLeftItAndThePaneRefreshed()
        {
            var policy = new Policy("Cards", Guid.NewGuid()) { AttachObjectToIncident = true, SendNotification = true, SendToViolator = true };
            // The storage also holds another policy of the same category, so the edited one is
            // picked from the saved subset by its Id.
            var storage = new PolicyStorage(new Policy("Passports", policy.CategoryId), policy);
            var refreshes = new List<string>();
            var dialog = new PolicyDialog(viewModel =>
            {
                var actions = (DlpPolicyActionsViewModel)viewModel;
                actions.AttachObjectToIncident = false;
                actions.SendToViolator = false;
            });

            // Editing goes through PolicyDialog, which loads the policy, lets the user change it,
            // saves it and runs the refresh.
            CreatePolicyItem(policy, CreatePolicyManager(storage, dialog, new Confirmer(), refreshes)).Edit();

            // Single also checks that exactly one subset was saved.
            var saved = ((PolicySubset)storage.Saved.Single()).Items.Single(item => item.Id == policy.Id);
            // With the violator cleared no recipient is chosen, and the saved policy has
            // notifications off as well.
            Assert.Equal(new[] { false, false, false }, new[] { saved.AttachObjectToIncident, saved.SendToViolator, saved.SendNotification });
            Assert.Equal(new[] { "refreshed" }, refreshes);
        }

        [Fact]
        public void APolicyRemovedInThePaneGoesOnlyOnceTheUserConfirmsAndItsCategoryIsSelected()
        {
            var cards = new Category("Cards");
            var blocking = new Policy("Block cards", cards.Id);
            var logging = new Policy("Log cards", cards.Id);
            var storage = new PolicyStorage(blocking, logging);
            var confirmer = new Confirmer { Answer = false };
            var refreshes = new List<string>();
            var manager = CreatePolicyManager(storage, null, confirmer, refreshes);
            var blockingItem = CreatePolicyItem(blocking, manager, cards);
            var cardsItem = new CategoryItem(cards, new[] { blockingItem });
            var pane = CreatePane(manager, null);
            // Passports comes first, so selecting Cards after the removal does not follow from
            // list order alone.
            pane.UpdateCategories(new[] { CreateItem(new Category("Passports")), cardsItem });

            // The remove command acts on the selection, so the policy item is selected before each
            // attempt.
            pane.ChangeSelectedItemsCommand.Execute(blockingItem);
            pane.RemoveSelectedItemCommand.Execute(null);
            // The first answer is No, so nothing is saved.
            Assert.Empty(storage.Saved);

            confirmer.Answer = true;
            pane.ChangeSelectedItemsCommand.Execute(blockingItem);
            pane.RemoveSelectedItemCommand.Execute(null);

            // Both attempts asked the same question, with No as the default button.
            Assert.Equal(new[] { "Remove the policy? [No]", "Remove the policy? [No]" }, confirmer.Questions);
            // The saved policies subset holds only the policy that was not removed.
            Assert.Equal(new[] { logging }, ((PolicySubset)storage.Saved.Single()).Items);
            Assert.Equal(new[] { "refreshed" }, refreshes);
            // After the removal the removed policy's category item becomes the selection.
            Assert.True(cardsItem.IsSelected);
        }

        [Fact]
        public void APolicyOpenedByIdIsEditedWhenShownAndOtherwiseTheUserIsToldItIsGone()
        {
            var cards = new Category("Cards");
            var policy = new Policy("Block cards", cards.Id);
            var opened = new List<object>();
            // No confirmer is passed, since opening a policy asks nothing.
            var manager = CreatePolicyManager(new PolicyStorage(policy), new PolicyDialog(opened.Add), null, new List<string>());
            var window = new Window();
            var pane = CreatePane(manager, window);
            pane.UpdateCategories(new[] { new CategoryItem(cards, new[] { CreatePolicyItem(policy, manager, cards) }) });

            // An id that is not shown makes the pane tell the user that the policy is gone,
            // through the window as notifier.
            pane.OpenPolicyById(Guid.NewGuid());
            pane.OpenPolicyById(policy.Id);

            Assert.Equal(new[] { "The policy was not found. It may have been removed." }, window.Messages);
            // Only the known id opened the policy dialog, with the actions view model.
            Assert.IsType<DlpPolicyActionsViewModel>(opened.Single());
        }

        [Fact]
        public void AKeywordsCategoryGoesWithItsDependenciesOnceTheUserConfirmsWhatGoesWithItAndThePaneIsRefreshed()
        {
            var cards = CreateKeywordsCategory("Cards");
            var passports = CreateKeywordsCategory("Passports");
            var list = CreateKeywordsList(cards, passports);
            var storage = new PolicyStorage(new Policy("Block cards", cards.Id), new Policy("Passports", passports.Id), new Policy("Log cards", cards.Id))
                .With(list);
            var deleter = new SdfManager();
            var confirmer = new Confirmer();
            var refreshes = new List<string>();

            CreateKeywordsItem(cards, list, storage, deleter, confirmer, null, refreshes).Remove();

            // The question's opening comes from the resources; it ends with the category and the
            // names of only its own policies, in storage order, with No as the default button.
            Assert.EndsWith(Environment.NewLine + "Category \"Cards\"" + Environment.NewLine + "Policies: Block cards, Log cards [No]", confirmer.Questions.Single());
            // The category's dependencies are deleted once the user confirms.
            Assert.Equal(new[] { "dependencies" }, deleter.Calls);
            // The saved keywords list no longer holds Cards.
            Assert.Equal(new[] { passports }, ((IDlpKeywordsCategoryListSubset)storage.Saved.Single()).Items);
            Assert.Equal(new[] { "refreshed" }, refreshes);
        }

        [Fact]
        public void AnEditedKeywordsCategoryIsAClonesSettingsAppliedToTheStoredOneAndThePaneRefreshed()
        {
            var cards = CreateKeywordsCategory("Cards");
            var list = CreateKeywordsList(CreateKeywordsCategory("Passports"), cards);
            var storage = new PolicyStorage().With(list);
            var refreshes = new List<string>();
            var dialog = new UserAtDialog<IDlpKeywordsCategory>(category =>
            {
                // The dialog gets a clone, so cancelling could leave the stored category
                // untouched.
                Assert.NotSame(cards, category);
                category.Name = "Credit cards";
                category.Keywords.Add("visa");
            });

            CreateKeywordsItem(cards, list, storage, null, null, dialog, refreshes).Edit();

            // The stored object at its original position is updated with the clone's settings and
            // saved, not replaced by the clone.
            Assert.Same(cards, ((IDlpKeywordsCategoryListSubset)storage.Saved.Single()).Items[1]);
            Assert.Equal("Credit cards", cards.Name);
            Assert.Equal(new[] { "visa" }, cards.Keywords);
            Assert.Equal(new[] { "refreshed" }, refreshes);
        }

        [Fact]
        public void AComplianceCategorysSubcategoriesShowSwitchedOffWhenDisabledAndOkClosesTheDialog()
        {
            var category = new DlpSubcategorizedComplianceCategory(Guid.NewGuid(), "PCI DSS", "Cards", "Card data");
            var numbers = new DlpComplianceCategory(Guid.NewGuid(), "Numbers", string.Empty, string.Empty);
            var holders = new DlpComplianceCategory(Guid.NewGuid(), "Holders", string.Empty, string.Empty);
            // Two subcategories, of which Holders is placed in the disabled list below.
            category.Subcategories.Add(numbers);
            category.Subcategories.Add(holders);
            var disabled = _objectCreator.CreateObject<IDlpDisabledSubcategoryListSubset>();
            disabled.Items.Add(holders.Id);
            var window = new Window();

            var viewModel = new DlpComplianceCategoryViewModel(category, disabled, "help", window, window);
            // OK closes the dialog; nothing more is asserted about what it saves.
            viewModel.OkCommand.Execute(null);

            // A subcategory shows as enabled unless its Id is in the disabled list.
            Assert.Equal(new[] { true, false }, viewModel.Subcategories.Select(subcategory => subcategory.IsEnabled));
            Assert.Equal(DialogResult.OK, window.Result);
        }

        [Fact]
        public void AVendorCategoryListsItsSubcategoriesOnOrOffByTheStoredDisabledListAtMostSevenAndCannotBeRemoved()
        {
            var container = CreateSettingsContainer(CreateKeywordsList());
            var vendor = CreateUpdateableCategory("PCI DSS");
            // Nine subcategories, Holders first.
            foreach (var name in new[] { "Holders", "A", "B", "C", "D", "E", "F", "G", "H" })
                vendor.Subcategories.Add(CreateUpdateableCategory(name));
            var vendors = _objectCreator.CreateObject<IDlpGlobalUpdateableCategoryListSubset2>();
            vendors.Items.Add(vendor);
            container.UpdateableCategoryList = vendors;
            // Holders, the first subcategory, is stored as disabled.
            container.DisabledSubcategoryList.Items.Add(vendor.Subcategories.First().Id);
            var item = new DlpVendorCategoryItemViewModel(new Category("PCI DSS") { Id = vendor.Id }, new DlpPolicyItemViewModel[0],
                new DlpCategoryItemViewModelArguments(null, null, _resources, CultureInfo.InvariantCulture, null, null, container, null,
                    CultureInfo.InvariantCulture, null, null), null, "help");
            var pane = CreatePane(null, null);

            pane.UpdateCategories(new DlpCategoryItemViewModelBase[] { item });

            // Eight subcategories are enabled; seven are named and the eighth is counted in a last
            // line.
            Assert.Equal(new[] { "A", "B", "C", "D", "E", "F", "G", "... and 1 more" }, item.IncludedSubcategories);
            Assert.Equal(new[] { "Holders" }, item.ExcludedSubcategories);
            // A vendor category cannot be removed from the pane.
            Assert.False(pane.RemoveSelectedItemCommand.CanExecute(null));
        }

        /// <summary>
        /// Settings for a new template category named Contracts, with the given files to be added.
        /// </summary>
        private static TemplateFingerprintCategoryImportSettings CreateTemplateSettings(params string[] files)
        {
            var settings = new TemplateFingerprintCategoryImportSettings(Guid.NewGuid()) { Name = "Contracts" };
            foreach (var file in files)
                settings.FilesToAdd.Add(file);
            return settings;
        }

        /// <summary>
        /// The dialog may be null when a test never edits, and the confirmer null when it never
        /// removes.
        /// </summary>
        private PolicySettingsManager<PolicySubset, Policy> CreatePolicyManager(PolicyStorage storage, ISettingsDialogPresenter dialog,
            IConfirmationRequester confirmer, List<string> refreshes)
        {
            // The manager and the editor share this refresh, so a refresh from either is recorded
            // in the same list.
            Func<Action> refresh = () => () => refreshes.Add("refreshed");
            // Both take SynchronousPerformer, so their operations and refreshes have finished when
            // Edit or a command returns.
            return new PolicySettingsManager<PolicySubset, Policy>(storage, _resources, confirmer, new SynchronousPerformer(),
                new DlpPolicyInitializer<Policy>(_objectCreator, _resources), refresh,
                new PolicyEditor<Policy, DlpPolicyActionsViewModel>(policy => new DlpPolicyActionsViewModel(policy, _resources), refresh, dialog, null,
                    _resources, string.Empty),
                null);
        }

        private DlpCategoriesAndPoliciesViewModel CreatePane(IPolicySettingsManager manager, IUserNotifier notifier)
        {
            // Only resources, the policy manager, the list updater and the notifier are given;
            // everything else is null.
            return new DlpCategoriesAndPoliciesViewModel(new DlpCategoriesAndPoliciesViewModelArguments(null, null, _resources, null, null, null,
                null, null, null, manager, new DlpCategoryViewModelListUpdater(), notifier, null, null));
        }

        private DlpKeywordsCategoryItemViewModel CreateKeywordsItem(IDlpKeywordsCategory category, IDlpKeywordsCategoryListSubset list,
            PolicyStorage storage, IDlpCategoryDependenciesDeleter deleter, IConfirmationRequester confirmer,
            IEntityRequester<IDlpKeywordsCategory> dialog, List<string> refreshes)
        {
            // The confirmation text reads the category from this container and the policy names
            // from storage.
            var container = CreateSettingsContainer(list);
            var subsetTypeManager = new SubsetTypeManager();
            // The editor saves through storage and deletes dependencies through deleter; the
            // dialog acts as the user when the item is edited.
            var arguments = new DlpEditableCategoryItemViewModelArguments<IDlpKeywordsCategory>(
                new DlpEditableCategorySubsetsEditor<IDlpKeywordsCategory, IDlpKeywordsCategoryListSubset>(storage, subsetTypeManager, deleter),
                confirmer, dialog, new SynchronousPerformer(), _resources, CultureInfo.InvariantCulture, () => () => refreshes.Add("refreshed"),
                new PolicyNamesConfirmationMessageProvider(container, storage, _resources), container, subsetTypeManager,
                CultureInfo.InvariantCulture, null, null);
            return new DlpKeywordsCategoryItemViewModel(category, new DlpPolicyItemViewModel[0], arguments, _resources);
        }

        private IDlpSubcategorizedUpdateableCategory CreateUpdateableCategory(string name)
        {
            // Its Id is set by hand, since vendor items and the disabled list refer to it.
            var category = _objectCreator.CreateObject<IDlpSubcategorizedUpdateableCategory>();
            category.Id = Guid.NewGuid();
            var description = _objectCreator.CreateObject<IDlpUpdateableCategoryDescription>();
            // LocaleId matches the invariant culture that the items are built with, so they find
            // this description's name.
            description.LocaleId = CultureInfo.InvariantCulture.Name;
            description.Name = name;
            description.FullDescription = name;
            category.Description.Add(description);
            return category;
        }

        private DlpKeywordsCategorySettingsViewModel CreateKeywordsSettings(IDlpKeywordsCategory category, IDlpKeywordsCategoryListSubset list)
        {
            // Uses KeywordsLengthSerializer, so the total length check counts exactly the
            // characters of the keywords.
            return new DlpKeywordsCategorySettingsViewModel(category, list, _resources, null, CreateSettingsContainer(list), new KeywordsLengthSerializer(), _objectCreator);
        }

        /// <summary>
        /// Every category list but the keywords list is created empty; tests add to them where
        /// needed.
        /// </summary>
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
            // A fresh Id for each category, so categories with the same name can still be told
            // apart by Id.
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
            // Policy items are built without a manager, so they only show captions and cannot be
            // edited.
            return new CategoryItem(category, policies.Select(policy => CreatePolicyItem(policy)));
        }

        private static DlpPolicyItemViewModel CreatePolicyItem(IDlpPolicy policy, IPolicySettingsManager manager = null, IDlpCategory category = null)
        {
            // Built with Strings, so the captions and recipient names match the texts asserted
            // above.
            return new DlpPolicyItemViewModel(policy, category, new Strings(), manager, null, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A minimal category item whose Edit and removal do nothing, for tests that only look at
        /// lists, captions and selection.
        /// </summary>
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

        /// <summary>
        /// The DLP server's SDF category manager and the category dependencies deleter, writing down what they are asked.
        /// </summary>
        private sealed class SdfManager : ISdfCategoryManager, IDlpCategoryDependenciesDeleter
        {
            /// <summary>
            /// Every call the client makes, in order.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Runs during CreateOrReImportCategory, after that call is recorded; it does nothing
            /// unless a test sets it.
            /// </summary>
            public Action OnImport = () => { };

            public Guid RegisterOperation() => Guid.NewGuid();

            public LongOperationState GetOperationState(Guid operationId)
            {
                Calls.Add("state");
                // Always reports the Importing stage with 1 of 2 units done.
                return new LongOperationState { CurrentStageCaption = "Importing", TotalWork = 2, WorkProcessed = 1 };
            }

            public void CancelOperation(Guid operationId) => Calls.Add("cancel");

            public void ValidateCsvFile(SdfCategoryOperationArguments arguments)
            {
                // Reads the content to its end, so the recorded position is the number of bytes
                // read.
                arguments.OwnedSourceContent.CopyTo(Stream.Null);
                Calls.Add("validate " + arguments.OwnedSourceContent.Position + " bytes");
            }

            public void CreateOrReImportCategory(SdfCategoryOperationArguments arguments)
            {
                // The position is recorded before OnImport runs, showing where the import starts
                // reading.
                Calls.Add("import from " + arguments.OwnedSourceContent.Position);
                OnImport();
            }

            public void UpdateCategorySettings(SdfCategorySettings settings) => Calls.Add("settings " + settings.Name);

            public void RemoveCategory(Guid categoryId) => Calls.Add("remove");

            public void DeleteDependencies(Guid categoryId) => Calls.Add("dependencies");
        }

        /// <summary>
        /// The DLP server's template fingerprint category manager, which cannot read password protected documents.
        /// </summary>
        private sealed class FingerprintManager : IFingerprintCategoryManager<TemplateFingerprintCategorySettings>, IDlpCategoryDependenciesDeleter
        {
            public readonly List<string> Calls = new List<string>();

            public Guid StartImportingNewCategory(TemplateFingerprintCategorySettings settings)
            {
                Calls.Add("start");
                return Guid.NewGuid();
            }

            /// <summary>
            /// Importing into an existing category records the same start entry.
            /// </summary>
            public Guid StartImportingExistingCategory(TemplateFingerprintCategorySettings settings) => StartImportingNewCategory(settings);

            public void FeedDocument(FeedDocumentOperationParameters parameters)
            {
                // A document whose name starts with locked fails as password protected and is not
                // recorded.
                if (parameters.FileName.StartsWith("locked"))
                    throw new FaultException<FingerprintingCategoryOperationErrorDescription>(
                        new FingerprintingCategoryOperationErrorDescription(FingerprintCategoryOperationStatus.PasswordProtectedError));
                Calls.Add("feed " + parameters.FileName);
            }

            public void RemoveDocument(Guid operationId, string fileName) => Calls.Add("remove " + fileName);

            public void CommitCategoryImport(Guid operationId) => Calls.Add("commit");

            public void CancelCategoryImport(Guid operationId) => Calls.Add("cancel");

            public void UpdateCategorySettings(TemplateFingerprintCategorySettings settings) => Calls.Add("settings");

            public void RemoveCategory(Guid categoryId) => Calls.Add("remove");

            public void DeleteDependencies(Guid categoryId) => Calls.Add("dependencies");
        }

        /// <summary>
        /// The policies applicability view model as a pane makes it: the user's applicable policies are those the tester
        /// finds applicable.
        /// </summary>
        private sealed class PolicyApplicability : PoliciesApplicabilityViewModel<Policy, PolicySubset>
        {
            public PolicyApplicability(PoliciesApplicabilityViewModelArguments<Policy> arguments)
                : base(arguments)
            {
            }

            /// <summary>
            /// Set each time the applicable policies are computed.
            /// </summary>
            public Guid CheckedUser;

            protected override IEnumerable<DlpApplicablePolicyViewModel> UpdateApplicablePolicies(IEnumerable<Policy> policiesList)
            {
                CheckedUser = SelectedUserGuid;
                // Only the policies the tester finds applicable are kept, each titled by the base
                // class; ToArray evaluates the sequence once.
                return Arguments.UiPolicyApplicabilityTester.TestPoliciesApplicability(policiesList, SelectedUserGuid)
                    .Where(result => result.IsApplicable)
                    .Select(result => new DlpApplicablePolicyViewModel(Arguments.ResourceProvider, result.Policy, GetPolicyTitle(result.Policy)))
                    .ToArray();
            }

            protected override void HandleUserSelection()
            {
                // Each user choice recomputes the applicable policies at once.
                GetApplicablePolicies();
            }
        }

        /// <summary>
        /// Finds every policy applicable but one.
        /// </summary>
        private sealed class Tester : IUiPolicyApplicabilityTester<Policy>
        {
            private readonly Guid _notApplicable;

            public Tester(Guid notApplicable)
            {
                _notApplicable = notApplicable;
            }

            public IEnumerable<UiPolicyApplicabilityTesterResult<Policy>> TestPoliciesApplicability(IEnumerable<Policy> policies, Guid userObjectGuid)
            {
                // Every policy is applicable except the one whose Id was given.
                return policies.Select(policy => new UiPolicyApplicabilityTesterResult<Policy>(policy, policy.Id != _notApplicable));
            }
        }

        private sealed class PolicySubset : IDlpPolicySubset<Policy>
        {
            public IList<Policy> Items { get; set; }
        }

        /// <summary>
        /// The DLP settings: the policies and the subsets given, each saved subset written down.
        /// </summary>
        private sealed class PolicyStorage : IConfigurationManager
        {
            /// <summary>
            /// The policies subset always comes first; With appends any other subset.
            /// </summary>
            private readonly List<object> _subsets = new List<object>();
            public readonly List<object> Saved = new List<object>();

            public PolicyStorage(params Policy[] policies)
            {
                // The policies are copied into a list, so a saved subset can hold fewer policies
                // without changing the array passed in.
                _subsets.Add(new PolicySubset { Items = policies.ToList() });
            }

            public PolicyStorage With(object subset)
            {
                _subsets.Add(subset);
                return this;
            }

            /// <summary>
            /// Returns the first subset that implements the interface asked for; First throws when
            /// none does.
            /// </summary>
            public object Load(Type subsetInterface) => _subsets.First(subsetInterface.IsInstanceOfType);

            /// <summary>
            /// Saves are only recorded; later loads still return the subsets held above.
            /// </summary>
            public void Save(object subset) => Saved.Add(subset);
        }

        /// <summary>
        /// The product's confirmation text: the category, then the names of its stored policies.
        /// </summary>
        private sealed class PolicyNamesConfirmationMessageProvider : RemoveCategoryConfirmationMessageProviderBase
        {
            private readonly PolicyStorage _storage;

            public PolicyNamesConfirmationMessageProvider(IDlpSettingsContainer settingsContainer, PolicyStorage storage, IResourceProvider resourceProvider)
                : base(settingsContainer, resourceProvider)
            {
                _storage = storage;
            }

            protected override string[] GetPoliciesNames(Guid categoryId)
            {
                // The category's stored policies, in storage order, which produces Block cards,
                // Log cards in the removal test.
                return _storage.Load<PolicySubset>().Items.Where(policy => policy.CategoryId == categoryId).Select(policy => policy.Name).ToArray();
            }
        }

        /// <summary>
        /// The user's answers to confirmations, the questions written down with their default button.
        /// </summary>
        private sealed class Confirmer : IConfirmationRequester
        {
            public readonly List<string> Questions = new List<string>();
            public bool Answer = true;

            public void RequestConfirmation(string question, Action confirmationGrantedContinuation, ConfirmationDefaultMessageBoxButton defaultButton)
            {
                // The question is recorded with its default button, whatever the answer.
                Questions.Add(question + " [" + defaultButton + "]");
                // Only a yes runs the continuation; on a no nothing further happens.
                if (Answer)
                    confirmationGrantedContinuation();
            }
        }

        /// <summary>
        /// The policy dialog: loads the policy, lets the user change its view model, and saves on OK.
        /// </summary>
        private sealed class PolicyDialog : ISettingsDialogPresenter
        {
            private readonly Action<object> _user;

            public PolicyDialog(Action<object> user)
            {
                _user = user;
            }

            public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
                IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                // Only persisted editing is used in these tests.
                throw new NotSupportedException();
            }

            public void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
                Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
                Func<Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                // The order is load, change by the user, save, then the refresh action that
                // processChanges returns.
                var data = loadData();
                _user(createViewModel(data));
                saveData(data);
                processChanges()();
            }
        }

        /// <summary>
        /// A window: how it was closed and what it told the user.
        /// </summary>
        private sealed class Window : IDialogCloser, IUserNotifier, IHelpExecuter
        {
            /// <summary>
            /// Null until the window is closed.
            /// </summary>
            public DialogResult? Result;
            public readonly List<string> Messages = new List<string>();

            public void CloseWithResult(DialogResult dialogResult) => Result = dialogResult;

            public void ShowError(string message) => Messages.Add(message);

            public void Warn(string message) => Messages.Add(message);

            public void Inform(string message) => Messages.Add(message);

            public void ExecuteHelp()
            {
            }
        }

        /// <summary>
        /// Runs an operation and then what it leaves for the UI thread, at once.
        /// </summary>
        private sealed class SynchronousPerformer : ITrackableAsyncOperationPerformer
        {
            /// <summary>
            /// The operation is given a new tracker, and the continuation it returns for the UI
            /// thread is invoked immediately.
            /// </summary>
            public void Execute(AsyncOperation operation) => operation.Operation(new Tracker())();
        }

        private sealed class Tracker : IOperationTracker
        {
            public string Caption;
            public int Total;
            public bool Stop;

            /// <summary>
            /// The values set by the code under test are kept in fields, so the assertions can read
            /// them.
            /// </summary>
            public int TotalWork { set { Total = value; } }

            public int WorkProcessed { get; set; }

            public string CurrentStageCaption { set { Caption = value; } }

            /// <summary>
            /// Once Stop is set, the operation under test is told to stop.
            /// </summary>
            public bool ShouldStop => Stop;
        }

        /// <summary>
        /// Serializes a keywords list as as many characters as its keywords hold.
        /// </summary>
        private sealed class KeywordsLengthSerializer : IXmlSubsetSerializerProvider
        {
            public string SerializeSubset(object subset)
            {
                // The serialized length is the sum of all keyword lengths, for example 483000 +
                // 999 = 483999 in the total length test.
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
                // Four keys get the captions the assertions expect; any other key comes back as
                // its own name.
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
