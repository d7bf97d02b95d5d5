/*
 * View model for the general page of the policy dialog or wizard. The name, regulation reference
 * text and enabled flag are read and written directly on the wrapped IDlpPolicy. The category name
 * and the enable-checkbox caption are fixed at construction, and isWizard only decides which
 * localized caption is shown. Checking the name and the regulation text is handed to
 * DlpPolicyValidator, which inspects the policy object itself, so the setters must write to the
 * policy before the checks can see new values.
 */
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.WizardView;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.ViewModel
{
    public sealed class DlpPolicyCommonSettingsViewModel : DlpPolicyEditingViewModel
    {
        private string _categoryName;
        private string _enablePolicyDescription;
        private readonly IDlpPolicy _dlpPolicy;
        private readonly DlpPolicyValidator _policyValidator;

        public DlpPolicyCommonSettingsViewModel(
            IDlpPolicy dlpPolicy,
            string categoryName, DlpPolicyValidator policyValidator, bool isWizard,
            IResourceProvider resourceProvider)
            : base (resourceProvider.GetString_DlpPolicyEditingDialog_Policy(), "DlpEditPolicyDialog_CommonTab")
        {
            _dlpPolicy = dlpPolicy;
            _policyValidator = policyValidator;
            EnablePolicyDescription = isWizard
                ? resourceProvider.GetString_DlpPolicyAddWizard_EnablePolicy()
                : resourceProvider.GetString_DlpPolicyEditDialog_EnablePolicy();
            CategoryName = categoryName;

            // Registers each property with a callback in the base class. The callback returns the
            // validator's ErrorText for the current state of the policy.
            AddValidatedProperty(() => PolicyName, ValidatePolicyName);
            AddValidatedProperty(() => RegulationReferenceText, ValidateRegulationReferenceText);
        }

        public string PolicyName
        {
            get { return _dlpPolicy.Name; }
            set
            {
                // Whitespace is normalized before the value is stored, so the getter and the
                // validator see the normalized text, which can differ from what was typed.
                _dlpPolicy.Name = value.NormalizeWhiteSpaces();
                InvokePropertyChanged(() => PolicyName);
            }
        }

        public string RegulationReferenceText
        {
            get { return _dlpPolicy.RegulationReferenceText; }
            set
            {
                _dlpPolicy.RegulationReferenceText = value;
                InvokePropertyChanged(() => RegulationReferenceText);
            }
        }

        /// <summary>
        /// Raises no change notification, because it is only set in the constructor; the same holds
        /// for EnablePolicyDescription.
        /// </summary>
        public string CategoryName
        {
            get { return _categoryName; }
            private set { _categoryName = value; }
        }

        public bool IsPolicyEnabled
        {
            get { return _dlpPolicy.Enabled; }
            set
            {
                _dlpPolicy.Enabled = value;
                InvokePropertyChanged(() => IsPolicyEnabled);
            }
        }

        public string EnablePolicyDescription
        {
            get { return _enablePolicyDescription; }
            private set { _enablePolicyDescription = value; }
        }

        private string ValidateRegulationReferenceText()
        {
            return _policyValidator.ValidateRegulationReferenceText(_dlpPolicy).ErrorText;
        }

        private string ValidatePolicyName()
        {
            return _policyValidator.ValidatePolicyName(_dlpPolicy).ErrorText;
        }
    }
}
