/*
 * Part of the snap-in class: assembles the DLP categories and policies screen for one server
 * connection. One composition method wires the policy editor and add wizard, the keywords category
 * editor, the structured data and two fingerprint import paths, the category item factory and the
 * policy applicability tester. All of them share one deferred settings container and one
 * dependencies deleter. A loader created last fills the tree, and the refresh callback given to
 * everything else looks the loader up only when called. Small nested wrappers put off building the
 * keywords requester and the settings container until first use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Scanning.Dlp;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.Model;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.WizardView;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.MmcActions;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the DLP categories and policies: the tree of the server's categories with
        /// the product's policies, loaded when the screen is shown and again after each change or on Refresh, and the
        /// test of which policies apply to a user. Keywords categories and policies are kept through the server's
        /// subsets; structured data and fingerprint categories through the server's category managers; a removed
        /// category's policies go with it.
        /// </summary>
        private ScopeNode CreateDlpCategoriesAndPoliciesNode(ServerConnection connection, Lazy<DlpSettingsContainer> dlpSettingsContainer)
        {
            var ui = _commonUiServices;
            var configurationManager = connection.ConfigurationManager;
            var settingsContainer = new DeferredDlpSettingsContainer(dlpSettingsContainer);
            // Culture, the UI language, goes to the loader and the item arguments. FormatProvider,
            // for number and date formatting, goes to the item arguments and the factory. Both are
            // captured once, when the node is built.
            var culture = CultureInfo.CurrentUICulture;
            var formatProvider = CultureInfo.CurrentCulture;
            // One deleter serves the keywords editor and the structured data, quote and template
            // fingerprint clients. Removing a category of any kind therefore removes its policies
            // through the same policy subset.
            IDlpCategoryDependenciesDeleter dependenciesDeleter = new DlpPolicyDependenciesDeleter<IRenviliaDlpPolicy, IDlpPolicySubset>(configurationManager);

            RenviliaDlpPoliciesLoader loader = null;
            // Closures below capture this lambda before the loader exists. It reads loader only
            // when invoked, so it must not be called before the assignment further down, where
            // loader would still be null.
            Func<System.Action> refreshPane = () => loader.GetPaneRefresh();

            // The add wizard has two pages: common settings, then actions. Single requires exactly
            // one known category with the policy's CategoryId and throws otherwise. The validator
            // reloads the policy subset each time it runs, so it checks against the currently
            // saved policies.
            Func<IRenviliaDlpPolicy, IDialogCloser, NavigationWindowViewModel> createAddPolicyWizard = (policy, closer) =>
                new NavigationWindowViewModel(new NavigationWindowViewModelArguments(_messageBoxPresenter, closer, new[]
                    {
                        new WizardPageDescriptor(new DlpPolicyCommonSettingsViewModel(policy, settingsContainer.GetAllCategories().Single(category => category.Id == policy.CategoryId).Name,
                            new DlpPolicyValidator(() => configurationManager.Load<IDlpPolicySubset>().Items.Cast<IDlpPolicy>(), _resourceProvider), true, _resourceProvider),
                            CreatePolicyCommonSettingsWizardView),
                        new WizardPageDescriptor(new DlpPolicyActionsViewModel(policy, _resourceProvider), CreatePolicyActionsWizardView)
                    },
                    ui.HelpExecuter, _resourceProvider));
            // Existing policies are edited in a settings dialog whose presenter is built on first
            // use; new ones are added through the wizard above. Both the manager and the editor
            // are given refreshPane.
            var policySettingsManager = new PolicySettingsManager<IDlpPolicySubset, IRenviliaDlpPolicy>(configurationManager, _resourceProvider,
                _messageBoxPresenter, ui.TrackableAsyncOperationPerformer, new DlpPolicyInitializer<IRenviliaDlpPolicy>(_subsetTypeManager, _resourceProvider),
                refreshPane,
                new PolicyEditor<IRenviliaDlpPolicy, DlpPolicyActionsViewModel>(policy => new DlpPolicyActionsViewModel(policy, _resourceProvider), refreshPane,
                    new DeferredSettingsDialogPresenter(() => CreateSettingsDialogPresenter(new DlpEditPolicyDialogViewFactory<DlpPolicyActionsView>())),
                    new EmptyQueue<EditingViewModel<DlpPolicyActionsViewModel>>(), _resourceProvider, _resourceProvider.GetString_Common_LoadingData()),
                new AddPolicyWizardPresenter<IRenviliaDlpPolicy>(_resourceProvider, createAddPolicyWizard, new EmptyQueue<NavigationWindowViewModel>(), ui.DialogPresenter));

            // Deferred, so the keywords requester and the persistence manager that keeps its
            // category list current are built only when a keywords dialog is first requested.
            var keywordsCategoryRequester = new DeferredKeywordsCategoryRequester(() => CreateKeywordsCategoryRequester(connection, settingsContainer));
            var keywordsCategoryEditor = new DlpEditableCategorySubsetsEditor<IDlpKeywordsCategory, IDlpKeywordsCategoryListSubset>(configurationManager, _subsetTypeManager, dependenciesDeleter);
            // Structured data categories go through the connection's ISdfCategoryManager service.
            // The client's jobs run through a job queue, wrapped by an exception-handling executer
            // with the background-task strategy and the logger, inside a delayed executer.
            var sdfCategoryManagerClient = new SdfCategoryManagerClient(connection.Provider.GetService<ISdfCategoryManager>(), dependenciesDeleter,
                new DelayedJobExecuter(new ExceptionHandlingJobExecuter(new JobExecuteQueue(JobExecuterCleanupBehaviour.DoNotBreakAnything),
                    new BackgroundTaskJobExceptionHandlingStrategy(), _logger)));
            var sdfImportPerformer = new UiSdfImportPerformer(ui.TrackableAsyncOperationPerformer, sdfCategoryManagerClient, _resourceProvider,
                new DlpSdfCategorySettingsRequester(_resourceProvider, _openFilePathRequester, _helpPresenter, ui.HelpExecuter, ui.DialogPresenter, settingsContainer,
                    new SdfCategorySettingsTestEvents()),
                _errorViewModelPresenter);
            // The quote and template fingerprint paths are built the same way. They differ only in
            // the service asked for and in the category type caption and help topic passed to the
            // form parameters.
            var quoteCategoryManagerClient = new QuoteFingerprintCategoryManagerClient(connection.Provider.GetService<IQuoteFingerprintingCategoryManager>(),
                dependenciesDeleter, _resourceProvider);
            var quoteImportPerformer = new UiQuoteFingerprintImportPerformer(ui.TrackableAsyncOperationPerformer, quoteCategoryManagerClient, _resourceProvider,
                new QuoteFingerprintCategorySettingsRequester(ui.DialogPresenter, CreateFingerprintFormParameters(settingsContainer,
                    _resourceProvider.GetString_DlpCategory_QuoteFingerprinting(), "DlpCategory_QuoteFingerprinting")),
                _errorViewModelPresenter);
            var templateCategoryManagerClient = new TemplateFingerprintCategoryManagerClient(
                connection.Provider.GetService<IFingerprintCategoryManager<Enterprise.Scanning.Common.Dlp.Fingerprinting.TemplateFingerprintCategorySettings>>(),
                dependenciesDeleter, _resourceProvider);
            var templateImportPerformer = new UiTemplateFingerprintImportPerformer(ui.TrackableAsyncOperationPerformer, templateCategoryManagerClient, _resourceProvider,
                new TemplateFingerprintCategorySettingsRequester(ui.DialogPresenter, CreateFingerprintFormParameters(settingsContainer,
                    _resourceProvider.GetString_DlpCategory_TemplateFingerprinting(), "DlpCategory_TemplateFingerprinting")),
                _errorViewModelPresenter);

            // The tree view model receives every editor and import performer, so commands from the
            // tree and from the category items share the same objects.
            var categoriesAndPolicies = new DlpCategoriesAndPoliciesViewModel(new DlpCategoriesAndPoliciesViewModelArguments(_subsetTypeManager,
                ui.TrackableAsyncOperationPerformer, _resourceProvider, refreshPane, keywordsCategoryRequester, keywordsCategoryEditor, sdfImportPerformer,
                quoteImportPerformer, templateImportPerformer, policySettingsManager, new DlpCategoryViewModelListUpdater(), _messageBoxPresenter,
                ui.DialogPresenter, ui.HelpExecuter));

            // Common arguments for every category item. Its removal confirmation provider is
            // reused for keywords items, and the structured data and fingerprint arguments wrap
            // this object.
            var categoryArguments = new DlpCategoryItemViewModelArguments(_messageBoxPresenter, ui.TrackableAsyncOperationPerformer, _resourceProvider,
                formatProvider, refreshPane, new RenviliaRemoveCategoryConfirmationMessageProvider(settingsContainer, configurationManager, _resourceProvider),
                settingsContainer, _subsetTypeManager, culture, _directoryEntryFactory, _logger);
            var keywordsCategoryArguments = new DlpEditableCategoryItemViewModelArguments<IDlpKeywordsCategory>(keywordsCategoryEditor, _messageBoxPresenter,
                keywordsCategoryRequester, ui.TrackableAsyncOperationPerformer, _resourceProvider, formatProvider, refreshPane,
                categoryArguments.RemoveCategoryConfirmationMessageProvider, settingsContainer, _subsetTypeManager, culture, _directoryEntryFactory, _logger);
            // The factory builds the item view model for each kind of category, each kind with its
            // own arguments, and also takes the compliance category editor.
            var itemFactory = new RenviliaDlpCategoryItemViewModelFactory(policySettingsManager, _resourceProvider, formatProvider, categoryArguments,
                keywordsCategoryArguments,
                new DlpSdfCategoryItemViewModelArguments(categoryArguments, sdfCategoryManagerClient, sdfImportPerformer),
                new DlpFingerprintCategoryItemViewModelArguments<QuoteFingerprintCategoryImportSettings>(categoryArguments, quoteCategoryManagerClient,
                    quoteImportPerformer, ui.HelpExecuter, ui.DialogPresenter),
                new DlpFingerprintCategoryItemViewModelArguments<TemplateFingerprintCategoryImportSettings>(categoryArguments, templateCategoryManagerClient,
                    templateImportPerformer, ui.HelpExecuter, ui.DialogPresenter),
                new DlpComplianceCategoryEditor(_resourceProvider, ui.DialogPresenter, configurationManager, ui.TrackableAsyncOperationPerformer, refreshPane,
                    new EmptyQueue<DlpComplianceCategoryViewModel>(), ui.HelpExecuter));
            // From here on refreshPane works. The loader fills categoriesAndPolicies through the
            // item factory and is also given the connection's subset-updated event raiser.
            loader = new RenviliaDlpPoliciesLoader(configurationManager, _uiJobExecuter, itemFactory, categoriesAndPolicies, culture,
                connection.ServerSubsetUpdatedEventRaiser);

            // The applicability tester needs the directory entry factory to also implement
            // IGroupMembersProvider; the cast throws InvalidCastException otherwise. The tester's
            // view model shares categoriesAndPolicies with the tree.
            var pane = new RenviliaDlpCategoriesAndPoliciesPaneViewModel(categoriesAndPolicies,
                new RenviliaPoliciesApplicabilityViewModel(new PoliciesApplicabilityViewModelArguments<IRenviliaDlpPolicy>(
                    new RenviliaUiPolicyApplicabilityTester((IGroupMembersProvider)_directoryEntryFactory), ui.AdObjectPicker, configurationManager, settingsContainer,
                    ui.TrackableAsyncOperationPerformer, _directoryEntryFactory, _resourceProvider, categoriesAndPolicies)));
            // The node's refresh action calls the same Load that runs when the screen is shown.
            return CreateScreenNode(_resourceProvider.GetString_SnapIn_DlpCategoriesAndPoliciesNodeName(), pane,
                host =>
                {
                    // Load runs every time the console creates the view, so reopening the screen
                    // reloads; each new view binds to the same pane view model.
                    loader.Load();
                    return new DlpCategoriesAndPoliciesPane { DataContext = pane };
                },
                CreateRefreshAction(loader.Load));
        }

        /// <summary>
        /// The keywords category dialog's requester, whose base and dialogs name WPF's views in virtual methods: made when the
        /// dialog is first shown.
        /// </summary>
        private IEntityRequester<IDlpKeywordsCategory> CreateKeywordsCategoryRequester(ServerConnection connection, IDlpSettingsContainer settingsContainer)
        {
            // Each call builds a new requester with its own data edit dialog presenter;
            // DeferredKeywordsCategoryRequester makes sure this runs only once per screen.
            var requester = new DlpKeywordsCategorySettingsRequester(_resourceProvider.GetString_DlpCategory_KeywordsCategory(), _resourceProvider,
                _helpPresenter, settingsContainer, _xmlSubsetSerializerProvider,
                _subsetTypeManager, CreateDataEditDialogPresenter(), new EmptyQueue<EditingViewModel<DlpKeywordsCategorySettingsViewModel>>());
            // The dialog checks the keywords against the server's list of keywords categories, kept current.
            new PersistenceManager<DlpKeywordsCategorySettingsRequester>(requester, _subsetTypeManager, _subsetTypeManager, connection.ConfigurationManager,
                connection.SubsetUpdatesEventSource).AddPersistedProperty(() => requester.DlpKeywordsCategoryList, false);
            return requester;
        }

        private DlpFingerprintCategorySettingsFormParameters CreateFingerprintFormParameters(IDlpSettingsContainer settingsContainer, string categoryType, string helpTopicId)
        {
            var ui = _commonUiServices;
            // The category type caption and the help topic id are each passed twice, in both
            // places the form parameters take them.
            return new DlpFingerprintCategorySettingsFormParameters(_helpPresenter, ui.HelpExecuter, _resourceProvider, settingsContainer,
                new MultiFileOpenDialog(ui.DialogPresenter), _messageBoxPresenter, _messageBoxPresenter, categoryType, helpTopicId, categoryType, helpTopicId);
        }

        /// <summary>
        /// Returns a new view each time a wizard page asks for one; static because it uses no
        /// instance state.
        /// </summary>
        private static object CreatePolicyCommonSettingsWizardView()
        {
            return new DlpPolicyCommonSettingsWizardView();
        }

        private static object CreatePolicyActionsWizardView()
        {
            return new DlpPolicyActionsWizardView();
        }

        /// <summary>
        /// Puts off building the real requester until the first Request; later requests reuse that
        /// same instance.
        /// </summary>
        private sealed class DeferredKeywordsCategoryRequester : IEntityRequester<IDlpKeywordsCategory>
        {
            private readonly Lazy<IEntityRequester<IDlpKeywordsCategory>> _requester;

            public DeferredKeywordsCategoryRequester(Func<IEntityRequester<IDlpKeywordsCategory>> createRequester)
            {
                // A Lazy in its default mode builds the requester at most once, even if first
                // requests come from several threads.
                _requester = new Lazy<IEntityRequester<IDlpKeywordsCategory>>(createRequester);
            }

            public void Request(Action<IDlpKeywordsCategory> entityProvidedContinuation, IDlpKeywordsCategory proposedEntityObject = null)
            {
                _requester.Value.Request(entityProvidedContinuation, proposedEntityObject);
            }
        }

        /// <summary>
        /// The server's DLP categories, made and filled when a screen first asks for them: composing a screen does not
        /// reach the server.
        /// </summary>
        private sealed class DeferredDlpSettingsContainer : IDlpSettingsContainer
        {
            /// <summary>
            /// Every member forces the Lazy, so whichever member is read first builds the
            /// container, and later reads reuse it.
            /// </summary>
            private readonly Lazy<DlpSettingsContainer> _container;

            public DeferredDlpSettingsContainer(Lazy<DlpSettingsContainer> container)
            {
                _container = container;
            }

            public IDlpKeywordsCategoryListSubset KeywordsCategoryList
            {
                get { return _container.Value.KeywordsCategoryList; }
            }

            public IDlpSdfCentralizedCategoryListSubset SdfCategoryList
            {
                get { return _container.Value.SdfCategoryList; }
            }

            public IDlpQuoteFingerprintingCentralizedCategoryListSubset QuoteFingerprintingCategoryList
            {
                get { return _container.Value.QuoteFingerprintingCategoryList; }
            }

            public IDlpTemplateFingerprintingCentralizedCategoryListSubset TemplateFingerprintingCategoryList
            {
                get { return _container.Value.TemplateFingerprintingCategoryList; }
            }

            public IDlpDisabledSubcategoryListSubset DisabledSubcategoryList
            {
                get { return _container.Value.DisabledSubcategoryList; }
            }

            public IDlpCategory[] GetAllCategories()
            {
                // Returns whatever the loaded container returns; the wrapper adds no caching of
                // its own beyond the Lazy.
                return _container.Value.GetAllCategories();
            }

            public IEnumerable<DlpSubcategorizedComplianceCategory> GetVendorCategories()
            {
                return _container.Value.GetVendorCategories();
            }

            public string GetCategoryDescription(Guid categoryId)
            {
                return _container.Value.GetCategoryDescription(categoryId);
            }
        }
    }
}
