using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// <see cref="IDirectoryEntries"/> over <see cref="DirectoryEntries"/>.
    /// </summary>
    internal sealed class DirectoryEntriesAdapter : IDirectoryEntries
    {
        private readonly DirectoryEntries _entries;

        public DirectoryEntriesAdapter(DirectoryEntries entries)
        {
            _entries = entries;
        }

        public IEnumerable<IDirectoryEntry> Items
        {
            get { return _entries.Cast<DirectoryEntry>().Select(entry => new DirectoryEntryAdapter(entry)); }
        }
    }
}
