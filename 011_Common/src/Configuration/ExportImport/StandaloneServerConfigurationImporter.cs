/*
 * Imports every subset that deserialized, without filtering. The version check, validation, server
 * binding and saving are left to ConfigurationImporterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Validation;

namespace Common.Configuration.ExportImport
{
	public sealed class StandaloneServerConfigurationImporter : ConfigurationImporterBase
	{
		public StandaloneServerConfigurationImporter(IConfigurationManager configurationManager, ISubsetValidator subsetValidator,
			IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, IResourceProvider resourceProvider, Version version, IComponentLogger logger)
			: base(configurationManager, subsetValidator, xmlSubsetSerializerProvider, resourceProvider, version, logger)
		{
		}

		protected override object[] FilterSubsets(IEnumerable<object> loadedSubsets)
		{
			// ToArray still materializes the sequence, because the base class walks the result
			// three times: for validation, server binding and saving.
			return loadedSubsets.ToArray();
		}
	}
}
