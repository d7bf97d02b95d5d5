/*
 * Exposes the product container path as a string and builds a ProductAdPath for a subset container
 * from a sequence of sub-path elements.
 */
using System.Collections.Generic;

using Common.ActiveDirectory;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IWellKnownActiveDirectoryPathsProvider
    {
        string ProductContainerPath { get; }
        ProductAdPath GetSubsetContainerPath(IEnumerable<string> subsetContainerSubPathElements);
    }
}
