using System;
using System.Runtime.Serialization;

namespace Enterprise.Common.FileStorageRemoteInterfaces
{
    /// <summary>
    /// The fault of the file storage service when no file has the metadata asked for, e.g. after it was
    /// deleted.
    /// </summary>
    [Serializable]
    public sealed class MetadataNotFoundException : Exception
    {
        public MetadataNotFoundException(string message)
            : base(message)
        {
        }

        private MetadataNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
