/*
 * Validates the name of a DLP category for settings dialogs. A subclass supplies the Name
 * property, and the constructor registers ValidateName as its validator. The checks run in order:
 * blank name, name longer than 100 characters, then name already used by a category in the
 * container. The uniqueness check runs only for a new category or a changed name. The localized
 * message of the first failing check is returned.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public abstract class DlpCategorySettingsViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Length limit in characters; it is also formatted with the invariant culture into the
        /// too-long message.
        /// </summary>
        private const int MaxNameLength = 100;

        private readonly Guid? _categoryId;
        private readonly IResourceProvider _resourceProvider;
        private readonly IDlpSettingsContainer _dlpSettingsContainer;
        /// <summary>
        /// Name as it was when the editor opened, compared case-insensitively with the current Name
        /// to decide whether uniqueness must be checked.
        /// </summary>
        private readonly string _originalName;

        protected DlpCategorySettingsViewModelBase(string originalName, Guid? categoryId, IResourceProvider resourceProvider,
            IDlpSettingsContainer dlpSettingsContainer)
        {
            _originalName = originalName;
            _categoryId = categoryId;
            _resourceProvider = resourceProvider;
            _dlpSettingsContainer = dlpSettingsContainer;
            this.AddValidatedProperty(() => Name, ValidateName);
        }

        protected IResourceProvider ResourceProvider
        {
            get { return _resourceProvider; }
        }

        public abstract string Name { get; set; }

        private string ValidateName()
        {
            if (Name.IsNullOrWhiteSpace())
            {
                return
                    EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_NameNotSpecified(
                        ResourceProvider);
            }
            if (Name.Length > MaxNameLength)
            {
                return
                    EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_CategoryNameIsTooLong(ResourceProvider, MaxNameLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // An existing category that keeps its name skips this check, because its own stored
            // entry would otherwise match it. Example: reopening "Finance" and leaving it as
            // "FINANCE" passes, but renaming it to another stored name fails.
            if (IsCategoryNew() || NameWasChanged())
            {
                if (!IsCategoryNameUnique())
                {
                    return
                        EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_NameIsNotUnique(
                            ResourceProvider);
                }
            }
            return ValidationSucceeded;
        }

        private bool NameWasChanged()
        {
            return !Name.EqualsIgnoreCase(_originalName);
        }

        private bool IsCategoryNameUnique()
        {
            var existingCategoryNames = _dlpSettingsContainer.GetAllCategories().Select(
                category => category.Name.Trim());
            // Both sides are trimmed and compared with ordinal ignore-case, so " finance "
            // collides with a stored "Finance".
            return !existingCategoryNames.Contains(Name.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private bool IsCategoryNew()
        {
            // True when no stored category carries _categoryId, so an id the container does not
            // hold is treated as a new category.
            return _dlpSettingsContainer.GetAllCategories().All(category => category.Id != _categoryId);
        }
    }
}
