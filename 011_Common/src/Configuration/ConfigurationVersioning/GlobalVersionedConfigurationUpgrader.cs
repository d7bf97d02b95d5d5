/*
 * Brings the global configuration up to the current product version. It first runs
 * GetConfigurationVersion, then copies outdated product-version-specific subsets forward from the
 * previous storage, and finally stamps the global product-version subset with ProductVersion.
 */
using System;
using System.Linq;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.ConfigurationVersioning
{
	public class GlobalVersionedConfigurationUpgrader : ConfigurationUpgrader
	{
		public GlobalVersionedConfigurationUpgrader(ConfigurationUpgraderParameters parameters) : base (parameters)
		{
		}

		public override void UpgradeConfiguration()
		{
			GetConfigurationVersion();

			UpgradeProductVersionSpecificSubsets();

			// This write comes last, so the stored version changes only after every outdated
			// subset has been copied. If copying throws, the old version stays.
			Parameters.ConfigurationManager.Modify<IProductVersionSubsetGlobal>(subset =>
			{
				subset.ProductVersion = ProductVersion.ToString();
			});
		}

		private void UpgradeProductVersionSpecificSubsets()
		{
			// Keeps subsets marked product-version-specific with IsUpgradable set, drops those
			// carrying the obsolete trait, and keeps only those that SubsetIsOutdated reports for
			// their type.
			var descriptionsForUpgradableProductVersionSpecificSubsets =
				Parameters.SubsetDescriptionProvider
					.WhereHasTrait<ProductVersionSpecificSubsetTrait>(trait => trait.IsUpgradable)
					.ExcludeObsoleteTrait()
					.Where(description => SubsetIsOutdated(description.Type));

			foreach (SubsetDescription description in descriptionsForUpgradableProductVersionSpecificSubsets)
			{
				ISubsetStorage storage = Parameters.PreviousSubsetStorageFactory.CreateSubsetStorage(description.Type);
				SubsetLoadingResult loadingResult = storage.Load();

				// A subset that the previous storage does not hold is skipped, and whatever the
				// current configuration has for it stays.
				if (loadingResult.IsSubsetAvailable)
				{
					Parameters.ConfigurationManager.Save(loadingResult.Subset);
				}
			}
		}
	}
}
