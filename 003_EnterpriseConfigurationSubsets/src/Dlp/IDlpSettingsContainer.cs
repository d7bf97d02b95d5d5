/*
 * Combines the category list subsets into read-only views: keywords, SDF, quote fingerprinting,
 * template fingerprinting, and disabled subcategories. Its methods return every category as an
 * array, list the vendor compliance categories together with their subcategories, and look up a
 * category's description by Guid. Because the properties have no setters, implementations decide
 * how the subsets are supplied.
 */
using Enterprise.Configuration.Subsets.Dlp.Updates;

using System;
using System.Collections.Generic;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpSettingsContainer
    {
        IDlpKeywordsCategoryListSubset KeywordsCategoryList { get; }
        IDlpSdfCentralizedCategoryListSubset SdfCategoryList { get; }
        IDlpQuoteFingerprintingCentralizedCategoryListSubset QuoteFingerprintingCategoryList { get; }
        IDlpTemplateFingerprintingCentralizedCategoryListSubset TemplateFingerprintingCategoryList { get; }
        IDlpDisabledSubcategoryListSubset DisabledSubcategoryList { get; }

        IDlpCategory[] GetAllCategories();
        IEnumerable<DlpSubcategorizedComplianceCategory> GetVendorCategories();
        string GetCategoryDescription(Guid categoryId);
    }
}
