namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Opens Active Directory objects by their ADsPath ("LDAP://...").
    /// </summary>
    public interface IDirectoryEntryFactory
    {
        /// <summary>
        /// Creates an entry for the object at the path. The object is read only when the entry is
        /// first used, so an absent object is not reported here.
        /// </summary>
        IDirectoryEntry CreateDirectoryEntry(string path);

        /// <summary>
        /// Binds to the path and tells whether an object is there. Failures other than an absent
        /// object, for example an unreachable server, are thrown.
        /// </summary>
        bool DoesDirectoryEntryExist(string path);
    }
}
