using System.Collections.Generic;
using System.Linq;
using Configuration.SecurityForExchange.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Which of the product's stored policies apply to the user picked: those that the tester finds applicable,
    /// each titled by its category.
    /// </summary>
    public sealed class RenviliaPoliciesApplicabilityViewModel : PoliciesApplicabilityViewModel<IRenviliaDlpPolicy, IDlpPolicySubset>
    {
        public RenviliaPoliciesApplicabilityViewModel(PoliciesApplicabilityViewModelArguments<IRenviliaDlpPolicy> arguments)
            : base(arguments)
        {
        }

        protected override IEnumerable<DlpApplicablePolicyViewModel> UpdateApplicablePolicies(IEnumerable<IRenviliaDlpPolicy> policiesList)
        {
            return Arguments.UiPolicyApplicabilityTester.TestPoliciesApplicability(policiesList, SelectedUserGuid)
                .Where(result => result.IsApplicable)
                .Select(result => new DlpApplicablePolicyViewModel(Arguments.ResourceProvider, result.Policy, GetPolicyTitle(result.Policy)))
                .ToArray();
        }

        /// <summary>
        /// A user picked is checked at once.
        /// </summary>
        protected override void HandleUserSelection()
        {
            GetApplicablePolicies();
        }
    }
}
