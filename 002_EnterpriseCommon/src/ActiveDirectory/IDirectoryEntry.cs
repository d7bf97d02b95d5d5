using System;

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
    }
}
