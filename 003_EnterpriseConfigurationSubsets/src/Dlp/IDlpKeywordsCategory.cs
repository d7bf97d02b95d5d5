/*
 * Extends user categories with the list of keyword strings they match.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpKeywordsCategory : IDlpUserCategory
    {
        IList<string> Keywords { get; set; }
    }
}
