/*
 * Factory that turns a raw Stream into an archive reader or writer for one incident type, wrapping
 * it with the matching reader or writer from the injected IStreamStorage. Both sides share the
 * serializer provider. Only readers get the resource provider, which supplies their
 * corrupted-archive message. Only writers get the product version, which goes into the archive
 * header.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  using System;
  using System.IO;

  using Enterprise.Common.Dlp;
  using Enterprise.Common.Localizing;
  using Enterprise.Common.XmlSerialization;

  public sealed class ArchiveStorage<TIncident> : IArchiveStorage<TIncident>
    where TIncident : DlpIncidentBase
  {
    private readonly Version _productVersion;
    private readonly IResourceProvider _resourceProvider;
    private readonly IStreamStorage _streamStorage;
    private readonly IXmlSerializerProvider _xmlSerializerProvider;

    public ArchiveStorage(IStreamStorage streamStorage,
                           IXmlSerializerProvider xmlSerializerProvider,
                           IResourceProvider resourceProvider,
                           Version productVersion)
    {
      _streamStorage = streamStorage;
      _xmlSerializerProvider = xmlSerializerProvider;
      _resourceProvider = resourceProvider;
      _productVersion = productVersion;
    }

    public IArchiveReader<TIncident> CreateReader(Stream storage)
    {
      return new ArchiveReader<TIncident>(_streamStorage.CreateStreamStorageReader(storage), _xmlSerializerProvider, _resourceProvider);
    }

    public IArchiveWriter<TIncident> CreateWriter(Stream storage)
    {
      return new ArchiveWriter<TIncident>(_streamStorage.CreateStreamStorageWriter(storage), _xmlSerializerProvider, _productVersion);
    }
  }
}
