namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using JetBrains.Annotations;

    using Enterprise.Common.Localizing;

    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

    /// <summary>
    /// A form for setting quote fingerprint category settings.
    /// </summary>
    public sealed class QuoteFingerprintCategorySettingsForm : DlpFingerprintCategorySettingsForm<QuoteFingerprintCategoryImportSettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintCategorySettingsForm" /> class.
        /// </summary>
        /// <param name="quoteFingerprintCategoryImportSettings">The quote fingerprint category settings.</param>
        /// <param name="categorySettingsFormParameters">The category settings form parameters.</param>
        public QuoteFingerprintCategorySettingsForm(
            [NotNull]
            QuoteFingerprintCategoryImportSettings quoteFingerprintCategoryImportSettings,
            [NotNull]
            DlpFingerprintCategorySettingsFormParameters categorySettingsFormParameters)
            : base(categorySettingsFormParameters.ResourceProvider.GetString_DlpCategory_QuoteFingerprinting())
        {
            // ReSharper disable ExplicitCallerInfoArgument
            this.DlpFingerprintCategoryImportSettings = quoteFingerprintCategoryImportSettings;
            // The view model is built with this form's own DialogCloser. The settings object is
            // stored on the form before that, so the form and the view model share one instance.
            var settingsViewModel = new QuoteFingerprintCategorySettingsViewModel(
                quoteFingerprintCategoryImportSettings,
                CreateCategorySettingsViewModelArguments(categorySettingsFormParameters, this.DialogCloser));
            // The template form also uses DlpFingerprintCategorySettingsView. Here the quote view
            // model supplies the behaviour, and the same instance is both DataContext and the
            // Initialize argument.
            this.Initialize(new DlpFingerprintCategorySettingsView { DataContext = settingsViewModel }, settingsViewModel);

            // ReSharper restore ExplicitCallerInfoArgument
        }
    }
}
