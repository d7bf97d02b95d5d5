using System.Collections.Generic;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The objects directly under an Active Directory object.
    /// </summary>
    public interface IDirectoryEntries
    {
        /// <summary>
        /// Gets the child objects; the directory is read on each enumeration.
        /// </summary>
        IEnumerable<IDirectoryEntry> Items { get; }

        /// <summary>
        /// Creates a child object of the class, for example "CN=X" of "msDS-App-Configuration";
        /// it is written to the directory by its <see cref="IDirectoryEntry.CommitChanges"/>.
        /// </summary>
        IDirectoryEntry Add(string name, string schemaClassName);

        /// <summary>
        /// Deletes the child object with all the objects under it.
        /// </summary>
        void RemoveRecursive(IDirectoryEntry entry);
    }
}
