/*
 * Produces file names that are unique within one instance, compared case-insensitively. The first
 * use of a name returns it unchanged, and repeats get a numeric suffix before the extension.
 */
using Enterprise.Common;
using Enterprise.Common.Aop;
using System;
using System.Collections.Generic;
using System.IO;

namespace Enterprise.Ui.Mmc.Presentation.FileStorage
{
  public sealed class StorageUniqueFileNameCreator
  {
    private readonly IDictionary<string, int> _nameToIndex = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

    public string CreateFileName([NotEmpty] string fileName)
    {
      string clearFileName = Guard.GetNotNull<string, ArgumentException>(Path.GetFileName(fileName),
        () => new ArgumentException("Clear File Name is null, when it shouldn't."));
      if (!_nameToIndex.ContainsKey(clearFileName))
      {
        _nameToIndex.Add(clearFileName, 0);
        return clearFileName;
      }
      var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
      var extension = Path.GetExtension(fileName);
      string newFileName;
      // Each repeat bumps the original name's counter and retries while the candidate was already
      // issued, e.g. requesting a(1).txt, a.txt, a.txt yields a(1).txt, a.txt, a(2).txt.
      do
      {
        int fileIndex = ++_nameToIndex[clearFileName];
        newFileName = string.Format("{0}({1}){2}", fileNameWithoutExtension, fileIndex, extension);
      }
      while (_nameToIndex.ContainsKey(newFileName));
      _nameToIndex.Add(newFileName, 0);
      return newFileName;
    }
  }
}
