/*
 * Presents DLP categories as a checkable tree bound to one shared categories-and-policies filter,
 * with each category's policies optionally nested beneath it. A node starts checked when its id is
 * already in the filter's selected category or policy ids. Ticking or clearing a node rewrites
 * that id list and raises a change on Categories. The filtration mode is read from and written to
 * the same filter. Categories is validated by running the supplied validator over the whole filter
 * and reporting its first error.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel 
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Enterprise.Common.Collections;
  using Configuration.Subsets.Dlp;
  using Configuration.Subsets.Dlp.Reports;
  using Configuration.Validation;
  using Presentation.ViewModel;

  public sealed class DlpCategoriesFilterViewModel : ViewModelBase
  {
    /// <summary>
    /// Built with a deferred Select, so every enumeration of Categories creates fresh nodes whose
    /// check state is read from the filter at that moment and which get their own change handlers.
    /// </summary>
    private readonly IEnumerable<DependentCheckTreeNodeViewModel> categories;
    private readonly IDlpCategoriesAndPoliciesFilter _categoriesAndPoliciesFilter;
    private readonly IValidator<IDlpCategoriesAndPoliciesFilter> _categoriesAndPoliciesFilterValidator;

    /// <summary>
    /// Flat variant: each category becomes a node with no children.
    /// </summary>
    public DlpCategoriesFilterViewModel(
      IDlpCategoriesAndPoliciesFilter categoriesAndPoliciesFilter,
      IValidator<IDlpCategoriesAndPoliciesFilter> categoriesAndPoliciesFilterValidator,
      IEnumerable<IDlpCategory> dlpCategories,
      string allCategoriesTitle,
      string selectedCategoriesTitle) : this(
        categoriesAndPoliciesFilter, categoriesAndPoliciesFilterValidator, allCategoriesTitle, selectedCategoriesTitle)
    {
      categories = dlpCategories.Select(CreateDlpCategoryTreeItemViewModel);
    }

    public DlpCategoriesFilterViewModel(
      IDlpCategoriesAndPoliciesFilter categoriesAndPoliciesFilter,
      IValidator<IDlpCategoriesAndPoliciesFilter> categoriesAndPoliciesFilterValidator,
      IEnumerable<IDlpCategory> dlpCategories,
      IEnumerable<IDlpPolicy> dlpPolicies,
      string allCategoriesTitle,
      string selectedCategoriesTitle) : this(
        categoriesAndPoliciesFilter, categoriesAndPoliciesFilterValidator, allCategoriesTitle, selectedCategoriesTitle)
    {
      categories = dlpCategories.Select(category => CreateDlpCategoryTreeItemViewModel(category, dlpPolicies));
    }

    /// <summary>
    /// Shared setup for both public constructors; the filter is stored as given, so the selection
    /// changes below write into that same filter.
    /// </summary>
    private DlpCategoriesFilterViewModel(
      IDlpCategoriesAndPoliciesFilter categoriesAndPoliciesFilter,
      IValidator<IDlpCategoriesAndPoliciesFilter> categoriesAndPoliciesFilterValidator,
      string allCategoriesTitle,
      string selectedCategoriesTitle)
    {
      _categoriesAndPoliciesFilter = categoriesAndPoliciesFilter;
      _categoriesAndPoliciesFilterValidator = categoriesAndPoliciesFilterValidator;
      AllCategoriesTitle = allCategoriesTitle;
      SelectedCategoriesTitle = selectedCategoriesTitle;

      // The check covers the whole filter, not just the checked categories, and only the
      // validator's first error is shown.
      this.AddValidatedProperty(() => Categories, 
        () => _categoriesAndPoliciesFilterValidator.Validate(_categoriesAndPoliciesFilter).FirstError);
    }

    public string AllCategoriesTitle { get; private set; }

    public string SelectedCategoriesTitle { get; private set; }

    public CategoriesAndPoliciesFiltrationMode CategoriesAndPoliciesFiltrationMode
    {
      get
      {
        return _categoriesAndPoliciesFilter.FiltrationMode;
      }
      set
      {
        // An equal value returns early, so no change notifications fire.
        if (_categoriesAndPoliciesFilter.FiltrationMode == value)
          return;
        _categoriesAndPoliciesFilter.FiltrationMode = value;
        InvokePropertyChanged(() => CategoriesAndPoliciesFiltrationMode);
        // Categories is raised as well because its validation reads the filter, which now holds a
        // different mode.
        InvokePropertyChanged(() => Categories);
      }
    }

    public IEnumerable<DependentCheckTreeNodeViewModel> Categories
    {
      get
      {
        return categories;
      }
    }

    private void ChangeSelectedCategories(Guid categoryId, bool categorySelected)
    {
      // Works on a copy: the id is added to or removed from a list, and then the filter's
      // collection is refilled from that list in one call.
      var changedSelectedCategories = _categoriesAndPoliciesFilter.SelectedCategoryIds.ToList();

      // Add does not check for an id that is already present, and List.Remove drops only the first
      // match; for example, selecting an id already in [A] gives [A, A], and one later deselect
      // leaves [A].
      if (categorySelected)
        changedSelectedCategories.Add(categoryId);
      else
        changedSelectedCategories.Remove(categoryId);

      _categoriesAndPoliciesFilter.SelectedCategoryIds.ReplaceContentWithRange(changedSelectedCategories);
      // Listeners of Categories are told after every selection change, since its validation
      // depends on the filter.
      InvokePropertyChanged(() => Categories);
    }

    private void ChangeSelectedPolicies(Guid policyId, bool policySelected)
    {
      // Same copy-edit-replace as for categories, but on SelectedPolicyIds; checking a policy
      // never adds its category's id.
      var changedSelectedPolicies = _categoriesAndPoliciesFilter.SelectedPolicyIds.ToList();

      if (policySelected)
        changedSelectedPolicies.Add(policyId);
      else
        changedSelectedPolicies.Remove(policyId);

      _categoriesAndPoliciesFilter.SelectedPolicyIds.ReplaceContentWithRange(changedSelectedPolicies);
      InvokePropertyChanged(() => Categories);
    }

    private DependentCheckTreeNodeViewModel CreateDlpCategoryTreeItemViewModel(
      IDlpCategory category)
    {
      var categoryViewModel = new DependentCheckTreeNodeViewModel(category.Name)
      {
        IsChecked = _categoriesAndPoliciesFilter.SelectedCategoryIds.Contains(category.Id)
      };
      
      // A null check state counts as unchecked, so it removes the category id.
      categoryViewModel.IsCheckedChanged += 
        () => ChangeSelectedCategories(category.Id, categoryViewModel.IsChecked.GetValueOrDefault());

      return categoryViewModel;
    }

    private DependentCheckTreeNodeViewModel CreateDlpCategoryTreeItemViewModel(
      IDlpCategory category, 
      IEnumerable<IDlpPolicy> dlpPolicies)
    {
      var categoryViewModel = new DependentCheckTreeNodeViewModel(category.Name)
      {
        IsChecked = _categoriesAndPoliciesFilter.SelectedCategoryIds.Contains(category.Id)
      };
      
      // Only policies whose CategoryId equals this category's Id become children; for example,
      // policies under A, A and B give category A two child nodes, and a policy whose category is
      // absent from dlpCategories appears under no node.
      categoryViewModel.Nodes.AddRange(
        dlpPolicies.Where(policy => policy.CategoryId == category.Id).Select(CreateDlpPolicyTreeItemViewModel));

      categoryViewModel.IsCheckedChanged += 
        () => ChangeSelectedCategories(category.Id, categoryViewModel.IsChecked.GetValueOrDefault());

      return categoryViewModel;
    }

    /// <summary>
    /// Leaf node whose starting state comes from SelectedPolicyIds, not from its parent category.
    /// </summary>
    private DependentCheckTreeNodeViewModel CreateDlpPolicyTreeItemViewModel(IDlpPolicy policy)
    {
      var policyViewModel = new DependentCheckTreeNodeViewModel(policy.Name)
      {
        IsChecked = _categoriesAndPoliciesFilter.SelectedPolicyIds.Contains(policy.Id)
      };
      
      // A null check state likewise removes the policy id.
      policyViewModel.IsCheckedChanged += 
        () => ChangeSelectedPolicies(policy.Id, policyViewModel.IsChecked.GetValueOrDefault());

      return policyViewModel;
    }
  }
}
