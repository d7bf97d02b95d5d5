using System.IO;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// An incident read from an archive with the content of its attached object.
    /// </summary>
    public sealed class IncidentRecord<TIncident> where TIncident : DlpIncidentBase
    {
        public IncidentRecord(TIncident incident, Stream data, long dataLength)
        {
            Incident = incident;
            Data = data;
            DataLength = dataLength;
        }

        public TIncident Incident { get; private set; }

        /// <summary>
        /// The attached object's content, empty when the incident has none.
        /// </summary>
        public Stream Data { get; private set; }

        public long DataLength { get; private set; }
    }
}
