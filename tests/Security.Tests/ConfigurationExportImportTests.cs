/*
 * Sends one DNS list item subset from a source configuration manager through the exporter's XML
 * text into an importer bound to a target manager, with the product versions chosen per test. A
 * small serializer writes the item as one element with two attributes. A validator that accepts
 * everything keeps validation out of the result. The target only records what it is asked to save,
 * so each test sees exactly which subsets the import wrote.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Common.Configuration.ExportImport;
using Configuration.SecurityForExchange.Antispam.Engine;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Exporting the configuration of a server to XML and importing it on another: the subsets come back as they
    /// were, and only a configuration of the same major and minor version is taken.
    /// </summary>
    public sealed class ConfigurationExportImportTests
    {
        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();
        /// <summary>
        /// Source answers loads from a dictionary filled in the constructor, while the target only
        /// collects saved subsets.
        /// </summary>
        private readonly Manager _source = new Manager();
        private readonly Manager _target = new Manager();

        public ConfigurationExportImportTests()
        {
            // The cast is needed to reach the generic CreateObject on IObjectCreator; the item's
            // two values are what the round trip must keep.
            var item = ((IObjectCreator)_typeManager).CreateObject<IDnsListItem>();
            item.Zone = "zen.example.org";
            item.Weight = 7;
            _source.Subsets[typeof(IDnsListItem)] = item;
        }

        [Fact]
        public void AnExportedConfigurationIsImportedWithItsSubsetsAsTheyWereAcrossBuildsOfOneVersion()
        {
            string exported = new StandaloneServerConfigurationExporter(_source, new Serializer(_typeManager), new Version(9, 5, 1, 10))
                .ExportConfiguration(new[] { typeof(IDnsListItem) });

            CreateImporter(new Version(9, 5, 7, 0)).ImportConfiguration(exported);

            // Exactly one subset is saved, rebuilt from the XML rather than taken from the source
            // object, and both of its values match.
            var imported = Assert.IsAssignableFrom<IDnsListItem>(Assert.Single(_target.Saved));
            Assert.Equal("zen.example.org", imported.Zone);
            Assert.Equal(7, imported.Weight);
        }

        [Fact]
        public void AConfigurationOfAnotherMajorOrMinorVersionIsRefusedAndNothingIsSaved()
        {
            string exported = new StandaloneServerConfigurationExporter(_source, new Serializer(_typeManager), new Version(9, 5))
                .ExportConfiguration(new[] { typeof(IDnsListItem) });

            // The minor of 9.6 and the major of 10.5 each differ from the exported 9.5. Both
            // imports throw, and nothing reaches the target, so the version is checked before any
            // subset is saved.
            Assert.Throws<HumanReadableException>(() => CreateImporter(new Version(9, 6)).ImportConfiguration(exported));
            Assert.Throws<HumanReadableException>(() => CreateImporter(new Version(10, 5)).ImportConfiguration(exported));
            Assert.Empty(_target.Saved);
        }

        private StandaloneServerConfigurationImporter CreateImporter(Version version)
        {
            return new StandaloneServerConfigurationImporter(_target, new Validator(), new Serializer(_typeManager), ResourceProvider.Default, version, new Logger());
        }

        private sealed class Manager : IConfigurationManager
        {
            public readonly Dictionary<Type, object> Subsets = new Dictionary<Type, object>();
            public readonly List<object> Saved = new List<object>();

            /// <summary>
            /// The dictionary indexer throws KeyNotFoundException for any type not put in Subsets,
            /// so only the DNS list item can be exported.
            /// </summary>
            public object Load(Type subsetInterface) => Subsets[subsetInterface];

            public void Save(object subset) => Saved.Add(subset);
        }

        /// <summary>Writes a DNS list item as an element with its two values.</summary>
        private sealed class Serializer : IXmlSubsetSerializerProvider, ISubsetSerializer
        {
            private readonly IObjectCreator _creator;

            public Serializer(IObjectCreator creator)
            {
                _creator = creator;
            }

            /// <summary>
            /// Returns itself for every type, because this serializer handles the one subset kind
            /// the tests export.
            /// </summary>
            public ISubsetSerializer CreateSubsetSerializer(Type subsetType) => this;

            public string Serialize(object subset)
            {
                var item = (IDnsListItem)subset;
                // The weight is written as its decimal text and read back by the int conversion on
                // the attribute in Deserialize.
                return new XElement("dnsListItem", new XAttribute("zone", item.Zone), new XAttribute("weight", item.Weight)).ToString();
            }

            public object Deserialize(string serializedSubset)
            {
                var element = XElement.Parse(serializedSubset);
                // The item is a fresh object from the type manager, so the imported subset is
                // never the source instance.
                var item = _creator.CreateObject<IDnsListItem>();
                // The explicit XAttribute conversions give null for a missing zone attribute but
                // throw for a missing weight attribute.
                item.Zone = (string)element.Attribute("zone");
                item.Weight = (int)element.Attribute("weight");
                return item;
            }

            public T Deserialize<T>(string serializedSubset) => (T)Deserialize(serializedSubset);

            public string SerializeSubset(object subset) => Serialize(subset);

            public object DeserializeSubset(Type subsetType, string serializedSubset) => Deserialize(serializedSubset);
        }

        private sealed class Validator : ISubsetValidator
        {
            /// <summary>
            /// An empty result set holds no errors, so every imported subset passes validation.
            /// </summary>
            public ValidationResults Validate(object subset) => new ValidationResults();
        }

        private sealed class Logger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
