/*
 * Builds category view models for the DLP categories-and-policies control, one creation method per
 * category kind, each pairing the category with view models for the policies that belong to it.
 * Every creation method routes through one shared filter. The filter keeps the policies whose
 * CategoryId equals the category's Id and wraps each in a policy item view model, asking the
 * derived class for its preview view model. Argument bundles and the compliance editor arrive once
 * through the constructor and are reused for every category built. Derived classes supply only the
 * preview step and can read the settings manager, common arguments and format provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
	/// <summary>
	/// Base class for creating <see cref="DlpCategoryItemViewModelBase"/> derivatives.
	/// </summary>
	/// <typeparam name="TPolicy">The type of policies in the categories being converted.</typeparam>
	public abstract class DlpCategoryItemViewModelFactory<TPolicy> : IDlpCategoryItemViewModelFactory<TPolicy>
		where TPolicy : class, IDlpPolicy
	{
		/// <summary>
		/// Shared by keyword categories and vendor categories; both kinds receive this same
		/// instance.
		/// </summary>
		private readonly DlpEditableCategoryItemViewModelArguments<IDlpKeywordsCategory> _keywordCategoryArguments;
		private readonly DlpSdfCategoryItemViewModelArguments _dlpSdfCategoryItemViewModelArguments;
		/// <summary>
		/// Handed only to vendor category view models; no other category kind receives it.
		/// </summary>
		private readonly DlpComplianceCategoryEditor _dlpComplianceCategoryEditor;
		private readonly IResourceProvider _resourceProvider;
		/// <summary>
		/// Quote and template fingerprint categories take separate argument bundles, typed by their
		/// import settings.
		/// </summary>
		private readonly DlpFingerprintCategoryItemViewModelArguments<QuoteFingerprintCategoryImportSettings> _dlpQuoteCategoryItemViewModelArguments;
		private readonly DlpFingerprintCategoryItemViewModelArguments<TemplateFingerprintCategoryImportSettings> _dlpTemplateCategoryItemViewModelArguments;

		/// <summary>
		/// Initializes the base class.
		/// </summary>
		protected DlpCategoryItemViewModelFactory(
			IPolicySettingsManager policySettingsManager,
			IResourceProvider resourceProvider,
			IFormatProvider formatProvider,
			DlpCategoryItemViewModelArguments commonArguments,
			DlpEditableCategoryItemViewModelArguments<IDlpKeywordsCategory> keywordCategoryArguments,
			DlpSdfCategoryItemViewModelArguments dlpSdfCategoryItemViewModelArguments,
			DlpFingerprintCategoryItemViewModelArguments<QuoteFingerprintCategoryImportSettings> dlpQuoteCategoryItemViewModelArguments,
			DlpFingerprintCategoryItemViewModelArguments<TemplateFingerprintCategoryImportSettings> dlpTemplateCategoryItemViewModelArguments,
			DlpComplianceCategoryEditor dlpComplianceCategoryEditor)
		{
			SettingsManager = policySettingsManager;
			_resourceProvider = resourceProvider;
			FormatProvider = formatProvider;
			CommonArguments = commonArguments;
			_keywordCategoryArguments = keywordCategoryArguments;
			_dlpSdfCategoryItemViewModelArguments = dlpSdfCategoryItemViewModelArguments;
			_dlpQuoteCategoryItemViewModelArguments = dlpQuoteCategoryItemViewModelArguments;
			_dlpTemplateCategoryItemViewModelArguments = dlpTemplateCategoryItemViewModelArguments;
			_dlpComplianceCategoryEditor = dlpComplianceCategoryEditor;
		}

		/// <inheritdoc />
		public DlpKeywordsCategoryItemViewModel CreateKeywordsCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies)
		{
			return new DlpKeywordsCategoryItemViewModel(
				category,
				CreateCategoryPolicyItemViewModel(category, categoryPolicies),
				_keywordCategoryArguments,
				_resourceProvider);
		}

		/// <inheritdoc />
		public DlpSdfCategoryItemViewModel CreateSdfCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies)
		{
			return new DlpSdfCategoryItemViewModel(
				category,
				CreateCategoryPolicyItemViewModel(category, categoryPolicies),
				_dlpSdfCategoryItemViewModelArguments,
				_resourceProvider);
		}

		/// <inheritdoc />
		public DlpCategoryItemViewModelBase CreateQuoteFingerprintingCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies)
		{
			// The two fingerprint kinds are the only category view models given the format
			// provider directly.
			return new DlpQuoteFingerprintingCategoryItemViewModel(
				category,
				CreateCategoryPolicyItemViewModel(category, categoryPolicies),
				_dlpQuoteCategoryItemViewModelArguments,
				_resourceProvider,
				FormatProvider);
		}

		/// <inheritdoc />
		public DlpCategoryItemViewModelBase CreateTemplateFingerprintingCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies)
		{
			return new DlpTemplateFingerprintingCategoryItemViewModel(
				category,
				CreateCategoryPolicyItemViewModel(category, categoryPolicies),
				_dlpTemplateCategoryItemViewModelArguments,
				_resourceProvider,
				FormatProvider);
		}

		/// <inheritdoc />
		public DlpVendorCategoryItemViewModel CreateVendorCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies, string helpTopic)
		{
			// Vendor categories reuse the keyword argument bundle instead of one of their own, and
			// take the caller's help topic in place of a resource provider.
			return new DlpVendorCategoryItemViewModel(
				category, 
				CreateCategoryPolicyItemViewModel(category, categoryPolicies), 
				_keywordCategoryArguments, 
				_dlpComplianceCategoryEditor,
				helpTopic);
		}

		/// <summary>
		/// Creates a view model for previewing <paramref name="policy"/>.
		/// </summary>
		/// <returns>The view model created.</returns>
		protected abstract IDlpPolicyPreviewViewModel CreatePolicyPreviewViewModel(TPolicy policy);

		/// <summary>
		/// Gets the policy settings manager.
		/// </summary>
		/// <value>
		/// The policy settings manager.
		/// </value>
		protected IPolicySettingsManager SettingsManager { get; }
		
		/// <summary>
		/// Gets the common arguments.
		/// </summary>
		/// <value>
		/// The common arguments.
		/// </value>
		protected DlpCategoryItemViewModelArguments CommonArguments { get; private set; }

		/// <summary>
		/// Gets the format provider.
		/// </summary>
		/// <value>
		/// The format provider.
		/// </value>
		protected IFormatProvider FormatProvider { get; }

		/// <summary>
		/// The result is a deferred LINQ query: nothing is filtered or created until it is
		/// enumerated, and each enumeration re-reads categoryPolicies and builds new policy item
		/// and preview view models. A category with no matching policies yields an empty sequence;
		/// e.g. policies with CategoryId 1, 2, 1 for a category with Id 1 give two items, in source
		/// order.
		/// </summary>
		private IEnumerable<DlpPolicyItemViewModel> CreateCategoryPolicyItemViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies)
		{
			// CreatePolicyPreviewViewModel runs once per kept policy per enumeration, before the
			// item view model is constructed.
			return categoryPolicies.Where(policy => policy.CategoryId == category.Id)
				.Select(policy => new DlpPolicyItemViewModel(policy, category, _resourceProvider, SettingsManager, CreatePolicyPreviewViewModel(policy), FormatProvider));
		}
	}
}
