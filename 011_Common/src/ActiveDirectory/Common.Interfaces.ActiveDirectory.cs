namespace Common.ActiveDirectory
{
    using Enterprise.Common.ActiveDirectory;

    /// <summary>
    /// Interface for setting access rights on an Active Directory container.
    /// </summary>
    public interface IActiveDirectoryContainerAccessRightsSetter
    {
        /// <summary>
        /// Sets the access rights of the given container.
        /// </summary>
        /// <param name="container">The container whose permissions should be modified.</param>
        void SetContainerAccessRights(IDirectoryEntry container);
    }
}
