/*
 * Serves as both the category reader and the update description provider. The settable
 * IsInFakeMode flag sends category reads either to the real reader or to the fake test reader.
 * Update descriptions always come from the real provider. Only the description text changes in
 * fake mode, where each call returns a new random GUID string, so the text differs on every call.
 */
using System;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Configuration.Subsets.Updates;

namespace Enterprise.Configuration.Subsets.Dlp
{
	public sealed class SwitchableToFakeDlpVendorCategoriesConfigurationReaderDecorator : IDlpVendorCategoriesConfigurationReader, IDlpUpdateDescriptionProvider
	{
		private readonly IDlpVendorCategoriesConfigurationReader _realConfigurationReader;
		private readonly IDlpUpdateDescriptionProvider _realDlpUpdateDescriptionProvider;
		private readonly FakeDlpVendorCategoriesConfigurationReaderForUpdateTesting _fakeConfigurationReader;

		public SwitchableToFakeDlpVendorCategoriesConfigurationReaderDecorator(IDlpVendorCategoriesConfigurationReader realConfigurationReader, IDlpUpdateDescriptionProvider realDlpUpdateDescriptionProvider, FakeDlpVendorCategoriesConfigurationReaderForUpdateTesting fakeConfigurationReader)
		{
			this._realConfigurationReader = realConfigurationReader;
			this._realDlpUpdateDescriptionProvider = realDlpUpdateDescriptionProvider;
			this._fakeConfigurationReader = fakeConfigurationReader;
		}

		#region IDlpVendorCategoriesConfigurationReader members

		public IDlpGlobalUpdateableCategoryListSubset2 ReadConfiguration()
		{
			// The flag is checked on each call, so setting IsInFakeMode takes effect on the next
			// read.
			return this.GetConfigurationReader().ReadConfiguration();
		}

		#endregion IDlpVendorCategoriesConfigurationReader members

		#region IDlpUpdateDescriptionProvider members

		public DlpUpdateDescription GetDlpUpdateDescription()
		{
			return this._realDlpUpdateDescriptionProvider.GetDlpUpdateDescription();
		}

		public string GetDlpUpdateDescriptionTextOrEmpty()
		{
			if (this.IsInFakeMode)
			{
				return Guid.NewGuid().ToString();
			}

			return this._realDlpUpdateDescriptionProvider.GetDlpUpdateDescriptionTextOrEmpty();
		}

		#endregion IDlpUpdateDescriptionProvider members

		/// <summary>
		/// Starts as false, so the real reader and the real description text are used until this is
		/// set.
		/// </summary>
		public bool IsInFakeMode { get; set; }

		private IDlpVendorCategoriesConfigurationReader GetConfigurationReader()
		{
			if (this.IsInFakeMode)
			{
				return this._fakeConfigurationReader;
			}
			else
			{
				return this._realConfigurationReader;
			}
		}
	}
}
