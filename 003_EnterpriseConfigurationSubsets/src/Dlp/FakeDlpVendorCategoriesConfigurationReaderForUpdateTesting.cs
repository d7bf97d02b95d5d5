/*
 * Produces a category list that differs from the stored one, so the update path can be exercised.
 * It loads the current list through the configuration loader, clones it, raises the version by one
 * and appends one test category. That category gets a new random id and a single description in
 * the product culture, so each call adds a distinct entry.
 */
using System;
using System.Globalization;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Configuration.Subsets.Updates;

namespace Enterprise.Configuration.Subsets.Dlp
{
	public sealed class FakeDlpVendorCategoriesConfigurationReaderForUpdateTesting :
		IDlpVendorCategoriesConfigurationReader
	{
		private readonly IConfigurationLoader _configurationLoader;
		private readonly IObjectCreator _objectCreator;
		private readonly CultureInfo _productCultureInfo;

		public FakeDlpVendorCategoriesConfigurationReaderForUpdateTesting(IConfigurationLoader configurationLoader, IObjectCreator objectCreator, CultureInfo productCultureInfo)
		{
			this._configurationLoader = configurationLoader;
			this._objectCreator = objectCreator;
			this._productCultureInfo = productCultureInfo;
		}

		#region IDlpVendorCategoriesConfigurationReader members

		public IDlpGlobalUpdateableCategoryListSubset2 ReadConfiguration()
		{
			IDlpGlobalUpdateableCategoryListSubset2 currentCategories = this._configurationLoader.Load<IDlpGlobalUpdateableCategoryListSubset2>();
			// The version and items are changed on the clone, not on the instance the loader
			// returned.
			IDlpGlobalUpdateableCategoryListSubset2 newCategories = this._objectCreator.CloneObject(currentCategories);
			// A stored version of 7 gives a result with version 8.
			newCategories.Version = currentCategories.Version + 1;
			newCategories.Items.Add(this.CreateTestDlpUpdateableCategory());
			return newCategories;
		}

		private IDlpSubcategorizedUpdateableCategory CreateTestDlpUpdateableCategory()
		{
			IDlpSubcategorizedUpdateableCategory result = this._objectCreator.CreateObject<IDlpSubcategorizedUpdateableCategory>();
			result.Id = Guid.NewGuid();
			result.Description.Add(this.CreateTestDlpUpdateableCategoryDescription());
			return result;
		}

		private IDlpUpdateableCategoryDescription CreateTestDlpUpdateableCategoryDescription()
		{
			IDlpUpdateableCategoryDescription result = this._objectCreator.CreateObject<IDlpUpdateableCategoryDescription>();
			// LocaleId takes the culture name, such as "en-US", so the test description is filed
			// under the product's own locale.
			result.LocaleId = this._productCultureInfo.Name;
			result.Name = "New TEST Vendor Category Name";
			result.ShortDescription = "New TEST Vendor Category Short Description";
			result.FullDescription = "New TEST Vendor Category Full Description";
			return result;
		}

		#endregion IDlpVendorCategoriesConfigurationReader members
	}
}
