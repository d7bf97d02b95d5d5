using System.Linq;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
    public sealed class DlpCategoriesAndPoliciesFilterValidator : IValidator<IDlpCategoriesAndPoliciesFilter>
    {
        private readonly string _errorMessage;

        public DlpCategoriesAndPoliciesFilterValidator(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        /// <summary>
        /// Only the Specific mode needs content. It fails when neither category nor policy ids are
        /// present; one id of either kind is enough to pass. Other modes always pass. Null id
        /// collections would throw from Any.
        /// </summary>
        public ValidationResult Validate(IDlpCategoriesAndPoliciesFilter categoriesAndPoliciesFilter)
        {
            return
                categoriesAndPoliciesFilter.FiltrationMode ==
                CategoriesAndPoliciesFiltrationMode.Specific
                && !categoriesAndPoliciesFilter.SelectedCategoryIds.Any()
                && !categoriesAndPoliciesFilter.SelectedPolicyIds.Any()
                    ? new ValidationResult(_errorMessage)
                    : ValidationResult.Valid;
        }
    }
}
