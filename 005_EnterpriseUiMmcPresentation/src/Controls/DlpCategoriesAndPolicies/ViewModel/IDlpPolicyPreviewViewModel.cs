namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// The preview of a policy that the tree shows beside the selected policy.
    /// </summary>
    public interface IDlpPolicyPreviewViewModel
    {
    }
}
