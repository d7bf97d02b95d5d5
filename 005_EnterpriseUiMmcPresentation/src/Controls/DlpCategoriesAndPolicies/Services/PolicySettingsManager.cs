/*
 * Adds, edits and removes DLP policies kept in one policy subset of the configuration manager.
 * Settings holds the most recently loaded subset. Each operation reloads it before changing Items,
 * then saves the whole subset back. Removing asks for confirmation first, then loads, removes the
 * policy and starts a separate save. Adding loads, creates and appends a new policy, then opens
 * the add-policy wizard with AsyncSave as its save callback. Editing hands the editor a delegate
 * that reloads and finds the policy, plus a synchronous Save.
 */
using System;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public class PolicySettingsManager<TPolicySubset, TPolicy> : IPolicySettingsManager
        where TPolicySubset : class, IDlpPolicySubset<TPolicy> 
        where TPolicy : class, IDlpPolicy
    {
        private readonly IConfigurationManager _configurationManager;
        /// <summary>
        /// Called after each asynchronous save. The Action it returns becomes the result of the
        /// save operation.
        /// </summary>
        private readonly Func<Action> _refreshPaneAction;
        private readonly IResourceProvider _resourceProvider;
        private readonly IConfirmationRequester _confirmationRequester;
        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
        private readonly DlpPolicyInitializer<TPolicy> _policyInitializer;
        private readonly IPolicyEditor<TPolicy> _policyEditor;
        private readonly AddPolicyWizardPresenter<TPolicy> _addPolicyWizardPresenter;

        public PolicySettingsManager(IConfigurationManager configurationManager,
            IResourceProvider resourceProvider,
            IConfirmationRequester confirmationRequester,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            DlpPolicyInitializer<TPolicy> policyInitializer,
            Func<Action> refreshPaneAction,
            IPolicyEditor<TPolicy> policyEditor,
            AddPolicyWizardPresenter<TPolicy> addPolicyWizardPresenter)
        {
            _configurationManager = configurationManager;
            _resourceProvider = resourceProvider;
            _confirmationRequester = confirmationRequester;
            _asyncOperationPerformer = asyncOperationPerformer;
            _policyInitializer = policyInitializer;
            _refreshPaneAction = refreshPaneAction;
            _policyEditor = policyEditor;
            _addPolicyWizardPresenter = addPolicyWizardPresenter;

            // Starts empty. Subclasses may set it, and it becomes the start-stage text of every
            // load operation.
            LoadDataMessage = string.Empty;
        }

        public void AskToRemovePolicy(Guid policyId)
        {
            // No is the default button, and DeletePolicy runs only through the confirmation
            // callback.
            _confirmationRequester.RequestConfirmation(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpPolicy_DeletePolicyConfirmation(_resourceProvider),
                () => DeletePolicy(policyId),
                ConfirmationDefaultMessageBoxButton.No);
        }

		public void AskToAddPolicy(IDlpCategory parentCategory)
        {
            // The new policy is appended to Items before the wizard opens. It reaches storage only
            // if the wizard invokes AsyncSave.
            AddNewPolicyToPolicySubset(parentCategory,
                         policy => _addPolicyWizardPresenter.PresentAddPolicyWizard(policy, AsyncSave));
        }
		
		public void AskToEditPolicy(Guid policyId)
        {
            // Both arguments are delegates, so the reload happens only when the editor asks for
            // the policy, and saving is synchronous.
            _policyEditor.EditPolicy(()=> GetPolicyToEdit(policyId), Save);
        }
        /// <summary>
        /// The getter is private, so subclasses can set the message but only this class reads it.
        /// </summary>
        protected string LoadDataMessage { private get; set; }

        /// <summary>
        /// Replaces Settings wholesale, discarding any unsaved in-memory changes to the previous
        /// subset.
        /// </summary>
        protected virtual void Load()
        {
            Settings = _configurationManager.Load<TPolicySubset>();
        }

        private void Save()
        {
            _configurationManager.Save(Settings);
        }

        /// <summary>
        /// Null until Load first runs. Every member that touches Items relies on a preceding Load.
        /// </summary>
        private TPolicySubset Settings { get; set; }

        private TPolicy FindPolicyById(Guid policyId)
        {
            // Single throws if no policy, or more than one policy, has this Id.
            return Settings.Items.Single(policies => policies.Id == policyId);
        }

        private TPolicy GetPolicyToEdit(Guid policyId)
        {
            // Reloads first, so the editor always works on the stored state rather than on an
            // earlier Settings.
            Load();
            return FindPolicyById(policyId);
        }

        private void AddNewPolicyToPolicySubset(IDlpCategory parentCategory, Action<TPolicy> onPolicyCreated)
        {
            LoadSettingsAndExecuteOnLoaded(EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_LoadingData(_resourceProvider),
                           () =>
                           {
                               TPolicy policyToAdd = _policyInitializer.InitializeNewPolicySettings(parentCategory);
                               // Changes only the in-memory subset. Nothing is persisted here.
                               Settings.Items.Add(policyToAdd);

                               onPolicyCreated(policyToAdd);
                           });
        }

        private void DeletePolicy(Guid policyId)
        {
            LoadSettingsAndExecuteOnLoaded(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpPolicy_RemovingPolicyMessage(_resourceProvider), () =>
            {
                // The policy must still exist after the reload, otherwise FindPolicyById throws.
                Settings.Items.Remove(FindPolicyById(policyId));
                // Persistence runs as a second asynchronous operation, started from within the
                // load operation's continuation.
                AsyncSave();
            });
        }

        private void AsyncSave()
        {
            // The work saves the current Settings and then returns the refresh action. For
            // example, after a deletion the pane refresh is produced only once the save has
            // completed.
            _asyncOperationPerformer.Execute(new AsyncOperation(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_SavingData(_resourceProvider),
                tracker =>
                    {
                        Save();

                        return _refreshPaneAction();
                    })
                    );
        }

        /// <summary>
        /// The work delegate loads Settings and then returns onSettingsLoaded instead of calling
        /// it, so the continuation runs only after the load has finished.
        /// </summary>
        private void LoadSettingsAndExecuteOnLoaded(string caption, Action onSettingsLoaded)
        {
            _asyncOperationPerformer.Execute(new AsyncOperation(caption,
                                                                _ =>
                                                                    {
                                                                        Load();

                                                                        return onSettingsLoaded;
                                                                    })
                                                 {
                                                     StartStageText = LoadDataMessage
                                                 });
        }
    }
}
