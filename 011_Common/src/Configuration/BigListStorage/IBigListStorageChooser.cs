/*
 * Chooses between two storage factories for a big-list subset type, one taking no arguments and
 * one taking a ProductAdPath, and returns the TStorage that was built.
 */
using System;

using Common.ActiveDirectory;

using Enterprise.Configuration.Subsets;

namespace Common.Configuration.BigListStorage
{
    public interface IBigListStorageChooser
    {
        TStorage ChooseStorageForBigListSubset<TStorage>(Type subsetType,
            Func<TStorage> notCentralizedStorage,
            Func<ProductAdPath, TStorage> centralizedStorage);
    }
}
