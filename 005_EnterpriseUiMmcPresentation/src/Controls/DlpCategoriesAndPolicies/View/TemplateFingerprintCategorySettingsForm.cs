namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using JetBrains.Annotations;

    using Enterprise.Common.Localizing;

    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

    /// <summary>
    /// A form for setting template fingerprint category settings.
    /// </summary>
    public sealed class TemplateFingerprintCategorySettingsForm : DlpFingerprintCategorySettingsForm<TemplateFingerprintCategoryImportSettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateFingerprintCategorySettingsForm" /> class.
        /// </summary>
        /// <param name="templateFingerprintCategoryImportSettings">The template fingerprint category settings.</param>
        /// <param name="categorySettingsFormParameters">The category settings form parameters.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="templateFingerprintCategoryImportSettings"/> is <see langword="null" />.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="categorySettingsFormParameters"/> is <see langword="null" />.
        /// </exception>
        public TemplateFingerprintCategorySettingsForm(
            [NotNull]
            TemplateFingerprintCategoryImportSettings templateFingerprintCategoryImportSettings,
            [NotNull]
            DlpFingerprintCategorySettingsFormParameters categorySettingsFormParameters)
            : base(categorySettingsFormParameters.ResourceProvider.GetString_DlpCategory_TemplateFingerprinting())
        {
            // ReSharper disable ExplicitCallerInfoArgument
            this.DlpFingerprintCategoryImportSettings = templateFingerprintCategoryImportSettings;
            // The view model gets this form's own DialogCloser, so it can only close the dialog
            // that hosts it. The settings object is stored on the form first, so the form and the
            // view model refer to the same instance.
            var viewModel = new TemplateFingerprintCategorySettingsViewModel(
                templateFingerprintCategoryImportSettings,
                CreateCategorySettingsViewModelArguments(categorySettingsFormParameters, this.DialogCloser));
            // The quote form also uses DlpFingerprintCategorySettingsView, so the view model type
            // alone decides template behaviour. One instance serves as both the DataContext and
            // the argument to Initialize, which keeps bindings and form handling on the same
            // object.
            this.Initialize(new DlpFingerprintCategorySettingsView { DataContext = viewModel }, viewModel);

            // ReSharper restore ExplicitCallerInfoArgument
        }
    }
}
