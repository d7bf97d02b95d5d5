/*
 * Selection and expansion flags of a tree node, both readable and writable.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public interface ITreeNode
    {
        bool IsSelected { get; set; }
        bool IsExpanded { get; set; }
    }
}
