/*
 * Builds the confirmation text shown before a DLP category is removed. The lines come in a fixed
 * order: the category's name line, a policies line when the category has any, then whatever a
 * subclass adds. They are joined with Environment.NewLine and passed into a localized template.
 * Subclasses must supply the policy names and may add product-specific lines.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

#endregion

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public abstract class RemoveCategoryConfirmationMessageProviderBase : IRemoveCategoryConfirmationMessageProvider
    {
        private readonly IDlpSettingsContainer _settingsContainer;

        protected RemoveCategoryConfirmationMessageProviderBase(IDlpSettingsContainer settingsContainer,
            IResourceProvider resourceProvider)
        {
            _settingsContainer = settingsContainer;
            ResourceProvider = resourceProvider;
        }

        protected IResourceProvider ResourceProvider { get; }

        public string GetConfirmationMessage(Guid categoryId)
        {
            return ResourceProvider.GetString_DlpCategory_RemoveConfirmationMessage(
                GetComponentDescriptions(categoryId).JoinToString(Environment.NewLine));
        }

        /// <summary>
        /// Defaults to no extra lines, so subclasses that don't override it add nothing after the
        /// policies line.
        /// </summary>
        protected virtual IEnumerable<string> GetProductSpecificComponents(Guid categoryId)
        {
            yield break;
        }

        /// <summary>
        /// Produced lazily; the settings lookup and subclass calls run only when the sequence is
        /// enumerated during joining.
        /// </summary>
        private IEnumerable<string> GetComponentDescriptions(Guid categoryId)
        {
            yield return GetCategoryDescription(categoryId);

            foreach (var componentDesc in GetPoliciesDescription(categoryId))
            {
                yield return componentDesc;
            }

            foreach (var componentDesc in GetProductSpecificComponents(categoryId))
            {
                yield return componentDesc;
            }
        }

        /// <summary>
        /// Must return an array, possibly empty, never null, because the result is checked with
        /// Any.
        /// </summary>
        protected abstract string[] GetPoliciesNames(Guid categoryId);

        private string GetCategoryDescription(Guid categoryId)
        {
            // Single throws if no category, or more than one, has this id, so the id must match
            // exactly one stored category.
            return
                ResourceProvider.GetString_DlpCategoriesAndPolicies_Category(
                    _settingsContainer.GetAllCategories().Single(category => category.Id == categoryId).Name);
        }

        private IEnumerable<string> GetPoliciesDescription(Guid categoryId)
        {
            var policiesNames = GetPoliciesNames(categoryId);

            // An empty array yields no line at all; names ["A", "B"] yield a single line built
            // from "A, B".
            if (policiesNames.Any())
            {
                yield return ResourceProvider.GetString_DlpCategoriesAndPolicies_Policies(policiesNames.JoinToString(", "));
            }
        }
    }
}
