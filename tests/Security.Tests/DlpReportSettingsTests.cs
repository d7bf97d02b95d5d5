/*
 * Checks the report settings view models against small doubles: Filter holds the filtration mode
 * and the selected category and policy ids, FilterValidator rejects a Specific filter with no
 * categories, and Users and Picker back the list of directory users and groups. Each test builds a
 * view model over a double, changes it as the UI would, and checks that the change reached the
 * model behind it. Categories and policies are built with helpers from DlpTestEntities, brought in
 * by the static using.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Enterprise.Common.Interop.Interfaces;
using Enterprise.Common.Ui;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.Controls;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Xunit;
using static Security.Tests.DlpTestEntities;

namespace Security.Tests
{
    /// <summary>
    /// The DLP report settings: the categories and policies that a report covers, kept in step with the
    /// report's filter as the user checks them; the directory users and groups it covers, picked by the user.
    /// </summary>
    public sealed class DlpReportSettingsTests
    {
        /// <summary>
        /// Passed to the view models as Keywords then Cards, so nodes[0] is Keywords and nodes[1]
        /// is Cards.
        /// </summary>
        private static readonly Category Keywords = new Category("Keywords");
        private static readonly Category Cards = new Category("Cards");

        [Fact]
        public void CheckingACategoryAddsItToTheFilterAndUncheckingRemovesIt()
        {
            // Cards starts selected, so only its node starts checked.
            var filter = new Filter { SelectedCategoryIds = new List<Guid> { Cards.Id } };
            var nodes = new DlpCategoriesFilterViewModel(filter, new FilterValidator(), new[] { Keywords, Cards }, "All", "Selected")
                .Categories.ToList();

            Assert.Equal(new bool?[] { false, true }, nodes.Select(node => node.IsChecked));

            // Checking Keywords appends its id after Cards rather than following the display
            // order.
            nodes[0].IsChecked = true;
            Assert.Equal(new[] { Cards.Id, Keywords.Id }, filter.SelectedCategoryIds);

            // Unchecking Cards removes its id and leaves the Keywords id in place.
            nodes[1].IsChecked = false;
            Assert.Equal(new[] { Keywords.Id }, filter.SelectedCategoryIds);
        }

        [Fact]
        public void EachCategoryListsOnlyItsOwnPoliciesAndCheckingOneAddsItToTheFilter()
        {
            // Policies are attached by category id; the orphan's random category matches neither
            // category, so it appears under none.
            var pin = new Policy("PIN codes", Cards.Id);
            var numbers = new Policy("Card numbers", Cards.Id);
            var words = new Policy("Words", Keywords.Id);
            var orphan = new Policy("Of no category", Guid.NewGuid());
            var filter = new Filter { SelectedPolicyIds = new List<Guid> { numbers.Id } };
            var nodes = new DlpCategoriesFilterViewModel(filter, new FilterValidator(), new[] { Keywords, Cards },
                new[] { pin, numbers, words, orphan }, "All", "Selected").Categories.ToList();

            // Keywords lists only Words; Cards lists its two policies in the order they were
            // passed.
            Assert.Equal(new[] { "Words" }, nodes[0].Nodes.Select(node => node.Text));
            Assert.Equal(new[] { "PIN codes", "Card numbers" }, nodes[1].Nodes.Select(node => node.Text));
            Assert.Equal(new bool?[] { false, true }, nodes[1].Nodes.Select(node => node.IsChecked));

            // nodes[0].Nodes[0] is Words, whose id is appended after the preselected Card numbers.
            nodes[0].Nodes[0].IsChecked = true;
            Assert.Equal(new[] { numbers.Id, words.Id }, filter.SelectedPolicyIds);

            // nodes[1].Nodes[1] is Card numbers, so only the Words id remains.
            nodes[1].Nodes[1].IsChecked = false;
            Assert.Equal(new[] { words.Id }, filter.SelectedPolicyIds);
        }

        [Fact]
        public void TheCategoriesShowTheFiltersFirstErrorAfterEachChange()
        {
            var filter = new Filter { FiltrationMode = CategoriesAndPoliciesFiltrationMode.Specific };
            var viewModel = new DlpCategoriesFilterViewModel(filter, new FilterValidator(), new[] { Keywords, Cards }, "All", "Selected");
            var nodes = viewModel.Categories.ToList();
            var errors = (IDataErrorInfo)viewModel;

            // The indexer shows only the first message of a failing result; "Second error" never
            // appears.
            Assert.Equal("Nothing chosen", errors["Categories"]);

            nodes[1].IsChecked = true;
            // A valid result reads as an empty string, not null.
            Assert.Equal(string.Empty, errors["Categories"]);

            nodes[1].IsChecked = false;
            Assert.Equal("Nothing chosen", errors["Categories"]);

            // The mode setter writes through to the filter and validates again, and All is valid
            // with no categories checked.
            viewModel.CategoriesAndPoliciesFiltrationMode = CategoriesAndPoliciesFiltrationMode.All;
            Assert.Equal(CategoriesAndPoliciesFiltrationMode.All, filter.FiltrationMode);
            Assert.Equal(string.Empty, errors["Categories"]);
        }

        private sealed class FilterValidator : IValidator<IDlpCategoriesAndPoliciesFilter>
        {
            public ValidationResult Validate(IDlpCategoriesAndPoliciesFilter filter)
            {
                // Valid in All mode or when at least one category is selected; otherwise a result
                // with two messages.
                return filter.FiltrationMode == CategoriesAndPoliciesFiltrationMode.All || filter.SelectedCategoryIds.Any()
                           ? ValidationResult.Valid
                           : new ValidationResult("Nothing chosen", "Second error");
            }
        }

        [Fact]
        public void PickedUsersAndGroupsAreKeptInTheReportOnceEachByGuidWithWhetherTheyHoldOthers()
        {
            IObjectCreator objectCreator = new SubsetTypeManager();
            var settings = objectCreator.CreateObject<IDlpIncidentsBasedReportSettings>();
            // Picker returns Ann twice, so the test can check that the settings keep each object
            // only once.
            var user = new ObjectSelection("Ann", "user", Guid.NewGuid());
            var group = new ObjectSelection("Sales", "group", Guid.NewGuid());
            var list = new DlpReportAdObjectsEditableListViewModel(new AdObjectsEditableListViewModelArguments(null, null, null, null, null),
                null, new Picker(user, group, user));
            list.Init();
            var users = new Users { List = new List<IDlpAdObject>() };
            list.Model = users;
            var filter = new DlpReportAdUserFilterViewModel(settings, objectCreator, list, false);
            // The pick command stays disabled while the list model's Enabled flag is false.
            Assert.False(list.PickItemsCommand.CanExecute(null));

            users.Enabled = true;
            list.PickItemsCommand.Execute(null);

            // Ann's "user" kind gives IsContainer False and the "group" kind gives True; the order
            // follows the order of picking.
            Assert.Equal(new[] { user.ObjectGuid + " False", group.ObjectGuid + " True" },
                settings.SelectedUsersAndGroups.Select(adObject => adObject.ObjectGuid + " " + adObject.IsContainer));
            // Removing Ann from the list removes her from both the report settings and the model's
            // list.
            list.SelectedItem = list.Items.First();
            list.RemoveItemCommand.Execute(null);
            Assert.Equal(new[] { group.ObjectGuid }, settings.SelectedUsersAndGroups.Select(adObject => adObject.ObjectGuid));
            Assert.Equal(new[] { group.ObjectGuid }, users.List.Select(adObject => adObject.ObjectGuid));
            // The filter view model links the list to the settings but is never read after
            // construction, so it is kept reachable until the checks are done.
            GC.KeepAlive(filter);
        }

        [Fact]
        public void AUsersReportIsSortedByIncidentsCountUserOrDepartmentShownByTheirLocalizer()
        {
            // TestStrings turns each resource key into "text of " plus the key, as the second
            // check shows.
            ISortedProperty[] properties = ByUserReportSortedPropertiesProvider.GetAllProperties(new SortedPropertyFactory(new SubsetTypeManager(), new TestStrings()));

            Assert.Equal(new[] { "IncidentsCount", "UserName", "Department" }, properties.Select(property => property.Name));
            Assert.Equal(new[] { "text of DlpByUsersReport_Sorting_IncidentsCount", "text of DlpByUsersReport_Sorting_UserName", "text of DlpByUsersReport_Sorting_Department" },
                properties.Select(property => property.LocalizedName));
        }

        private sealed class Filter : IDlpCategoriesAndPoliciesFilter
        {
            public CategoriesAndPoliciesFiltrationMode FiltrationMode { get; set; }
            /// <summary>
            /// Both id lists start empty and are changed in place, so the tests read the same
            /// instances the view models edit.
            /// </summary>
            public ICollection<Guid> SelectedCategoryIds { get; set; } = new List<Guid>();
            public ICollection<Guid> SelectedPolicyIds { get; set; } = new List<Guid>();
        }

        private sealed class Users : IEntityListSettings<IDlpAdObject>
        {
            public bool Enabled { get; set; }
            /// <summary>
            /// Null until a test assigns it.
            /// </summary>
            public IList<IDlpAdObject> List { get; set; }
        }

        private sealed class Picker : IAdObjectPicker
        {
            private readonly ObjectSelection[] _picked;

            public Picker(params ObjectSelection[] picked)
            {
                _picked = picked;
            }

            /// <summary>
            /// Returns the same array on every call, duplicates included.
            /// </summary>
            public IEnumerable<ObjectSelection> PickObjects() => _picked;
        }
    }
}
