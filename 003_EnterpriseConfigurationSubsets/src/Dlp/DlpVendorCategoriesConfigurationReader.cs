/*
 * Builds the global updateable vendor category list by asking the injected provider for the
 * current update description. It then converts that description with ToGlobalSubset, which uses
 * the injected object creator to make the subset objects.
 */
using Enterprise.Configuration.Subsets.Dlp.Updates;

namespace Enterprise.Configuration.Subsets.Dlp
{
	public sealed class DlpVendorCategoriesConfigurationReader : IDlpVendorCategoriesConfigurationReader
	{
		private readonly IDlpUpdateDescriptionProvider _dlpUpdateDescriptionProvider;
		private readonly IObjectCreator _objectCreator;

		public DlpVendorCategoriesConfigurationReader(IDlpUpdateDescriptionProvider dlpUpdateDescriptionProvider, IObjectCreator objectCreator)
		{
			this._dlpUpdateDescriptionProvider = dlpUpdateDescriptionProvider;
			this._objectCreator = objectCreator;
		}

		#region IDlpVendorCategoriesConfigurationReader members

		public IDlpGlobalUpdateableCategoryListSubset2 ReadConfiguration()
		{
			// Nothing is stored here, so every call asks the provider again for a description.
			return this._dlpUpdateDescriptionProvider.GetDlpUpdateDescription().ToGlobalSubset(this._objectCreator);
		}

		#endregion IDlpVendorCategoriesConfigurationReader members
	}
}
