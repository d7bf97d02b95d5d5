/*
 * Imports a configuration in the layout written by ConfigurationExporterBase. It parses the XML
 * and rejects it unless the major and minor version match this build's. It then deserializes each
 * subset element, lets subclasses filter the results, and validates them all. Report generation
 * schedule subsets are bound to this server, and then everything is saved. Nothing is saved unless
 * every remaining subset passes validation, because validation covers the whole array before
 * ApplySubsets runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Common.Configuration.ExportImport
{
	public abstract class ConfigurationImporterBase : IConfigurationImporter
	{
		private readonly IConfigurationManager _configurationManager;
		private readonly ISubsetValidator _subsetValidator;
		private readonly IResourceProvider _resourceProvider;
		private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
		private readonly Version _version;
		private readonly IComponentLogger _logger;

		protected ConfigurationImporterBase(IConfigurationManager configurationManager, ISubsetValidator subsetValidator,
			IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, IResourceProvider resourceProvider, Version version, IComponentLogger logger)
		{
			_version = version;
			_logger = logger;
			_configurationManager = configurationManager;
			_subsetValidator = subsetValidator;
			_xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
			_resourceProvider = resourceProvider;
		}

		public void ImportConfiguration(string importingConfiguration)
		{
			// Empty input is rejected before parsing; malformed XML throws from XDocument.Parse.
			Guard.CheckNotEmpty(importingConfiguration, nameof(importingConfiguration));

			var configuration = XDocument.Parse(importingConfiguration);
			ValidateConfigurationVersion(configuration);

			// Subset elements that failed to deserialize are already gone at this point. An import
			// can therefore succeed with fewer subsets than the file holds.
			object[] loadedSubsets = FilterSubsets(LoadSubsets(configuration));

			ValidateSubsets(loadedSubsets);
			// Runs after validation and before saving, so the Id written here is the one that gets
			// persisted.
			SetOwningServerOnReportGenerationTaskSubset(loadedSubsets);
			ApplySubsets(loadedSubsets);
		}

		private void SetOwningServerOnReportGenerationTaskSubset(IEnumerable<object> subsets)
		{
			IRenviliaReportGenerationTaskScheduleSettingsSubset[] subsetsToSave = subsets.OfType<IRenviliaReportGenerationTaskScheduleSettingsSubset>().ToArray();

			foreach (IRenviliaReportGenerationTaskScheduleSettingsSubset subset in subsetsToSave)
			{
				IServerProductInstallation3 serverProductInstallation = _configurationManager.Load<IServerProductInstallation3>();
				IIdentifiable identifiable = subset;
				// Whatever Id the imported schedule subset carried is overwritten with the local
				// server's ServerIdentifier.
				identifiable.Id = serverProductInstallation.ServerIdentifier;
			}
		}

		protected abstract object[] FilterSubsets(IEnumerable<object> loadedSubsets);


		private void ApplySubsets(IEnumerable<object> subsets)
		{
			foreach (object subset in subsets)
			{
				_configurationManager.Save(subset);
			}
		}

		private void ValidateSubsets(IEnumerable<object> subsets)
		{
			string[] errorMessages = ValidateSubsetsAndReturnErrorMessages(subsets).ToArray();
			// All failing subsets are collected first, so one exception lists every problem, one
			// per line after the localized heading.
			Guard.CheckFalse(errorMessages.Any(), () => CreateExceptionForInvalidConfiguration(errorMessages));
		}

		private string[] ValidateSubsetsAndReturnErrorMessages(IEnumerable<object> subsets)
		{
			// Each failing subset becomes one line: its runtime class name, a colon and a space,
			// then its validation results joined with semicolons.
			return subsets
				.Select(subset => new {subset, subsetTypeName = subset.GetType().Name})
				.Select(s => new {s.subsetTypeName, validationResults = _subsetValidator.Validate(s.subset)})
				.Where(s => !s.validationResults.IsValid)
				.Select(s => s.subsetTypeName + ": " + s.validationResults.JoinToString(";")).ToArray();
		}

		private HumanReadableException CreateExceptionForInvalidConfiguration(IEnumerable<string> errorMessages)
		{
			return
				new HumanReadableException(_resourceProvider.GetString_ImportExportConfiguration_ConfigurationIsInvalid() + Environment.NewLine +
				                           errorMessages.JoinToString(Environment.NewLine));
		}

		private void ValidateConfigurationVersion(XContainer configuration)
		{
			// Exactly one export root element with exactly one version attribute is required;
			// Single throws otherwise.
			string configurationVersionString = configuration
				.Descendants(ConfigurationExporterBase.ExportedConfigurationElementName)
				.Single()
				.Attributes(ConfigurationExporterBase.VersionAttributeName)
				.Single().Value;
			// An unparseable version falls back to 0.0, which fails the check below unless this
			// build is itself 0.0. Only major and minor must match: a 5.2.1 export imports into
			// 5.2.7 but not into 5.3.0.
			Version configurationVersion = TryParseVersion(configurationVersionString, new Version());
			Guard.CheckTrue(configurationVersion.Major == _version.Major && configurationVersion.Minor == _version.Minor,
				() => new HumanReadableException(_resourceProvider.GetString_ImportExportConfiguration_ConfigurationVersionIsIncompatible()));
		}

		private static Version TryParseVersion(string configurationVersionString, Version defaultValue)
		{
			// The handler lambda turns a failure of the Version constructor into defaultValue
			// instead of an exception.
			return ExceptionHandling.CriticalExceptionSafeHandle(() => new Version(configurationVersionString), _ => defaultValue);
		}

		private object[] LoadSubsets(XContainer configuration)
		{
			// Descendants finds subset elements at any depth, and SelectMany flattens the
			// zero-or-one result of each into a single array.
			return configuration
				.Descendants(ConfigurationExporterBase.SubsetElementName)
				.SelectMany(DeserializeSubsetIfPossible)
				.ToArray();
		}

		private object[] DeserializeSubsetIfPossible(XElement subsetElement)
		{
			// A bad entry is logged as an error and yields an empty array, so it does not stop the
			// rest. This covers a type that cannot be resolved (throwOnError is true), a failing
			// serializer, or an element without exactly one child.
			return ExceptionHandling.CriticalExceptionSafeHandle(() =>
			{
				var subsetType = Type.GetType(subsetElement.Attributes(ConfigurationExporterBase.SubsetTypeAttributeName).Single().Value, true);
				ISubsetSerializer serializer = _xmlSubsetSerializerProvider.CreateSubsetSerializer(subsetType);
				return new[] { serializer.Deserialize(subsetElement.Elements().Single().ToString()) };
			}, exception =>
			{
				_logger.WriteException(EventSeverity.Error, exception, false);
				return new object[0];
			});
		}
	}
}
