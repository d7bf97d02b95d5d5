/*
 * Writes incident backup archives as a sequence of streams: first a header holding the product
 * version string, then two streams per incident. The constructor writes the header, so it always
 * comes before any incident.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  using System;
  using System.IO;

  using Enterprise.Common;
  using Enterprise.Common.Dlp;
  using Enterprise.Common.XmlSerialization;

  public class ArchiveWriter<TIncident> : IArchiveWriter<TIncident>
    where TIncident : DlpIncidentBase
  {
    private readonly IStreamStorageWriter _streamStorageWriter;
    private readonly IXmlSerializerProvider _xmlSerializerProvider;

    public ArchiveWriter(IStreamStorageWriter streamStorageWriter, IXmlSerializerProvider xmlSerializerProvider, Version productVersion)
    {
      _streamStorageWriter = streamStorageWriter;
      _xmlSerializerProvider = xmlSerializerProvider;
      WriteHeader(productVersion);
    }

    public void Write(TIncident incident, Stream incidentData)
    {
      // Metadata is the UTC detection time followed by the serialized incident, the layout
      // ArchiveReader reads back and filters on.
      var stream = ((Stream)new MemoryStream()).WriteUtcDateTime(incident.DetectionTimeUtc).WriteObject(_xmlSerializerProvider, incident);

      _streamStorageWriter.WriteStream(stream);
      // Metadata must be written before the data stream, because the reader pairs them in that
      // order.
      _streamStorageWriter.WriteStream(incidentData);
    }

    private void WriteHeader(Version version)
    {
      var stream = ((Stream)new MemoryStream()).WriteObject(_xmlSerializerProvider, new ArchiveHeader {ProductVersion = version.ToString()});

      _streamStorageWriter.WriteStream(stream);
    }
  }
}
