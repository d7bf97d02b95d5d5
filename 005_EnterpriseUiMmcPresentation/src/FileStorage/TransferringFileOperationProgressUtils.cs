/*
 * Converts file sizes into integer progress units: one unit per whole kilobyte, plus one per file
 * when a whole item is counted.
 */
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Ui.Mmc.FileStorage;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.FileStorage
{
  public static class TransferringFileOperationProgressUtils
  {
    public static int GetFileTransferAmountOfWork([NotNull] IStorageItemModel file)
    {
      return 1 + GetFileTransferAmountOfWork(file.FileSize);
    }

    public static int GetFileTransferAmountOfWork(long bytesCount)
    {
      // Integer division truncates, so 1023 bytes give 0 units and 2048 give 2.
      return (int) (bytesCount/1024);
    }

    public static int GetFilesTransferTotalWork([NotNull] IEnumerable<IStorageItemModel> files)
    {
      // Aggregate has no seed, so an empty sequence throws InvalidOperationException.
      return files.Select(GetFileTransferAmountOfWork)
        .Aggregate((accumulator, size) => accumulator + size);
    }
  }
}
