using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// An entry of an incident's history: when, by whom, what (its body) and the author's comment.
    /// </summary>
    [XmlInclude(typeof(DlpIncidentArchivedHistoryRecord))]
    [XmlInclude(typeof(DlpIncidentStatusChangedHistoryRecord))]
    [KnownType(typeof(DlpIncidentArchivedHistoryRecord))]
    [KnownType(typeof(DlpIncidentStatusChangedHistoryRecord))]
    public abstract class DlpIncidentHistoryRecordBase
    {
        public DateTime DateTime { get; set; }

        public string Author { get; set; }

        public string Comment { get; set; }

        public abstract string GetBody(IResourceProvider resourceProvider);
    }
}
