/*
 * Sets access rights on a subset's directory object, chosen by the subset's Type.
 */
using System;

using Enterprise.Common.ActiveDirectory;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface ISubsetActiveDirectoryAccessRightsSetter
    {
        void SetSubsetAccessRights(Type subsetType, IDirectoryEntry subsetObject);
    }
}
