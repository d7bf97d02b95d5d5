using System.IO;
using System.ServiceModel;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// An incident read from an archive with the content of its attached object.
    /// </summary>
    [MessageContract]
    public sealed class IncidentRecord<TIncident> where TIncident : DlpIncidentBase
    {
        private IncidentRecord()
        {
        }

        public IncidentRecord(TIncident incident, Stream data, long dataLength)
        {
            Incident = incident;
            Data = data;
            DataLength = dataLength;
        }

        [MessageHeader]
        public TIncident Incident { get; private set; }

        /// <summary>
        /// The attached object's content, empty when the incident has none.
        /// </summary>
        [MessageBodyMember]
        public Stream Data { get; private set; }

        [MessageHeader]
        public long DataLength { get; private set; }
    }
}
