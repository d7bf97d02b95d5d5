/*
 * Reads incident backup archives back as records, filtered by detection time. ReadAll first checks
 * that the storage holds at least one stream. It then skips the first stream, which is the header
 * the writer emits, and gives the rest to Unzip as metadata/data stream pairs, in the order
 * ArchiveWriter writes them. Each pair becomes zero or one record, and SelectMany flattens these
 * into a single sequence.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;

  using Enterprise.Common;
  using Enterprise.Common.Dlp;
  using Enterprise.Common.ExtensionAlgorithms;
  using Enterprise.Common.Localizing;
  using Enterprise.Common.Collections;
  using Enterprise.Common.XmlSerialization;

  internal sealed class ArchiveReader<TIncident> : IArchiveReader<TIncident> where TIncident : DlpIncidentBase
  {
    private readonly IResourceProvider _resourceProvider;
    private readonly IStreamStorageReader _streamStorageReader;
    private readonly IXmlSerializerProvider _xmlSerializerProvider;

    public ArchiveReader(IStreamStorageReader streamStorageReader,
                           IXmlSerializerProvider xmlSerializerProvider,
                           IResourceProvider resourceProvider)
    {
      _streamStorageReader = streamStorageReader;
      _xmlSerializerProvider = xmlSerializerProvider;
      _resourceProvider = resourceProvider;
    }

    public IEnumerable<IncidentRecord<TIncident>> ReadAll(DateTime from, DateTime to)
    {
      EnsureArchiveNotCorrupted();

      // Skipping header
      var groups = _streamStorageReader.GetStreams().Skip(1).Unzip((Stream metadataStream, Stream incidentStream) => CreateIncidentRecord(metadataStream, incidentStream, from, to));

      // Pairs outside the range yield an empty sequence, so flattening drops them and leaves no
      // placeholders.
      return groups.SelectMany(item => item);
    }

    private void EnsureArchiveNotCorrupted()
    {
      // This only checks that some stream exists, so an archive holding just the header passes and
      // ReadAll yields nothing.
      Guard.CheckTrue(_streamStorageReader.GetStreams().Any(), _resourceProvider.GetString_DlpIncidentRestore_BackupFileIsCorruptedErrorMessage());
    }

    private IEnumerable<IncidentRecord<TIncident>> CreateIncidentRecord(Stream metadata, Stream data, DateTime from, DateTime to)
    {
      metadata.SetStreamToProcessingSuitableState();
      var timeStamp = metadata.ReadDateTime();
      // Both bounds are inclusive, so a timestamp equal to from or to is kept; for a skipped pair
      // the data stream is never read.
      if (timeStamp < from || timeStamp > to)
        return Enumerable.Empty<IncidentRecord<TIncident>>();

      var dlpBlockingIncident = metadata.ReadObject<TIncident>(_xmlSerializerProvider);

      data.SetStreamToProcessingSuitableState();

      return new IncidentRecord<TIncident>(dlpBlockingIncident, data, data.Length).Yield();
    }
  }
}
