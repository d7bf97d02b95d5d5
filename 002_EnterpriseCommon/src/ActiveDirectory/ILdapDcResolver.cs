using System.DirectoryServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Binds directory paths to the domain controller that it has chosen.
    /// </summary>
    public interface ILdapDcResolver
    {
        /// <summary>
        /// Gets the name of the domain controller that the paths are bound to.
        /// </summary>
        string DcName { get; }

        /// <summary>
        /// Binds the LDAP path to the chosen domain controller.
        /// </summary>
        DirectoryEntry ResolveDc(string path);
    }
}
