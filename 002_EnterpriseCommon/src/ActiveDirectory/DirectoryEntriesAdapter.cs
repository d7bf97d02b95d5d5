/*
 * Shows a directory entry's children as IDirectoryEntry adapters, and each new adapter owns the
 * DirectoryEntry it wraps.
 */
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
            // Every enumeration wraps the children again, so it gives new adapters each time.
            get { return _entries.Cast<DirectoryEntry>().Select(entry => new DirectoryEntryAdapter(entry)); }
        }

        public IDirectoryEntry Add(string name, string schemaClassName)
        {
            // The entry reaches the directory only when CommitChanges is called on it.
            return new DirectoryEntryAdapter(_entries.Add(name, schemaClassName));
        }

        public void RemoveRecursive(IDirectoryEntry entry)
        {
            // The child is looked up again by Name; DeleteTree removes it and everything below it.
            using (var child = _entries.Find(entry.Name))
            {
                child.DeleteTree();
            }
        }
    }
}
