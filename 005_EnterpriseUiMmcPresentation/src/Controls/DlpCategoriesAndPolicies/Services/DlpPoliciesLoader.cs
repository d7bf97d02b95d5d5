/*
 * Builds view models for every DLP category kind stored in the configuration manager and delivers
 * them to a category consumer. Keywords, SDF, quote-fingerprinting and template-fingerprinting
 * categories are enumerated in that order, followed by compliance categories derived from the
 * updateable category subset. Each category is paired with its policies, looked up by the category
 * Id. GetDataApplier does all storage reads and view-model creation immediately, then returns an
 * action that only passes the finished array to UpdateCategories.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Common.Ui;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
	/// <summary>
	/// This class loads remote data from subsets - categories and policies
	/// </summary>
	/// <typeparam name="TPolicy">An instance that implements IPolicy</typeparam>
	/// <typeparam name="TPolicySubset">An instance that implements IDLPPolicySubset</typeparam>
	public partial class DlpPoliciesLoader<TPolicy, TPolicySubset> : AsyncDataLoaderBase
		where TPolicy : IDlpPolicy
		where TPolicySubset : IDlpPolicySubset<TPolicy>
	{
		/// <summary>
		/// Turns a category plus its policies into the matching view model, with one factory method
		/// per category kind.
		/// </summary>
		private readonly IDlpCategoryItemViewModelFactory<TPolicy> _itemViewModelFactory;
		/// <summary>
		/// Receives the complete category list when the applier action runs.
		/// </summary>
		private readonly IDlpCategoriesConsumer _dlpCategoriesConsumer;
		/// <summary>
		/// Only its Name is used, as the culture argument when converting updateable categories to
		/// compliance categories.
		/// </summary>
		private readonly CultureInfo _cultureInfo;

		public DlpPoliciesLoader(IConfigurationManager remoteStorage,
								 IUiJobExecuter uiJobExecuter,
								 IDlpCategoryItemViewModelFactory<TPolicy> itemViewModelFactory,
								 IDlpCategoriesConsumer dlpCategoriesConsumer,
			                     CultureInfo cultureInfo)
			: base(uiJobExecuter)
		{
			RemoteStorage = remoteStorage;
			_itemViewModelFactory = itemViewModelFactory;
			_dlpCategoriesConsumer = dlpCategoriesConsumer;
			_cultureInfo = cultureInfo;
		}

		/// <summary>
		/// Assigned once in the constructor. It is protected so that derived loaders overriding
		/// GetAllCategoriesViewModels can read other subsets.
		/// </summary>
		protected IConfigurationManager RemoteStorage { get; private set; }

		/// <summary>
		/// ToArray forces the lazy enumeration here, so every Load call and factory call happens
		/// now rather than when the returned action runs. The action captures a fixed array, not a
		/// query.
		/// </summary>
		protected override Action GetDataApplier()
		{
			DlpCategoryItemViewModelBase[] categoryViewModels =
				GetAllCategoriesViewModels().ToArray();

			return () => _dlpCategoriesConsumer.UpdateCategories(categoryViewModels);
		}

		/// <summary>
		/// A lazy iterator. Each subset is loaded only when enumeration reaches its loop, so an
		/// exception from a later Load surfaces partway through enumeration.
		/// </summary>
		protected virtual IEnumerable<DlpCategoryItemViewModelBase> GetAllCategoriesViewModels()
		{
			foreach (var category in RemoteStorage.Load<IDlpKeywordsCategoryListSubset>().Items)
			{
				yield return _itemViewModelFactory.CreateKeywordsCategoryViewModel(category,
				                                                                   GetCategoryPolicies(category.Id));
			}

			foreach (var category in RemoteStorage.Load<IDlpSdfCentralizedCategoryListSubset>().Items)
			{
				yield return _itemViewModelFactory.CreateSdfCategoryViewModel(category,
				                                                              GetCategoryPolicies(category.Id));
			}

			foreach (var category in RemoteStorage.Load<IDlpQuoteFingerprintingCentralizedCategoryListSubset>().Items)
			{
				yield return _itemViewModelFactory.CreateQuoteFingerprintingCategoryViewModel(category,
				                                                                              GetCategoryPolicies(category.Id));
			}

			foreach (var category in RemoteStorage.Load<IDlpTemplateFingerprintingCentralizedCategoryListSubset>().Items)
			{
				yield return _itemViewModelFactory.CreateTemplateFingerprintingCategoryViewModel(category,
				                                                                                 GetCategoryPolicies(category.Id));
			}

			// The updateable subset is not turned into view models directly. It is first converted
			// to subcategorized compliance categories for the configured culture name.
			IDlpGlobalUpdateableCategoryListSubset2 dlpUpdateableCategoryListSubset = RemoteStorage.Load<IDlpGlobalUpdateableCategoryListSubset2>();

			IEnumerable<DlpSubcategorizedComplianceCategory> subcategorizedComplianceCategories = 
				dlpUpdateableCategoryListSubset.Items.ToComplianceCategories(_cultureInfo.Name);

			foreach (var category in subcategorizedComplianceCategories)
			{
				// Every compliance category is created with the same fixed resource key
				// "DlpCategoriesAndPolicies_PciDss".
				yield return _itemViewModelFactory.CreateVendorCategoryViewModel(category, GetCategoryPolicies(category.Id),
				                                                                 "DlpCategoriesAndPolicies_PciDss");
			}
		}
	}
}
