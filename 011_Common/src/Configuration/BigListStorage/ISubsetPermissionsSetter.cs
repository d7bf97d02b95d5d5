/*
 * Applies access permissions to the Active Directory object that holds a subset of a given type.
 */
using System;
using Enterprise.Common.ActiveDirectory;

namespace Common.Configuration.BigListStorage
{
    public interface ISubsetPermissionsSetter
    {
        void SetSubsetPermissions(Type subsetType, IDirectoryEntry subsetObject);
    }
}
