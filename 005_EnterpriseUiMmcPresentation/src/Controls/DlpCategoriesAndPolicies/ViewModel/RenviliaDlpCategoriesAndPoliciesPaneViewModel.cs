using Configuration.SecurityForExchange.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// The product's pane of the DLP categories and policies: the category tree and the test of which of the
    /// product's policies apply to a user.
    /// </summary>
    public sealed class RenviliaDlpCategoriesAndPoliciesPaneViewModel : DlpCategoriesAndPoliciesPaneViewModel<IRenviliaDlpPolicy, IDlpPolicySubset>
    {
        public RenviliaDlpCategoriesAndPoliciesPaneViewModel(DlpCategoriesAndPoliciesViewModel dlpCategoriesAndPoliciesViewModel,
            RenviliaPoliciesApplicabilityViewModel policiesApplicabilityViewModel)
            : base(dlpCategoriesAndPoliciesViewModel, policiesApplicabilityViewModel)
        {
        }
    }
}
