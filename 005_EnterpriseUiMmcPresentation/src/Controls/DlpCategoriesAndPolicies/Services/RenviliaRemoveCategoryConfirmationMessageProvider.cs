/*
 * Gives the base confirmation-message provider the names of the stored policies that belong to a
 * category, read from the IDlpPolicySubset configuration.
 */
using System;
using System.Linq;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// The question asked before a category is removed: the category, then the product's stored policies that go
    /// with it.
    /// </summary>
    public sealed class RenviliaRemoveCategoryConfirmationMessageProvider : RemoveCategoryConfirmationMessageProviderBase
    {
        private readonly IConfigurationManager _configurationManager;

        public RenviliaRemoveCategoryConfirmationMessageProvider(IDlpSettingsContainer settingsContainer, IConfigurationManager configurationManager,
            IResourceProvider resourceProvider)
            : base(settingsContainer, resourceProvider)
        {
            _configurationManager = configurationManager;
        }

        protected override string[] GetPoliciesNames(Guid categoryId)
        {
            // Loads the subset again on every call and filters it by CategoryId. A category with
            // no policies gives an empty array, and duplicate names are kept.
            return _configurationManager.Load<IDlpPolicySubset>().Items.Where(policy => policy.CategoryId == categoryId).Select(policy => policy.Name).ToArray();
        }
    }
}
