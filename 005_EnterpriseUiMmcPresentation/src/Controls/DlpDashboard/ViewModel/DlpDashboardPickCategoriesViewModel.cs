/*
 * Backs the category picking dialog. It keeps a list of included category IDs, shows every known
 * category as a checkable item, and copies each check or uncheck into that list. The checked set
 * is an observable collection whose subscription keeps the list in step and clears the
 * all-selected flag, while the select-all command checks or unchecks every item and sets the flag
 * to match.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;


namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpDashboardPickCategoriesViewModel : ViewModelBase
    {
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "responsibility")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "allCategories", Justification = "Checked via PostSharp")]
        public DlpDashboardPickCategoriesViewModel([NotNull] IEnumerable<IDlpCategory> allCategories, 
                                                   [NotNull] IEnumerable<Guid> includedCategories,
                                                   bool isAllCategoriesSelected)
        {
            AllCategories = allCategories.ToList();
            AllCategoriesIds = AllCategories.Select(item => item.Id).ToList();
            AllCategoriesIds.Sort();
            // Intersect keeps only IDs found among all categories and drops duplicates in
            // first-seen order: included {A, X, A, C} with known {A, B, C} gives {A, C}. This must
            // run before the next step, which reads IncludedCategories.
            this.includedCategories = includedCategories.Intersect(AllCategoriesIds).ToList();

            categories = GetSubscribedCategoryList();
            // Assigned after the subscription is set up, so the caller's value holds once
            // construction ends.
            IsAllCategoriesSelected = isAllCategoriesSelected;

            SelectAllCategoriesCommand = new CommandSkeleton<bool>(check =>
            {
                Categories.Items.ForEach(item => item.IsChecked = check);
                // Set after the loop, so the flag ends equal to check even if the item updates
                // cleared it through the subscription.
                IsAllCategoriesSelected = check;
            }); 
        }

        public ICheckableItemsListViewModel Categories
        {
            get { return categories; }
        }
        
        public List<Guid> IncludedCategories
        {
            get { return includedCategories; }
        }

        public IRaisableCommand SelectAllCategoriesCommand { get; private set; }

        public bool IsAllCategoriesSelected
        {
            get { return isAllCategoriesSelected; }
            set
            {
                isAllCategoriesSelected = value;
                InvokePropertyChanged(() => IsAllCategoriesSelected);
            }
        }

        private ICheckableItemsListViewModel GetSubscribedCategoryList()
        {
            var categories = new ObservableCollection<Guid>(IncludedCategories.Intersect(AllCategoriesIds));
            // Items added to or removed from the checked set are copied into IncludedCategories,
            // which the picker reads once the dialog closes; the third callback clears
            // IsAllCategoriesSelected.
            categories.SubscribeToCollectionChanged(@category => IncludedCategories.Add(category),
                                                    @category => IncludedCategories.Remove(category),
                                                    () => IsAllCategoriesSelected = false);
            
            // Captions and IDs come from all categories in their given order, and the observable
            // collection serves as the set of checked IDs.
            return new CheckableItemsListViewModel<Guid>(AllCategories.Select(item => (ICaptionIdPair<Guid>)new CaptionIdPair<Guid>(item.Name, item.Id)), categories);
        }

        private readonly ICheckableItemsListViewModel categories;
        private readonly List<Guid> includedCategories;
        private readonly List<IDlpCategory> AllCategories;
        private readonly List<Guid> AllCategoriesIds;
        private bool isAllCategoriesSelected;
    }
}
