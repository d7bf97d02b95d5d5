/*
 * Brings stored configuration subsets up to the running product version. UpgradeConfiguration
 * first reads the version stamped in four areas (profile, cluster, global, security officers)
 * through the previous-version loader. It stops there unless some area is older or the parameters
 * ask to reuse last installation data. Otherwise it logs, runs each selected subset upgrader with
 * this object as its access point for loading and saving subsets, copies upgradable
 * product-version-specific subsets, and finally stamps the current version into all four areas.
 * The four version fields stay null until GetConfigurationVersion runs, so the comparisons here
 * depend on it being called first.
 */
using System;
using System.Linq;

using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange;

using Enterprise.Configuration;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Storage;

using LoggerAttribute = Common.Attributes.LoggerAttribute;

namespace Common.Configuration.ConfigurationVersioning
{
   public class ConfigurationUpgrader
   {
      /// <summary>
      /// Stored versions per area, filled by GetConfigurationVersion and compared against
      /// ProductVersion.
      /// </summary>
      private ShortVersion _productVersionInConfigurationGlobal;
      private ShortVersion _productVersionInConfigurationProfiled;
      private ShortVersion _productVersionInConfigurationClustered;
      private ShortVersion _productVersionInConfigurationSecurityOfficers;

      protected static readonly ShortVersion DefaultProductVersion = new ShortVersion("0.0");

      [Logger]
      public ConfigurationUpgrader(ConfigurationUpgraderParameters parameters)
      {
         Parameters = parameters;
         ProductVersion = new ShortVersion(Parameters.ProductVersion);
      }

      protected ConfigurationUpgraderParameters Parameters
      {
         get;
      }

      protected ShortVersion ProductVersion
      {
         get;
      }

      /// <summary>
      /// Keeps only major and minor, so 11.2.3 and 11.2.9 compare equal and neither is older than
      /// the other.
      /// </summary>
      protected sealed class ShortVersion
      {
         private readonly Version _version;

         [Logger]
         public ShortVersion(Version version)
         {
            // The two-argument Version has no build or revision, so ToString yields a two-part
            // string such as "11.2".
            _version = new Version(version.Major, version.Minor);
         }

         [Logger]
         public ShortVersion(string version)
            : this(new Version(version))
         {
         }

         [Logger]
         public bool IsLessThan(ShortVersion other)
         {
            return _version < other._version;
         }

         [Logger]
         public bool IsEqual(ShortVersion other)
         {
            return _version.Equals(other._version);
         }

         [Logger]
         public override string ToString()
         {
            return _version.ToString();
         }
      }

      [Logger]
      public virtual bool SubsetIsOutdated(Type subsetType)
      {
         // A subset counts as outdated when reuse of last installation data is requested, or when
         // an area it carries a trait for is older. For example, a subset with only the global
         // trait, global version 10.0 and product 11.0 is outdated, while an older profile version
         // alone would not make it so.
         return Parameters.UseLastInstallationData
                || (TraitsHelper.SubsetHasTrait<ClusterStoredSubsetTrait>(Parameters.SubsetDescriptionProvider, subsetType)
                    && _productVersionInConfigurationClustered.IsLessThan(ProductVersion))
                || (TraitsHelper.SubsetHasTrait<ProfileStoredSubsetTrait>(Parameters.SubsetDescriptionProvider, subsetType)
                    && _productVersionInConfigurationProfiled.IsLessThan(ProductVersion))
                || (TraitsHelper.SubsetHasTrait<GlobalSubsetTrait>(Parameters.SubsetDescriptionProvider, subsetType)
                    && _productVersionInConfigurationGlobal.IsLessThan(ProductVersion))
                || (TraitsHelper.SubsetHasTrait<SecurityOfficersSubsetTrait>(Parameters.SubsetDescriptionProvider, subsetType)
                    && _productVersionInConfigurationSecurityOfficers.IsLessThan(ProductVersion));
      }

      [Logger]
      public TDestinationSubset LoadPreviousVersionSubset<TDestinationSubset>()
      {
         // Reads from the previous product version's store rather than through the configuration
         // manager used by LoadSubset and SaveSubset, then casts the untyped result to the
         // requested type.
         return (TDestinationSubset)Parameters.PreviousProductVersionSubsetLoader.LoadSubset(typeof(TDestinationSubset));
      }

      [Logger]
      public TDestinationSubset LoadSubset<TDestinationSubset>()
      {
         return Parameters.ConfigurationManager.Load<TDestinationSubset>();
      }

      [Logger]
      public void SaveSubset<TDestinationSubset>(TDestinationSubset subset)
      {
         Parameters.ConfigurationManager.Save(subset);
      }

