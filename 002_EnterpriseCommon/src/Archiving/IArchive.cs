using System;
using System.IO;

namespace Enterprise.Common.Archiving
{
    /// <summary>
    /// An archive open for writing; disposing it writes it out and closes it.
    /// </summary>
    public interface IArchive : IDisposable
    {
        /// <summary>
        /// Adds the content of the stream, from its current position, under the given path.
        /// </summary>
        void AddFile(string pathInArchive, Stream content);
    }
}
