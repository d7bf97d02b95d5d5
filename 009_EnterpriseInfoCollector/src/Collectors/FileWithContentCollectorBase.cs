/*
 * Base for collectors that produce one text file. The subclass fills a StringBuilder, and the text
 * is written through a StreamWriter into memory and stored in the archive under NameInArchive.
 */
using System.IO;
using System.Text;
using Enterprise.Common;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public abstract class FileWithContentCollectorBase : InfoCollectorBase<IArchive>
  {
    protected FileWithContentCollectorBase(InfoCollectorLogger logger) : base(logger)
    {
    }

    protected override void InternalCollectInto(IArchive archive)
    {
      var contentBuilder = new StringBuilder();
      CollectContent(contentBuilder);

      using (var memoryStream = new MemoryStream())
      {
        using (var writer = new StreamWriter(memoryStream))
        {
          writer.Write(contentBuilder.ToString());
          // Flushing pushes the buffered text into the memory stream, and rewinding lets AddFile
          // read from the start. AddFile runs while the writer still holds the stream open.
          writer.Flush();

          memoryStream.Position = 0;
          archive.AddFile(NameInArchive, memoryStream);
        }
      }
    }

    protected abstract string NameInArchive { get; }

    protected abstract void CollectContent(StringBuilder contentBuilder);
  }
}
