/*
 * Stores DLP filter items as an ordered list that can be indexed.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    public interface IDlpFiltersSubset
    {
        IList<IDlpFilterItemSettings> FilterItems { get; set; }  
    }   
}
