/*
 * Exports every requested subset type unchanged, with no profile filtering; all the work is done
 * by ConfigurationExporterBase.
 */
using System;
using System.Collections.Generic;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;

namespace Common.Configuration.ExportImport
{
	public sealed class StandaloneServerConfigurationExporter : ConfigurationExporterBase
	{
		public StandaloneServerConfigurationExporter(
			IConfigurationManager configurationManager,
			IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
			Version version)
			: base(configurationManager, xmlSubsetSerializerProvider, version)
		{
		}

		protected override IEnumerable<Type> FilterSubsets(IEnumerable<Type> exportingSubsets)
		{
			// Order and duplicates in the input are kept as given.
			return exportingSubsets;
		}
	}
}
