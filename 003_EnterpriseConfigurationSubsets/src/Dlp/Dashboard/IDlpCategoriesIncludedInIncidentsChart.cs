/*
 * Holds the categories picked for the incidents chart, plus a flag marking all categories as
 * selected.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpCategoriesIncludedInIncidentsChart
    {
        IList<Guid> IncludedCategories { get; set; }
        [DefaultPropertyValue(true)]
        bool IsAllCategoriesSelected { get; set; }
    }
}
