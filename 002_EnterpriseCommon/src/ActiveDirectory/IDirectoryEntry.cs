using System;
using System.DirectoryServices;
using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// An Active Directory object. Disposing it releases the binding.
    /// </summary>
    public interface IDirectoryEntry : IDisposable
    {
        /// <summary>
        /// Gets the relative name with its attribute, for example "CN=Services".
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the ADsPath the object is bound by, for example
        /// "LDAP://CN=Services,CN=Configuration,DC=corp,DC=com".
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the objects directly under this one.
        /// </summary>
        IDirectoryEntries Children { get; }

        /// <summary>
        /// Gets the attributes of the object.
        /// </summary>
        IPropertyCollection Properties { get; }

        /// <summary>
        /// Tells whether the object is of class "container".
        /// </summary>
        bool IsContainer();

        /// <summary>
        /// Tells whether the object is an msDS-App-Configuration object that carries a value in
        /// msDS-ByteArray.
        /// </summary>
        bool IsBinaryDataEntry();

        /// <summary>
        /// Gets the distinguished name, for example "CN=Services,CN=Configuration,DC=corp,DC=com".
        /// </summary>
        string GetDistinguishedName();

        /// <summary>
        /// Creates a child object of class "container" with the relative name, for example "CN=X";
        /// it is written to the directory by its <see cref="CommitChanges"/>.
        /// </summary>
        IDirectoryEntry CreateContainer(string name);

        /// <summary>
        /// Writes the changes of the object's attributes, or the new object, to the directory.
        /// </summary>
        void CommitChanges();

        /// <summary>
        /// Deletes the object, which must have no children, from the directory.
        /// </summary>
        void Delete();

        /// <summary>
        /// Searches the subtree under this object for the objects that match the LDAP filter,
        /// loading the attributes named, all of them when none is.
        /// </summary>
        DirectorySearchResults Find(string filter, params string[] propertiesToLoad);

        /// <summary>
        /// Grants the account the access to this object, and to its children as the inheritance says;
        /// written with <see cref="CommitChanges"/>.
        /// </summary>
        void SetAccess(SecurityIdentifier sid, ActiveDirectoryAccess access, ActiveDirectorySecurityInheritance inheritance = ActiveDirectorySecurityInheritance.None);

        /// <summary>
        /// Gets the accounts that the entry's own access rules allow anything, each once.
        /// </summary>
        SecurityIdentifier[] GetAccessAllowSids();

        /// <summary>
        /// Removes the entry's own access rules that allow the account anything; written with the
        /// next <see cref="CommitChanges"/>.
        /// </summary>
        void RemoveAccess(SecurityIdentifier sid);
    }
}
