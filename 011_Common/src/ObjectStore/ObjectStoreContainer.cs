using System;

using Enterprise.Common.LiteContainer;
using Enterprise.Common.Logging;

namespace Enterprise.ObjectStore
{
    /// <summary>
    /// Declares the object store in a container. The store's path and logger are asked for only when the store
    /// is first requested, so they may come from objects that the container declares later.
    /// </summary>
    public sealed class ObjectStoreContainer : LiteContainerBase
    {
        public ObjectStoreContainer(ILiteContainerContentManager container, Func<string> storePath, Func<IComponentLogger> logger)
            : base(container)
        {
            this.ObjectStore = this.RegisterSingleton<IObjectStore>(() => new FolderObjectStore(storePath(), logger()));
        }

        public Func<IObjectStore> ObjectStore { get; private set; }
    }
}
