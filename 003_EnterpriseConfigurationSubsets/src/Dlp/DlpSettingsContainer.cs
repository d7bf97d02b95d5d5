/*
 * Gathers DLP categories from several category-list subsets into one view. Vendor categories come
 * from the updateable list and are converted using the name of the culture given at construction.
 * Keyword, SDF, quote-fingerprinting and template-fingerprinting categories are taken from their
 * lists. GetAllCategories merges these sources into an array in that order, and
 * GetCategoryDescription searches the same sequence by id. The list properties it reads must be
 * assigned before either method is called, because each is dereferenced through its Items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Configuration.Subsets.Dlp.Updates;

namespace Enterprise.Configuration.Subsets.Dlp
{
	public class DlpSettingsContainer : SettingsContainer, IDlpSettingsContainer
	{
		private readonly CultureInfo _cultureInfo;

		/// <summary>
		/// The getter is private, so callers can assign this list but only GetVendorCategories
		/// reads it.
		/// </summary>
		public IDlpGlobalUpdateableCategoryListSubset2 UpdateableCategoryList { private get; set; }

		public IDlpSdfCentralizedCategoryListSubset SdfCategoryList { get; set; }

		public IDlpQuoteFingerprintingCentralizedCategoryListSubset QuoteFingerprintingCategoryList { get; set; }

		public IDlpTemplateFingerprintingCentralizedCategoryListSubset TemplateFingerprintingCategoryList { get; set; }

		public IDlpDisabledSubcategoryListSubset DisabledSubcategoryList { get; set; }

		public IDlpKeywordsCategoryListSubset KeywordsCategoryList { get; set; }

		public DlpSettingsContainer(CultureInfo cultureInfo)
		{
			_cultureInfo = cultureInfo;
		}

		public virtual IDlpCategory[] GetAllCategories()
		{
			return GetVendorCategories()
                .StaticCast<DlpSubcategorizedComplianceCategory, IDlpCategory>()
				.Concat(KeywordsCategoryList.Items.StaticCast<IDlpKeywordsCategory, IDlpCategory>())
				.Concat(SdfCategoryList.Items.StaticCast<IDlpSdfCategory, IDlpCategory>())
				.Concat(QuoteFingerprintingCategoryList.Items.StaticCast<IDlpQuoteFingerprintingCategory, IDlpCategory>())
				.Concat(TemplateFingerprintingCategoryList.Items.StaticCast<IDlpTemplateFingerprintingCategory, IDlpCategory>())
				.ToArray();
		}

		public virtual string GetCategoryDescription(Guid categoryId)
		{
			// Vendor categories supply FullDescription and the others supply Comment. Every source
			// is projected to an Id/Description pair, so one search covers the whole sequence. The
			// last lambda supplies an empty string when no id matches.
			return GetVendorCategories().Select(category => new { category.Id, Description = category.FullDescription })
				.Concat(KeywordsCategoryList.Items.Select(category => new { category.Id, Description = category.Comment }))
				.Concat(SdfCategoryList.Items.Select(category => new { category.Id, Description = category.Comment }))
				.Concat(QuoteFingerprintingCategoryList.Items.Select(category => new { category.Id, Description = category.Comment }))
				.Concat(TemplateFingerprintingCategoryList.Items.Select(category => new { category.Id, Description = category.Comment }))
				.SelectDefaultableFirstElement(category => category.Id == categoryId, category => category.Description, () => string.Empty);
		}

		public IEnumerable<DlpSubcategorizedComplianceCategory> GetVendorCategories()
		{
			// The conversion runs again on each call and uses the culture's name, for example
			// "en-US".
			return UpdateableCategoryList.Items.ToComplianceCategories(_cultureInfo.Name);
		}
	}
}
