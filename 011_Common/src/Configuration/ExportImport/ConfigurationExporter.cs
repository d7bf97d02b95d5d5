/*
 * Builds an XML text export of the chosen configuration subsets. Each requested type is loaded
 * from the configuration manager and serialized with that type's serializer. The result is
 * reparsed and wrapped in a subset element tagged with the type's assembly-qualified name. All of
 * these sit under an exportedConfiguration root stamped with the version given to the constructor,
 * which is the layout ConfigurationImporter reads back.
 */
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Common.Collections;
using Enterprise.Common.XmlSerialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Common.Configuration.ExportImport
{
    public sealed class ConfigurationExporter : IConfigurationExporter
    {
        readonly IConfigurationManager _configurationManager;
        readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
        readonly Version _version;

        public ConfigurationExporter(IConfigurationManager configurationManager, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, Version version)
        {
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            _configurationManager = configurationManager;
            _version = version;
        }

        public string ExportConfiguration(IEnumerable<Type> exportingSubsets)
        {
            // The query runs while the XDocument is built, so loading and serializing happen here
            // in the order of exportingSubsets. Types whose AssemblyQualifiedName is null, such as
            // generic parameters, are left out, but only after they are loaded and serialized.
            // Parsing the serialized text and adding its Elements nests the subset as real XML
            // under its subset element instead of as escaped text.
            var exportedConfiguration =

                new XDocument(
                    new XElement("exportedConfiguration",
                        new XAttribute("version", _version),

                        new XElement("subsets",
                            from subsetType in exportingSubsets
                            let subset = _configurationManager.Load(subsetType)
                            let serializer = _xmlSubsetSerializerProvider.CreateSubsetSerializer(subsetType)
                            let serializedSubset = serializer.Serialize(subset)
                            let assemblyQualifiedName = subsetType.AssemblyQualifiedName
                            where assemblyQualifiedName != null
                            select new XElement("subset",
                                new XAttribute("subsetType", assemblyQualifiedName),
                                XDocument.Parse(serializedSubset).Elements()))));

            // XDocument.ToString returns indented XML without an XML declaration.
            return exportedConfiguration.ToString();
        }
    }
}
