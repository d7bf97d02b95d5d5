using System.DirectoryServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The access that a directory object grants to an account, as the directory's rights.
    /// </summary>
    public enum ActiveDirectoryAccess
    {
        /// <summary>Reads the object and its properties.</summary>
        ReadProperty = ActiveDirectoryRights.GenericRead,

        /// <summary>Reads and writes the properties, and creates and deletes the children.</summary>
        WriteProperty = ActiveDirectoryRights.GenericRead | ActiveDirectoryRights.WriteProperty | ActiveDirectoryRights.CreateChild | ActiveDirectoryRights.DeleteChild
    }
}
