namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    #region using...

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;

    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Collections;
    using Enterprise.Common.Helpers;
    using Enterprise.Common.Interop.Interfaces;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Ui;
    using Enterprise.Configuration;
    using Enterprise.Configuration.Subsets.Dlp;
    using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
    using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
    using Enterprise.Ui.Mmc.Presentation.Commands;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
    using Enterprise.Ui.Mmc.Presentation.ViewModel;

    using AsyncOperation = Enterprise.Ui.Mmc.Presentation.AsyncOperations.AsyncOperation;
    using ColumnDefinition = Enterprise.Ui.Mmc.Presentation.AttachedBehaviour.ColumnDefinition;

    #endregion

    /// <summary>
    ///     Binds controls to selected user and selected policies.
    /// </summary>
    /// <typeparam name="TPolicy">Successor of the <see cref="IDlpPolicy" /> interface.</typeparam>
    /// <typeparam name="TPolicySubset">Successor of the <see cref="IDlpPolicySubset{IDlpPolicy}" /> interface.</typeparam>
    public abstract partial class PoliciesApplicabilityViewModel<TPolicy, TPolicySubset> : ViewModelBase
        where TPolicy : IDlpPolicy where TPolicySubset : IDlpPolicySubset<TPolicy>
    {
        #region Fields

        private ICommand pickAdUserCommand;

        private ICommand openPolicyCommand;

        private readonly ObservableCollection<DlpApplicablePolicyViewModel> userApplicablePolicies;

        private DlpApplicablePolicyViewModel selectedItem;

        private string _selectedUserDisplayName;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PoliciesApplicabilityViewModel{TPolicy,TPolicySubset}" /> class.
        /// </summary>
        /// <param name="arguments">An instance of the <see cref="PoliciesApplicabilityViewModelArguments{TPolicy}" /> class.</param>
        protected PoliciesApplicabilityViewModel(PoliciesApplicabilityViewModelArguments<TPolicy> arguments)
        {
            Arguments = arguments;
            // The picker callback fills both the display name and the GUID before handing off to
            // HandleUserSelection, so subclasses can rely on both being set.
            this.PickAdUserCommand = new CommandSkeleton(this.PickAdUser);
            this.userApplicablePolicies = new ObservableCollection<DlpApplicablePolicyViewModel>();
            // The command can only run while an item is selected; its body reads SelectedItem.Id
            // without a null check and depends on that guard.
            this.OpenPolicyCommand = new CommandSkeleton(
                () => Arguments.Presenter.OpenPolicyById(this.SelectedItem.Id), () => this.SelectedItem != null);
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the SelectedUserDisplayName.
        /// </summary>
        public string SelectedUserDisplayName
        {
            get
            {
                string result;
                // A null, empty or whitespace-only name falls back to the "select user" prompt, so
                // the label is never blank.
                if (!_selectedUserDisplayName.IsNullOrWhiteSpace())
                {
                    result = Arguments.ResourceProvider
                        .GetString_DlpCategoriesAndPolicies_PolicyApplicability_SelectedUser(_selectedUserDisplayName);
                }
                else
                {
                    result = Arguments.ResourceProvider
                        .GetString_DlpCategoriesAndPolicies_PolicyApplicability_SelectUser();
                }

                return result;
            }

            // Setting the name raises no change notification; callers must raise PropertyChanged
            // themselves, as PickAdUser does.
            private set
            {
                _selectedUserDisplayName = value;
            }
        }

        /// <summary>
        ///     Gets the PickAdUserCommand.
        /// </summary>
        public ICommand PickAdUserCommand
        {
            get
            {
                return this.pickAdUserCommand;
            }

            private set
            {
                this.pickAdUserCommand = value;
            }
        }

        /// <summary>
        ///     Gets the OpenPolicyCommand.
        /// </summary>
        public ICommand OpenPolicyCommand
        {
            get
            {
                return this.openPolicyCommand;
            }
            set
            {
                this.openPolicyCommand = value;
            }
        }

        /// <summary>
        ///     Gets the DLP policies <see cref="ColumnDefinition" />s list.
        /// </summary>
        public IEnumerable<ColumnDefinition> ColumnDefinitions
        {
            get
            {
                // Builds a new ColumnDefinitions object on every read, so bindings that read it
                // twice get distinct instances. Title is column 0 at width 400, result is column 1
                // at width 100.
                return new ColumnDefinitions(
                    new[]
                    {
                        new ColumnDefinition(
                            new PermanentColumnSettings(
                                PropertyInfoExtractor<DlpApplicablePolicyViewModel>.GetName(model => model.Title),
                                Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyColumnTitle(),
                                true,
                                false,
                                null,
                                "PolicyTitleTemplate"),
                            0,
                            400),
                        new ColumnDefinition(
                            new PermanentColumnSettings(
                                PropertyInfoExtractor<DlpApplicablePolicyViewModel>.GetName(model => model.Result),
                                Arguments.ResourceProvider.GetString_DlpCategoriesAndPolicies_PolicyApplicability_ResultColumnTitle(),
                                true,
                                false,
                                null,
                                "PolicyApplicationResultTemplate"),
                            1,
                            100)
                    },
                    default(SortDescription));
            }
        }

        /// <summary>
        ///     Gets list of policies which are applicable for the selected user.
        /// </summary>
        public ObservableCollection<DlpApplicablePolicyViewModel> UserApplicablePolicies
        {
            get
            {
                return this.userApplicablePolicies;
            }
        }

        /// <summary>
        ///     Gets or sets currently selected item.
        /// </summary>
        public DlpApplicablePolicyViewModel SelectedItem
        {
            [NullIsOk]
            get
            {
                // The NullIsOk attributes let SelectedItem be null when nothing is selected;
                // OpenPolicyCommand's can-execute check relies on that.
                return this.selectedItem;
            }

            [NullIsOk]
            set
            {
                this.selectedItem = value;
            }
        }

        /// <summary>
        ///     Sets the user with specified Id as the one which will be used to check DLP policies.
        /// </summary>
        /// <param name="userId">Identifier (Property objectGUID); null value is unacceptable.</param>
        public void SetUserForPolicyCheck(Guid userId)
        {
            // The GUID is stored before the subclass hook runs. Unlike PickAdUser, this path
            // leaves the display name unchanged and raises no notification.
            SelectedUserGuid = userId;
            HandleUserSelection();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets an instance of the <see cref="PoliciesApplicabilityViewModelArguments{TPolicy}" /> class.
        /// </summary>
        protected PoliciesApplicabilityViewModelArguments<TPolicy> Arguments { get; private set; }

        /// <summary>
        ///     Gets the Id (Property objectGUID) of the user which has been selected.
        /// </summary>
        protected Guid SelectedUserGuid { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        ///     Calls after the update is completed. Does nothing by default.
        /// </summary>
        protected virtual void OnUpdateComplete()
        {
        }

        /// <summary>
        ///     Forms the title of the policy.
        /// </summary>
        /// <param name="policy">The rule.</param>
        /// <returns>Returns combined string with category name and the policy name.</returns>
        protected string GetPolicyTitle(TPolicy policy)
        {
            // Produces "Category: Policy", for example "Finance: Block uploads". It throws if the
            // category lookup does not find exactly one match.
            return string.Format(
                "{0}: {1}", this.GetCategoryName(policy), policy.Name);
        }

        /// <summary>
        ///     Gets a list of applicable DLP policies for the user which has been selected.
        /// </summary>
        protected void GetApplicablePolicies()
        {
            // The work lambda runs through the async performer and returns a continuation. Only
            // that continuation touches the bound collection, so the ObservableCollection is
            // replaced in one step after the list is computed.
            Arguments.TrackableAsyncOperationPerformer.Execute(
                new AsyncOperation(
                    Arguments.ResourceProvider.GetString_Common_ReloadingData(),
                    x =>
                        {
                            // The policy list is materialised here, before the continuation is
                            // returned; the continuation only swaps the already built contents.
                            var policies = this.UpdateApplicablePolicies(this.GetActualPoliciesList());
                            return () =>
                                { this.UserApplicablePolicies.ReplaceContentWithRange(policies); };
                        },
                    this.OnUpdateComplete));
        }

        /// <summary>
        /// Gets DLP policies convenient for specific selected user.
        /// </summary>
        /// <param name="policiesList">List of DLP policies.</param>
        /// <returns>List of DLP policies which are applicable for specific selected user</returns>
        protected abstract IEnumerable<DlpApplicablePolicyViewModel> UpdateApplicablePolicies(IEnumerable<TPolicy> policiesList);

        /// <summary>
        /// Logic related to user selection.
        /// </summary>
        protected abstract void HandleUserSelection();

        #endregion

        /// <summary>
        ///     Gets the category name by category id.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <returns>The category name.</returns>
        private string GetCategoryName(TPolicy policy)
        {
            // Single throws when no category, or more than one category, has the policy's
            // CategoryId, so every policy must reference exactly one existing category.
            return
                this.Arguments.DlpSettingsContainer.GetAllCategories().Single(category => category.Id == policy.CategoryId)
                    .Name;
        }

        /// <summary>
        /// Picks user via AD picker.
        /// </summary>
        private void PickAdUser()
        {
            SelectActiveDirectoryObjectHelper.SelectAdUser(
                Arguments.AdObjectPicker,
                user =>
                {
                    this.SelectedUserDisplayName = Arguments.DirectoryEntryFactory.GetDisplayNameWithDomain(
                       user.ObjectGuid);
                    // The GUID must be set before HandleUserSelection, which reads
                    // SelectedUserGuid.
                    this.SelectedUserGuid = user.ObjectGuid;
                    // The private setter raises nothing, so the label binding is refreshed
                    // explicitly here.
                    this.InvokePropertyChanged(() => this.SelectedUserDisplayName);
                    this.HandleUserSelection();
                });
        }
    }
}
