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
    }
}
