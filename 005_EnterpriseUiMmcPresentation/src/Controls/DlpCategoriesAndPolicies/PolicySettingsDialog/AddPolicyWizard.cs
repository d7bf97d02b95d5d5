/*
 * Shows a WPF add-policy wizard inside a cancelable Windows Forms host window and puts the
 * wizard's view model on a blocking queue when the window is activated. The constructor builds the
 * view model from the supplied factory delegate, passing the policy data and this window's
 * DialogCloser. It then binds a new AddPolicyWizardView to that model and hands both to
 * Initialize.
 */
using System;
using System.Windows.Forms;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.View;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog
{
    public class AddPolicyWizard<TPolicy> : CancelableWindowsFormHostingWpfView
        where TPolicy : class, IDlpPolicy
    {
        private readonly OnceDoer _editStartedQueueFiller = new OnceDoer();
        private readonly NavigationWindowViewModel _navigationWindowViewModel;
        private readonly IBlockingQueue<NavigationWindowViewModel> _policyCreationWizardShows;

        public AddPolicyWizard(
            IResourceProvider resourceProvider,
            Func<TPolicy, IDialogCloser, NavigationWindowViewModel> createWizardViewModel,
            TPolicy data,
            IBlockingQueue<NavigationWindowViewModel> policyCreationWizardShows)
            : base(resourceProvider.GetString_DlpPolicy_AddDialogCaption())
        {
            _policyCreationWizardShows = policyCreationWizardShows;
            // DialogCloser belongs to the base class, whose constructor has already run with the
            // caption, so the view model gets the closer for this window.
            _navigationWindowViewModel = createWizardViewModel(data, DialogCloser);
            Initialize(new AddPolicyWizardView {DataContext = _navigationWindowViewModel}, _navigationWindowViewModel);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // OnActivated runs on every activation, so without the DoOnce guard each return of
            // focus to the window would enqueue the same view model again.
            _editStartedQueueFiller.DoOnce(() => _policyCreationWizardShows.Enqueue(_navigationWindowViewModel));
        }
    }
}
