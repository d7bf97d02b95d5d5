using System;
using System.Windows;
using Microsoft.Win32;

using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// TemplateFingerprintCategory import settings.
    /// </summary>
	public sealed class TemplateFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
	{
	    /// <summary>
	    /// Default lower match bound for a new category; together with the upper bound it gives the
	    /// 30 to 99 range the import settings start from.
	    /// </summary>
	    private const int RecommendedMatchingMinPercent = 30;
        private const int RecommendedMatchingMaxPercent = 99;

        #region Constructors and initialization

        /// <summary>
        /// Used for a new category, where no stored thresholds exist yet, so the recommended bounds
        /// are applied.
        /// </summary>
        public TemplateFingerprintCategoryImportSettings(Guid categoryId)
            : base(categoryId)
        {
            // Nothing here checks that the minimum stays at or below the maximum or that either
            // lies within 0 to 100.
            MatchingMinPercent = RecommendedMatchingMinPercent;
            MatchingMaxPercent = RecommendedMatchingMaxPercent;
        }

        /// <summary>
        /// Used for an existing category, so its stored thresholds replace the recommended
        /// defaults.
        /// </summary>
        public TemplateFingerprintCategoryImportSettings(IDlpTemplateFingerprintingCategory category)
            : base((IDlpFingerprintCategory)category)
		{
            // Copied after the base constructor has run, so the values always come from the
            // category itself.
            MatchingMinPercent = category.MatchingMinPercent;
            MatchingMaxPercent = category.MatchingMaxPercent;
        }

        #endregion Constructors and initialization

        #region Cpp properties

        /// <summary>
        /// Gets or sets the minimum percent of the match.
        /// </summary>
        /// <value>
        /// The minimum percent of the match.
        /// </value>
        public int MatchingMinPercent { get; set; }

        /// <summary>
        /// Gets or sets the maximum percent of the match.
        /// </summary>
        /// <value>
        /// The maximum percent of the match.
        /// </value>
        public int MatchingMaxPercent { get; set; }

        #endregion
    }
}
