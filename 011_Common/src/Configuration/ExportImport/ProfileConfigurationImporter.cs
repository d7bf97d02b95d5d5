/*
 * Imports only the profilable subsets from an exported configuration and drops the rest before
 * ConfigurationImporterBase validates and saves. Deserialized subsets are concrete objects, so
 * each runtime class is first mapped through the subset type manager to the subset interface it
 * implements. That interface's description decides whether the subset stays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.SubsetsInformation;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Validation;

namespace Common.Configuration.ExportImport
{
	public sealed class ProfileConfigurationImporter : ConfigurationImporterBase
	{
		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
		private readonly ISubsetTypeManager _subsetTypeManager;

		public ProfileConfigurationImporter(IConfigurationManager configurationManager, ISubsetValidator subsetValidator,
			IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, IResourceProvider resourceProvider, Version version, IComponentLogger logger, ISubsetDescriptionProvider subsetDescriptionProvider, ISubsetTypeManager subsetTypeManager)
			: base(configurationManager, subsetValidator, xmlSubsetSerializerProvider, resourceProvider, version, logger)
		{
			_subsetDescriptionProvider = subsetDescriptionProvider;
			_subsetTypeManager = subsetTypeManager;
		}

		protected override object[] FilterSubsets(IEnumerable<object> loadedSubsets)
		{
			// Filtering runs before validation, so an invalid subset that is not profilable never
			// blocks the import.
			return loadedSubsets.Where(IsRelevantForProfile).ToArray();
		}

		private bool IsRelevantForProfile(object subset)
		{
			Type subsetInterface = _subsetTypeManager.GetImplementedInterface(subset.GetType());
			return _subsetDescriptionProvider[subsetInterface].IsProfilableSubset();
		}
	}
}
