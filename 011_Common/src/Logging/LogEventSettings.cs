/*
 * Describes one logging event: the enum member it comes from, its numeric id, its severity, its
 * grouping and the listeners it is enabled for.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Logging;
using Enterprise.Logging.ComponentLogging;

namespace Common.Logging
{
    public sealed class LogEventSettings
    {
        public LogEventSettings(IEnumerable<string> enabledListeners)
        {
            // The listeners are copied into a new list, so later changes to the source sequence
            // have no effect here; a null sequence makes ToList throw.
            EnabledEventListeners = enabledListeners.ToList();
        }
        /// <summary>
        /// SubsystemEventRegistry resolves this name with Type.GetType and matches SourceEventCode
        /// against that enum's member names.
        /// </summary>
        public string SourceEventCodeType { get; set; }

        public string SourceEventCode { get; set; }

        public int EventId { get; set; }

        public GroupingInfo GroupingInfo { get; set; }

        public EventSeverity EventSeverity { get; set; }

        public ICollection<string> EnabledEventListeners { get; private set; }
    }
}
