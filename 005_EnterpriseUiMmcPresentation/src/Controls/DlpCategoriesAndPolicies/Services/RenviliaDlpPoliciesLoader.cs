using System;
using System.Globalization;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Common.Ui;
using Enterprise.Configuration;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Loads the categories with the product's policies into the pane, and refreshes the pane after a change.
    /// </summary>
    public sealed class RenviliaDlpPoliciesLoader : DlpPoliciesLoader<IRenviliaDlpPolicy, IDlpPolicySubset>
    {
        public RenviliaDlpPoliciesLoader(IConfigurationManager remoteStorage, IUiJobExecuter uiJobExecuter,
            IDlpCategoryItemViewModelFactory<IRenviliaDlpPolicy> itemViewModelFactory, IDlpCategoriesConsumer dlpCategoriesConsumer,
            CultureInfo cultureInfo)
            : base(remoteStorage, uiJobExecuter, itemViewModelFactory, dlpCategoriesConsumer, cultureInfo)
        {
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
