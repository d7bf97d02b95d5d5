/*
 * Imports configuration from the XML text that ConfigurationExporter produces. The text is parsed,
 * and its version must match this build's major and minor numbers. Each subset element is
 * deserialized with its type's serializer, and elements that fail are logged and dropped. The
 * surviving subsets are validated together, and any failure stops the import before anything is
 * saved. Report generation task schedule subsets then receive the local server identifier, and
 * every subset is saved in document order.
 */
using Configuration.SecurityForExchange.ExchangeServer;
using Configuration.SecurityForExchange.Statistics;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Validation;
using Enterprise.Logging;
using Enterprise.Scheduling.Server.Common;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Common.Configuration.ExportImport
{
    public sealed class ConfigurationImporter : IConfigurationImporter
    {
        readonly IConfigurationManager _configurationManager;
        readonly ISubsetValidator _subsetValidator;
        readonly IResourceProvider _resourceProvider;
        readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
        readonly Version _version;
        readonly IComponentLogger _logger;

        public ConfigurationImporter(
            IConfigurationManager configurationManager,
            ISubsetValidator subsetValidator,
            IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
            IResourceProvider resourceProvider,
            Version version,
            IComponentLogger logger)
        {
            _version = version;
            _logger = logger;
            _configurationManager = configurationManager;
            _subsetValidator = subsetValidator;
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            _resourceProvider = resourceProvider;
        }

        public void ImportConfiguration(string exportedConfiguration)
        {
            // Empty input is rejected before parsing; XML that is malformed still throws from
            // XDocument.Parse below.
            Guard.CheckNotEmpty(exportedConfiguration, "exportedConfiguration");

            var parsedExportedConfiguration = XDocument.Parse(exportedConfiguration);

            // The version is checked before any subset is deserialized, so an incompatible export
            // fails without per-subset errors being logged.
            ValidateConfigurationVersion(parsedExportedConfiguration);

            var subsets = LoadExportedSubsets(parsedExportedConfiguration);
            // Validation covers every subset before ApplySubsets, so a single invalid subset means
            // none are saved.
            ValidateSubsets(subsets);

            // Must run after validation and before saving: each such subset's Id is replaced with
            // this server's ServerIdentifier from IServerProductInstallation3, rather than the
            // value that was exported.
            SetOwningServerOnReportGenerationTaskSubset(subsets);

            ApplySubsets(subsets);
        }

        void SetOwningServerOnReportGenerationTaskSubset(object[] subsets)
        {
            var reportGenerationTaskSubsets =
                subsets
                .OfType<IRenviliaReportGenerationTaskScheduleSettingsSubset>();

            // The installation subset is loaded again for each matching subset; when none match,
            // it is not loaded at all.
            foreach (var reportGenerationTaskSubset in reportGenerationTaskSubsets)
                reportGenerationTaskSubset.Id =
                    _configurationManager.Load<IServerProductInstallation3>().ServerIdentifier;
        }

        void ApplySubsets(object[] subsets)
        {
            // Saves run one after another; if one throws, earlier subsets stay saved and later
            // ones are not.
            foreach (var subset in subsets)
                _configurationManager.Save(subset);
        }

        void ValidateSubsets(object[] subsets)
        {
            var errorMessages = ValidateSubsetsAndReturnErrorMessages(subsets).ToArray();
            // The exception is built only when at least one message exists.
            Guard.CheckFalse(errorMessages.Any(), () => CreateExceptionForInvalidConfiguration(errorMessages));
        }

        /// <summary>
        /// Yields one line per invalid subset: the runtime type name, a colon, then its validation
        /// results joined by semicolons. For example, two failures give "Name: first;second". Valid
        /// subsets add nothing.
        /// </summary>
        string[] ValidateSubsetsAndReturnErrorMessages(object[] subsets)
        {
            return
                subsets
                .Select(subset => new { subset, subsetTypeName = subset.GetType().Name })
                .Select(s => new { s, validationResults = _subsetValidator.Validate(s.subset) })
                .Where(s => !s.validationResults.IsValid)
                .Select(s => string.Format("{0}: {1}", s.s.subsetTypeName, s.validationResults.JoinToString(";")))
                .ToArray();
        }

        HumanReadableException CreateExceptionForInvalidConfiguration(string[] errorMessages)
        {
            // The message is the localized header line followed by each error message on its own
            // line.
            return new HumanReadableException(
                _resourceProvider.GetString_ImportExportConfiguration_ConfigurationIsInvalid() +
                Environment.NewLine +
                errorMessages.JoinToString(Environment.NewLine));
        }

        void ValidateConfigurationVersion(XContainer configuration)
        {
            // Single throws if the root element is missing or repeated, or if it does not have
            // exactly one version attribute; such errors are not turned into the human-readable
            // exception.
            var configurationVersionString =
                configuration
                .Descendants("exportedConfiguration")
                .Single().Attributes("version")
                .Single().Value;

            // An unparseable version falls back to new Version(), which is 0.0 and fails the check
            // below unless this build is also 0.0. Only major and minor are compared, so an export
            // from 3.2.1 imports into 3.2.7 but not into 3.3.0.
            var configurationVersion = TryParseVersion(configurationVersionString, defaultValue: new Version());

            Guard.CheckTrue(
                configurationVersion.Major == _version.Major
                && configurationVersion.Minor == _version.Minor,

                () => new HumanReadableException(
                    _resourceProvider.GetString_ImportExportConfiguration_ConfigurationVersionIsIncompatible()));
        }

        static Version TryParseVersion(string configurationVersionString, Version defaultValue)
        {
            // When the Version constructor throws an exception that this helper handles, the
            // handler returns defaultValue in place of a parsed version.
            return ExceptionHandling.CriticalExceptionSafeHandle(
                executeSafe: () => new Version(configurationVersionString),
                handleUnsafe: _ => defaultValue);
        }

        object[] LoadExportedSubsets(XContainer configuration)
        {
            // SelectMany flattens the zero- or one-element arrays, so failed subsets drop out and
            // the rest keep document order; Descendants matches subset elements at any depth.
            return
                configuration
                .Descendants("subset")
                .SelectMany(DeserializeSubsetIfPossible)
                .ToArray();
        }

        object[] DeserializeSubsetIfPossible(XElement subsetElement)
        {
            return ExceptionHandling.CriticalExceptionSafeHandle(
                executeSafe: () =>
                {
                    // Needs exactly one subsetType attribute and exactly one child element; a
                    // missing attribute, an unknown type or an extra child throws and is handled
                    // below.
                    var subsetType = Type.GetType(subsetElement.Attributes("subsetType").Single().Value, throwOnError: true);
                    var serializer = _xmlSubsetSerializerProvider.CreateSubsetSerializer(subsetType);
                    return new object[] { serializer.Deserialize(subsetElement.Elements().Single().ToString()) };
                },
                handleUnsafe: exception =>
                {
                    // A subset that cannot be read is logged and skipped instead of failing the
                    // whole import, so the remaining subsets still go on to validation.
                    _logger.WriteException(EventSeverity.Error, exception);
                    return new object[0];
                });
        }
    }
}
