/*
 * Describes one severity-rewrite rule. A message matches when its severity equals MessageSeverity
 * and the regular expression finds a match in its text; the message is then logged at
 * NewMessageSeverity.
 */
using System.Text.RegularExpressions;
using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Common.Logging
{
    public class ComponentLoggerFilterRecord
    {
        /// <summary>
        /// Without an explicit target severity, matched messages are downgraded to Information.
        /// </summary>
        public ComponentLoggerFilterRecord(EventSeverity messageSeverity, string messagePattern) : this(messageSeverity, EventSeverity.Information, messagePattern){ }

		public ComponentLoggerFilterRecord(EventSeverity messageSeverity, EventSeverity newMessageSeverity, string messagePattern)
		{
            AdvancedGuard.CheckValuesNotNull(messagePattern);
			MessageSeverity = messageSeverity;
			NewMessageSeverity = newMessageSeverity;
			// An invalid pattern fails here at construction. Matching searches anywhere in the
			// text, so a pattern must be anchored to require the whole message.
			MessagePattern = new Regex(messagePattern);
		}

        public bool IsMatch(EventSeverity severity, string eventMessage) 
        {
            return MessageSeverity == severity && MessagePattern.IsMatch(eventMessage);
        }

	    public EventSeverity MessageSeverity { get; private set; }

	    public EventSeverity NewMessageSeverity { get; private set; }

	    public Regex MessagePattern { get; private set; }
    }
}
