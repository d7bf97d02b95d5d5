/*
 * Exports only the subset types that the subset description provider marks as profilable. All
 * other export behaviour comes from ConfigurationExporterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.SubsetsInformation;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.ExportImport
{
	public sealed class ProfileConfigurationExporter : ConfigurationExporterBase
	{
		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

		public ProfileConfigurationExporter(
			IConfigurationManager configurationManager,
			IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
			Version version,
			ISubsetDescriptionProvider subsetDescriptionProvider)
			: base(configurationManager, xmlSubsetSerializerProvider, version)
		{
			_subsetDescriptionProvider = subsetDescriptionProvider;
		}

		protected override IEnumerable<Type> FilterSubsets(IEnumerable<Type> exportingSubsets)
		{
			return exportingSubsets.Where(IsRelevantForProfile);
		}

		private bool IsRelevantForProfile(Type subsetType)
		{
			// The description is looked up by the exact type passed in. The importer, which starts
			// from objects, maps each runtime class to its interface before doing the same lookup.
			return _subsetDescriptionProvider[subsetType].IsProfilableSubset();
		}
	}
}
