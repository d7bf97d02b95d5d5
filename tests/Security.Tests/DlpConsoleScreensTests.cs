using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel;
using Microsoft.ManagementConsole;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The DLP dashboard and the categories and policies screen as the snap-in composes them for a server connected
    /// from the console, against the server's stand-in (stubs/server/start.sh): each screen shows the server's data
    /// once refreshed; the test of which policies apply to a user reads the user's groups from the LDAP stand-in for
    /// Active Directory (stubs/ldap/start.sh).
    /// </summary>
    public sealed class DlpConsoleScreensTests : IDisposable
    {
        private readonly ConsoleSnapIn _console = new ConsoleSnapIn();
        private readonly ScopeNode _serverNode;
        private readonly IObjectCreator _objectCreator;

        public DlpConsoleScreensTests()
        {
            RenviliaSnapIn snapIn = _console.SnapIn;
            snapIn.ServerConnectionManager.AddConnection("localhost");
            _serverNode = snapIn.RootNode.Children.Single();
            // The snap-in's own subset types, which its subsets are serialized as.
            _objectCreator = (IObjectCreator)typeof(RenviliaSnapIn).GetField("_subsetTypeManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(snapIn);
        }

        public void Dispose()
        {
            _console.Dispose();
        }

        [Fact]
        public void TheDashboardShowsTheServersStateAndStatisticsOnceRefreshed()
        {
            ScopeNode node = _serverNode.Children.First();
            var dashboard = Assert.IsType<DlpDashboardPaneViewModel>(node.Tag);

            ConsoleSnapIn.Refresh(node);
            ConsoleSnapIn.RunUntil(() => dashboard.OpenedIncidentsByCategoryStatistics.Categories.Any());

            Assert.Equal(new[] { "License" }, dashboard.DlpSystemStateViewModel.Issues.Select(issue => issue.ErrorType.ToString()));
            Assert.Equal(OpenedHighPriorityIncidentsRatioDangerLevel.Yellow, dashboard.OpenedIncidentsStatistics.HighPriorityIncidentsRatioDangerLevel);
            Assert.Equal(new[] { "Personal data", "Financial documents" },
                dashboard.OpenedIncidentsByCategoryStatistics.Categories.Select(category => category.CategoryTitle));
            Assert.Equal(3U, dashboard.DlpStatistics.ClosedIncidentsByCategoriesStatistics.TotalClosedCount);
            Assert.Equal("5310", dashboard.DlpStatistics.TrafficStatistics.StatisticsForCurrentPeriod.ProcessedCount);
        }

        [Fact]
        public void TheCategoriesPaneShowsTheServersCategoriesOnceRefreshed()
        {
            ScopeNode node = _serverNode.Children.ElementAt(1);
            var pane = Assert.IsType<RenviliaDlpCategoriesAndPoliciesPaneViewModel>(node.Tag);
            IRenviliaDlpPolicy policy = SaveCategoryWithPolicy("Passports", blockingPolicy => blockingPolicy.BlockObjects = true);

            ConsoleSnapIn.Refresh(node);
            ConsoleSnapIn.RunUntil(() => pane.DlpCategoriesAndPoliciesViewModel.DlpCategories.Any());

            var shown = pane.DlpCategoriesAndPoliciesViewModel.DlpCategories.Single(item => item.Category.Id == policy.CategoryId);
            Assert.Equal("Block objects", shown.DlpPolicies.Single(item => item.PolicyId == policy.Id).PolicyAction);
        }

        [Fact]
        public void TheApplicabilityTestListsAGroupsPolicyForAPickedMemberOfTheGroupOnly()
        {
            var pane = Assert.IsType<RenviliaDlpCategoriesAndPoliciesPaneViewModel>(_serverNode.Children.ElementAt(1).Tag);
            // A policy whose senders are the group Finance, as the picker picks it.
            IRenviliaDlpPolicy policy = SaveCategoryWithPolicy("Invoices", groupPolicy =>
            {
                groupPolicy.SendersVerificationSettings.UserVerificationMode = DlpPolicyUserVerificationMode.Specific;
                var group = _objectCreator.CreateObject<IDlpAdObject>();
                group.ObjectGuid = new Guid("5f1e0c2a-8d3b-4c6e-9a7f-2b4d6c8e000a");
                group.IsContainer = true;
                groupPolicy.SendersVerificationSettings.AffectedObjects.List.Add(group);
            });
            var applicability = pane.PoliciesApplicabilityViewModel;
            Guid[] ApplicablePolicies(string user)
            {
                bool listed = false;
                applicability.UserApplicablePolicies.CollectionChanged += delegate { listed = true; };
                applicability.SetUserForPolicyCheck(new Guid(user));
                ConsoleSnapIn.RunUntil(() => listed);
                return applicability.UserApplicablePolicies.Select(item => item.Id).Where(id => id == policy.Id).ToArray();
            }

            // Alice Archer, in the group, and Carol Clark, who is not, as the picker picks them.
            Assert.Equal(new[] { policy.Id }, ApplicablePolicies("5f1e0c2a-8d3b-4c6e-9a7f-2b4d6c8e000b"));
            Assert.Empty(ApplicablePolicies("5f1e0c2a-8d3b-4c6e-9a7f-2b4d6c8e000d"));
        }

        [Fact]
        public void AnSdfCategoryImportedThroughTheScreenIsSelectedAtOnce()
        {
            ScopeNode node = _serverNode.Children.ElementAt(1);
            var categories = Assert.IsType<RenviliaDlpCategoriesAndPoliciesPaneViewModel>(node.Tag).DlpCategoriesAndPoliciesViewModel;
            // The server's list as the screen has read it when shown: the server's category manager saves it anew.
            ((ServerConnection)_serverNode.Tag).ConfigurationManager.Load<IDlpSdfCentralizedCategoryListSubset>();
            string csvFile = Path.Combine(_console.UserSettingsFolder, "cards.csv");
            File.WriteAllText(csvFile, "4111111111111111;John Smith\n");
            string name = "Cards " + Guid.NewGuid();
            // The user's part of the category's dialog, a form with WPF's view, which does not run under Mono.
            var arguments = (DlpCategoriesAndPoliciesViewModelArguments)typeof(DlpCategoriesAndPoliciesViewModel)
                .GetProperty("Arguments", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(categories);
            typeof(UiSdfImportPerformer).GetField("_categorySettingsRequester", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(arguments.UiSdfImportPerformer, new UserAtDialog<DlpSdfCategoryImportSettings>(settings => { settings.Name = name; settings.CsvFilePath = csvFile; settings.ColumnsDelimiter = ';'; }));

            categories.CreateSdfCategoryCommand.Execute(null);

            Assert.True(categories.DlpCategories.Single(category => category.Category.Name == name).IsSelected);
        }

        /// <summary>
        /// Saves a keywords category on the server with a policy of it, as the add-policy wizard (WPF's, which does not
        /// run under Mono) saves one, set up by the test.
        /// </summary>
        private IRenviliaDlpPolicy SaveCategoryWithPolicy(string categoryName, Action<IRenviliaDlpPolicy> setUpPolicy)
        {
            IConfigurationManager server = ((ServerConnection)_serverNode.Tag).ConfigurationManager;
            var keywordsCategories = server.Load<IDlpKeywordsCategoryListSubset>();
            var category = _objectCreator.CreateObject<IDlpKeywordsCategory>();
            category.Id = Guid.NewGuid();
            category.Name = categoryName + " " + category.Id;
            keywordsCategories.Items.Add(category);
            server.Save(keywordsCategories);
            var policies = server.Load<IDlpPolicySubset>();
            IRenviliaDlpPolicy policy = new DlpPolicyInitializer<IRenviliaDlpPolicy>(_objectCreator, new TestStrings()).InitializeNewPolicySettings(category);
            setUpPolicy(policy);
            policies.Items.Add(policy);
            server.Save(policies);
            return policy;
        }
    }
}
