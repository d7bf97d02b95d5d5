/*
 * Wraps another logger and forwards every write with the same severity, category and event id,
 * after stripping characters that are invalid in XML from the message.
 */
using Enterprise.Common.Logging;
using Enterprise.Common.XmlSerialization;

namespace Common.Logging
{
	public sealed class StringNormalizingLogger : ILogger
	{
		private readonly ILogger _wrapped;

		public StringNormalizingLogger(ILogger wrapped)
		{
			_wrapped = wrapped;
		}

		public void Write(string message, EventSeverity eventType, string category, int eventId)
		{
			_wrapped.Write(message.RemoveInvalidXmlCharacters(), eventType, category, eventId);
		}
	}
}
