/*
 * Shows a modal wizard for adding a policy and runs a callback only when that wizard closes with
 * OK. Each call builds a new AddPolicyWizard from the stored dependencies plus the given policy,
 * and the using block disposes it after the dialog returns.
 */
#region

using System;
using System.Windows.Forms;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

#endregion

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog
{
    public sealed class AddPolicyWizardPresenter<TPolicy> where TPolicy : class, IDlpPolicy
    {
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Factory handed to each wizard, taking the policy and a dialog closer and returning the
        /// navigation view model.
        /// </summary>
        private readonly Func<TPolicy, IDialogCloser, NavigationWindowViewModel> _createWizardViewModel;
        private readonly IBlockingQueue<NavigationWindowViewModel> _policyCreationWizardShows;
        private readonly IDialogPresenter _dialogPresenter;

        public AddPolicyWizardPresenter(IResourceProvider resourceProvider,
            Func<TPolicy, IDialogCloser, NavigationWindowViewModel> createWizardViewModel,
            IBlockingQueue<NavigationWindowViewModel> policyCreationWizardShows, IDialogPresenter dialogPresenter)
        {
            _resourceProvider = resourceProvider;
            _createWizardViewModel = createWizardViewModel;
            _policyCreationWizardShows = policyCreationWizardShows;
            _dialogPresenter = dialogPresenter;
        }

        public void PresentAddPolicyWizard(TPolicy policy, Action onSuccess)
        {
            using (var wizard = new AddPolicyWizard<TPolicy>(_resourceProvider, _createWizardViewModel, policy,
                _policyCreationWizardShows))
            {
                // Cancel or any other result skips onSuccess; if ShowDialog throws, onSuccess is
                // skipped but the wizard is still disposed.
                if (_dialogPresenter.ShowDialog(wizard) == DialogResult.OK)
                {
                    onSuccess();
                }
            }
        }
    }
}
