/*
 * Placeholder factory that claims no subset types and throws NotSupportedException if asked to
 * create storage.
 */
using System;

using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
    public sealed class SubsetStorageFactoryStub : ISubsetStorageFactory , ISubsetTypeUnawareStorageFactory
    {
         public ISubsetStorage CreateSubsetStorage(Type settingsType)
         {
             throw new NotSupportedException();
         }

         public bool CanHandleSubsetType(Type settingsType)
         {
             return false;
         }
    }
}
