/*
 * Picks DLP categories and policies by Guid for a report filter, together with a mode that governs
 * the filtering.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpCategoriesAndPoliciesFilter
    {
        CategoriesAndPoliciesFiltrationMode FiltrationMode { get; set; }
        ICollection<Guid> SelectedCategoryIds { get; set; }
        ICollection<Guid> SelectedPolicyIds { get; set; }
    }
}
