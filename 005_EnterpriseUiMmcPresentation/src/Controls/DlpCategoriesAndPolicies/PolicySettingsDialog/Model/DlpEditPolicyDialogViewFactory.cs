/*
 * Creates a new TView on each CreateView call, using the parameterless constructor that the new()
 * constraint requires.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.Model
{
    public sealed class DlpEditPolicyDialogViewFactory<TView> : IViewFactory where TView : FrameworkElement, new()
    {
        public FrameworkElement CreateView()
        {
            return new TView();
        }
    }
}
