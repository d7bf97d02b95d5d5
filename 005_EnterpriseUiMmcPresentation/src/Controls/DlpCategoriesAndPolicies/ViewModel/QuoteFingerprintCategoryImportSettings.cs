namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    using System;

    using Enterprise.Configuration.Subsets.Dlp;

#region Using Directives
#endregion

    /// <summary>
    /// Represents the view model for quote fingerprinting category editing.
    /// </summary>
    public sealed class QuoteFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        #region Fields

        /// <summary>
        /// Detection level in hashes.
        /// </summary>
        private int detectionThresholdInHashesCount;

        /// <summary>
        /// Only categories created from a Guid get this default. Settings built from an existing
        /// category copy its threshold instead.
        /// </summary>
        private const int RecommendedThresholdCount = 4;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintCategoryImportSettings"/> class.
        /// </summary>
        /// <param name="categoryId">The category ID.</param>
        public QuoteFingerprintCategoryImportSettings(Guid categoryId)
            : base(categoryId)
        {
            // This is the default count of matching hashes needed for a detection; a sample
            // matching fewer, for example 3, would not be reported at this level.
            DetectionThresholdInHashesCount = RecommendedThresholdCount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintCategoryImportSettings"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        public QuoteFingerprintCategoryImportSettings(IDlpQuoteFingerprintingCategory category)
            : base(category)
        {
            // The threshold is taken from the stored category so that editing keeps the saved
            // value instead of resetting it to the recommended one.
            this.DetectionThresholdInHashesCount = category.DetectionThresholdInHashesCount;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the detection threshold in hashes count.
        /// </summary>
        /// <value>The detection threshold in hashes count.</value>
        public int DetectionThresholdInHashesCount
        {
            get
            {
                return this.detectionThresholdInHashesCount;
            }

            set
            {
                // No range is checked here, so zero or negative values are accepted and passed on
                // as they are.
                this.detectionThresholdInHashesCount = value;
            }
        }
        #endregion
    }
}
