/*
 * Three policy working modes; Disabled, declared first, is the enum's default value zero.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public enum PolicyWorkingType
    {
        Disabled,
        DetectOnly,
        Block
    }
}
