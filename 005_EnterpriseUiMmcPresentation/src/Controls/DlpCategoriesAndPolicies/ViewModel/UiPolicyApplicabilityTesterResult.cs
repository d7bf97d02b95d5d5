/*
 * Pairs a DLP policy with whether it was found applicable. The policy must be non-null, and both
 * values are fixed at construction because their setters are private.
 */
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public class UiPolicyApplicabilityTesterResult<TPolicy> where TPolicy : IDlpPolicy
    {
        public UiPolicyApplicabilityTesterResult(TPolicy policy, bool isApplicable)
        {
            Guard.CheckNotNull(policy, "policy");

            Policy = policy;
            IsApplicable = isApplicable;
        }

        public TPolicy Policy { get; private set; }
        public bool IsApplicable { get; private set; }
    }
}
