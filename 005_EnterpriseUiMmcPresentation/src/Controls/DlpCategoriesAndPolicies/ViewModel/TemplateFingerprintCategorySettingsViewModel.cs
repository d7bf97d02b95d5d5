/*
 * Exposes a template category's minimum and maximum matching percentages for binding, on top of
 * the shared fingerprint category view model. Both properties read and write straight through to
 * the import settings object, so that object always holds the current values. Each setter raises a
 * change notification for its own property.
 */
using Enterprise.Common;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class TemplateFingerprintCategorySettingsViewModel : DlpFingerprintCategorySettingsViewModel
    {
        /// <summary>
        /// The same object that was given to the base class, kept under its template type so the
        /// percent fields can be reached.
        /// </summary>
        private readonly TemplateFingerprintCategoryImportSettings _templateImportSettings;

        public TemplateFingerprintCategorySettingsViewModel(TemplateFingerprintCategoryImportSettings categoryImportSettings, DlpFingerprintCategorySettingsViewModelArguments arguments)
            : base(categoryImportSettings, arguments)
        {
            // The base constructor has already run with this argument by the time this check
            // executes.
            Guard.CheckNotNull(categoryImportSettings, "categoryImportSettings");

            _templateImportSettings = categoryImportSettings;
        }
        
        public int MatchingMinPercent
        {
            get { return _templateImportSettings.MatchingMinPercent; }
            set
            {
                // No range or min/max ordering check happens here, and the notification is raised
                // on every assignment, even when the value is unchanged.
                _templateImportSettings.MatchingMinPercent = value;
                InvokePropertyChanged(() => MatchingMinPercent);
            }
        }

        public int MatchingMaxPercent
        {
            get { return _templateImportSettings.MatchingMaxPercent; }
            set
            {
                _templateImportSettings.MatchingMaxPercent = value;
                InvokePropertyChanged(() => MatchingMaxPercent);
            }
        }
    }
}
