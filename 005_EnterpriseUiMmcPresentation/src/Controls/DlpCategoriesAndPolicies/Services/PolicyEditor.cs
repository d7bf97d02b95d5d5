/*
 * Opens the DLP policy settings dialog by forwarding everything to the settings dialog presenter's
 * EditPersistedData. The constructor fixes the view-model factory, the pane refresh factory, the
 * load message and the blocking queue for edit-started events. Each EditPolicy call adds only the
 * getter and the saver for one policy.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using SystemValidationResult = Enterprise.Configuration.Validation.ValidationResult;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public sealed class PolicyEditor<TPolicy, TEditDialogViewModel> : IPolicyEditor<TPolicy>
        where TEditDialogViewModel : IValidable
    {
        private readonly IBlockingQueue<EditingViewModel<TEditDialogViewModel>> _policyEditStartedEvents;
        private readonly ISettingsDialogPresenter _policySettingsDialogPresenter;
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// This is a factory that returns the refresh action, not the action itself, and it is
        /// passed on unchanged.
        /// </summary>
        private readonly Func<Action> _refreshPaneAction;
        private readonly string _loadDataMessage;
        private readonly Func<TPolicy, TEditDialogViewModel> _createViewModel;

        public PolicyEditor(Func<TPolicy, TEditDialogViewModel> createViewModel, Func<Action> refreshPaneAction, ISettingsDialogPresenter policySettingsDialogPresenter,
            IBlockingQueue<EditingViewModel<TEditDialogViewModel>> policyEditStartedEvents, IResourceProvider resourceProvider, string loadDataMessage)
        {
            _policyEditStartedEvents = policyEditStartedEvents;
            _policySettingsDialogPresenter = policySettingsDialogPresenter;
            _resourceProvider = resourceProvider;
            _refreshPaneAction = refreshPaneAction;
            _loadDataMessage = loadDataMessage;
            _createViewModel = createViewModel;
        }

        public void EditPolicy(Func<TPolicy> getPolicy, Action savePolicy)
        {
            // The dialog caption comes from resources. The saver's argument is dropped because
            // savePolicy takes none, and the validator returns Valid for any input, so no
            // configuration validation is done here.
            _policySettingsDialogPresenter.EditPersistedData(_resourceProvider.GetString_DlpPolicyEditingDialog_Capture(),
                _loadDataMessage, getPolicy, _ => savePolicy(), _createViewModel, _ => SystemValidationResult.Valid, _refreshPaneAction, _policyEditStartedEvents);
        }
    }
}
