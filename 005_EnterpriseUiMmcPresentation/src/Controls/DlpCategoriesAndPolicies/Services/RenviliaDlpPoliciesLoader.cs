using System;
using System.Globalization;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Common.Ui;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Loads the categories with the product's policies into the pane, and refreshes the pane after a change.
    /// </summary>
    public sealed class RenviliaDlpPoliciesLoader : DlpPoliciesLoader<IRenviliaDlpPolicy, IDlpPolicySubset>
    {
        private readonly ISubsetUpdatedEventRaiser _serverSubsetUpdatedEventRaiser;

        public RenviliaDlpPoliciesLoader(IConfigurationManager remoteStorage, IUiJobExecuter uiJobExecuter,
            IDlpCategoryItemViewModelFactory<IRenviliaDlpPolicy> itemViewModelFactory, IDlpCategoriesConsumer dlpCategoriesConsumer,
            CultureInfo cultureInfo, ISubsetUpdatedEventRaiser serverSubsetUpdatedEventRaiser)
            : base(remoteStorage, uiJobExecuter, itemViewModelFactory, dlpCategoriesConsumer, cultureInfo)
        {
            _serverSubsetUpdatedEventRaiser = serverSubsetUpdatedEventRaiser;
        }

        /// <summary>
        /// The server's category managers save the lists of the categories that they create, change and remove
        /// themselves, and the console hears of no such save: before each load the lists are read anew from the
        /// server, and the categories that the screens share with them.
        /// </summary>
        protected override Action GetDataApplier()
        {
            _serverSubsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(subsetType => subsetType == typeof(IDlpSdfCentralizedCategoryListSubset)
                || subsetType == typeof(IDlpQuoteFingerprintingCentralizedCategoryListSubset)
                || subsetType == typeof(IDlpTemplateFingerprintingCentralizedCategoryListSubset));
            return base.GetDataApplier();
        }

        /// <summary>
        /// The pane's refresh: loads the categories and policies as they are stored now, off the user interface's
        /// thread, and returns what shows them there.
        /// </summary>
        public Action GetPaneRefresh()
        {
            return GetDataApplier();
        }
    }
}
