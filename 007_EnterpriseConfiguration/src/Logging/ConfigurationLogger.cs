/*
 * Turns configuration storage events into localized text and writes them to the component logger
 * under their ConfigurationEventType.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;

namespace Enterprise.Configuration.Logging
{
	/// <summary>
	/// Writes the events of the configuration's storages, in the given resource provider's language.
	/// </summary>
	public sealed class ConfigurationLogger
	{
		private readonly IComponentLogger<ConfigurationEventType> _logger;
		private readonly IResourceProvider _resourceProvider;

		public ConfigurationLogger(IComponentLogger<ConfigurationEventType> logger, IResourceProvider resourceProvider)
		{
			_logger = logger;
			_resourceProvider = resourceProvider;
		}

		/// <summary>
		/// Only the type's short Name and the exception's Message reach the text, not the namespace
		/// or the stack trace; the entry is written as SubsetLoadingFailed.
		/// </summary>
		public void WriteSubsetLoadingFailed(Type subsetType, string location, Exception exception)
		{
			_logger.Write(
				_resourceProvider.GetString_Configuration_SubsetLoadingFailed(subsetType.Name, location, exception.Message),
				ConfigurationEventType.SubsetLoadingFailed);
		}
	}
}
