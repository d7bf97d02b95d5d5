/*
 * Writes a subset object to the component logger as a single message at the given severity: the
 * fixed prefix "Current subset value: " followed by the text the serializer provider returns for
 * that subset.
 */
using Enterprise.Common.Logging;

using Enterprise.Configuration.Storage;

namespace Common.Logging
{
	public sealed class SubsetLogger : ISubsetLogger
	{
		private readonly IComponentLogger _componentLogger;
		private readonly IXmlSubsetSerializerProvider _subsetSerializerProvider;

		public SubsetLogger(IComponentLogger componentLogger, IXmlSubsetSerializerProvider subsetSerializerProvider)
		{
			_componentLogger = componentLogger;
			_subsetSerializerProvider = subsetSerializerProvider;
		}

		public void LogSubsetContent(EventSeverity severity, object subset)
		{
			_componentLogger.Write(severity, "Current subset value: " + _subsetSerializerProvider.SerializeSubset(subset));
		}
	}
}