      public virtual void UpgradeConfiguration()
      {
         // Must run first: every check below reads the version fields it fills.
         GetConfigurationVersion();

         // Nothing is upgraded, logged or re-stamped when all areas are current and last
         // installation data is not reused.
         if (!DoesAnyProductVersionLessThanCurrent() && !Parameters.UseLastInstallationData)
            return;

         LogUpgrading();

         // The version test does not depend on the upgrader, so when any area is older every
         // upgrader runs. Only with last installation data and no older area are upgraders skipped
         // whose destination subsets already hold non-default values.
         foreach (var subsetUpgrader in Parameters.SubsetUpgraders
                                                  .Where(subsetUpgrader => DoesAnyProductVersionLessThanCurrent()
                                                                           || (Parameters.UseLastInstallationData
                                                                               && !IsSubsetAlreadyUpgraded(subsetUpgrader))))
         {
            subsetUpgrader.UpgradeSubset(this);
         }

         // Version stamping comes last, so if an upgrader throws, the old versions stay stored and
         // the next run repeats the upgrade.
         UpgradeProductVersionSpecificSubsets();
         SetConfigurationVersion();
      }

      protected virtual bool DoesAnyProductVersionLessThanCurrent()
      {
         return _productVersionInConfigurationProfiled.IsLessThan(ProductVersion)
                || _productVersionInConfigurationClustered.IsLessThan(ProductVersion)
                || _productVersionInConfigurationGlobal.IsLessThan(ProductVersion)
                || _productVersionInConfigurationSecurityOfficers.IsLessThan(ProductVersion);
      }

      protected virtual string GetProductVersionByAreas()
      {
         return $"Profile configuration version = {_productVersionInConfigurationProfiled}; " +
                $"Cluster configuration version = {_productVersionInConfigurationClustered}; " +
                $"Global configuration version = {_productVersionInConfigurationGlobal}; " +
                $"Security officers configuration version = {_productVersionInConfigurationSecurityOfficers}; ";
      }

      protected bool IsSubsetAlreadyUpgraded(ISubsetUpgrader upgrader)
      {
         // True as soon as one destination subset loaded from the current configuration differs
         // from its default; an upgrader with no destination subsets counts as not upgraded.
         return upgrader.DestinationSubsets.Any(subset => !Parameters.SubsetSerializerProvider.IsSubsetDefault(Parameters.DefaultSubsetProvider,
                                                                                                               Parameters.ConfigurationManager.Load(subset),
                                                                                                               subset));
      }

      private void UpgradeProductVersionSpecificSubsets()
      {
         // Takes subsets whose version-specific trait is marked upgradable, passes them through
         // ExcludeObsoleteTrait, and keeps those SubsetIsOutdated reports for their storage areas.
         var upgradableProductVersionSpecificSubsets = TraitsHelper.ExcludeObsoleteTrait(
                                                                                                                    // Содержит атрибут ProductVersionSpecificSubsetAttribute и поле ProductVersionSpecificSubsetAttribute.IsUpgradable имеет значение true.
                                                                                                                    TraitsHelper.WhereHasTrait<ProductVersionSpecificSubsetTrait>(Parameters.SubsetDescriptionProvider, trait => trait.IsUpgradable)
                                                                                                                   )
                                                                         .Where(description => SubsetIsOutdated(description.Type));

         foreach (var description in upgradableProductVersionSpecificSubsets)
         {
            var previousSubset = Parameters.PreviousProductVersionSubsetLoader.LoadSubset(description.Type);

            // A previous value equal to the default is not saved, so it cannot overwrite the
            // current configuration.
            if (!Parameters.SubsetSerializerProvider.IsSubsetDefault(Parameters.DefaultSubsetProvider, previousSubset, description.Type))
               Parameters.ConfigurationManager.Save(previousSubset);
         }
      }

      protected void GetConfigurationVersion()
      {
         // Each stored version string is parsed here; a malformed value throws before any upgrade
         // starts.
         _productVersionInConfigurationProfiled      = new ShortVersion(LoadPreviousVersionSubset<IProductVersionSubsetProfile>().ProductVersion);
         _productVersionInConfigurationClustered     = new ShortVersion(LoadPreviousVersionSubset<IProductVersionSubsetClustered>().ProductVersion);
         _productVersionInConfigurationGlobal        = new ShortVersion(LoadPreviousVersionSubset<IProductVersionSubsetGlobal>().ProductVersion);
         _productVersionInConfigurationSecurityOfficers = new ShortVersion(LoadPreviousVersionSubset<IProductVersionSubsetSecurityOfficers>().ProductVersion);
      }

      private void SetConfigurationVersion()
      {
         // Only major.minor is written, matching what ShortVersion compares on the next run.
         var productVersion = ProductVersion.ToString();

         Parameters.ConfigurationManager.Modify<IProductVersionSubsetProfile>(subset => subset.ProductVersion = productVersion);
         Parameters.ConfigurationManager.Modify<IProductVersionSubsetClustered>(subset => subset.ProductVersion = productVersion);
         Parameters.ConfigurationManager.Modify<IProductVersionSubsetGlobal>(subset => subset.ProductVersion = productVersion);
         Parameters.ConfigurationManager.Modify<IProductVersionSubsetSecurityOfficers>(subset => subset.ProductVersion = productVersion);
      }

      private void LogUpgrading()
      {
         // The message lists the target version followed by the stored version of each area.
         Parameters.Logger.Write(Enterprise.Common.Logging.EventSeverity.Information,
                                 "Product configuration will be upgraded. " +
                                 $"Product version={ProductVersion}; " + GetProductVersionByAreas());
      }
   }
}
