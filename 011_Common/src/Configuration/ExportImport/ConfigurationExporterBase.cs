/*
 * Builds an XML export of configuration subsets. The root element carries the version and holds a
 * subsets element, with one subset element per type containing the serialized subset and the
 * type's assembly-qualified name. Subclasses choose which types go in through FilterSubsets. The
 * element and attribute names are internal so that ConfigurationImporterBase reads the same layout
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Enterprise.Common;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;

namespace Common.Configuration.ExportImport
{
	public abstract class ConfigurationExporterBase : IConfigurationExporter
	{
		private readonly IConfigurationManager _configurationManager;
		private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
		private readonly Version _version;

		private const string SubsetsElementName = "subsets";
		internal const string ExportedConfigurationElementName = "exportedConfiguration";
		internal const string VersionAttributeName = "version";
		internal const string SubsetElementName = "subset";
		internal const string SubsetTypeAttributeName = "subsetType";

		protected ConfigurationExporterBase(IConfigurationManager configurationManager, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, Version version)
		{
			_xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
			_configurationManager = configurationManager;
			_version = version;
		}

		public string ExportConfiguration(IEnumerable<Type> exportingSubsets)
		{
			// Each kept type is loaded from the configuration manager and serialized by its own
			// serializer. The result is parsed back into XML so its elements nest under the subset
			// element. Types with no assembly-qualified name are dropped, but only after they have
			// already been loaded and serialized.
			XDocument document = new XDocument(
				new XElement(ExportedConfigurationElementName,
					new XAttribute(VersionAttributeName, _version),
					new XElement(SubsetsElementName, FilterSubsets(exportingSubsets)
						.Select(subsetType => new { subsetType, subset = _configurationManager.Load(subsetType) })
						.Select(s => new { s.subsetType, serializedSubset = _xmlSubsetSerializerProvider.CreateSubsetSerializer(s.subsetType).Serialize(s.subset) })
						.Select(s => new { s.serializedSubset, assemblyQualifiedName = s.subsetType.AssemblyQualifiedName })
						.Where(s => s.assemblyQualifiedName != null)
						.Select(s => new XElement(SubsetElementName,
									new XAttribute(SubsetTypeAttributeName, s.assemblyQualifiedName),
									XDocument.Parse(s.serializedSubset).Elements())))));
			return document.ToString();
		}

		protected abstract IEnumerable<Type> FilterSubsets(IEnumerable<Type> exportingSubsets);
	}
}
