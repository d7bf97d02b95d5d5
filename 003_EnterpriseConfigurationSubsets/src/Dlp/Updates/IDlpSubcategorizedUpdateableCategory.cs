/*
 * A category that nests plain updateable categories, so the type allows one level of
 * subcategories.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    public interface IDlpSubcategorizedUpdateableCategory : IDlpUpdateableCategory
    {
        ICollection<IDlpUpdateableCategory> Subcategories { get; set; }
    }
}
