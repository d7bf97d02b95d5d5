using System.IO;

using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Enterprise.ObjectStore
{
    /// <summary>
    /// An object store kept in a folder: the folder is made with the store when it is missing.
    /// </summary>
    public sealed class FolderObjectStore : IObjectStore
    {
        public FolderObjectStore(string storePath, IComponentLogger logger)
        {
            Guard.CheckNotNull("storePath", (object)storePath);

            if (!Directory.Exists(storePath))
            {
                Directory.CreateDirectory(storePath);
                logger.WriteInformation("The object store folder " + storePath + " was created.");
            }
        }
    }
}
