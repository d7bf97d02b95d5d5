using System.IO;
using System.ServiceModel;

namespace Enterprise.Common.FileStorageRemoteInterfaces
{
    /// <summary>
    /// The server's service that streams the content of a stored file.
    /// </summary>
    [ServiceContract]
    public interface IFileContentProvider
    {
        [OperationContract]
        [FaultContract(typeof(MetadataNotFoundException))]
        Stream GetFileContent(int metadataId);
    }
}
